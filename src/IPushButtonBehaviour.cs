/*
 * Turns a push button's highlight on and off and exposes its GameObject typed as object, so
 * callers must cast it.
 */
namespace TorlaNor
{
    public interface IPushButtonBehaviour 
    {
        object GameObject { get; }
        void ActivateHighlight();
        void DeactivateHighlight();
    }
}
