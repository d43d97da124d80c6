/*
 * Shows or hides a view with two parameterless calls; the main space fader behaviour extends it.
 */
namespace TorlaNor
{
    public interface IShowableBehaviour
    {
        void Show();
        void Hide();
    }
}
