/*
 * Wraps a layer behaviour in an IRingMenuLayer.
 */
namespace TorlaNor
{
    public interface IRingMenuLayerFactory
    {
        IRingMenuLayer CreateRingMenuLayer(IRingMenuLayerBehaviour ringMenuLayerBehaviour);
    }
}
