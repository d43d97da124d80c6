/*
 * Pairs a disposable minimap source with its behaviour, readable through Behaviour.
 */
using System;

namespace TorlaNor
{
    public interface IMinimapSource : IDisposable
    {
        IMinimapSourceBehaviour Behaviour { get; }
    }
}
