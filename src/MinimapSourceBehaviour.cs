/*
 * Places one source marker on the minimap and keeps its line indicators, hand-selection markers
 * and highlight in step with it. Setting Spherical puts the marker at Range from its parent and a
 * separate hook object at radius 1 under the main sources parent. It then redraws every indicator
 * from the marker's point on the minimap plane. Drag input goes the other way:
 * SetMinimapSourcePosition turns the input device position into a scaled Cartesian position and
 * raises CartesianChanged, leaving the position update to that event's handlers.
 * SetMainSourcesParent and SetPlane must be called before Spherical is first set, because that
 * setter reads what both store.
 */
using System;
using TorlaNor.Core;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;

namespace TorlaNor
{
    /// <summary>
    /// This class holds the behaviour for one minimap source.
    /// </summary>
    public class MinimapSourceBehaviour : MonoBehaviour, IMinimapSourceBehaviour
    {
        #region public API
        /// <summary>
        /// Each event starts with an empty handler, so the methods below can raise them without a
        /// null check.
        /// </summary>
        public event Action<AutomationMode> AutomationModeChanged = automationMode => { };
        public event Action<SphericalCoordinates> SphericalChanged = polar => { };
        public event Action<Vector3> CartesianChanged = position => { };
        public event Action<IHand> SelectionChanged = hand => { };
        public event Action VisibilityChanged = () => { };
        public event Action ReleasePosition = () => { };
        public event Action TouchPosition = () => { };
        public event Action ClippingReset = () => { };

        public bool VisibilityToggleEnabled { get; set; }
        public float MeterValue { get; set; }
        public bool IsClipping { get; set; }
        private float Range { get; set; }

        public bool ShowForeignSources
        {
            set => rootGameObject.SetActive(value);
        }

        /// <summary>
        /// Only turns the hand's marker on; DeselectHand turns it off, and values other than Left
        /// and Right change nothing.
        /// </summary>
        public InteractionHand Selection
        {
            set
            {
                switch (value)
                {
                    case InteractionHand.Left:
                        selectionIndicatorLeft.SetActive(true);
                        break;
                    case InteractionHand.Right:
                        selectionIndicatorRight.SetActive(true);
                        break;
                }
            }
        }

        public void DeselectHand(InteractionHand interactionHand)
        {
            switch (interactionHand)
            {
                case InteractionHand.Left:
                    selectionIndicatorLeft.SetActive(false);
                    break;
                case InteractionHand.Right:
                    selectionIndicatorRight.SetActive(false);
                    break;
            }
        }
        
        [Header("Visual representation")]
        [SerializeField] private GameObject binauralSourceObj;
        [SerializeField] private GameObject stereoSourceObj;
        [SerializeField] private TextMesh minimapHighlightName;
        [SerializeField] private MinimapSourceHighlight highlight;
        [SerializeField] private GameObject visualRoot;
        [Header("Indicators")]
        [SerializeField] private GameObject rootGameObject;
        [SerializeField] private GameObject positionIndicator;
        [SerializeField] private LineRenderer heightIndicator;
        [SerializeField] private GameObject selectionIndicatorLeft;
        [SerializeField] private LineRenderer distanceIndicatorLeft;
        [SerializeField] private LineRenderer projectedDistanceIndicatorLeft;

        [SerializeField] private GameObject selectionIndicatorRight;
        [SerializeField] private LineRenderer distanceIndicatorRight;
        [SerializeField] private LineRenderer projectedDistanceIndicatorRight;

        /// <summary>
        /// Created in SetPlane and used by SetIndicatorTransforms to find this source's point on
        /// the minimap plane.
        /// </summary>
        private IPointToPlaneProjector pointToPlaneProjector_;
        private GameObject minimapSourceHooks_;
        /// <summary>
        /// Placed under the scene's MinimapSourceHooks object, not under this source.
        /// </summary>
        private Transform minimapToMainSourceHook_;
        private Transform mainSourcesParent_;
        private Transform minimapPlane_;
        private SphericalCoordinates spherical_;
        /// <summary>
        /// Passed as the offset when projecting onto the plane, and used as the lower clamp bound
        /// in ClampedSourcePosition.
        /// </summary>
        private const float DISTANCE_TO_PLANE = 0.001f;

