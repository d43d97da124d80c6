/*
 * Supplies source behaviours for the main space through one parameterless factory method.
 */
namespace TorlaNor
{
    public interface IMainSpaceSourceListBehaviour
    {
        IMainSpaceSourceBehaviour CreateNewSource();
    }
}
