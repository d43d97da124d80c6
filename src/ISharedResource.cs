/*
 * Adds and removes holders and reports whether none is left.
 */
namespace TorlaNor
{
    public interface ISharedResource
    {
        void AddHolder();
        void RemoveHolder();
        bool HasNoHolder();
    }
}
