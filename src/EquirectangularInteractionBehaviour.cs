/*
 * Lets the user drag a marker over a canvas rectangle and scroll to change its distance,
 * converting the marker's canvas-local position to azimuth, elevation and distance and back.
 * Pointer and scroll callbacks go to a moderator built in Awake, and Update hands it each frame's
 * time. The moderator decides when UpdateSphericalPosition runs and when TouchPosition and
 * ReleasePosition are raised. UpdateSphericalPosition reads mouse and wheel input and raises
 * SphericalChanged, while the Spherical setter places the marker and scales visualRoot. Canvas
 * must be assigned before any drag, because ScreenPointPosition reads it.
 */
using System;
using UnityEngine;
using TorlaNor.Core;

namespace TorlaNor
{
    public class EquirectangularInteractionBehaviour : MonoBehaviour, IPositionBehaviour, IEquirectangularInteractionBehaviour
    {
        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscribers does not
        /// throw a null reference exception.
        /// </summary>
        public event Action TouchPosition = () => { };

        public event Action ReleasePosition = () => { };

        public event Action<Vector3> CartesianChanged = (position) => { };

        public event Action SphericalChangedFromInteraction = () => { };

        public event Action<SphericalCoordinates> SphericalChanged = (polar) => { };

        [SerializeField]
        private GameObject visualRoot;

        //----------------------------------------------------------------------

        public Canvas Canvas { private get; set; }

        //----------------------------------------------------------------------

        private Vector3 offset_;
        /// <summary>
        /// Current distance, written by the Spherical setter and stepped by the wheel in
        /// UpdateSphericalPosition.
        /// </summary>
        private float distance_;

        /// <summary>
        /// Amount added or removed per frame of wheel movement, and also the lower clamp for
        /// distance_.
        /// </summary>
        [RangeAttribute(0.1f, 1f)]
        [SerializeField] float scrollSens = 0.25f;

        //----------------------------------------------------------------------

        [SerializeField]
        private EquirectangularSourceBehaviour equirectangularSourceBehaviour;
        private EquirectangularInteractionModerator equirectangularInteractionModerator_;

        //----------------------------------------------------------------------

        private void Awake()
        {
            // Created in Awake so it exists before Update or any pointer callback reaches it.
            equirectangularInteractionModerator_ = new EquirectangularInteractionModerator(this);
        }

        //----------------------------------------------------------------------
        //----------------------------------------------------------------------

        public bool DraggingMode
        {
            // Hides the cursor while dragging. On entry it stores the gap between mouse and
            // marker, so the marker keeps that gap instead of jumping under the cursor: marker
            // (100,50) and mouse (110,40) give offset (10,-10), then mouse (210,40) yields
            // (200,50).
            set
            { 
                Cursor.visible = !value;
                if (value)
                {
                    equirectangularSourceBehaviour.ShowMiniInformationPanel();
                    offset_ = (Vector3)ScreenPointPosition() - transform.localPosition;
                }
                else equirectangularSourceBehaviour.HideMiniInformationPanel();
            }
        }

        /// <summary>
        /// Called by the moderator when a drag or scroll session starts.
        /// </summary>
        public void SendTouchPosition()
        {
            TouchPosition();
        }

        public void SendReleasePosition()
        {
            ReleasePosition();
        }
        //----------------------------------------------------------------------

        private const float MIN_AZIMUTH = -180;
        private const float MAX_AZIMUTH = 180;

        private const float MIN_ELEVATION = -90;
        private const float MAX_ELEVATION = 90;

        /// <summary>
        /// The screen constants span 800 by 400 canvas units against 360 by 180 degrees, the same
        /// 2:1 proportion on both axes.
        /// </summary>
        private const float MIN_SCREEN_WIDTH = -400;
        private const float MAX_SCREEN_WIDTH = 400;

        private const float MIN_SCREEN_HEIGHT = -200;
        private const float MAX_SCREEN_HEIGHT = 200;

        /// <summary>
        /// minScale applies at the far distance of 30 and maxScale at distance 1 in the Spherical
        /// setter.
        /// </summary>
        [RangeAttribute(0.5f, 1f)]
        [SerializeField] float minScale = 0.6f;

