// Plays Unity's part for the five scripts: builds the scene in code, runs the frames in Unity's order and
// feeds the pointer of an 800 x 1280 screen, one command at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Particles;

namespace Example
{
    public class Player
    {
        private const string Usage = "commands: press X Y | release | restart | wait S";
        /// <summary>
        /// Templates that scripts clone: behaviours on them never get Awake, Start or Update, while
        /// their clones are ordinary live objects.
        /// </summary>
        private List<GameObject> Prefabs = new List<GameObject>();
        /// <summary>
        /// Behaviours already given Awake and Start; each gets them once, in the first Frame where
        /// it is live.
        /// </summary>
        private HashSet<MonoBehaviour> Started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// Destroys every live object, templates included, so it can be called again, then builds
        /// what the scripts expect and runs one Frame so Awake, Start and a first Update have run
        /// before Status is read.
        /// </summary>
        public void LoadScene()
        {
            foreach (GameObject Leftover in Resources.FindObjectsOfTypeAll<GameObject>())
            {
                UnityEngine.Object.DestroyImmediate(Leftover, true);
            }
            Prefabs.Clear();
            Started.Clear();
            // Input is static: a button left held by an earlier scene would otherwise count as
            // pressed in the first frame.
            Input.IsMouseButtonHeld = false;
            // Press coordinates are pixels on this screen; its centre (400, 640) is scene point
            // (0, 0) in the status lines.
            Screen.width = 800;
            Screen.height = 1280;

            GameObject MainCamera = new GameObject("Main Camera");
            MainCamera.AddComponent<Camera>();
            MainCamera.AddComponent<AspectRatio>();
            AdManager Ads = new GameObject("AdManager").AddComponent<AdManager>();
            Ads.BannerId = "placeholder-banner-id";
            Ads.InterstitialId = "placeholder-interstitial-id";

            Game Game = new GameObject("Game").AddComponent<Game>();
            Game.GameObjectIQ = UiObject("IQ");
            Game.GameObjectIQ.AddComponent<Text>();
            Game.GameObjectLevel = UiObject("Level");
            Game.GameObjectLevel.AddComponent<Text>();
            Game.GameObjectCursor = UiObject("Cursor");
            Game.GameObjectRestart = UiObject("Restart");
            Game.GameObjectRestart.AddComponent<Button>();
            Game.GameObjectLines = UiObject("Lines");
            UiObject("FilledLines");
            UiObject("FilledLine");
            Game.GameObjectDots = UiObject("Dots");
            Game.GameObjectParticleCurrent = UiObject("ParticleCurrent");
            Game.GameObjectParticleCurrent.AddComponent<ParticleSystem>();
            Game.GameObjectParticleNew = UiObject("ParticleNew");
            Game.GameObjectParticleNew.AddComponent<ParticleSystem>();

            // Listing the Dot and Line templates in Prefabs keeps their components out of Frame;
            // Status counts only their clones.
            Game.GameObjectDot = UiObject("Dot");
            Game.GameObjectDot.AddComponent<Dot>();
            Game.GameObjectLine = UiObject("Line");
            Prefabs.Add(Game.GameObjectDot);
            Prefabs.Add(Game.GameObjectLine);
            Frame();
        }

        /// <summary>
        /// The RectTransform replaces the Transform the GameObject constructor added, so transform
        /// and GetComponent&lt;RectTransform&gt;() give the same component, as Status relies on for
        /// the cursor.
        /// </summary>
        private GameObject UiObject(string Name)
        {
            GameObject UiObject = new GameObject(Name);
            UiObject.AddComponent<RectTransform>();
            return UiObject;
        }

        /// <summary>
        /// Runs one 1/60 s frame on the behaviours live at its start: new ones all get Awake before
        /// any gets Start, then each of them, new ones included, gets Update; behaviours created
        /// meanwhile wait for the next Frame.
        /// </summary>
        public void Frame()
        {
            Time.deltaTime = 1f / 60;
            List<MonoBehaviour> Behaviours = LiveBehaviours().ToList();
            List<MonoBehaviour> NewBehaviours = Behaviours.Where(Behaviour => !Started.Contains(Behaviour)).ToList();
            foreach (MonoBehaviour Behaviour in NewBehaviours)
            {
                Call(Behaviour, "Awake");
            }
            foreach (MonoBehaviour Behaviour in NewBehaviours)
            {
                Started.Add(Behaviour);
                Call(Behaviour, "Start");
            }
            foreach (MonoBehaviour Behaviour in Behaviours)
            {
                Call(Behaviour, "Update");
            }
        }

