/*
 * Wraps any resource in an IExclusiveResource, whose Apply and Release take the caller's Guid and
 * each report a bool.
 */
using System;

namespace TorlaNor
{
    public interface IExclusiveResourceFactory
    {
        IExclusiveResource<T> Create<T>(T resource);
    }

    /// <summary>
    /// The out modifier makes T covariant, so an IExclusiveResource&lt;Derived&gt; can be passed
    /// where an IExclusiveResource&lt;Base&gt; is expected.
    /// </summary>
    public interface IExclusiveResource<out T>
    {
        bool Apply(Guid userGuid, Action<T> action);
        bool Release(Guid userGuid);
    }
}
