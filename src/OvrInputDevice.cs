/*
 * Adapts one Oculus controller, chosen by the serialized controller type, to the device and
 * physics interfaces by mapping OVRInput buttons, touches and axes to properties. The thumbstick
 * stands in for a touchpad: each frame Update records its press and release edges into
 * TouchpadActionState. Position and ForwardVector come from the raycast origin transform, and
 * haptics play through coroutines on the left or right OVR channel depending on the controller
 * type.
 */
using System.Collections.Generic;
using System.Collections;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class OvrInputDevice : MonoBehaviour, IInputDevice, IInputDevicePhysics
    {
        [Header("OculusVR:")]
        [SerializeField]
        private OVRInput.Controller ovrDeviceType;

        [SerializeField]
        private DeviceVisualStateBehaviour ovrVisualBehaviour;

        [SerializeField]
        private DeviceInfoBehaviour ovrDeviceInfoBehaviour;

        [SerializeField]
        private TouchpadDescription ovrTouchpadDesc;

        [SerializeField]
        private Transform ovrRaycastOriginTransform;

        [SerializeField]
        private GameObject ovrDeviceHandle;

        [SerializeField]
        private InteractionHand hand = InteractionHand.Left;

        private const float RAY_START_DISTANCE = 0.01f;
        private const int HAPTIC_FEEDBACK_STRENGTH = 60;
        private const float HAPTIC_FEEDBACK_PULSE_LENGTH = 0.04f;

        private OVRHapticsClip hapticsClipContinuous_;
        private OVRHapticsClip hapticsClipPulse_;

        /// <summary>
        /// Keyed by controller type, and this instance only ever uses its own ovrDeviceType as key,
        /// so the dictionary holds zero or one entry and at most one continuous coroutine runs per
        /// component.
        /// </summary>
        private readonly Dictionary<OVRInput.Controller, Coroutine>
            activeHapticCoroutines = new Dictionary<OVRInput.Controller, Coroutine>();

        private IHand hand_;
        public ICachedInputAction TouchpadActionState { get; private set; }
        public VrHardwareType VrHardware { get; private set; }

        public bool ContinuousPressTrigger => OVRInput.Get(OVRInput.Button.PrimaryIndexTrigger, ovrDeviceType);
        public bool PressedDownTrigger => OVRInput.GetDown(OVRInput.Button.PrimaryIndexTrigger, ovrDeviceType);
        public bool PressedUpTrigger => OVRInput.GetUp(OVRInput.Button.PrimaryIndexTrigger, ovrDeviceType);
        public bool ContinuousPressGrip => OVRInput.Get(OVRInput.Button.PrimaryHandTrigger, ovrDeviceType);
        public bool PressedDownGrip => OVRInput.GetDown(OVRInput.Button.PrimaryHandTrigger, ovrDeviceType);
        public bool PressedUpGrip => OVRInput.GetUp(OVRInput.Button.PrimaryHandTrigger, ovrDeviceType);
        public bool PressedTouchpad => OVRInput.Get(OVRInput.Button.PrimaryThumbstick, ovrDeviceType);

        private bool PressedDownTouchpad =>
            OVRInput.GetDown(OVRInput.Button.PrimaryThumbstick, ovrDeviceType);

        public bool PressedUpTouchpad =>
            OVRInput.GetUp(OVRInput.Button.PrimaryThumbstick, ovrDeviceType);

        public bool TouchedTouchpad =>
            OVRInput.Get(OVRInput.Touch.PrimaryThumbstick, ovrDeviceType);

        public bool ContinuousPressMenuButton => OVRInput.Get(OVRInput.Button.Two, ovrDeviceType);

        public bool PressedDownMenuButton => OVRInput.GetDown(OVRInput.Button.Two, ovrDeviceType);
            
        public bool PressedUpMenuButton => OVRInput.GetUp(OVRInput.Button.Two, ovrDeviceType);

        /// <summary>
        /// The trigger is one-dimensional, so its pull value goes into x and y is always zero.
        /// </summary>
        public Vector2 TriggerAxis => new Vector2(OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, ovrDeviceType), 0.0f);
        public Vector2 Axis => OVRInput.Get(OVRInput.Axis2D.PrimaryThumbstick, ovrDeviceType);

        public IDeviceInfoBehaviour DeviceInfoBehaviour => ovrDeviceInfoBehaviour;

        public IDeviceVisualStateBehaviour VisualStateBehaviour => ovrVisualBehaviour;

        public ITouchpadDescription TouchpadDescription => ovrTouchpadDesc;

        public IHand Hand => hand_ ?? ( hand_ = new Hand(hand) );

        public GameObject DeviceHandle => ovrDeviceHandle;
        /// <summary>
        /// Rotating world forward by the origin's rotation gives the transform's forward axis;
        /// normalizing keeps it unit length.
        /// </summary>
        public Vector3 ForwardVector => Vector3.Normalize(ovrRaycastOriginTransform.rotation * Vector3.forward);
        /// <summary>
        /// The ray starts 0.01 units ahead of the origin along that axis, e.g. an origin at (0, 1,
        /// 0) facing +z gives (0, 1, 0.01).
        /// </summary>
        public Vector3 Position => ovrRaycastOriginTransform.position + ovrRaycastOriginTransform.rotation * Vector3.forward * RAY_START_DISTANCE;

        private void Awake()
        {
            TouchpadActionState = new CachedInputAction();
            SetHapticClips(HAPTIC_FEEDBACK_STRENGTH);
        }

        private void Update()
        {

            // Down and up are checked independently, so a press and release reported in the same
            // frame are both recorded, down first.
            if (PressedDownTouchpad)
            {
                TouchpadActionState.PressDown();
            }

            if (PressedUpTouchpad)
            {
                TouchpadActionState.PressUp();
            }
        }

        public bool IsThis(GameObject go)
        {
            // Only the left and right hands map to pointer tags; any other enum value returns
            // false.
            switch (hand)
            {
                case InteractionHand.Left:
                    return go.CompareTag("LeftPointer");
                case InteractionHand.Right:
                    return go.CompareTag("RightPointer");
            }

            return false;
        }

        public bool Ready()
        {
           return OVRInput.IsControllerConnected(ovrDeviceType);
        }

        /// <summary>
        /// Changes the hand IsThis checks; Hand keeps the value it was created with.
        /// </summary>
        public void SetInteractionHand(InteractionHand whichHand)
        {
            hand = whichHand;
        }

        private void SetHapticClips(int hapticFeedbackStrength)
        {
            //continuous
            hapticsClipContinuous_ = new OVRHapticsClip(hapticFeedbackStrength);
            // The continuous clip uses strength 60 both as its capacity and its single sample,
            // while the pulse clip uses 255 for both.
            hapticsClipContinuous_.WriteSample((byte)hapticFeedbackStrength);
            
            //pulse 
            hapticsClipPulse_ = new OVRHapticsClip(255);
            hapticsClipPulse_.WriteSample((byte)255);
        }

        public void StartHapticFeedback()
        {
            // A second start while one is running is ignored, so repeated calls do not stack
            // coroutines.
            if (activeHapticCoroutines.ContainsKey(ovrDeviceType))
            {
                return;
            }

            var coroutine = StartCoroutine(HapticFeedbackCoroutine());
            activeHapticCoroutines.Add(ovrDeviceType, coroutine);
        }

        public void StopHapticFeedback()
        {
            if (!activeHapticCoroutines.ContainsKey(ovrDeviceType))
            {
                return;
            }

            StopCoroutine(activeHapticCoroutines[ovrDeviceType]);
            activeHapticCoroutines.Remove(ovrDeviceType);
        }

        /// <summary>
        /// Re-preempts the continuous clip on the matching channel every frame until
        /// StopHapticFeedback stops the coroutine; any controller other than LTouch goes to the
        /// right channel.
        /// </summary>
        private IEnumerator HapticFeedbackCoroutine()
        {
            while (true)
            {
                if (ovrDeviceType == OVRInput.Controller.LTouch)
                {
                    OVRHaptics.LeftChannel.Preempt(hapticsClipContinuous_);
                }
                else
                {
                    OVRHaptics.RightChannel.Preempt(hapticsClipContinuous_);
                }
                yield return null;
            }
        }

        public void TriggerHapticFeedbackPulse()
        {
            // Pulses are not tracked in the dictionary, so each call starts an independent
            // coroutine that StopHapticFeedback does not end.
            StartCoroutine(PulseHapticFeedbackCoroutine());
        }
        
        private IEnumerator PulseHapticFeedbackCoroutine()
        {
            float feedbackTime = 0.0f;
            // Time is added after each yield, so the clip is sent at least once and then every
            // frame until 0.04 seconds of frame time pass; at about 11 ms per frame it is sent at
            // 0, 11, 22 and 33 ms and stops at 44 ms.
            while (feedbackTime < HAPTIC_FEEDBACK_PULSE_LENGTH)
            {
                if (ovrDeviceType == OVRInput.Controller.LTouch)
                {
                    OVRHaptics.LeftChannel.Preempt(hapticsClipPulse_);
                }
                else
                {
                    OVRHaptics.RightChannel.Preempt(hapticsClipPulse_);
                }
                yield return null;
                feedbackTime += Time.deltaTime;
            }
        }

        public IAutomationModeTouchpadBehaviour AutomationModeTouchpadBehaviour => TouchpadDescription.AutomationModeTouchpadBehaviour;
    }
}