        private IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return Resources.FindObjectsOfTypeAll<MonoBehaviour>().Where(Behaviour => !Prefabs.Contains(Behaviour.gameObject));
        }

        private void Call(MonoBehaviour Behaviour, string Name)
        {
            MethodInfo Method = Behaviour.GetType().GetMethod(Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // The list Frame took may hold behaviours whose object an earlier call in the same
            // frame destroyed; these are skipped, as are ones without the method.
            if (Method != null && LiveBehaviours().Contains(Behaviour))
            {
                Method.Invoke(Behaviour, null);
            }
        }

        /// <summary>
        /// A recognised command runs frames and returns Status; an unknown word, a wrong word count
        /// or an unparsable number returns Usage and runs no frame.
        /// </summary>
        public string Command(string Line)
        {
            string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float X = 0, Y = 0, Seconds = 0;
            if (Words.Length == 3 && Words[0] == "press" && Number(Words[1], out X) && Number(Words[2], out Y))
            {
                Input.mousePosition = new Vector3(X, Y, 0);
                Input.IsMouseButtonHeld = true;
                Frame();
            }
            else if (Words.Length == 1 && Words[0] == "release")
            {
                Input.IsMouseButtonHeld = false;
                Frame();
            }
            else if (Words.Length == 1 && Words[0] == "restart")
            {
                Input.IsMouseButtonHeld = false;
                GameObject.Find("Restart").GetComponent<Button>().onClick.Invoke();
                Frame();
            }
            else if (Words.Length == 2 && Words[0] == "wait" && Number(Words[1], out Seconds))
            {
                Input.IsMouseButtonHeld = false;
                // Seconds become frames at 60 per second, rounded: wait 2 runs 120 frames, wait
                // 0.01 runs 1, and a wait of zero or less runs none but still returns Status.
                for (int i = 0; i < Math.Round(Seconds * 60); i++)
                {
                    Frame();
                }
            }
            else
            {
                return Usage;
            }
            return Status();
        }

        public string Status()
        {
            GameObject[] Objects = Resources.FindObjectsOfTypeAll<GameObject>();
            // Matching by name skips the FilledLine template; Last is the newest because objects
            // are listed in the order made.
            GameObject[] FilledLines = Objects.Where(obj => obj.name == "FilledLine(Clone)").ToArray();
            string Filled = "filled " + FilledLines.Length;
            if (FilledLines.Length > 0)
            {
                Transform Newest = FilledLines.Last().transform;
                Filled += ", newest " + Point(Newest.localPosition) + " x" + Text(Newest.localScale.x) + " " + Text(Newest.localRotation.eulerAngles.z);
            }
            RectTransform Cursor = GameObject.Find("Cursor").GetComponent<RectTransform>();
            return GameObject.Find("Level").GetComponent<Text>().text + " | " + GameObject.Find("IQ").GetComponent<Text>().text
                + " | dots " + Objects.Count(obj => obj.name == "Dot(Clone)") + " | lines " + Objects.Count(obj => obj.name == "Line(Clone)")
                + " | " + Filled + " | current " + Point(Global.PositionCurrentDot)
                + " | cursor " + Point(Cursor.localPosition) + " " + Text(Cursor.sizeDelta.x) + "x" + Text(Cursor.sizeDelta.y) + " " + Text(Cursor.localRotation.eulerAngles.z);
        }

        /// <summary>
        /// Invariant culture parses 1.5 alike on every locale.
        /// </summary>
        private static bool Number(string Word, out float Value)
        {
            return float.TryParse(Word, NumberStyles.Float, CultureInfo.InvariantCulture, out Value);
        }

        /// <summary>
        /// Two decimals at most, no trailing zeros: 291.547 gives 291.55 and 5 gives 5.
        /// </summary>
        private static string Text(float Value)
        {
            return Value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static string Point(Vector3 Position)
        {
            return "(" + Text(Position.x) + ", " + Text(Position.y) + ")";
        }
    }
}
