/*
 * Keeps a holder count that AddHolder and RemoveHolder change by one; HasNoHolder is true only
 * when the count is exactly zero.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class SharedResource : ISharedResource
    {
        private int holderCount;

        public void AddHolder()
        {
            holderCount++;
        }

        public void RemoveHolder()
        {
            holderCount--;
        }

        public bool HasNoHolder()
        {
            return holderCount == 0;
        }
    }
}
