/*
 * Builds a preset list around the given behaviour with no other dependencies.
 */
namespace TorlaNor
{
    public class RoomPresetListFactory : IRoomPresetListFactory
    {
        public IRoomPresetList Create(IRoomPresetListBehaviour behaviour)
        {
            return new RoomPresetList(behaviour);
        }
    }
}
