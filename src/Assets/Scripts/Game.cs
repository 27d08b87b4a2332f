/*
 * Runs the level loop over state shared through Global. GenerateNewLevel clears old clones, fills
 * Global.AvailableCouples with the edges of the level's figure, spawns a numbered dot per position
 * and draws an outline per edge, while Dot instances consume edges as the player traces them. Each
 * frame Update draws the cursor from the current dot to the pointer, advances the level once no
 * edges remain, refreshes the labels, moves the particles onto the current dot and plays the burst
 * Dot requested. It also tries a banner at start and an interstitial on a timer, ignoring ad
 * failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Particles
{
    public class Game : MonoBehaviour
    {
        public GameObject GameObjectIQ;
        public GameObject GameObjectLevel;
        public GameObject GameObjectCursor;
        public GameObject GameObjectRestart;
        /// <summary>
        /// Line and Dot are the templates cloned per edge and per dot; Lines and Dots are the
        /// parents the clones go under.
        /// </summary>
        public GameObject GameObjectLine;
        public GameObject GameObjectLines;
        public GameObject GameObjectDot;
        public GameObject GameObjectDots;
        public GameObject GameObjectParticleCurrent;
        public GameObject GameObjectParticleNew;
        private ParticleSystem ParticleSystemParticleNew;
        private RectTransform RectTransformParticleNew;
        private RectTransform RectTransformParticleCurrent;
        private RectTransform RectTransformCursor;
        private Text TextLevel;
        private Text TextIQ;
        private Button ButtonRestart;
        /// <summary>
        /// Seconds counted toward the next interstitial attempt; Start sets it to 40, so the first
        /// attempt comes about 20 seconds in, then every 60.
        /// </summary>
        private float TimerInterstitial;

        void Start()
        {
     
            // Every shared static is reset here, so a reloaded scene begins at level 1 with no
            // current dot; (-999,-999) is the marker Dot and Update test for no dot selected.
            Global.PositionCurrentDot = new Vector2(-999, -999);
            Global.IndexCurrentDot = -1;
            Global.Level = 1;
            Global.AvailableCouples = new List<int>();
            Global.MustPlayParticleNew = false;
            TimerInterstitial = 40.0f;
            TextLevel = GameObjectLevel.GetComponent<Text>();
            TextIQ = GameObjectIQ.GetComponent<Text>();
            ParticleSystemParticleNew = GameObjectParticleNew.GetComponent<ParticleSystem>();
            RectTransformParticleNew = GameObjectParticleNew.GetComponent<RectTransform>();
            RectTransformCursor = GameObjectCursor.GetComponent<RectTransform>();
            RectTransformParticleCurrent = GameObjectParticleCurrent.GetComponent<RectTransform>();
            ButtonRestart = GameObjectRestart.GetComponent<Button>();
            ButtonRestart.onClick.AddListener(RestartOnClick);
            // GenerateNewLevel fills AvailableCouples before the first Update, so the empty-list
            // check there does not skip level 1.
            GenerateNewLevel();
            try
            {
                // Any exception, such as Instance being null when no AdManager exists, is ignored.
                AdManager.Instance.ShowBanner();
            }
            catch (Exception)
            {
            
            }
            
         
        }

        void Update()
        {
            // The cursor is shown only while a dot is current and the button is held; otherwise it
            // is parked at x -9999, far outside the 800-wide play area.
            if ((Global.PositionCurrentDot != new Vector2(-999, -999)) & (Input.GetMouseButton(0)))
            {
                // Pointer heights of 1180 or more in the 1280-unit space, the top 100 units, hide
                // the cursor; on a 1920-pixel-tall screen that is y of 1770 pixels or more.
                if ((Input.mousePosition.y * 1280 / Screen.height < 1180))
                {
                    Vector2 currentPos = new Vector2(Input.mousePosition.x * 800 / Screen.width - 400, Input.mousePosition.y * 1280 / Screen.height - 640);
                    float Distance = Vector2.Distance(currentPos, Global.PositionCurrentDot);
                    float Angle = Global.GetAngleFromPositionAndTarget(Global.PositionCurrentDot, currentPos);
                    RectTransformCursor.localPosition = new Vector3(Global.PositionCurrentDot.x, Global.PositionCurrentDot.y, 0);
                    // The cursor starts at the current dot, is as long as the distance to the
                    // pointer and 20 units thick, and turns toward the pointer.
                    RectTransformCursor.sizeDelta = new Vector2(Distance, 20);
                    RectTransformCursor.localRotation = Quaternion.Euler(new Vector3(0, 0, Angle));
                }
                else
                {
         
                    RectTransformCursor.localPosition = new Vector3(-9999, 0, 0);
                   
                }
            }
            else
            {
                RectTransformCursor.localPosition = new Vector3(-9999, 0, 0);
           
            }
            // An empty list means every edge was traced or none was generated; the level goes up
            // but stops at 11, so finishing level 11 regenerates level 11.
            if (Global.AvailableCouples.Count == 0)
            {
                Global.Level = Math.Min(Global.Level + 1, 11);
                GenerateNewLevel();
            }
            TextLevel.text = "LEVEL " + Global.Level.ToString();
            // IQ shown is 60 plus 5 per level: 65 on level 1, 115 on level 11.
            TextIQ.text = "IQ: " + (60 + (Global.Level * 5)).ToString() ;
            // Both particle objects follow the current dot and sit at (-999,-999) while none is
            // chosen.
            RectTransformParticleCurrent.localPosition = new Vector3(Global.PositionCurrentDot.x, Global.PositionCurrentDot.y, 0);
            RectTransformParticleNew.localPosition = new Vector3(Global.PositionCurrentDot.x, Global.PositionCurrentDot.y, 0);
            if (Global.MustPlayParticleNew)
            {
                ParticleSystemParticleNew.Play();
                // The request from Dot is cleared after one Play, so each new segment triggers one
                // burst.
                Global.MustPlayParticleNew = false;
            }
            TimerInterstitial +=  Time.deltaTime;
            if ((TimerInterstitial > 60.0f))
            {
                try
                {
                    AdManager.Instance.ShowInterstitial();
                }
                catch (Exception)
                {

                }
                // Reset to 0 whether or not an interstitial was ready, so attempts are spaced 60
                // seconds apart.
                TimerInterstitial = 0.0f;
            }
        }

        /// <summary>
        /// Empties the edge list and current dot, then destroys every object carrying the clone
        /// name of the line, filled-line and dot templates. FindObjectsOfTypeAll also returns
        /// inactive objects, and DestroyImmediate removes them at once, so the new level built in
        /// the same call never coexists with the old one. IndexCurrentDot is left as is; the
        /// position marker alone says no dot is current.
        /// </summary>
        void ClearEverything()
        {
            Global.AvailableCouples.Clear();
            Global.PositionCurrentDot = new Vector2(-999, -999);
            var AllLines = Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => obj.name == "Line(Clone)");
            foreach (var obj in AllLines)
            {
                GameObject.DestroyImmediate(obj, true);
            }
            var AllFilledLines = Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => obj.name == "FilledLine(Clone)");
            foreach (var obj in AllFilledLines)
            {
                GameObject.DestroyImmediate(obj, true);
            }
            var AllDots = Resources.FindObjectsOfTypeAll<GameObject>().Where(obj => obj.name == "Dot(Clone)");
            foreach (var obj in AllDots)
            {
                GameObject.DestroyImmediate(obj, true);
            }
        }
        /// <summary>
        /// Restart rebuilds the current level from scratch without changing Global.Level.
        /// </summary>
        private void RestartOnClick()
        {
            GenerateNewLevel();
        }

        /// <summary>
        /// Order matters: clearing first empties AvailableCouples, each level block lists positions
        /// and edges as index pairs into DotsPosition, dots are numbered in list order so those
        /// indices match, and lines are drawn last because they need both lists. A level with no
        /// block leaves the list empty, which makes the next Update advance the level.
        /// </summary>
        void GenerateNewLevel()
        {
            ClearEverything();
            int Index = 0;
            List<Vector2> DotsPosition = new List<Vector2>();

            if (Global.Level == 1)
            {
                // a 5 stelle
                DotsPosition.Add(new Vector2(-250, 150));
                DotsPosition.Add(new Vector2(-200, -250));
                DotsPosition.Add(new Vector2(200, -250));
                DotsPosition.Add(new Vector2(250, 150));
                DotsPosition.Add(new Vector2(0, 350));
                // Five edges over five dots, each dot touching exactly two, so the figure closes
                // into the single loop 1-3-0-2-4-1.
                InstantiateCouple(1, 3);
                InstantiateCouple(3, 0);
                InstantiateCouple(0, 2);
                InstantiateCouple(2, 4);
                InstantiateCouple(4, 1);
            }
            if (Global.Level == 2)
            {
                DotsPosition.Add(new Vector2(-200, -200));
                DotsPosition.Add(new Vector2(200, -200));
                DotsPosition.Add(new Vector2(200, 200));
                DotsPosition.Add(new Vector2(-200, 200));
                InstantiateCouple(0, 1);
                InstantiateCouple(0, 2);
                InstantiateCouple(0, 3);
                InstantiateCouple(1, 2);
                InstantiateCouple(2, 3);
            }
            if (Global.Level == 3)
            {
                DotsPosition.Add(new Vector2(-250, 250));
                DotsPosition.Add(new Vector2(-250, -250));
                // Dot 2 in the centre belongs to both triangles, giving it four edges.
                DotsPosition.Add(new Vector2(0, 0));
                DotsPosition.Add(new Vector2(250, 250));
                DotsPosition.Add(new Vector2(250, -250));
                InstantiateCouple(0, 1);
                InstantiateCouple(0, 2);
                InstantiateCouple(1, 2);
                InstantiateCouple(1, 4);
                InstantiateCouple(2, 4);
                InstantiateCouple(3, 2);
                InstantiateCouple(3, 4);
                // doppio triangolo
            }
            if (Global.Level == 4)
            {
                DotsPosition.Add(new Vector2(-200, -25));
                DotsPosition.Add(new Vector2(0, -325));
                DotsPosition.Add(new Vector2(200, -25));
                DotsPosition.Add(new Vector2(200, 325));
                DotsPosition.Add(new Vector2(-200, 325));
                InstantiateCouple(0, 1);
                InstantiateCouple(0, 2);
                InstantiateCouple(0, 3);
                InstantiateCouple(0, 4); 
                InstantiateCouple(1, 2);
                InstantiateCouple(2, 3);
                InstantiateCouple(3, 4);
            }
            if (Global.Level == 5)
            {
                DotsPosition.Add(new Vector2(0, -400));
                DotsPosition.Add(new Vector2(260, 0));
                DotsPosition.Add(new Vector2(160, 400));
                DotsPosition.Add(new Vector2(0, 300));
                DotsPosition.Add(new Vector2(-160, 400));
                DotsPosition.Add(new Vector2(-260, 0));

                InstantiateCouple(0, 1);
                InstantiateCouple(0, 5);
                InstantiateCouple(5, 3);
                InstantiateCouple(3, 1);
                InstantiateCouple(5, 1);

                InstantiateCouple(5, 4);
                InstantiateCouple(4, 3);
                InstantiateCouple(3, 2);
                InstantiateCouple(2, 1);
            }

            if (Global.Level == 6)
            {
                DotsPosition.Add(new Vector2(-250, -400));
                DotsPosition.Add(new Vector2(250, -400));
                DotsPosition.Add(new Vector2(250, 400));
                DotsPosition.Add(new Vector2(0, 400));
                DotsPosition.Add(new Vector2(-250, 400));
                DotsPosition.Add(new Vector2(-250, 0));
                DotsPosition.Add(new Vector2(0, 0));

                InstantiateCouple(1, 2);
                InstantiateCouple(2, 3);
                InstantiateCouple(3, 4);
                InstantiateCouple(4, 5);
                InstantiateCouple(5, 0);
                InstantiateCouple(0, 1);
                InstantiateCouple(6, 3);
                InstantiateCouple(6, 5);
                InstantiateCouple(1, 5);
            }

            if (Global.Level == 7)
            {

                DotsPosition.Add(new Vector2(0, -400));
                DotsPosition.Add(new Vector2(-300, -250));
                DotsPosition.Add(new Vector2(300, -250));
                DotsPosition.Add(new Vector2(-200, 200));
                DotsPosition.Add(new Vector2(200, 200));
                DotsPosition.Add(new Vector2(0, 400));
                InstantiateCouple(1, 2);
                InstantiateCouple(2, 4);
                InstantiateCouple(4, 5);
                InstantiateCouple(5, 3);
                InstantiateCouple(3, 1);
                InstantiateCouple(3, 4);
                InstantiateCouple(3, 0);
                InstantiateCouple(0, 4);
                InstantiateCouple(0, 5);
            }
            if (Global.Level == 8)
            {
          
                DotsPosition.Add(new Vector2(-300, -400));
                DotsPosition.Add(new Vector2(300, -400));
                DotsPosition.Add(new Vector2(300, 0));
                DotsPosition.Add(new Vector2(300, 400));
                DotsPosition.Add(new Vector2(-300, 400));
                DotsPosition.Add(new Vector2(-300, 0));
                DotsPosition.Add(new Vector2(0, 0));
                InstantiateCouple(0, 1);
                InstantiateCouple(1, 2);
                InstantiateCouple(2, 3);
                InstantiateCouple(3, 4);
                InstantiateCouple(4, 5);
                InstantiateCouple(5, 6);
                InstantiateCouple(6, 0);
                InstantiateCouple(4, 2);
                InstantiateCouple(4, 6);
            }
            if (Global.Level == 9)
            {
                DotsPosition.Add(new Vector2(-200, -350));
                DotsPosition.Add(new Vector2(200, -350));
                DotsPosition.Add(new Vector2(300, 200));
                DotsPosition.Add(new Vector2(0, 400));
                DotsPosition.Add(new Vector2(-300, 200));
                InstantiateCouple(0, 1);
                InstantiateCouple(1, 2);
                InstantiateCouple(2, 3);
                InstantiateCouple(3, 4);
                InstantiateCouple(4, 0);
                InstantiateCouple(3, 0);
                InstantiateCouple(3, 1);
                InstantiateCouple(1, 4);
            }
            if (Global.Level == 10)
            {
                DotsPosition.Add(new Vector2(-300, -400));
                DotsPosition.Add(new Vector2(300, -400));
                DotsPosition.Add(new Vector2(300, 0));
                DotsPosition.Add(new Vector2(300, 400));
                DotsPosition.Add(new Vector2(0, 0));
                DotsPosition.Add(new Vector2(-300, 400));
                DotsPosition.Add(new Vector2(-300, 0));
                // Levels 8 and 10 list the same nine couples, but dots 4, 5 and 6 sit at different
                // positions, so the same index pairs make a different figure.
                InstantiateCouple(0, 1);
                InstantiateCouple(1, 2);
                InstantiateCouple(2, 3);
                InstantiateCouple(3, 4);
                InstantiateCouple(4, 5);
                InstantiateCouple(5, 6);
                InstantiateCouple(6, 0);
                InstantiateCouple(4, 2);
                InstantiateCouple(4, 6);
            }
            if (Global.Level == 11)
            {
                DotsPosition.Add(new Vector2(-300, -400));
                DotsPosition.Add(new Vector2(300, -400));
                DotsPosition.Add(new Vector2(300, -100));
                DotsPosition.Add(new Vector2(300, 150));
                DotsPosition.Add(new Vector2(0, 400));
                DotsPosition.Add(new Vector2(-300, 150));
                DotsPosition.Add(new Vector2(-300, -100));
                // Ten edges over seven dots, the most edges of any level.
                InstantiateCouple(0, 1);
                InstantiateCouple(1, 2);
                InstantiateCouple(2, 3);
                InstantiateCouple(3, 4);
                InstantiateCouple(4, 5);
                InstantiateCouple(5, 6);
                InstantiateCouple(6, 0);
                InstantiateCouple(3, 5);
                InstantiateCouple(3, 6);
                InstantiateCouple(2, 6);
            }



            for (int i = 0; i < DotsPosition.Count; i++)
            {
                InstantiateDot(DotsPosition[i], Index++);
            }
            InstantiateLines(DotsPosition);
            
        }
        void InstantiateDot(Vector2 Position, int Index)
        {
            // Spawned at Position and then parented with worldPositionStays false, so Position
            // ends up as the dot's localPosition under Dots, the value Dot compares against the
            // mapped pointer.
            GameObject Dot = UnityEngine.GameObject.Instantiate(GameObjectDot, new Vector3(Position.x, Position.y,0), Quaternion.identity);
            Dot.transform.SetParent(GameObjectDots.transform, false);
            Particles.Dot DotScript = Dot.GetComponent<Particles.Dot>();
            DotScript.Index = Index;
        }

        /// <summary>
        /// Appends one edge as two consecutive entries, so the list length stays even and pair k
        /// sits at 2k and 2k+1.
        /// </summary>
        void InstantiateCouple(int A, int B)
        {
            Global.AvailableCouples.Add(A);
            Global.AvailableCouples.Add(B);
        }

        /// <summary>
        /// Draws one outline segment per couple, from dot A toward dot B. The x scale is
        /// length/100, so level 2's edge from (-200,-200) to (200,-200) is 400 units long, gets
        /// scale 4 and has angle 0. Each couple index must be below DotsPosition.Count.
        /// </summary>
        void InstantiateLines(List<Vector2> DotsPosition)
        {
            for (int i = 0; i < Global.AvailableCouples.Count; i += 2)
            {
                Vector2 A = DotsPosition[Global.AvailableCouples[i]];
                Vector2 B = DotsPosition[Global.AvailableCouples[i + 1]];
                GameObject Line = UnityEngine.GameObject.Instantiate(GameObjectLine, Vector3.zero, Quaternion.identity);
                Line.transform.SetParent(GameObjectLines.transform, false);
                Line.transform.localPosition = new Vector3(A.x, A.y, 0f);
                float Angle = Global.GetAngleFromPositionAndTarget(A, B);
                float Distance = Vector2.Distance(A, B);
                Line.transform.localScale = new Vector2(Distance / 100, 1);
                Line.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Angle));
            }
        }

    }
}
