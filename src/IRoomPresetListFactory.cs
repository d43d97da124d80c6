/*
 * Builds an IRoomPresetList over a list behaviour.
 */
namespace TorlaNor
{
    public interface IRoomPresetListFactory
    {
        IRoomPresetList Create(IRoomPresetListBehaviour behaviour);
    }
}
