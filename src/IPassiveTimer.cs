/*
 * Starts with a float duration, stops on demand and reports a TimerStatus when asked, and raises
 * no events.
 */
namespace TorlaNor
{
    public interface IPassiveTimer
    {
		void Start(float duration);
        void Stop();
        TimerStatus GetStatus();
    }
    
}
