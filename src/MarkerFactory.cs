/*
 * Builds marker objects: a responder bound to an OSC receiver and a marker number, and a presenter
 * that ties a button and a timeline utility to a given responder. Each call returns a new
 * instance.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class MarkerFactory : IMarkerFactory
    {
        public MarkerFactory()
        {
        }

        public IMarkerResponder CreateMarkerResponder(IOscReceiver oscReceiver, int number)
        {
            return new MarkerResponder(oscReceiver, number);
        }

        public MarkerPresenter CreateMarkerPresenter(IButtonBehaviour buttonBehaviour, ITimelineUtility timelineUtility, 
                                                     IMarkerResponder markerResponder)
        {
            return new MarkerPresenter(buttonBehaviour, timelineUtility, markerResponder);
        }
    }
}
