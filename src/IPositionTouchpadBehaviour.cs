/*
 * Shows or hides the position touchpad and selects further, closer or neither.
 */
namespace TorlaNor
{
    public interface IPositionTouchpadBehaviour
    {
        void Show();
        void Hide();
        void SelectFurther();
        void SelectCloser();
        void SelectNone();

    }
}
