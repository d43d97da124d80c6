/*
 * Builds an IRingMenu from the ring menu behaviour and a transport controller.
 */
namespace TorlaNor
{
    public interface IRingMenuFactory
    {
        IRingMenu CreateRingMenu(IRingMenuBehaviour ringMenuBehaviour, ITransportController transportController);
    }
}
