/*
 * Groups one interaction collision and one input device physics as public fields.
 */
namespace TorlaNor
{
    public class InteractionInfo
    {
        public IInteractionCollision InteractionCollision;
        public IInputDevicePhysics InputDevicePhysics;
    }
}
