/*
 * Wraps callbacks so that while one wrapped callback is running, any callback wrapped by the same
 * guard, including itself, returns at once without running. This breaks re-entrant chains, such as
 * a handler whose work fires another wrapped handler. Both overloads share the single isBlocked_
 * flag.
 */
using System;

namespace TorlaNor.Core
{
    public class FeedbackGuard
    {
        private bool isBlocked_;

        public Action Add(Action action)
        {
            return () =>
            {
                if (isBlocked_)
                {
                    return;
                }

                isBlocked_ = true;
                try
                {
                    action();
                }
                catch (Exception)
                {
                    isBlocked_ = false;
                    throw;
                }

                isBlocked_ = false;
            };
        }

        public Action<T> Add<T>(Action<T> action)
        {
            return value =>
            {
                if (isBlocked_)
                {
                    return;
                }

                isBlocked_ = true;
                try
                {
                    action(value);
                }
                catch (Exception)
                {
                    isBlocked_ = false;
                    throw;
                }

                isBlocked_ = false;
            };
        }
    }
}
