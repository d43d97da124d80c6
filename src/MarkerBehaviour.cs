/*
 * Builds a fixed row of twenty marker buttons and keeps their presenters in step with the project.
 * Init instantiates each button under markerParent, tags it with its index, and pairs it with a
 * responder and a presenter from the marker factory. Every settings change then repositions all
 * presenters and the loop selection.
 */
using UnityEngine;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MarkerBehaviour : MonoBehaviour
    {
        [SerializeField]
        private GameObject markerButtonPrefab;

        [SerializeField]
        private Transform markerParent;
        
        private const int MARKER_COUNT = 20;

        private IMarkerController markerController_;
        private MarkerPresenter[] markerPresenters_;
        private LoopSelectionPresenter loopSelectionPresenter_;

        public void Init(IMarkerController markerController,
                         IInputDevices inputDevices,
                         ITransport transport,
                         IMarkerFactory markerFactory,
                         ITimelineUtility timelineUtility,
                         IProjectSettings projectSettings,
                         LoopSelectionPresenter loopSelectionPresenter)
        {
            markerController_ = markerController;
            markerPresenters_ = new MarkerPresenter[MARKER_COUNT];
            loopSelectionPresenter_ = loopSelectionPresenter;
            // Index j ties the button, its MarkerIdentifier and the transport responder to the
            // same marker slot.
            for (int j = 0; j < MARKER_COUNT; j++)
            {
                var markerObj = Instantiate(markerButtonPrefab, markerParent);
                var button = markerObj.GetComponent<ButtonBehaviour>();
                button.GetComponent<MarkerIdentifier>().markerNumber = j;
                button.Init(inputDevices);
                var responder = markerFactory.CreateMarkerResponder(transport.GetReceiver(), j);
                markerPresenters_[j] = markerFactory.CreateMarkerPresenter(button, timelineUtility, responder);
            }

            // Subscribed only after the presenter array is filled, so the handler always iterates
            // a complete array.
            projectSettings.ProjectSettingsChanged += OnProjectSettingsChanged;
        }

        public void UnityEventCreateMarker()
        {
            markerController_.CreateMarker();
        }

        void OnProjectSettingsChanged(IProjectSettings settings)
        {
            // Positions are recomputed on any settings change, since offsets and session length
            // can move markers along the timeline.
            foreach (var presenter in markerPresenters_)
            {
                presenter.UpdatePosition();
            }
            
            loopSelectionPresenter_.UpdateLoopTransform();
        }
    }
}
