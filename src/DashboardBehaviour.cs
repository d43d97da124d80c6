/*
 * Runs the VR dashboard's toggle buttons. Each toggle method flips one panel (room presets, grid,
 * meter bridge, source list, minimap or help overlay) and sets that panel's button to match. For
 * panels with TrySetActivation, the button shows what the panel reports back, not the requested
 * state, so a refused change leaves button and panel consistent. Help overlay visibility is kept
 * in project settings and the minimap in application settings; the meter bridge, source list and
 * grid button start off. Init must be called before Start, since InitializeToggles reads both
 * settings objects.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class DashboardBehaviour : MonoBehaviour, ISurface
    {
        [SerializeField] private GameObject dashboard;
        
        [SerializeField] private ButtonBehaviour roompresetListButtonBehaviour;
        [SerializeField] private RoomPresetListBehaviour roompresetListBehaviour;
        
        [SerializeField] private ButtonBehaviour gridButtonBehaviour;       
        [SerializeField] private GameObject grid;

        [SerializeField] private ButtonBehaviour meterbridgeButtonBehaviour;       
        [SerializeField] private MeteringBridgeBehaviour meterbridgeBehaviour;

        [SerializeField] private ButtonBehaviour sourceListButtonBehaviour;       
        [SerializeField] private SourceListBehaviour sourceListBehaviour;

        [SerializeField] private ButtonBehaviour minimapButtonBehaviour;
        [SerializeField] private MinimapBehaviour minimapBehaviour;
        
        [SerializeField] private ButtonBehaviour helpOverlayButtonBehaviour;
        [SerializeField] private GameObject helpOverlay;

        private IApplicationSettings applicationSettings_;
        private IProjectSettings projectSettings_;
        /// <summary>
        /// Grid state lives only here; it starts false to match the grid button cleared at start,
        /// while the grid object itself is not touched until the first toggle.
        /// </summary>
        private bool isGridObjectVisible_;

        private ButtonBehaviour[] buttonBehaviours_;

        private void Start()
        {
            InitializeToggles();
        }

        public void Init(IProjectSettings projectSettings, IApplicationSettings applicationSettings)
        {
            projectSettings_ = projectSettings;
            applicationSettings_ = applicationSettings;
        }

        /// <summary>
        /// The room preset list and its button are not set here, so they keep whatever state they
        /// had.
        /// </summary>
        private void InitializeToggles()
        {
            helpOverlayButtonBehaviour.SetToggleState(projectSettings_.ShowVrHelpOverlay);
            helpOverlay.SetActive(projectSettings_.ShowVrHelpOverlay);

            minimapButtonBehaviour.SetToggleState(applicationSettings_.Minimap);
            minimapBehaviour.TrySetActivation(applicationSettings_.Minimap);
            
            meterbridgeBehaviour.TrySetActivation(false);
            meterbridgeButtonBehaviour.SetToggleState(false);
            
            sourceListButtonBehaviour.SetToggleState(false);
            sourceListBehaviour.TrySetActivation(false);
            
            gridButtonBehaviour.SetToggleState(false);
        }
        
        public void ToggleRoompresetList()
        {
            // Requests the opposite of the current state and shows the result the list returns,
            // which may differ if activation is refused.
            bool isActive = roompresetListBehaviour.TrySetActivation(!roompresetListBehaviour.IsActive);
            roompresetListButtonBehaviour.SetToggleState(isActive);
        }

        public void ToggleGrid()
        {
            isGridObjectVisible_ = !isGridObjectVisible_;
            grid.SetActive(isGridObjectVisible_);
            gridButtonBehaviour.SetToggleState(isGridObjectVisible_);
        }

        public void ToggleHelpOverlay()
        {
            projectSettings_.ShowVrHelpOverlay = !projectSettings_.ShowVrHelpOverlay;
            helpOverlay.SetActive(projectSettings_.ShowVrHelpOverlay);
            helpOverlayButtonBehaviour.SetToggleState(projectSettings_.ShowVrHelpOverlay);
        }

        public void ToggleMeterbridge()
        {
            bool isActive = meterbridgeBehaviour.TrySetActivation(!meterbridgeBehaviour.IsActive);
            meterbridgeButtonBehaviour.SetToggleState(isActive);
        }
        
        public void ToggleSourceList()
        {
            bool isActive = sourceListBehaviour.TrySetActivation(!sourceListBehaviour.IsActive);
            sourceListButtonBehaviour.SetToggleState(isActive);
        }

        public void ToggleMinimap()
        {
            bool isActive = minimapBehaviour.TrySetActivation(!minimapBehaviour.IsActive);
            // Stores the actual outcome rather than the requested state, so the setting and the
            // button always agree with the minimap.
            applicationSettings_.Minimap = isActive;
            minimapButtonBehaviour.SetToggleState(isActive);
        }

        public void InteractionAllowed(InteractionHand hand, bool isAllowed)
        {
            // Fetched on every call, including inactive children, so hidden buttons also receive
            // the flag.
            buttonBehaviours_ = dashboard.GetComponentsInChildren<ButtonBehaviour>(true);
            foreach (ButtonBehaviour buttonBehaviour in buttonBehaviours_)
            {
                // Any hand other than Left or Right changes no flag.
                switch (hand)
                {
                    case InteractionHand.Left:
                        buttonBehaviour.Controller.InteractionAllowedLeftHand = isAllowed;
                        break;
                    case InteractionHand.Right:
                        buttonBehaviour.Controller.InteractionAllowedRightHand = isAllowed;
                        break;
                }
            }
        }
    }
}