        [RangeAttribute(0.5f, 1f)]
        [SerializeField] float maxScale = 1f;
        //----------------------------------------------------------------------

        public void UpdateSphericalPosition()
        {
            // Moves the marker to the end of its parent's child order while it is being
            // positioned.
            transform.SetAsLastSibling();

            // Only the sign of the wheel axis is used, so each frame with wheel input changes
            // distance by exactly scrollSens.
            if (Input.GetAxis("Mouse ScrollWheel") > 0) distance_ += scrollSens;
            else if (Input.GetAxis("Mouse ScrollWheel") < 0) distance_ -= scrollSens;

            // With the default scrollSens of 0.25, distance stays between 0.25 and 30.
            distance_ = Mathf.Clamp(distance_, scrollSens, 30);

            // While the left button is held the marker follows the mouse minus offset_; otherwise,
            // as when only scrolling, the current position is kept and only distance changes.
            Vector3 position = Input.GetMouseButton(0) ? (Vector3)ScreenPointPosition() - offset_ : transform.localPosition;

            // Each screen range is remapped onto the matching angle range through
            // MathUtility.Remap.
            float azimuth = MathUtility.Remap(position.x, MIN_SCREEN_WIDTH, MAX_SCREEN_WIDTH, MIN_AZIMUTH, MAX_AZIMUTH);
            float elevation = MathUtility.Remap(position.y, MIN_SCREEN_HEIGHT, MAX_SCREEN_HEIGHT, MIN_ELEVATION, MAX_ELEVATION);

            // The marker's transform is not moved here; localPosition changes only through the
            // Spherical setter.
            SphericalChanged(new SphericalCoordinates(azimuth, elevation, distance_));
            SphericalChangedFromInteraction();
        }
        //----------------------------------------------------------------------

        void Update()
        {
            // Passes frame time so the moderator can count down the scroll release delay.
            equirectangularInteractionModerator_.Update(Time.deltaTime);
        }

        public void OnPointerDown()
        {
            equirectangularInteractionModerator_.OnPointerDown();
        }

        public void OnPointerUp()
        {     
            equirectangularInteractionModerator_.OnPointerUp();
        }

        //----------------------------------------------------------------------

        Vector2 ScreenPointPosition()
        {
            // Converts the mouse screen position into the canvas rectangle's local space, using
            // the canvas camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Canvas.transform as RectTransform, 
                                                                    Input.mousePosition,
                                                                    Canvas.worldCamera, 
                                                                    out var screenPosition);
            return screenPosition;
        }
        //----------------------------------------------------------------------
        //----------------------------------------------------------------------

        public SphericalCoordinates Spherical
        {
            set
            {
                // Reverse of the mapping in UpdateSphericalPosition: angles go back to
                // canvas-local x and y, with z fixed at 0.
                transform.localPosition = new Vector3 (  MathUtility.Remap(value.Azimuth, MIN_AZIMUTH,   MAX_AZIMUTH,  MIN_SCREEN_WIDTH, MAX_SCREEN_WIDTH),
                                                         MathUtility.Remap(value.Elevation, MIN_ELEVATION, MAX_ELEVATION,  MIN_SCREEN_HEIGHT, MAX_SCREEN_HEIGHT),
                                                         .0f);
                // Scales only x and y with distance, remapped from the range 1 to 30 onto maxScale
                // down to minScale; z stays 1.
                visualRoot.transform.localScale = new Vector3 (MathUtility.Remap(value.Distance, 1, 30, maxScale, minScale ),
                                                               MathUtility.Remap(value.Distance, 1, 30, maxScale, minScale ),
                                                               1f);
                // Syncing distance_ makes the next wheel step start from the externally set
                // distance.
                distance_ = value.Distance;
            }
        }

        /// <summary>
        /// While true, the moderator does not start a new drag or scroll from idle.
        /// </summary>
        public bool IsPositioning { get; set; }

        //Unity calls these functions from TriggerEvent
        //-------------------------------------------------------------------------
        //-------------------------------------------------------------------------

        public void UnityEventOnScroll()
        {
            // Starts or extends a scroll session in the moderator.
            equirectangularInteractionModerator_.OnScroll();
        }
    }
}
