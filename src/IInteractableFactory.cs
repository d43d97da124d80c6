/*
 * Builds the interactables of the VR interface, from dashboard, minimap and timeline nodes to ring
 * menu tools and buttons. Each is returned as IInteractable, whose only member is AttachTo, so
 * callers can do no more than attach it to a parent. Movable panels share a pattern of arguments:
 * an ISurface, the position controller wrapped in an IExclusiveResource, and for lists and meters
 * an ISharedResource whose holders are added and removed.
 */
using TorlaNor;
using TorlaNor.Core;

namespace TorlaNor
{
    public interface IInteractableFactory
    {
        /// <summary>
        /// The dashboard node is the only panel here that also takes the timeline behaviour with
        /// its surface and wrapped position controller.
        /// </summary>
        IInteractable CreateDashboardNode(
            ISurface surface,
            IExclusiveResource< IPositionController> positionController,
            ITimelineBehaviour timelineBehaviour);

        /// <summary>
        /// The empty-space variants of dashboard and minimap take no arguments.
        /// </summary>
        IInteractable CreateDashboardEmptySpace();

        IInteractable CreateTimelineNode(
            ITimelineBehaviour timelineBehaviour);

        /// <summary>
        /// Calibration needs only the IPositionCalibrator, whose Calibrate and Stop start and end
        /// the run.
        /// </summary>
        IInteractable CreateCalibrationNode(IPositionCalibrator calibrator);

        /// <summary>
        /// The minimap needs both the minimap behaviour and an IMinimapRange, which exposes its
        /// range as a read-only int.
        /// </summary>
        IInteractable CreateMinimap(ISurface surface,
            IExclusiveResource<IPositionController> positionController,
            IMinimapBehaviour minimapBehaviour, IMinimapRange minimapRange);

        IInteractable CreateMinimapEmptySpace();

        /// <summary>
        /// Minimap source positions reuse the range and minimap behaviour but take neither a
        /// surface nor a position controller.
        /// </summary>
        IInteractable CreateMinimapSourcePosition(
            IMinimapRange minimapRange,
            IMinimapBehaviour minimapBehaviour);

        /// <summary>
        /// The welcome interactable receives the interaction tree itself, an event list for the
        /// cancel case, the calibrator and the calibration instruction.
        /// </summary>
        IInteractable CreateWelcome(IPositionCalibrator calibrator,
            ICalibrationInstruction calibrationInstruction,
            IEventList onCancel,
            IInteractionTree interactionTree);

        /// <summary>
        /// The main space collects the calibrator, ring menu behaviour, transport controller, main
        /// fader behaviour and virtual session.
        /// </summary>
        IInteractable CreateMainSpace(IPositionCalibrator calibrator,
    		IRingMenuBehaviour ringMenuBehaviour,
    		ITransportController transportController,
    		IMainSpaceFaderBehaviour mainSpaceFaderBehaviour,
    		IVirtualSession virtualSession);

        /// <summary>
        /// The room preset, source list and meter bridge panels take the same three kinds of
        /// argument, and differ only in which shared resource is passed.
        /// </summary>
        IInteractable CreateRoomPreset(ISurface surface,
            IExclusiveResource< IPositionController> positionController,
            ISharedResource roomPresetSharedResource);

        IInteractable CreateSourceList(
            ISurface surface,
            IExclusiveResource<IPositionController> positionController,
            ISharedResource sourceListSharedResource);

        IInteractable CreateMeterBridge(ISurface surface,
            IExclusiveResource< IPositionController> positionController,
            ISharedResource meterBridgeSharedResource);

        IInteractable CreateMeterbridgeFader();

        /// <summary>
        /// Ring menu tools take the IRingMenu they belong to, and the automation tool also needs
        /// the virtual session; the solo, mute and temp solo variants take nothing.
        /// </summary>
        IInteractable CreateToolMenu(IRingMenu ringMenu, ITransportController transportController);
        IInteractable CreatePositionTool(IRingMenu ringMenu);
        IInteractable CreateAutomationTool(IRingMenu ringMenu, IVirtualSession virtualSession);
        IInteractable CreateSoloMuteTool(IRingMenu ringMenu);
        IInteractable CreateSoloTool();
        IInteractable CreateMuteTool();
    	IInteractable CreateTempSolo();
        IInteractable CreateLevelToolTempSolo();
        /// <summary>
        /// The level tool also needs the main space fader behaviour and an IZeroDbPosition.
        /// </summary>
        IInteractable CreateLevelTool(IRingMenu ringMenu, IMainSpaceFaderBehaviour mainSpaceFaderBehaviour, IZeroDbPosition zeroDbPosition);

        /// <summary>
        /// Buttons are built from their behaviour alone, one builder for push buttons and one for
        /// toggle buttons.
        /// </summary>
        IInteractable CreatePushButton(IPushButtonBehaviour pushButtonBehaviour);
        IInteractable CreateToggleButton(IToggleButtonBehaviour toggleButtonBehaviour);

    }
}
