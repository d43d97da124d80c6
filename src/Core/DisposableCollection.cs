/*
 * Gathers disposables and disposes them all at once; because the HashSet keeps one entry per
 * object, an object added twice is still disposed only once.
 */
using System;
using System.Collections.Generic;

namespace TorlaNor.Core
{
    public class DisposableCollection: IDisposable
    {
        private readonly HashSet<IDisposable> disposables_ = new HashSet<IDisposable>();
        public void Add(IDisposable disposable)
        {
            disposables_.Add(disposable);
        }

        public void Dispose()
        {
            // The set is not emptied afterwards, so a second Dispose call disposes every entry
            // again.
            foreach (var disposable in disposables_)
            {
                disposable.Dispose();
            }
        }
    }
}
