/*
 * Creates interaction nodes through one parameterless method, so nothing is passed in at creation.
 */
namespace TorlaNor
{
    public interface IInteractionNodeFactory
    {
        IInteractionNode CreateEmptyNode();
    }
}
