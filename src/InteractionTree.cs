/*
 * Builds the scene's interaction spaces and hangs them under a fresh root node. CreateNodes must
 * run before either attach method, because both read the node factory and the node fields it sets.
 * It builds each interactable through an interactable factory from the given surfaces, resources
 * and behaviours, and uses a default factory for either factory passed as null. AttachWelcomeNode
 * and AttachInteractionSpaces each replace TopNode with a new empty root. The first mounts only
 * the welcome node. The second mounts the main space, the calibration node and the five surface
 * nodes.
 */
using UnityEngine;
using TorlaNor.Core;

namespace TorlaNor
{
    public class InteractionTree : ScriptableObject, IInteractionTree
    {
        /// <summary>
        /// Kept from CreateNodes so that the attach methods can create new roots later.
        /// </summary>
        protected IInteractionNodeFactory interactionNodeFactory_;
        public InteractionTree() { }
        /// <summary>
        /// Null until an attach method runs, and replaced by a new root on every attach call.
        /// </summary>
        public IInteractionNode TopNode { get; private set; } = null;

        /// <summary>
        /// Built once by CreateNodes and held here, so the same instances can be attached to
        /// whichever root is created later.
        /// </summary>
        IInteractable mainSpaceNode_ = null;
        IInteractable dashboardNode_ = null;
        IInteractable sourceListNode_ = null;
        IInteractable meterBridgeNode_ = null;
        IInteractable roomPresetNode_ = null;
        IInteractable minimapNode_ = null;
        IInteractable calibrationNode_;
        IInteractable welcomeNode_;

        public virtual void CreateNodes(
            ISurface dashboard,
            ISurface meterbridge,
            ISurface minimap,
            ISurface sourceList,
            ISurface roompresetList,
            IRingMenuBehaviour ringMenuBehaviour,
            IMainSpaceFaderBehaviour mainSpaceFaderBehaviour,
            IEventList onCancelWelcomeCalibration,
            IMinimapRange minimapRange,
            IPositionCalibrator positionCalibrator,
            ITransportController transportController,
            IExclusiveResource<IPositionController> dashboardExclusiveResource,
            IExclusiveResource<IPositionController> vrSourceListExclusiveResource,
            ISharedResource vrSourceListSharedResource,
            IExclusiveResource<IPositionController> vrMeterBridgeExclusiveResource,
            ISharedResource vrMeterBridgeSharedResource,
            IExclusiveResource<IPositionController> roomPresetListExclusiveResource,
            ISharedResource roomPresetSharedResource,
            IExclusiveResource<IPositionController> minimapExclusiveResource,
            IMinimapBehaviour minimapBehaviour,
            ICalibrationInstruction calibrationInstruction,
            ITimelineBehaviour timelineBehaviour,
            IVirtualSession virtualSession,
            ILayerMask layerMask,
            IInteractionNodeFactory interactionNodeFactory = null,
            IInteractableFactory interactableFactory = null
        )
        {
            // Only the node factory is stored. The interactable factory is used only in this
            // method. layerMask reaches only the default InteractableFactory, so it has no effect
            // here when a factory is supplied.
            interactionNodeFactory_ = interactionNodeFactory ?? new InteractionNodeFactory();
            interactableFactory = interactableFactory ?? new InteractableFactory(layerMask);

            // positionCalibrator is passed to the main space, calibration and welcome nodes, so
            // all three react to the same calibrator.
            mainSpaceNode_ = interactableFactory.CreateMainSpace(
                positionCalibrator,
                ringMenuBehaviour,
                transportController,
                mainSpaceFaderBehaviour,
                virtualSession
            );

            dashboardNode_ = interactableFactory.CreateDashboardNode(
                dashboard,
                dashboardExclusiveResource,
                timelineBehaviour
            );

            sourceListNode_ = interactableFactory.CreateSourceList(
                sourceList,
                vrSourceListExclusiveResource,
                vrSourceListSharedResource
            );

            meterBridgeNode_ = interactableFactory.CreateMeterBridge(
                meterbridge,
                vrMeterBridgeExclusiveResource,
                vrMeterBridgeSharedResource
            );

            roomPresetNode_ = interactableFactory.CreateRoomPreset(
                roompresetList,
                roomPresetListExclusiveResource,
                roomPresetSharedResource
            );

            minimapNode_ = interactableFactory.CreateMinimap(
                minimap,
                minimapExclusiveResource,
                minimapBehaviour,
                minimapRange
            );

            calibrationNode_ = interactableFactory.CreateCalibrationNode(positionCalibrator);

            // The tree passes itself, which gives the welcome node a reference back to this tree.
            welcomeNode_ = interactableFactory.CreateWelcome(
                positionCalibrator,
                calibrationInstruction,
                onCancelWelcomeCalibration,
                this
            );
        }

        public void AttachWelcomeNode()
        {
            // Each call creates a new root, and the previous TopNode with its children is no
            // longer referenced from here.
            TopNode = interactionNodeFactory_.CreateEmptyNode();
            welcomeNode_.AttachTo(TopNode);
        }

        public void AttachInteractionSpaces()
        {
            TopNode = interactionNodeFactory_.CreateEmptyNode();

            // MainSpaceNode.AttachTo ends by selecting its node, so the main space is selected as
            // soon as it is attached, before the other spaces are added.
            mainSpaceNode_.AttachTo(TopNode);
            calibrationNode_.AttachTo(TopNode);
            dashboardNode_.AttachTo(TopNode);
            sourceListNode_.AttachTo(TopNode);
            meterBridgeNode_.AttachTo(TopNode);
            roomPresetNode_.AttachTo(TopNode);
            minimapNode_.AttachTo(TopNode);
        }
    }
}
