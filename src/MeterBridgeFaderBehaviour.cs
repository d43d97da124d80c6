/*
 * Shows a fader level as an image fill, places a zero mark along a rail and raises events for
 * gestures on the fader. Setting Level updates the fill without raising events, while SendLevel
 * stores the value and raises LevelChanged without touching the fill.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class MeterBridgeFaderBehaviour : MonoBehaviour, IFaderBehaviour
    {
        [SerializeField]
        private Image faderImage;
        [SerializeField]
        private RectTransform zero;
        [SerializeField]
        private RectTransform zeroRail;

        /// <summary>
        /// The active scale widens the fader image on x only, from 0.0325 to 0.05, and keeps y and
        /// z the same.
        /// </summary>
        private readonly Vector3 activeScale_ = new Vector3(0.05f, 1.053f, 1f);
        private readonly Vector3 defaultScale_ = new Vector3(0.0325f, 1.053f, 1f);
        private float level_;

        public event Action LevelChanged = () => { };

        public event Action LevelTouched = () => { };

        public event Action LevelReleased = () => { };

        public event Action LevelReset = () => { };

        public bool IsLeveling { get; set; }

        public float Level
        {
            get
            {
                return level_;
            }
            set
            {
                level_ = value;
                // fillAmount is meant for values from 0 to 1, so Level is expected in that range.
                faderImage.fillAmount = value;
            }
        }

        public Transform FaderTransform
        {
            get
            {
                return transform;
            }

        }

        public float ZeroPosition
        {
            set
            {
                // Maps a 0 to 1 value onto the rail around its center; for example, a rail 200
                // high with value 0.75 gives y = 200 × 0.25 = 50, and 0 gives −100.
                zero.transform.localPosition = new Vector3(0.0f, zeroRail.rect.height * (value - 0.5f), 0.0f);
            }
        }

        public void ActiveFaderScale()
        {
            faderImage.transform.localScale = activeScale_;
        }

        public void DefaultFaderScale()
        {
            faderImage.transform.localScale = defaultScale_;
        }

        public void SendLevel(float value)
        {
            // Changes level_ but not faderImage, so the fill stays behind until Level is set.
            level_ = value;
            LevelChanged();
        }

        public void SendLevelTouch()
        {
            LevelTouched();
        }

        public void SendLevelRelease()
        {
            LevelReleased();
        }

        public void SendLevelReset()
        {
            LevelReset();
        }
    }
}
