/*
 * Forces the attached camera to a fixed width-to-height ratio of 0.625.
 */
using UnityEngine;

   public class AspectRatio : MonoBehaviour
    {
        private void Start()
        {
            Camera GameCamera = this.GetComponent<Camera>();
            GameCamera.aspect = 0.625f;
        }
    }
