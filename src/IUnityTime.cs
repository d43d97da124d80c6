/*
 * Exposes a single time value through a lowercase read-only property.
 */
namespace TorlaNor
{
    public interface IUnityTime{
        float time{get;}
    }
}
