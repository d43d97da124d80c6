/*
 * Queries both controllers together. Button states can be asked by GameObject, by InteractionHand
 * or with no argument. It also offers combined touchpad checks, left and right tests, and device
 * lookup. IsReady gives one bool for the whole set.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public interface IInputDevices
    {
        /// <summary>
        /// The overload sets differ. PressedUpTrigger has GameObject and hand forms but no
        /// parameterless one. The grip can be asked about a continuous press only by GameObject and
        /// about a release only by hand or with no argument.
        /// </summary>
        bool ContinuousPressTrigger(GameObject go);
        bool PressedDownTrigger(GameObject go);
        bool PressedUpTrigger(GameObject go);
        bool ContinuousPressGrip(GameObject go);
        bool ContinuousPressTrigger(InteractionHand hand);
        /// <summary>
        /// The parameterless overloads take no hand, and a bool result cannot tell the caller which
        /// controller answered.
        /// </summary>
        bool ContinuousPressTrigger();
        bool PressedDownTrigger(InteractionHand hand);
        bool PressedDownTrigger();
        bool PressedUpTrigger(InteractionHand hand);
        bool PressedUpGrip(InteractionHand hand);
        bool PressedUpGrip();
        bool PressTouchpad(InteractionHand hand);
        bool PressTouchpad();
        bool ContinuousPressMenuButton();

        bool PressedDownBothTouchpads();
        bool PressedUpAnyTouchpad();

        bool IsLeft(GameObject gameObject);
        bool IsRight(GameObject gameObject);
        /// <summary>
        /// These take a GameObject, the same kind of object that GetDevice maps to an IInputDevice.
        /// </summary>
        bool IsEitherLeftOrRight(GameObject gameObject);

        IInputDevice GetLeft();
        IInputDevice GetRight();
        IInputDevice GetDevice(GameObject gameObject);
        bool IsReady();
    }
}
