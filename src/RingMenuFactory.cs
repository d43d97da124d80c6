namespace TorlaNor {
    /// <summary>
    /// Default factory for RingMenu, using the default layer factory.
    /// </summary>
    public class RingMenuFactory : IRingMenuFactory {
        public IRingMenu CreateRingMenu(IRingMenuBehaviour ringMenuBehaviour, ITransportController transportController) {
            var ringMenu = new RingMenu(ringMenuBehaviour, transportController);
            return ringMenu;
        }
    }
}
