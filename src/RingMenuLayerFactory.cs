/*
 * Creates layers from the behaviour alone, so each one gets the default cursor and item factories.
 */
namespace TorlaNor
{
    public class RingMenuLayerFactory: IRingMenuLayerFactory
    {
        public IRingMenuLayer CreateRingMenuLayer(IRingMenuLayerBehaviour ringMenuLayerBehaviour)
        {
            return new RingMenuLayer(ringMenuLayerBehaviour);
        }
    }
}
