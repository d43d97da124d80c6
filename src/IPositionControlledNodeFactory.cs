/*
 * Creates an interaction node from a position controller wrapped in an exclusive resource.
 */
namespace TorlaNor
{
    public interface IPositionControlledNodeFactory
    {
        IInteractionNode Create(IExclusiveResource<IPositionController> exclusivePositionController);
    }
}
