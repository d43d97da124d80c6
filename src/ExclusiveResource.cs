/*
 * Guards one object so that only one caller, identified by a Guid, can act on it at a time. Apply
 * runs the action when the resource is free or already held by that Guid, and records the caller
 * as owner. The claim lasts until Release is called with the same Guid. Guid.Empty marks the free
 * state and can never become an owner. The factory wraps any object in a new guard.
 */
using System;

namespace TorlaNor
{
    public class ExclusiveResource<T> : IExclusiveResource<T>
    {
        private readonly T resourceToBeProtected_;
        private Guid userGuid_;

        public ExclusiveResource(T resourceToBeProtected)
        {
            userGuid_ = Guid.Empty;
            resourceToBeProtected_ = resourceToBeProtected;
        }

        public bool Apply(Guid userGuid, Action<T> action)
        {
            if (userGuid == Guid.Empty)
            {
                return false;
            }
            
            if (!IsFree() && !IsUserUsingResource(userGuid))
            {
                return false;
            }
            
            // The owner is stored before the action runs, so the claim stays held even if the
            // action throws.
            userGuid_ = userGuid;
            action(resourceToBeProtected_);
            return true;
        }

        public bool Release(Guid userGuid)
        {
            if (IsFree())
            {
                return false;
            }
            
            // A release by anyone but the owner fails and leaves the claim intact.
            if (userGuid_ != userGuid)
            {
                return false;
            }

            userGuid_ = Guid.Empty;
            return true;
        }

        private bool IsFree()
        {
            return userGuid_ == Guid.Empty;
        }

        private bool IsUserUsingResource(Guid userGuid)
        {
            return userGuid_ == userGuid;
        }
    }

    public class ExclusiveResourceFactory : IExclusiveResourceFactory
    {
        public IExclusiveResource<T> Create<T>(T resource)
        {
            return new ExclusiveResource<T>(resource);
        }
    }
}
