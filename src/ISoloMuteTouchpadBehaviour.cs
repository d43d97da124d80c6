/*
 * Shows or hides the solo-mute touchpad and sets it to solo or to mute.
 */
namespace TorlaNor
{
    public interface ISoloMuteTouchpadBehaviour
    {
        void Show();
        void Hide();
        void SetSolo();
        void SetMute();
    }
}
