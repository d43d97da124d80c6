/*
 * Three headset or controller families, valued 0 to 2 in order.
 */
namespace TorlaNor
{
    public enum VrHardwareType
    {
        RiftTouch,
        Vive,
        Quest
    }
}
