/*
 * Represents one interaction hand and the channel selection it currently holds, raising
 * SelectionChanged only when Select receives a different selection.
 */
namespace TorlaNor.Core
{
    public class Hand: IHand
    {
        public Hand(InteractionHand interactionHand)
        {
            InteractionHand = interactionHand;
        }
        public InteractionHand InteractionHand { get; private set; }
        public IHandSelection Selection { get; private set; }

        public event System.Action SelectionChanged;

        public void Select(IHandSelection selection)
        {
            // This is a reference comparison. Re-selecting the current selection raises nothing,
            // while passing null clears it and raises the event.
            if (Selection == selection)
            {
                return;
            }

            Selection = selection;
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
    }
}
