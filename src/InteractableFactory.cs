/*
 * Builds every interactable node of the interaction tree, returning a new instance on each call
 * with nothing cached. Nodes that go on to create further nodes receive the factory itself:
 * dashboard, minimap, main space, meter bridge and most tool nodes. The one layer mask held here
 * goes into a fresh MainSpaceSourceRaycast for each node that picks sources by raycast. Callers
 * supply every other dependency per call.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class InteractableFactory : IInteractableFactory
    {
        /// <summary>
        /// The same mask filters every raycast this factory creates.
        /// </summary>
        private readonly ILayerMask layerMask_;

        public InteractableFactory(ILayerMask layerMask)
        {
            layerMask_ = layerMask;
        }

        public IInteractable CreateDashboardNode(ISurface surface, IExclusiveResource<IPositionController> positionController, ITimelineBehaviour timelineBehaviour)
        {
            // The dashboard node gets the factory so it can build its own child nodes.
            return new DashboardNode(surface, positionController, timelineBehaviour, this);
        }

        public IInteractable CreateDashboardEmptySpace()
        {
            return new DashboardEmptySpaceNode();
        }

        public IInteractable CreateTimelineNode(ITimelineBehaviour timelineBehaviour)
        {
            return new TimelineNode(timelineBehaviour);
        }

        public IInteractable CreateCalibrationNode(IPositionCalibrator calibrator)
        {
            return new CalibrationNode(calibrator);
        }

        public IInteractable CreateMinimap(ISurface surface, IExclusiveResource<IPositionController> positionController, IMinimapBehaviour minimapBehaviour, IMinimapRange minimapRange)
        {
            return new MinimapNode(surface, positionController, minimapBehaviour, minimapRange, this);
        }

        public IInteractable CreateMinimapEmptySpace()
        {
            return new MinimapEmptySpaceNode();
        }

        public IInteractable CreateMinimapSourcePosition(IMinimapRange minimapRange, IMinimapBehaviour minimapBehaviour)
        {
            // Each minimap source position node gets its own overlap sphere.
            return new MinimapSourcePositionNode(minimapRange, minimapBehaviour, new MinimapSourceOverlapSphere());
        }

        public IInteractable CreateWelcome(IPositionCalibrator calibrator, ICalibrationInstruction calibrationInstruction, IEventList onCancel, IInteractionTree interactionTree)
        {
            return new WelcomeNode(calibrator, calibrationInstruction, onCancel, interactionTree);
        }

        public IInteractable CreateMainSpace(IPositionCalibrator calibrator, IRingMenuBehaviour ringMenuBehaviour, ITransportController transportController, IMainSpaceFaderBehaviour mainSpaceFaderBehaviour, IVirtualSession virtualSession)
        {
            return new MainSpaceNode(calibrator, ringMenuBehaviour, transportController, mainSpaceFaderBehaviour, virtualSession, this);
        }

        public IInteractable CreateRoomPreset(ISurface surface, IExclusiveResource<IPositionController> positionController, ISharedResource roomPresetSharedResource)
        {
            return new RoomPresetNode(surface, positionController, roomPresetSharedResource);
        }

        public IInteractable CreateSourceList(ISurface surface, IExclusiveResource<IPositionController> positionController, ISharedResource sourceListSharedResource)
        {
            return new SourceListNode(surface, positionController, sourceListSharedResource);
        }

        public IInteractable CreateMeterBridge(ISurface surface, IExclusiveResource<IPositionController> positionController, ISharedResource meterBridgeSharedResource)
        {
            return new MeterBridgeNode(surface, positionController, 
                                       meterBridgeSharedResource, this);
        }

        public IInteractable CreateMeterbridgeFader()
        {
            return new MeterbridgeFaderNode();
        }

        public IInteractable CreateToolMenu(IRingMenu ringMenu, ITransportController transportController)
        {
            return new ToolMenuNode(ringMenu, transportController);
        }

        public IInteractable CreatePositionTool(IRingMenu ringMenu)
        {
            // Each call creates a separate raycast object, though all share layerMask_.
            return new PositionToolNode(ringMenu, new MainSpaceSourceRaycast(layerMask_), this);
        }

        public IInteractable CreateAutomationTool(IRingMenu ringMenu, IVirtualSession virtualSession)
        {
            return new AutomationToolNode(ringMenu, new MainSpaceSourceRaycast(layerMask_), virtualSession, this);
        }

        public IInteractable CreateSoloMuteTool(IRingMenu ringMenu)
        {
            // Receives the factory but no raycast of its own.
            return new SoloMuteToolNode(ringMenu, this);
        }

        public IInteractable CreateSoloTool()
        {
            return new SoloToolNode(new MainSpaceSourceRaycast(layerMask_), this);
        }

        public IInteractable CreateMuteTool()
        {
            return new MuteToolNode(new MainSpaceSourceRaycast(layerMask_), this);
        }

        public IInteractable CreateLevelToolTempSolo()
        {
            // Built with no dependencies, unlike TempSoloNode below, which needs a raycast.
            return new LevelToolTempSoloNode();
        }

        public IInteractable CreateTempSolo()
        {
            return new TempSoloNode(new MainSpaceSourceRaycast(layerMask_));
        }

        public IInteractable CreateLevelTool(IRingMenu ringMenu, IMainSpaceFaderBehaviour mainSpaceFaderBehaviour,
                                                                 IZeroDbPosition zeroDbPosition)
        {
            // The level tool combines the ring menu, fader behaviour, zero-dB position, its own
            // raycast and the factory.
            return new LevelToolNode(ringMenu, mainSpaceFaderBehaviour, new MainSpaceSourceRaycast(layerMask_), zeroDbPosition, this);
        }

        public IInteractable CreatePushButton(IPushButtonBehaviour pushButtonBehaviour)
        {
            // Button nodes only wrap the behaviour they are given and do not receive the factory.
            return new PushButtonNode(pushButtonBehaviour);
        }

        public IInteractable CreateToggleButton(IToggleButtonBehaviour toggleButtonBehaviour)
        {
            return new ToggleButtonNode(toggleButtonBehaviour);
        }
    }
}
