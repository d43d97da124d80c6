/*
 * Three column positions, Left through Right, valued zero to two.
 */
namespace TorlaNor
{
    public enum RoomPresetListColumn{
        Left,
        Middle,
        Right
    }
}
