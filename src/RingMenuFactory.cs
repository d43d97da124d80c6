/*
 * Default factory that builds a RingMenu from its view and the transport controller, using the
 * default layer factory.
 */
namespace TorlaNor {
    public class RingMenuFactory : IRingMenuFactory {
        public IRingMenu CreateRingMenu(IRingMenuBehaviour ringMenuBehaviour, ITransportController transportController) {
            return new RingMenu(ringMenuBehaviour, transportController);
        }
    }
}
