/*
 * Builds a marker responder for a marker number from an OSC receiver. It then builds a
 * MarkerPresenter that takes such a responder together with a button behaviour and a timeline
 * utility.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface IMarkerFactory
    {
        IMarkerResponder CreateMarkerResponder(
            IOscReceiver oscReceiver,
            int number);

        MarkerPresenter CreateMarkerPresenter(IButtonBehaviour buttonBehaviour, ITimelineUtility timelineUtility, IMarkerResponder markerResponder);
    }
}
