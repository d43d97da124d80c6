/*
 * Gives access to the ring menu's layer and core behaviours through two getters.
 */
namespace TorlaNor
{
    public interface IRingMenuBehaviour
    {
        IRingMenuLayerBehaviour GetLayer();
        IRingMenuCoreBehaviour GetCore();
    }
}
