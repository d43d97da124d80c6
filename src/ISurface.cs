/*
 * Allows or blocks interaction on a surface for a given InteractionHand.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface ISurface
    {
        void InteractionAllowed(InteractionHand hand, bool isAllowed);
    }
}
