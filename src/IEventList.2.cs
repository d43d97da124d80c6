using TorlaNor.Core;

namespace TorlaNor
{
    public interface IEventList
    {
        /// <summary>
        /// Subscribers are called when Invoke runs.
        /// </summary>
        event Event Event;
        /// <summary>
        /// Raises the event for all current subscribers.
        /// </summary>
        void Invoke();
    }
}
