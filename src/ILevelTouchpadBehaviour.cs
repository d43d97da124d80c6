/*
 * Shows or hides the level touchpad display with two parameterless calls.
 */
namespace TorlaNor
{
    public interface ILevelTouchpadBehaviour
    {
        void Show();
        void Hide();
    }
}
