/*
 * Tracks a button as Idle or Pressed: it starts Idle, PressDown sets Pressed and PressUp sets
 * Idle, so repeated calls change nothing.
 */
namespace TorlaNor
{
    public class CachedInputAction : ICachedInputAction
    {

        public CachedInputAction()
        {
            State = InputActionState.Idle;
        }

        public InputActionState State { get; private set; }

        public void PressDown()
        {
            State = InputActionState.Pressed;
        }

        public void PressUp()
        {
            State = InputActionState.Idle;
        }
    }
}
