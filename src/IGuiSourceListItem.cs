using System;

namespace TorlaNor
{
    /// <summary>
    /// Disposing should release the row's behaviour and the presenters bound to it.
    /// </summary>
    public interface IGuiSourceListItem : IDisposable
    {
    }
}
