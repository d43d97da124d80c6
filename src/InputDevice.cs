/*
 * Wraps one SteamVR tracked controller. It reads buttons and axes from the SteamVR controller
 * device and picks the raycast origin, overlay, visual and info behaviours and touchpad
 * description that match the headset model. It also drives haptic pulses. Each Update refreshes
 * the device from the tracked object's index and caches touchpad press transitions in
 * TouchpadActionState. Hardware detection runs in Start and again on each read of the overlay,
 * device info or touchpad description. Button properties return false while no device is assigned;
 * the axes and haptics use the device directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorlaNor;
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.XR;
using Valve.VR;
using Hand = TorlaNor.Core.Hand;

namespace TorlaNor
{
    public class InputDevice : MonoBehaviour, IInputDevice, IInputDevicePhysics
    {
        /// <summary>
        /// The hand this controller serves. IsThis reads it on every call to choose the pointer
        /// tag.
        /// </summary>
        [SerializeField]
        private InteractionHand hand = InteractionHand.Left;

        [Header("SteamVR:")]
        [SerializeField]
        private SteamVR_TrackedObject trackedObject;
        [SerializeField]
        private Transform raycastOriginTransformRift;
        [SerializeField]
        private Transform raycastOriginTransformVive;
        [SerializeField]
        private Transform raycastOriginTransformQuest;
        
        [SerializeField]
        private GameObject riftOverlay;
        [SerializeField]
        private GameObject viveOverlay;
        [SerializeField]
        private GameObject questOverlay;

        [SerializeField]
        private DeviceVisualStateBehaviour riftVisualBehaviour;
        [SerializeField]
        private DeviceVisualStateBehaviour viveVisualBehaviour;
        [SerializeField]
        private DeviceVisualStateBehaviour questVisualBehaviour;
        
        [SerializeField]
        private DeviceInfoBehaviour riftDeviceInfoBehaviour;
        [SerializeField]
        private DeviceInfoBehaviour viveDeviceInfoBehaviour;
        [SerializeField]
        private DeviceInfoBehaviour questDeviceInfoBehaviour;
        
        [SerializeField]
        private TouchpadDescription riftTouchpadDesc;
        [SerializeField]
        private TouchpadDescription viveTouchpadDesc;
        [SerializeField]
        private TouchpadDescription questTouchpadDesc;

        /// <summary>
        /// Distance along the origin's forward axis from the origin transform to the ray start.
        /// </summary>
        private const float RAY_START_DISTANCE = 0.01f;
        /// <summary>
        /// Strength passed to TriggerHapticPulse on each tick of the continuous coroutine, which
        /// repeats every HAPTIC_FEEDBACK_CONTINUOUS_INTERVAL seconds.
        /// </summary>
        private const ushort HAPTIC_FEEDBACK_CONTINUOUS_STRENGTH = 200;
        private const float HAPTIC_FEEDBACK_CONTINUOUS_INTERVAL = 0.011f;
        /// <summary>
        /// The pulse coroutine sends this strength once per frame until
        /// HAPTIC_FEEDBACK_PULSE_LENGTH seconds of frame time have passed.
        /// </summary>
        private const ushort HAPTIC_FEEDBACK_PULSE_STRENGTH = 3999;
        private const float HAPTIC_FEEDBACK_PULSE_LENGTH = .04f;
        
        private GameObject deviceDependedOverlay_;
        /// <summary>
        /// Holds an entry for a device while its continuous haptic coroutine runs, which blocks a
        /// second start for that device. Start and stop both look up the current Device, so they
        /// pair up only while the device stays the same.
        /// </summary>
        private readonly Dictionary<SteamVR_Controller.Device, Coroutine> activeHapticCoroutines = new Dictionary<SteamVR_Controller.Device, Coroutine>();
        private IHand hand_;

        /// <summary>
        /// Null until AssignDevice sees a valid tracked index. Once set, it is replaced on later
        /// assignments and never cleared.
        /// </summary>
        private SteamVR_Controller.Device Device { get; set; }
        public ICachedInputAction TouchpadActionState { get; private set; }
        public VrHardwareType VrHardware { get; private set; }
        /// <summary>
        /// The trigger reads Axis1 and the touchpad reads Axis0. Neither checks Device for null, so
        /// callers need Ready() to be true first.
        /// </summary>
        public Vector2 TriggerAxis => Device.GetAxis(EVRButtonId.k_EButton_Axis1);
        public Vector2 Axis => Device.GetAxis(EVRButtonId.k_EButton_Axis0);
        public IAutomationModeTouchpadBehaviour AutomationModeTouchpadBehaviour =>
            TouchpadDescription.AutomationModeTouchpadBehaviour;

        /// <summary>
        /// Reruns hardware detection before returning, so the overlay follows the current
        /// XRDevice.model.
        /// </summary>
        private GameObject DeviceDependedOverlay
        {
            get
            {
                CheckVrHardware();
                return deviceDependedOverlay_;
            }
        }

        /// <summary>
        /// Uses the stored VrHardware without detecting again. Any value other than RiftTouch or
        /// Vive falls back to the Quest origin.
        /// </summary>
        public Vector3 ForwardVector
        {
            get
            {
                switch (VrHardware)
                {
                    case VrHardwareType.RiftTouch:
                        return Vector3.Normalize(raycastOriginTransformRift.rotation * Vector3.forward);
                    case VrHardwareType.Vive:
                        return Vector3.Normalize(raycastOriginTransformVive.rotation * Vector3.forward);
                    case VrHardwareType.Quest:
                    default:
                        return Vector3.Normalize(raycastOriginTransformQuest.rotation * Vector3.forward);
                }
            }
        }

        /// <summary>
        /// Starts the ray RAY_START_DISTANCE ahead of the origin. For example, an origin at (0,1,0)
        /// facing +z gives (0,1,0.01).
        /// </summary>
        public Vector3 Position
        {
            get
            {
                switch (VrHardware)
                {
                    case VrHardwareType.RiftTouch:
                        return raycastOriginTransformRift.position +
                               raycastOriginTransformRift.rotation * Vector3.forward * RAY_START_DISTANCE;
                    case VrHardwareType.Vive:
                        return raycastOriginTransformVive.position +
                               raycastOriginTransformVive.rotation * Vector3.forward * RAY_START_DISTANCE;
                    case VrHardwareType.Quest:
                    default:
                        return raycastOriginTransformQuest.position +
                               raycastOriginTransformQuest.rotation * Vector3.forward * RAY_START_DISTANCE;
                }
            }
        }

        /// <summary>
        /// Built once, from the hand value at the first read. A later SetInteractionHand changes
        /// IsThis but not this object.
        /// </summary>
        public IHand Hand => hand_ ?? (hand_ = new Hand(hand));

        /// <summary>
        /// Unlike the device info and touchpad description, this reads the stored VrHardware
        /// without detecting again.
        /// </summary>
        public IDeviceVisualStateBehaviour VisualStateBehaviour
        {
            get
            {
                switch (VrHardware)
                {
                    case VrHardwareType.RiftTouch:
                        return riftVisualBehaviour;
                    case VrHardwareType.Vive:
                        return viveVisualBehaviour;
                    case VrHardwareType.Quest:
                    default:
                        return questVisualBehaviour;
                }
            }
        }

        public IDeviceInfoBehaviour DeviceInfoBehaviour
        {
            get
            {
                CheckVrHardware();

                switch (VrHardware)
                {
                    case VrHardwareType.RiftTouch:
                        return riftDeviceInfoBehaviour;
                    case VrHardwareType.Vive:
                        return viveDeviceInfoBehaviour;
                    case VrHardwareType.Quest:
                    default:
                        return questDeviceInfoBehaviour;
                }
            }
        }

        public ITouchpadDescription TouchpadDescription
        {
            get
            {
                CheckVrHardware();

                switch (VrHardware)
                {
                    case VrHardwareType.RiftTouch:
                        return riftTouchpadDesc;
                    case VrHardwareType.Vive:
                        return viveTouchpadDesc;
                    case VrHardwareType.Quest:
                    default:
                        return questTouchpadDesc;
                }
            }
        }

        /// <summary>
        /// Depends on the active overlay having a fixed child path: first child, then its second
        /// child, then that child's first child.
        /// </summary>
        public GameObject DeviceHandle => DeviceDependedOverlay.transform.GetChild(0).GetChild(1).GetChild(0).gameObject;

        /// <summary>
        /// GetPress reports a held button. GetPressDown and GetPressUp are true only in the frame
        /// of the transition. All of these return false with no Device.
        /// </summary>
        public bool ContinuousPressTrigger => Device != null && Device.GetPress(EVRButtonId.k_EButton_SteamVR_Trigger);

        public bool PressedDownTrigger => Device != null && Device.GetPressDown(EVRButtonId.k_EButton_SteamVR_Trigger);

        public bool PressedUpTrigger => Device != null && Device.GetPressUp(EVRButtonId.k_EButton_SteamVR_Trigger);

        public bool ContinuousPressGrip => Device != null && Device.GetPress(EVRButtonId.k_EButton_Grip);

        public bool PressedDownGrip => Device != null && Device.GetPressDown(EVRButtonId.k_EButton_Grip);

        public bool PressedUpGrip => Device != null && Device.GetPressUp(EVRButtonId.k_EButton_Grip);

        public bool PressedTouchpad => Device != null && Device.GetPress(EVRButtonId.k_EButton_SteamVR_Touchpad);

        /// <summary>
        /// Kept private; other code sees touchpad presses through TouchpadActionState.
        /// </summary>
        private bool PressedDownTouchpad => Device != null && Device.GetPressDown(EVRButtonId.k_EButton_SteamVR_Touchpad);

        public bool PressedUpTouchpad => Device != null && Device.GetPressUp(EVRButtonId.k_EButton_SteamVR_Touchpad);

        public bool TouchedTouchpad => Device != null && Device.GetTouch(EVRButtonId.k_EButton_SteamVR_Touchpad);
        
        public bool ContinuousPressMenuButton => Device != null && Device.GetPress(EVRButtonId.k_EButton_ApplicationMenu);
        public bool PressedDownMenuButton => Device != null && Device.GetPressDown(EVRButtonId.k_EButton_ApplicationMenu);
        public bool PressedUpMenuButton => Device != null && Device.GetPressUp(EVRButtonId.k_EButton_ApplicationMenu);

        /// <summary>
        /// TouchpadActionState is created in Awake, so it exists before any Start or Update reads
        /// it.
        /// </summary>
        private void Awake()
        {
            TouchpadActionState = new CachedInputAction();
        }

        private void Start()
        {
            // Device can still be null here if the tracked object has no index yet; Update keeps
            // retrying.
            AssignDevice();
            CheckVrHardware();
        }

        private void Update()
        {
            // The device is refreshed before caching, so this frame's input comes from the current
            // index.
            AssignDevice();
            CacheInputStates();
        }

        /// <summary>
        /// Forwards only transitions. If a press-down and a press-up land in the same frame, they
        /// are applied in that order.
        /// </summary>
        private void CacheInputStates()
        {
            if (PressedDownTouchpad)
            {
                TouchpadActionState.PressDown();
            }

            if (PressedUpTouchpad)
            {
                TouchpadActionState.PressUp();
            }
        }
        
        /// <summary>
        /// Matches the lower-cased model against rift, vive and quest in that order. A null or
        /// unrecognised model is treated as Quest. Each branch switches on its own overlay and
        /// switches off the other two.
        /// </summary>
        private void CheckVrHardware()
        {  
            string model = XRDevice.model;
            
            if (model == null)
            {
                model = "";
            }

            model = model.ToLower();
            
            if (model.Contains("rift"))
            {
                VrHardware = VrHardwareType.RiftTouch;
                riftOverlay.SetActive(true);
                viveOverlay.SetActive(false);
                questOverlay.SetActive(false);
                deviceDependedOverlay_ = riftOverlay;
            }
            else if (model.Contains("vive"))
            {
                VrHardware = VrHardwareType.Vive;
                riftOverlay.SetActive(false);
                viveOverlay.SetActive(true);
                questOverlay.SetActive(false);
                deviceDependedOverlay_ = viveOverlay;
            }
            else if (model.Contains("quest"))
            {
                VrHardware = VrHardwareType.Quest;
                riftOverlay.SetActive(false);
                viveOverlay.SetActive(false);
                questOverlay.SetActive(true);
                deviceDependedOverlay_ = questOverlay;
            }
            else
            {
                VrHardware = VrHardwareType.Quest;
                riftOverlay.SetActive(false);
                viveOverlay.SetActive(false);
                questOverlay.SetActive(true);
                deviceDependedOverlay_ = questOverlay;
            }
        }

        private void AssignDevice()
        {
            // With no index the method returns early, and any earlier Device is kept.
            if (trackedObject.index == SteamVR_TrackedObject.EIndex.None)
            {
                return;
            }
            
            Device = SteamVR_Controller.Input((int)trackedObject.index);
        }

        public void SetInteractionHand(InteractionHand whichHand)
        {
            hand = whichHand;
        }

        public bool Ready()
        {
            return Device != null;
        }

        public bool IsThis(GameObject go)
        {
            // Matches the object by tag. Any hand value other than Left or Right returns false.
            switch (hand)
            {
                case InteractionHand.Left:
                    return go.CompareTag("LeftPointer");
                case InteractionHand.Right:
                    return go.CompareTag("RightPointer");
                default:
                    return false;
            }
        }

        public void StartHapticFeedback()
        {
            // Needs an assigned Device, because a Dictionary throws on a null key. A repeated call
            // for the same device does nothing.
            if (activeHapticCoroutines.ContainsKey(Device))
            {
                return;
            }

            var coroutine = StartCoroutine(ContinuousHapticFeedbackCoroutine());
            
            activeHapticCoroutines.Add(Device, coroutine);
        }

        public void StopHapticFeedback()
        {
            if (!activeHapticCoroutines.ContainsKey(Device))
            {
                return;
            }
            
            // Stops the coroutine before dropping its entry, so a later start can begin a fresh
            // one.
            StopCoroutine(activeHapticCoroutines[Device]);
            activeHapticCoroutines.Remove(Device);
        }
        
        private IEnumerator ContinuousHapticFeedbackCoroutine()
        {
            // Runs until StopHapticFeedback stops it.
            while (true)
            {
                Device.TriggerHapticPulse(HAPTIC_FEEDBACK_CONTINUOUS_STRENGTH, EVRButtonId.k_EButton_Axis0);
                yield return new WaitForSeconds(HAPTIC_FEEDBACK_CONTINUOUS_INTERVAL);
            }
        }

        public void TriggerHapticFeedbackPulse()
        {
            // Each call starts its own untracked coroutine, so overlapping pulses run side by side
            // and cannot be stopped early.
            StartCoroutine(PulseHapticFeedbackCoroutine());
        }

        private IEnumerator PulseHapticFeedbackCoroutine()
        {
            // Adds up frame times, so the number of pulses depends on frame rate. At 90 fps the
            // counter reads 0, 0.011, 0.022 and 0.033, giving four pulses before passing 0.04.
            for (float i = 0f; i < HAPTIC_FEEDBACK_PULSE_LENGTH; i += Time.deltaTime)
            {
                Device.TriggerHapticPulse(HAPTIC_FEEDBACK_PULSE_STRENGTH, EVRButtonId.k_EButton_Axis0);
                yield return null;
            }
        }
    }
}
