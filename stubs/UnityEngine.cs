// Stand-in for the Unity engine (UnityEngine), which does not exist on this machine: only the members that
// the five scripts and the example player call. No rendering: objects, components and transforms are plain
// data; the example player (example/) runs the frames and sets Input and Time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity also clones the original's children and treats position and rotation as world
        /// values; here only the components are copied, shallowly, and both values are stored as
        /// local ones.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject Clone = new GameObject(original.name + "(Clone)");
            foreach (Component Component in original.Components)
            {
                Clone.Attach(Component.Copy());
            }
            Clone.transform.localPosition = position;
            Clone.transform.localRotation = rotation;
            return Clone;
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // Unity destroys a component passed here and the children of a destroyed object; this
            // stub removes only the GameObject itself, and a component argument does nothing.
            GameObject.LiveGameObjects.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // no scene is ever unloaded here
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> LiveGameObjects = new List<GameObject>();
        internal List<Component> Components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            LiveGameObjects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component Component)
        {
            Component.gameObject = this;
            if (Component is Transform)
            {
                Components.Remove(transform);
                transform = (Transform)Component;
            }
            Components.Add(Component);
            return Component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return LiveGameObjects.FirstOrDefault(obj => obj.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        /// <summary>
        /// worldPositionStays is ignored; with true, Unity would change the local values to keep
        /// the world position.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // the scripts pass false: the local values are kept
            this.parent = parent;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// Unity computes aspect from the screen's aspect ratio until a script sets it; here it stays 0
    /// until set.
    /// </summary>
    public class Camera : Component
    {
        public float aspect;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Vector3 Position = transform.localPosition;
            Console.WriteLine(gameObject.name + " plays at (" + Position.x + ", " + Position.y + ")");
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 right
        {
            get { return new Vector2(1, 0); }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        /// <summary>
        /// Exact comparison, while Unity's Vector2 equality treats vectors within a tiny distance
        /// as equal.
        /// </summary>
        public static bool operator ==(Vector2 lhs, Vector2 rhs)
        {
            return lhs.x == rhs.x && lhs.y == rhs.y;
        }

        public static bool operator !=(Vector2 lhs, Vector2 rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 && this == (Vector2)other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode();
        }

        // degrees from 0 to 180; 0 where either vector is zero
        public static float Angle(Vector2 from, Vector2 to)
        {
            double Lengths = Math.Sqrt(from.x * from.x + from.y * from.y) * Math.Sqrt(to.x * to.x + to.y * to.y);
            if (Lengths == 0)
            {
                return 0;
            }
            double Cosine = Math.Clamp((from.x * to.x + from.y * to.y) / Lengths, -1, 1);
            return (float)(Math.Acos(Cosine) * 180 / Math.PI);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }
    }

    // holds the Euler angles it was made from, as given
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public static class Input
    {
        // set by the example player each frame
        public static Vector3 mousePosition;
        public static bool IsMouseButtonHeld;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && IsMouseButtonHeld;
        }
    }

    public static class Screen
    {
        // set by the example player when it loads the scene
        public static int width;
        public static int height;
    }

    public static class Time
    {
        // set by the example player each frame
        public static float deltaTime;
    }

    public static class Resources
    {
        // every live object of that type, prefabs included, in the order they were made
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return GameObject.LiveGameObjects.SelectMany(obj => obj.Components.Prepend<Object>(obj)).OfType<T>().ToArray();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction Listeners;

        public void AddListener(UnityAction call)
        {
            Listeners += call;
        }

        public void Invoke()
        {
            if (Listeners != null)
            {
                Listeners();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
