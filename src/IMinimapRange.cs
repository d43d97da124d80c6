/*
 * Exposes the minimap range as a read-only int, while IMinimapBehaviour.OnRangeChanged takes the
 * range as a float.
 */
namespace TorlaNor
{
    public interface IMinimapRange
    {
        int Range { get; }

    }
}
