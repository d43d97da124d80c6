using System;

namespace TorlaNor
{
    /// <summary>
    /// Disposing should release the source's behaviour and the presenters bound to it.
    /// </summary>
    public interface IMainSpaceSource : IDisposable
    {
    }
}
