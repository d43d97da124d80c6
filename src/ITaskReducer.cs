using System;

namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description of a task reducer. In this context 
    /// a task reducer can be understood as a function or method that executes a queue of tasks (in 
    /// the form of actions) and throws away redundant tasks, thus it basically "reduces" the amount of 
    /// tasks that need to be executed over time.
    /// With this design we can further minimize the amount of tasks executed per second which in turn
    /// helpes us to reduce the amount of lag that we would otherwise get if we would process every trigger 
    /// (even redundant ones) one by one (essentially putting every action directly in the processing queue).
    /// </summary>
    public interface ITaskReducer
    {
        /// <summary>
        /// This methods adds a task/action to the processing queue. By adding a task via 
        /// this method the task reducer is connsulted first and can decide to either
        /// reject the task or to incorporate it into the processing queue.
        /// </summary>
        /// <param name="action">Action.</param>
        void TryExecute(Action action);
    }
}
