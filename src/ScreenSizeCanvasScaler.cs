/*
 * Sets a root screen-space canvas's scale factor from the window size relative to a reference
 * resolution, blending the width and height ratios in log space, recomputed on enable and in each
 * Update. Disabling restores a factor of 1, and the last applied factor is cached so an unchanged
 * value is not reassigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TorlaNor
{

    /// <summary>
    /// Sizes the canvas from the window's size instead of the canvas size, and also runs in the
    /// editor.
    /// </summary>
    [RequireComponent(typeof(Canvas)), ExecuteInEditMode]
    public sealed class ScreenSizeCanvasScaler : UIBehaviour
    {
        [SerializeField]
        private Vector2 referenceResolution = new Vector2(1280, 960);

        [SerializeField, Range(0.0f, 1.0f)]
        private float matchWidthOrHeight = 0.5f;
        
        private const float K_LOG_BASE = 2f;

        private float prevScaleFactor_ = 1.0f;

        private Canvas canvas_;

        protected override void OnEnable()
        {
            base.OnEnable();
            canvas_ = GetComponent<Canvas>();
            SetScaleWithScreenSize();
        }

        protected override void OnDisable()
        {
            SetScaleFactor(1);
            base.OnDisable();
        }

        /// <summary>
        /// Update the scale and size for the canvas/panel/etc.
        /// </summary>
        private void Update()
        {
            if (canvas_ == null || !canvas_.isRootCanvas)
            {
                return;
            }

            if (canvas_.renderMode == RenderMode.WorldSpace)
            {
                return;
            }

            SetScaleWithScreenSize();
        }
        
        private void SetScaleWithScreenSize()
        {
            // Example: a 2560×960 window with matchWidthOrHeight 0.5 gives log2(2) = 1 and log2(1)
            // = 0, averaging 0.5, so the factor is 2^0.5 ≈ 1.41.
            var logWidth = Mathf.Log(Screen.width / referenceResolution.x, K_LOG_BASE);
            var logHeight = Mathf.Log(Screen.height / referenceResolution.y, K_LOG_BASE);
            var logWeightedAverage = Mathf.Lerp(logWidth, logHeight, matchWidthOrHeight);
            var scaleFactor = Mathf.Pow(K_LOG_BASE, logWeightedAverage);

            SetScaleFactor(scaleFactor);
        }

        private void SetScaleFactor(float scaleFactor)
        {
            // Exact float comparison, so any tiny change in the computed factor is still applied.
            if (scaleFactor == prevScaleFactor_)
            {
                return;
            }

            canvas_.scaleFactor = scaleFactor;
            prevScaleFactor_ = scaleFactor;
        }
    }




}
