/*
 * Raises a parameterless event; the empty initial handler lets Invoke run with no subscribers.
 */
namespace TorlaNor
{
    public class EventList : IEventList
    {
        public event Event Event = () => { };

        public EventList()
        { 
        }

        public void Invoke()
        {
            Event();
        }
    }
}
