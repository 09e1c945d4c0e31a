// Stand-in for the ProCamera2D camera package (Com.LuisPedroFonseca.ProCamera2D): not the package, a plain replacement so the game's scripts run here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {
    public class CameraTarget {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1;
        public float TargetInfluenceV = 1;
    }

    // Follows the influence-weighted mean of its targets plus the offset, keeping its z.
    public class ProCamera2D : MonoBehaviour {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();
        public float OffsetX;
        public float OffsetY;
        public float HorizontalFollowSmoothness = 0.15f;
        public float VerticalFollowSmoothness = 0.15f;

        // The width and height of the camera's view in world units.
        public Vector2 ScreenSizeInWorldCoordinates {
            get {
                var cam = GetComponent<Camera>();
                float height = cam != null ? cam.orthographicSize * 2 : 10;
                return new Vector2(height * Screen.width / Screen.height, height);
            }
        }

        /// <summary>
        /// The duration is ignored, so the target counts at full influence at once, while
        /// ProCamera2D eases its influence in over that time.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1, float targetInfluenceV = 1, float duration = 0) {
            var target = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV };
            CameraTargets.Add(target);
            return target;
        }

        /// <summary>
        /// The target is removed at once, and the duration over which ProCamera2D eases it out is
        /// ignored.
        /// </summary>
        public void RemoveCameraTarget(Transform targetTransform, float duration = 0) {
            CameraTargets.RemoveAll(t => t.TargetTransform == targetTransform);
        }

        public CameraTarget GetCameraTarget(Transform targetTransform) {
            return CameraTargets.Find(t => t.TargetTransform == targetTransform);
        }

        void LateUpdate() {
            float x = 0, y = 0, h = 0, v = 0;
            foreach (var target in CameraTargets) {
                if (target.TargetTransform == null) continue;
                Vector3 p = target.TargetTransform.position;
                x += p.x * target.TargetInfluenceH; h += target.TargetInfluenceH;
                y += p.y * target.TargetInfluenceV; v += target.TargetInfluenceV;
            }
            Vector3 pos = transform.position;
            if (h > 0) pos.x = Follow(pos.x, x / h + OffsetX, HorizontalFollowSmoothness);
            if (v > 0) pos.y = Follow(pos.y, y / v + OffsetY, VerticalFollowSmoothness);
            transform.position = pos;
        }

        static float Follow(float from, float to, float smoothness) {
            return smoothness <= 0 ? to : from + (to - from) * Math.Min(1f, Time.deltaTime / smoothness);
        }
    }

    /// <summary>
    /// Both components are empty in this stub and do nothing, unlike the ProCamera2D extensions of
    /// these names.
    /// </summary>
    public class ProCamera2DForwardFocus : MonoBehaviour { }

    public class ProCamera2DZoomToFitTargets : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Field)]
    public class MinMaxSliderAttribute : Attribute {
        public MinMaxSliderAttribute(float min, float max) { }
    }
}
