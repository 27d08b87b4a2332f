/*
 * Holds the state Game and every Dot share statically, and the angle helper both use to rotate
 * segments.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Particles
{
    public static class Global
    {
        public static Vector2 PositionCurrentDot;
        public static int IndexCurrentDot;
        public static int Level;
        public static bool MustPlayParticleNew;
        public static List<int> AvailableCouples;


        public static float GetAngleFromPositionAndTarget(Vector2 Position, Vector2 Target)
        {
            float Angle = 0f;
            Vector2 Direction = (Target - Position);
            // Returns degrees from the +x axis, negative when the target is lower: (0,0) to
            // (0,-100) gives -90, and a target level with Position but to its left gives +180.
            if (Position.y <= Target.y)
            {
                Angle = Vector2.Angle(Vector2.right, Direction);
            }
            else
            {
                Angle = -Vector2.Angle(Vector2.right, Direction);
            }
            return Angle;
        }
    }
}
