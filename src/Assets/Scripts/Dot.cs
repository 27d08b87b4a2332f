/*
 * Turns a press on this dot into one step of a drawing shared through Global. The first dot
 * touched becomes current. Touching another dot draws a filled segment only if that pair is still
 * in Global.AvailableCouples, which consumes the pair, moves the current dot there and asks Game
 * to play the particle burst.
 */
using System;
using UnityEngine;

namespace Particles
{
    public class Dot : MonoBehaviour
    {
        /// <summary>
        /// Position of this dot in Game's dot list, set right after spawning; couples in
        /// Global.AvailableCouples refer to dots by this number.
        /// </summary>
        public int Index;
        private GameObject GameObjectFilledLine;
        private GameObject GameObjectFilledLines;
        private RectTransform RectTransform;
        private bool IsPressed;
        

        void Start()
        {
          
            GameObjectFilledLine = GameObject.Find("FilledLine");
            GameObjectFilledLines = GameObject.Find("FilledLines");
            RectTransform = this.GetComponent<RectTransform>();
            IsPressed = false;
        }

        void Update()
        {
            // Maps the pointer into an 800 by 1280 space centred on zero, the frame dot positions
            // use: on a 1080x1920 screen, pixel (540,960) becomes (0,0).
            Vector2 currentPos = new Vector2(Input.mousePosition.x * 800 / Screen.width - 400, Input.mousePosition.y * 1280 / Screen.height - 640);
            IsPressed = false;
            if (Input.GetMouseButton(0))
            {
                // A 50 by 50 box around the dot, inclusive on the low edges and exclusive on the
                // high ones.
                if (currentPos.x >= (this.transform.localPosition.x - 25))
                    if (currentPos.x < (this.transform.localPosition.x + 25))
                        if (currentPos.y >= (this.transform.localPosition.y - 25))
                            if (currentPos.y < (this.transform.localPosition.y + 25))
                            {
                                IsPressed = true;
                            }
            }
            if (IsPressed)
            {
                if (Global.PositionCurrentDot != new Vector2(this.transform.localPosition.x, this.transform.localPosition.y))
                {
                    if (Global.PositionCurrentDot != new Vector2(-999, -999))
                    {
                        bool Detected = false;
                        // Pairs are stored flat, two entries each, and match in either order;
                        // removing twice at i deletes both because the second entry shifts down,
                        // and break stops after one pair.
                        for (int i = 0; i < Global.AvailableCouples.Count; i += 2)
                        {
                            if ((Global.AvailableCouples[i] == Index & Global.AvailableCouples[i + 1] == Global.IndexCurrentDot) |
(Global.AvailableCouples[i] == Global.IndexCurrentDot & Global.AvailableCouples[i + 1] == Index))
                            {
                                Global.AvailableCouples.RemoveAt(i);
                                Global.AvailableCouples.RemoveAt(i);
                                Detected = true;
                                break;
                            }
                        }
                        // When the pair is absent nothing is drawn and the current dot stays, so
                        // the stroke can only follow listed edges.
                        if (Detected)
                        {
                            GameObject Line = UnityEngine.GameObject.Instantiate(GameObjectFilledLine, Vector3.zero, Quaternion.identity);
                            Line.transform.SetParent(GameObjectFilledLines.transform, false);
                            Line.transform.localPosition = new Vector3(Global.PositionCurrentDot.x, Global.PositionCurrentDot.y, 0f);
                            float Angle = Global.GetAngleFromPositionAndTarget(Global.PositionCurrentDot, new Vector2(this.transform.localPosition.x, this.transform.localPosition.y));
                            float Distance = Vector2.Distance(Global.PositionCurrentDot, new Vector2(this.transform.localPosition.x, this.transform.localPosition.y));
                            // The segment starts at the previous dot; its x scale grows with
                            // length (a 250-unit edge gives 2.5) and the rotation points it at
                            // this dot.
                            Line.transform.localScale = new Vector2(Distance / 100, 1);
                            Line.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Angle));
                            Global.PositionCurrentDot = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y);
                            Global.IndexCurrentDot = Index;
                            Global.MustPlayParticleNew = true;
                        }
                    }
                    else
                    {
                        // No current dot yet, so this dot starts the stroke without drawing
                        // anything.
                        Global.PositionCurrentDot = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y);
                        Global.IndexCurrentDot = Index;
                    }
                }
            }
        }
    }
}
