/*
 * Supplies source behaviours for the equirectangular view through one parameterless factory
 * method.
 */
namespace TorlaNor
{
    public interface IEquirectangularViewBehaviour
    {
        IEquirectangularSourceBehaviour CreateNewEquirectangularSource();
    }
}