        public SphericalCoordinates Spherical
        {
            set
            {
                spherical_ = value;
                // The marker uses the current Range as its radius while the hook always uses 1, so
                // the hook carries only the direction relative to the main sources parent.
                transform.FromPolar(transform.parent, value, Range);
                minimapToMainSourceHook_.FromPolar(mainSourcesParent_, value, 1);
                SetIndicatorTransforms();
            }
        }

        public bool IsPositioning { get; set; }

        public string Name
        {
            get => minimapHighlightName.text;
            set => minimapHighlightName.text = value;
        }

        public string Id
        {
            set => highlight.transform.name = value;
        }

        public bool IsSpatialized
        {
            set
            {
                binauralSourceObj.SetActive(value);
                stereoSourceObj.SetActive(!value);
            }
        }

        /// <summary>
        /// Hides the marker, the height and distance lines and the position marker together; the
        /// selection markers keep their own state.
        /// </summary>
        public bool IsVisible
        {
            get => visualRoot.activeSelf;
            set
            {
                visualRoot.SetActive(value);
                heightIndicator.enabled = value;
                positionIndicator.SetActive(value);

                distanceIndicatorLeft.enabled = value;
                distanceIndicatorRight.enabled = value;
                projectedDistanceIndicatorLeft.enabled = value;
                projectedDistanceIndicatorRight.enabled = value;
            }
        }
        #endregion
        #region monobehaviour stuff
        public void Awake()
        {
            // GameObject.Find returns null when no object has this name, and the next line would
            // then throw, so the scene must contain MinimapSourceHooks when this source wakes.
            minimapSourceHooks_ = GameObject.Find("MinimapSourceHooks");
            minimapToMainSourceHook_ = new GameObject("MinimapTransformHook").transform;
            minimapToMainSourceHook_.SetParent(minimapSourceHooks_.transform);
        }
        #endregion
        public void SetRange(float range)
        {
            Range = range;
            // Reuses the last stored spherical coordinates with the new radius; the indicator
            // lines are not redrawn here.
            transform.FromPolar(transform.parent, spherical_, range);
        }

        public void SetMainSourcesParent(Transform mainSourcesParent)
        {
            mainSourcesParent_ = mainSourcesParent;
        }

        public void SetPlane(Transform minimapPlane)
        {
            minimapPlane_ = minimapPlane;
            pointToPlaneProjector_ = new PointToPlaneProjector(minimapPlane.gameObject);
        }
        
        public void ShowHighlight()
        {
            highlight.ShowHighlight();
            highlight.UpdateHighlightPosition();
        }
        
        public void SendPositionTouch()
        {
            TouchPosition();
        }
        
        public void SendPositionRelease()
        {
            ReleasePosition();
        }

        public void HideHighlight()
        {
            highlight.HideHighlight();
        }

        private void SetPosition(Vector3 position)
        {
            CartesianChanged(position);
        }

        /// <summary>
        /// Scales the minimap range by 20/12 and rounds to an integer: a range of 12 gives 20, a
        /// range of 3 gives 5, and a range of 5 gives 8.33, which becomes 8.
        /// </summary>
        private static int GetDistanceRatio(int minimapRange)
        {
            var diffFactor = 20f / 12f;
            var distanceFactor = diffFactor * minimapRange;

            return Mathf.RoundToInt(distanceFactor);
        }

