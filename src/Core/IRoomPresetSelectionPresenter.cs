/*
 * Declares no members; implementers are recognized by this type alone.
 */
namespace TorlaNor.Core
{
    public interface IRoomPresetSelectionPresenter
    {
    }
}
