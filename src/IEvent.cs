/*
 * Declares the parameterless Event delegate and an interface pairing one event with Invoke.
 */
namespace TorlaNor
{
    public delegate void Event();

    public interface IEvent
    {
        event Event Event;
        void Invoke();
    }
}