        public void SetMinimapSourcePosition(
            IInputDevicePhysics inputDevicePhysics,
            Transform minimapSourcesParent,
            IMinimapRange minimapRange
            )
        {
            var inputDevicePosition = ClampedSourcePosition(inputDevicePhysics, minimapSourcesParent);
            var minimapSourcePosition = minimapSourcesParent.position;
            var distanceCenterInputDevice = Vector3.Distance(inputDevicePosition, minimapSourcePosition);

            // The device offset from the sources parent, plus the source's forward axis times that
            // offset's length, is multiplied by the distance ratio. For an offset of (0, 0, 0.3),
            // forward (0, 0, 1) and range 12 this is (0, 0, 0.6) * 20 = (0, 0, 12).
            var newPosition =
                (inputDevicePosition - minimapSourcePosition + transform.forward * distanceCenterInputDevice) *
                GetDistanceRatio(minimapRange.Range);

            SetPosition(newPosition);
            highlight.UpdateHighlightPosition();
        }

        /// <summary>
        /// Keeps the device position between 0.001 and 0.3 from the sources parent along the same
        /// direction: a handle 0.5 away is pulled in to 0.3, one 0.1 away stays put. If the handle
        /// sits exactly on the parent, the normalized direction is zero and the parent position
        /// itself comes back.
        /// </summary>
        private static Vector3 ClampedSourcePosition(IInputDevicePhysics inputDevicePhysics,
            Transform minimapSourcesParent)
        {
            var venueSourcePosition = minimapSourcesParent.position;

            var direction = inputDevicePhysics.DeviceHandle.transform.position - venueSourcePosition;
            return venueSourcePosition + direction.normalized * Mathf.Clamp(direction.magnitude, DISTANCE_TO_PLANE, .3f);
        }
        
        public void SelectSource(IHand hand)
        {
            // Clipping is reset and listeners learn the new hand before that hand's marker is
            // shown.
            ClippingReset();
            SelectionChanged(hand);
            Selection = hand.InteractionHand;
        }

        public int VisitorCount { get; set; }

        /// <summary>
        /// Every point is taken from current world positions, and the projector and plane must
        /// already be set through SetPlane.
        /// </summary>
        public void SetIndicatorTransforms()
        {
            // This source's point on the minimap plane; the markers and line ends below are placed
            // on it.
            var pointOnPlane = pointToPlaneProjector_.GetProjectedPoint(gameObject, Vector3.up, DISTANCE_TO_PLANE);

            // The height line runs from its own transform down to that point.
            heightIndicator.SetPosition(0, heightIndicator.transform.position);
            heightIndicator.SetPosition(1, pointOnPlane);

            positionIndicator.transform.position = pointOnPlane;
            // The position marker and both selection markers lie flat on the plane by taking its
            // rotation.
            var minimapPlaneRotation = minimapPlane_.rotation;
            positionIndicator.transform.rotation = minimapPlaneRotation;

            selectionIndicatorLeft.transform.position = pointOnPlane;
            selectionIndicatorLeft.transform.rotation = minimapPlaneRotation;

            selectionIndicatorRight.transform.position = pointOnPlane;
            selectionIndicatorRight.transform.rotation = minimapPlaneRotation;

            // Projected distance lines join the point on the plane to the plane's position, while
            // the distance lines below start at the root object instead.
            projectedDistanceIndicatorLeft.SetPosition(0, pointOnPlane);
            projectedDistanceIndicatorRight.SetPosition(0, pointOnPlane);
            
            var minimapPlanePosition = minimapPlane_.position;
            projectedDistanceIndicatorLeft.SetPosition(1, minimapPlanePosition);
            projectedDistanceIndicatorRight.SetPosition(1, minimapPlanePosition);
            
            var rootTransformPosition = rootGameObject.transform.position;
            distanceIndicatorLeft.SetPosition(0, rootTransformPosition);
            distanceIndicatorLeft.SetPosition(1, minimapPlanePosition);
                
            distanceIndicatorRight.SetPosition(0, rootTransformPosition);
            distanceIndicatorRight.SetPosition(1, minimapPlanePosition);

            // The highlight draws its line to the hook, which marks this source's direction around
            // the main sources parent.
            highlight.SetMainSpaceLinePos(minimapToMainSourceHook_.position);
        }

        public void Dispose()
        {
            // The hook is not a child of this object, so it has to be destroyed on its own.
            Destroy(gameObject);
            Destroy(minimapToMainSourceHook_.gameObject);
        }
    }
}
