/*
 * Collects selected integer ids in a set and reports one only when exactly one distinct id is
 * held.
 */
using System.Collections.Generic;

namespace TorlaNor.Core
{
    public class SelectionChecker : ISelectionChecker
    {
        private readonly HashSet<int> selections_ = new HashSet<int>();

        public int? Selection
        {
            get
            {
                // With no ids or several ids the result is null, and adding 3 twice still counts
                // once and yields 3.
                if (selections_.Count == 1)
                {
                    using (var enumerator = selections_.GetEnumerator())
                    {
                        enumerator.MoveNext();
                        return enumerator.Current;
                    }
                }
                return null;
            }
        }

        public void Add(int item)
        {
            selections_.Add(item);
        }

        public void Clear()
        {
            selections_.Clear();
        }
    }
}
