/*
 * Builds and wires the whole application in Awake, in dependency order. It sets up cameras and
 * input providers, then settings, OSC transport and video. Next come the connection routines, the
 * timeline, marker and loop tools, calibration and the UI views, then the two interaction trees,
 * the per-hand input convertors and the controller handles for the selected platform. Update then
 * polls input conversion, calibration, head tracking, hotkeys and tooltips every frame, and
 * OnApplicationQuit saves both settings files. The class also serves as the ICoroutineStarter
 * through which the VST and DAW connection routines run their coroutines.
 */
using System.Collections;
using TorlaNor;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class Main : MonoBehaviour, ICoroutineStarter
    {
        [Header("Camera:")]
        [SerializeField]
        private CameraProviderBehaviour cameraProviderBehaviour;

        [SerializeField]
        private CameraProviderScriptableObject cameraProviderScriptableObject;

        [SerializeField]
        private CameraLayerManager cameraLayerManager;

        [SerializeField]
        private Camera3dLayerBehaviour camera3dLayerBehaviour;

        [SerializeField]
        private CameraRigBehaviour cameraRigBehaviour;

        [SerializeField]
        private CameraRigManagerBehaviour cameraRigManagerBehaviour;

        [SerializeField]
        private Camera2dBehaviour camera2dBehaviour;

        [SerializeField]
        private ScreenshotCompanionBehaviour screenshotCompanionBehaviour;

        [Header("Input Device:")]
        [SerializeField]
        private InputDeviceProviderBehaviour inputDeviceProviderBehaviour;

        [SerializeField]
        private InputDeviceProviderScriptableObject inputDeviceProviderScriptableObject;

        [SerializeField]
        private DeviceHandleBehaviour leftRiftHandleBehaviour;

        [SerializeField]
        private DeviceHandleBehaviour leftViveHandleBehaviour;

        [SerializeField]
        private DeviceHandleBehaviour leftQuestHandleBehaviour;

        [SerializeField]
        private DeviceHandleBehaviour rightRiftHandleBehaviour;

        [SerializeField]
        private DeviceHandleBehaviour rightViveHandleBehaviour;

        [SerializeField]
        private DeviceHandleBehaviour rightQuestHandleBehaviour;

        [SerializeField]
        private DeviceHandleBehaviour leftOvrHandleBehaviour;

        [SerializeField]
        private DeviceHandleBehaviour rightOvrHandleBehaviour;

        [SerializeField]
        private LayerMaskBehaviour layerMaskBehaviour;

        [Header("Fader:")]
        [SerializeField]
        private MainSpaceFaderBehaviour rightFader;

        [SerializeField]
        private MainSpaceFaderBehaviour leftFader;

        [Header("Interaction Tree:")]
        [SerializeField]
        private NodeColliderBehaviour nodeColliderBehaviour;

        [SerializeField]
        private InteractionTree leftInteractionTree;

        [SerializeField]
        private InteractionTree rightInteractionTree;

        [Header("Surfaces:")]
        [SerializeField]
        private LookAtPlayerPositionBehaviour dashboardConsolePositionBehaviour;

        [SerializeField]
        private LookAtPlayerPositionBehaviour vrMeterBridgeConsolePositionBehaviour;

        [SerializeField]
        private LookAtPlayerPositionBehaviour vrSourceListConsolePositionBehaviour;

        [SerializeField]
        private LookAtPlayerPositionBehaviour roomPresetListPositionBehaviour;

        [SerializeField]
        private LookFrontPositionBehaviour minimapPositionBehaviour;

        [SerializeField]
        private MinimapZoomBehaviour minimapZoomBehaviour;

        [SerializeField]
        private TimelineBehaviour timelineBehaviour;

        [SerializeField]
        private LoopSelectionBehaviour loopSelectionBehaviour;

        [Header("Calibration:")]
        [SerializeField]
        private CalibrationCanvas calibrationCanvasWithInstruction;

        [SerializeField]
        private CalibrationCanvas calibrationCanvas;

        [Header("Ring Menu:")]
        [SerializeField]
        private RingMenuBehaviour leftRingMenu;

        [SerializeField]
        private RingMenuBehaviour rightRingMenu;

        [Header("Video:")]
        [SerializeField]
        private AvProMediaPlayer avProMediaPlayer;
        [SerializeField]
        private SphereVideoStereoBehaviour sphereVideoStereoBehaviour;

        [SerializeField]
        private EnvironmentBehaviour environmentBehaviour;

        [Header("GUI:")]
        [SerializeField]
        private ForeignSourceVisibilityBehaviour foreignSourceVisibilityBehaviour;

        [SerializeField]
        private SpeakerSetupSelectionBehaviour speakerSetupSelectionBehaviour;

        [SerializeField]
        private BackgroundSelectionBehaviour backgroundSelection;

        [SerializeField]
        private GuiWarningsBehaviour guiWarningsBehaviour;

        private IForeignSourceVisibilityController foreignSourceVisibilityController_;

        private ILoopSelectionController loopSelectionController_;

        private ISpatConAdapterInterface spatConAdapterInterface_;

        private IMarkerController markerController_;

        private IHmdConnection hmdConnection_;

        private IVirtualSession virtualSession_;

        private IFileManager fileManager_;

        private IUnityInput unityInputWrapper_;

        private ITransport transport_;

        private EquirectangularViewBehaviour equirectangularViewBehaviour_;

        private LoopSelectionPresenter loopSelectionPresenter_;

        private CalibrationInstruction calibrationInstruction_;

        private VstConnectionRoutine vstConnectionRoutine_;

        private DawConnectionRoutine dawConnectionRoutine_;

        private GlobalRoomPresetList globalRoomPresetList_;

        private ApplicationSettings applicationSettings_;

        private TransportController transportController_;

        private HeadRotationRouter headRotationRouter_;

        private PositionCalibrator positionCalibrator_;

        private PlatformSelector platformSelector_;

        private RoomPresetListBehaviour roomPresetListBehaviour_;

        private MeteringBridgeBehaviour meteringBridgeBehaviour_;

        private SourceListBehaviour sourceListBehaviour_;

        private DashboardBehaviour dashboardBehaviour_;

        private MinimapBehaviour minimapBehaviour_;

        private ProjectSettings projectSettings_;

        private TimelineUtility timelineUtility_;

        private ToolTipManager toolTipManager_;

        private VrVideoPlayer vrVideoPlayer_;

        private InputDevices inputDevices_;

        private IInteractionNode leftTopNode_;

        private IInteractionNode rightTopNode_;

        private InputDeviceConvertor leftInputDeviceConvertor_;

        private InputDeviceConvertor rightInputDeviceConvertor_;

        private InputDevicesConvertor inputDevicesConvertor_;

        /// <summary>
        /// Serialized holder whose Value is filled with an AutomationRecorder in Awake. The R
        /// hotkey binds to that instance.
        /// </summary>
        [SerializeField]
        private SharedAutomationRecorder sharedAutomationRecorder;

        private OscManager oscManager_;

        /// <summary>
        /// One exclusive position resource per floating surface, created in Awake from the matching
        /// position behaviour. Both interaction trees receive the same five instances.
        /// </summary>
        private IExclusiveResource<IPositionController> roomPresetListExclusiveResource_;

        private IExclusiveResource<IPositionController> vrMeterBridgeExclusiveResource_;

        private IExclusiveResource<IPositionController> vrSourceListExclusiveResource_;

        private IExclusiveResource<IPositionController> dashboardExclusiveResource_;

        private IExclusiveResource<IPositionController> minimapExclusiveResource_;

        private void Awake()
        {
            // Created first because the camera rig manager, both calibration canvases and the
            // project settings GUI take this connection. Its start-up check runs only at the very
            // end of Awake.
            hmdConnection_ = new HmdConnectionHandler();
            // The camera provider, sphere video and screenshot companion all receive the same
            // CameraProviderScriptableObject, which PlatformSelector also reads just below.
            cameraProviderBehaviour.Init(cameraProviderScriptableObject);
            sphereVideoStereoBehaviour.Init(cameraProviderScriptableObject);
            screenshotCompanionBehaviour.Init(cameraProviderScriptableObject);

            inputDeviceProviderBehaviour.Init(inputDeviceProviderScriptableObject);

            // SelectedPlatform from this selector decides later which set of controller handles is
            // initialised.
            platformSelector_ = new PlatformSelector(inputDeviceProviderScriptableObject, cameraProviderScriptableObject);

            inputDevices_ = new InputDevices(inputDeviceProviderScriptableObject.LeftInputDevice, inputDeviceProviderScriptableObject.RightInputDevice);

            // OscManager is built on this GameObject. Its Transmitter and Receiver back the
            // transport, and its HeadRotationTransmitter feeds the SpatCon adapter.
            oscManager_ = new OscManager(gameObject);
            transport_ = new ReaperTransport(oscManager_.Transmitter, oscManager_.Receiver);
            fileManager_ = new FileManager(new JsonSerializer());

            // These controllers are not kept in a field; nothing in this class refers to them
            // after construction.
            new DeviceInfoController(inputDeviceProviderScriptableObject.LeftInputDevice.Hand, inputDeviceProviderScriptableObject.LeftInputDevice.DeviceInfoBehaviour);
            new DeviceInfoController(inputDeviceProviderScriptableObject.RightInputDevice.Hand, inputDeviceProviderScriptableObject.RightInputDevice.DeviceInfoBehaviour);

            // Both settings objects share the one JSON-backed FileManager, and project settings
            // also depend on the application settings.
            applicationSettings_ = new ApplicationSettings(fileManager_);
            projectSettings_ = new ProjectSettings(fileManager_, applicationSettings_);

            vrVideoPlayer_ = new VrVideoPlayer(avProMediaPlayer);

            transportController_ = new TransportController(vrVideoPlayer_, projectSettings_, transport_);

            foreignSourceVisibilityController_ = new ForeignSourceVisibilityController();
            foreignSourceVisibilityBehaviour.Init(foreignSourceVisibilityController_);

            // Application settings must be loaded before the most recent project is read from them
            // and before their ports and IP are applied to the transport below.
            applicationSettings_.Load();
            var projectToOpen = applicationSettings_.MostRecentProject();

            transport_.ApplyConnectionParameters(applicationSettings_.GetSpatConPort(), applicationSettings_.GetDawPort(), applicationSettings_.DawIp);
            spatConAdapterInterface_ = new SpatConAdapterInterface(oscManager_.HeadRotationTransmitter, applicationSettings_);

            // The dropdowns and the warnings view are set up before the project is loaded below.
            backgroundSelection.CreateDropdown();
            speakerSetupSelectionBehaviour.CreateDropdown();
            guiWarningsBehaviour.Init(projectSettings_);

            // Loads the project found in the application settings, so it has to follow
            // applicationSettings_.Load.
            projectSettings_.Load(projectToOpen);

            toolTipManager_ = new ToolTipManager(cameraLayerManager, projectSettings_, inputDevices_);

            new EnvironmentManager(environmentBehaviour, vrVideoPlayer_, projectSettings_);

            // The rig manager's Manager is passed to HeadRotationRouter and PositionCalibrator
            // below, so this Init has to run before those constructors.
            cameraRigManagerBehaviour.Init(cameraRigBehaviour, camera2dBehaviour, projectSettings_, applicationSettings_, hmdConnection_, camera3dLayerBehaviour);
            // Passing this as the ICoroutineStarter runs the routine on this MonoBehaviour, and it
            // starts at once.
            vstConnectionRoutine_ = new VstConnectionRoutine(spatConAdapterInterface_, this, projectSettings_);
            vstConnectionRoutine_.StartRoutine();

            // The same factory feeds both VirtualSession and DawConnectionRoutine, so both use the
            // transport's receiver and transmitter and the foreign-source visibility controller.
            IOscComponentFactory oscComponentFactory = new OscComponentFactory(transport_.GetReceiver(), transport_.GetTransmitter(), foreignSourceVisibilityController_);
            headRotationRouter_ = new HeadRotationRouter(projectSettings_, spatConAdapterInterface_, cameraRigManagerBehaviour.Manager, new HeadRotationForwarderFactory());

            virtualSession_ = new VirtualSession(oscComponentFactory);

            dawConnectionRoutine_ = new DawConnectionRoutine(this, oscComponentFactory);
            dawConnectionRoutine_.StartRoutine();

            // The timeline utility is shared by the marker controller, the loop selection views
            // and the presenter below.
            timelineUtility_ = new TimelineUtility(transportController_, projectSettings_);
            markerController_ = new MarkerController(timelineUtility_, transport_.GetTransmitter());
            loopSelectionController_ = new LoopSelectionController(transport_.GetTransmitter());
            loopSelectionBehaviour.Init(timelineUtility_, loopSelectionController_, transportController_, projectSettings_);
            var loopSelectionResponder = new LoopSelectionResponder(transport_.GetReceiver());
            // The presenter must exist before InitUi, because MarkerBehaviour.Init receives it
            // there.
            loopSelectionPresenter_ = new LoopSelectionPresenter(loopSelectionBehaviour, timelineUtility_, loopSelectionResponder);

            calibrationCanvas.Init(hmdConnection_);
            calibrationCanvasWithInstruction.Init(hmdConnection_);
            // The calibrator uses the plain canvas, and the instruction uses the canvas with
            // instructions. The calibrator's timer runs on Unity frame time, and its Update is
            // called each frame from Update.
            positionCalibrator_ = new PositionCalibrator(calibrationCanvas, cameraRigManagerBehaviour.Manager, new PassiveTimer(new UnityTimeFrame()));
            calibrationInstruction_ = new CalibrationInstruction(calibrationCanvasWithInstruction);

            // InitUi assigns sourceListBehaviour_, meteringBridgeBehaviour_, minimapBehaviour_,
            // dashboardBehaviour_ and roomPresetListBehaviour_. The interaction trees and the
            // hotkey bindings below read these fields, so this call has to come before them.
            InitUi();

            // Project and application settings are pushed out once every view above has been
            // initialised.
            projectSettings_.NotifyUpdate();
            applicationSettings_.UpdateSettings();

            // The same instances go to both interaction trees, together with each view's
            // SharedRes, so the left and right hand refer to one resource per surface.
            var exclusiveResourceFactory = new ExclusiveResourceFactory();

            dashboardExclusiveResource_ = exclusiveResourceFactory.Create<IPositionController>(dashboardConsolePositionBehaviour);
            vrMeterBridgeExclusiveResource_ = exclusiveResourceFactory.Create<IPositionController>(vrMeterBridgeConsolePositionBehaviour);
            vrSourceListExclusiveResource_ = exclusiveResourceFactory.Create<IPositionController>(vrSourceListConsolePositionBehaviour);
            roomPresetListExclusiveResource_ = exclusiveResourceFactory.Create<IPositionController>(roomPresetListPositionBehaviour);
            minimapExclusiveResource_ = exclusiveResourceFactory.Create<IPositionController>(minimapPositionBehaviour);

            // One event list is shared by both trees.
            var eventList = new EventList();

            // The left and right trees get identical arguments except for their own ring menu and
            // fader, and the last two arguments are null for both.
            leftInteractionTree.CreateNodes(
                dashboardBehaviour_,
                meteringBridgeBehaviour_,
                minimapBehaviour_,
                sourceListBehaviour_,
                roomPresetListBehaviour_,
                leftRingMenu,
                leftFader,
                eventList,
                minimapZoomBehaviour.MinimapZoomController,
                positionCalibrator_,
                transportController_,
                dashboardExclusiveResource_,
                vrSourceListExclusiveResource_,
                sourceListBehaviour_.SharedRes,
                vrMeterBridgeExclusiveResource_,
                meteringBridgeBehaviour_.SharedRes,
                roomPresetListExclusiveResource_,
                roomPresetListBehaviour_.SharedRes,
                minimapExclusiveResource_,
                minimapBehaviour_,
                calibrationInstruction_,
                timelineBehaviour,
                virtualSession_,
                layerMaskBehaviour,
                null, null);

            rightInteractionTree.CreateNodes(
                dashboardBehaviour_,
                meteringBridgeBehaviour_,
                minimapBehaviour_,
                sourceListBehaviour_,
                roomPresetListBehaviour_,
                rightRingMenu,
                rightFader,
                eventList,
                minimapZoomBehaviour.MinimapZoomController,
                positionCalibrator_,
                transportController_,
                dashboardExclusiveResource_,
                vrSourceListExclusiveResource_,
                sourceListBehaviour_.SharedRes,
                vrMeterBridgeExclusiveResource_,
                meteringBridgeBehaviour_.SharedRes,
                roomPresetListExclusiveResource_,
                roomPresetListBehaviour_.SharedRes,
                minimapExclusiveResource_,
                minimapBehaviour_,
                calibrationInstruction_,
                timelineBehaviour,
                virtualSession_,
                layerMaskBehaviour,
                null, null);

            // The welcome nodes are attached only after both trees have their nodes.
            leftInteractionTree.AttachWelcomeNode();
            rightInteractionTree.AttachWelcomeNode();

            // One main-space collision object is shared by both hands' convertors.
            var mainSpaceInteractionCollision = new MainSpaceInteractionCollision(nodeColliderBehaviour);
            leftInputDeviceConvertor_ = new InputDeviceConvertor(inputDeviceProviderScriptableObject.LeftInputDevice, inputDeviceProviderScriptableObject.LeftInputDevicePhysics, leftInteractionTree, mainSpaceInteractionCollision, layerMaskBehaviour, null);
            rightInputDeviceConvertor_ = new InputDeviceConvertor(inputDeviceProviderScriptableObject.RightInputDevice, inputDeviceProviderScriptableObject.RightInputDevicePhysics, rightInteractionTree, mainSpaceInteractionCollision, layerMaskBehaviour, null);
            // Combines both hands' input devices, physics and trees. Its Update runs first in each
            // frame.
            inputDevicesConvertor_ = new InputDevicesConvertor(inputDevices_, inputDeviceProviderScriptableObject.LeftInputDevicePhysics, inputDeviceProviderScriptableObject.RightInputDevicePhysics, leftInteractionTree, rightInteractionTree);

            // On the SteamVR platform all six Rift, Vive and Quest handles are initialised. The
            // Oculus platform initialises only the OVR pair.
            if (platformSelector_.SelectedPlatform == Platform.SteamVR)
            {
                // Every handle receives its hand's input device and convertor, plus the shared
                // marker, loop selection and timeline objects.
                leftRiftHandleBehaviour.Init(inputDeviceProviderScriptableObject.LeftInputDevice, leftInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);
                rightRiftHandleBehaviour.Init(inputDeviceProviderScriptableObject.RightInputDevice, rightInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);

                leftViveHandleBehaviour.Init(inputDeviceProviderScriptableObject.LeftInputDevice, leftInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);
                rightViveHandleBehaviour.Init(inputDeviceProviderScriptableObject.RightInputDevice, rightInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);

                leftQuestHandleBehaviour.Init(inputDeviceProviderScriptableObject.LeftInputDevice, leftInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);
                rightQuestHandleBehaviour.Init(inputDeviceProviderScriptableObject.RightInputDevice, rightInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);
            }
            else
            {
                leftOvrHandleBehaviour.Init(inputDeviceProviderScriptableObject.LeftInputDevice, leftInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);
                rightOvrHandleBehaviour.Init(inputDeviceProviderScriptableObject.RightInputDevice, rightInputDeviceConvertor_, markerController_, loopSelectionController_, timelineUtility_, loopSelectionBehaviour);
            }

            // The recorder must be assigned before KeyboardInput, which binds the R hotkey to it.
            sharedAutomationRecorder.Value = new AutomationRecorder(transportController_, virtualSession_, projectSettings_, null);
            // Runs after the video player and transport controller exist and the project has been
            // loaded.
            transportController_.LoadVideo();

            // Reads dashboardBehaviour_ and the recorder, so it must follow InitUi and the
            // recorder assignment.
            KeyboardInput();
            hmdConnection_.CheckConnectionOnStart();
        }

        /// <summary>
        /// Finds each view by GameObject name in the scene. If a name is absent, GameObject.Find
        /// returns null, and the following GetComponent call throws. Several collaborators are
        /// created with new and not stored.
        /// </summary>
        private void InitUi()
        {
            var mainSpaceSourceListBehaviour = GameObject.Find("MainSpaceSourceList").GetComponent<MainSpaceSourceListBehaviour>();
            new MainSpaceSourceList(mainSpaceSourceListBehaviour, virtualSession_, new MainSpaceSourceFactory());

            sourceListBehaviour_ = GameObject.Find("SourceListView").GetComponent<SourceListBehaviour>();
            sourceListBehaviour_.Init(inputDevices_);
            new SourceList(sourceListBehaviour_, virtualSession_, null);

            meteringBridgeBehaviour_ = GameObject.Find("MeteringBridgeView").GetComponent<MeteringBridgeBehaviour>();
            meteringBridgeBehaviour_.Init(inputDevices_);
            new MeterBridge(meteringBridgeBehaviour_, virtualSession_, null);

            // The GUI source list takes the session, the behaviour found on GuiSources, and null.
            new GuiSourceList(virtualSession_, GameObject.Find("GuiSources").GetComponent<GuiSourceListBehaviour>(), null);

            var guiTransportBehaviour = GameObject.Find("GuiMainbar").GetComponent<GuiTransportBehaviour>();
            guiTransportBehaviour.Init(transportController_, projectSettings_);

            // The application and project settings behaviours are two components on the same
            // GuiSettings object.
            var guiApplicationSettingsBehaviour = GameObject.Find("GuiSettings").GetComponent<GuiApplicationSettingsBehaviour>();
            guiApplicationSettingsBehaviour.Init(applicationSettings_, transport_, spatConAdapterInterface_);

            var guiProjectSettingsBehaviour = GameObject.Find("GuiSettings").GetComponent<GuiProjectSettingsBehaviour>();
            guiProjectSettingsBehaviour.Init(applicationSettings_, projectSettings_, transportController_, vrVideoPlayer_, backgroundSelection, camera2dBehaviour, speakerSetupSelectionBehaviour, hmdConnection_);

            var markerBehaviour = GameObject.Find("MarkerView").GetComponent<MarkerBehaviour>();
            markerBehaviour.Init(markerController_, inputDevices_, transport_, new MarkerFactory(), timelineUtility_, projectSettings_, loopSelectionPresenter_);

            minimapBehaviour_ = GameObject.Find("MinimapView").GetComponent<MinimapBehaviour>();
            minimapBehaviour_.Init(inputDevices_, vrVideoPlayer_, projectSettings_);

            new Minimap(virtualSession_, minimapBehaviour_, new MinimapSourceFactory());

            equirectangularViewBehaviour_ = GameObject.Find("EquirectangularView").GetComponent<EquirectangularViewBehaviour>();
            new EquirectangularView(virtualSession_, equirectangularViewBehaviour_, new EquirectangularSourceFactory());

            // DashboardView is looked up once because both the dashboard and its transport
            // component live on it.
            var dashboard = GameObject.Find("DashboardView");

            dashboardBehaviour_ = dashboard.GetComponent<DashboardBehaviour>();
            dashboardBehaviour_.Init(projectSettings_, applicationSettings_);

            var dashboardTransportBehaviour = dashboard.GetComponent<DashboardTransportBehaviour>();
            dashboardTransportBehaviour.Init(transportController_, projectSettings_);

            roomPresetListBehaviour_ = GameObject.Find("RoomPresetList").GetComponent<RoomPresetListBehaviour>();
            roomPresetListBehaviour_.Init(inputDevices_);
            new GlobalRoomPresetList(virtualSession_, roomPresetListBehaviour_, null);

            // The surface cursor sits on the Dashboard object, which is a different lookup from
            // DashboardView.
            var surfaceCursor = GameObject.Find("Dashboard").GetComponent<SurfaceCursorBehaviour>();
            surfaceCursor.Init(inputDevices_);
        }

        /// <summary>
        /// Space toggles play and stop, R toggles automation recording, and F1 to F4 toggle the
        /// minimap, meter bridge, source list and room preset list on the dashboard.
        /// </summary>
        private void KeyboardInput()
        {
            unityInputWrapper_ = new UnityInputWrapper();

            unityInputWrapper_.HotkeySpaceDownPressed += transportController_.TogglePlayStop;
            // A method-group delegate captures the recorder instance at subscription time, so
            // assigning a new Value later would not rebind R.
            unityInputWrapper_.HotkeyRDownPressed += sharedAutomationRecorder.Value.ToggleRecording;

            unityInputWrapper_.HotkeyF1DownPressed += dashboardBehaviour_.ToggleMinimap;
            unityInputWrapper_.HotkeyF2DownPressed += dashboardBehaviour_.ToggleMeterbridge;
            unityInputWrapper_.HotkeyF3DownPressed += dashboardBehaviour_.ToggleSourceList;
            unityInputWrapper_.HotkeyF4DownPressed += dashboardBehaviour_.ToggleRoompresetList;
        }

        /// <summary>
        /// Input conversion runs first each frame, then calibration, head tracking, hotkeys and
        /// tooltips. All of these fields are set in Awake.
        /// </summary>
        private void Update()
        {
            inputDevicesConvertor_.Update();
            positionCalibrator_.Update();
            headRotationRouter_.UpdateHeadTracking();
            unityInputWrapper_.Update();
            toolTipManager_.Update();
        }

        /// <summary>
        /// The project is written to the temporary project path from ApplicationSettings, not to
        /// the path it was loaded from. The application settings are then saved, and head tracking
        /// is reset.
        /// </summary>
        private void OnApplicationQuit()
        {
            projectSettings_.WriteToFile(ApplicationSettings.GetTempProjectPath());
            applicationSettings_.WriteToFile();

            headRotationRouter_.ResetHeadTracking();
        }

        /// <summary>
        /// The explicit implementation keeps the interface methods separate, so the inner
        /// StartCoroutine call resolves to MonoBehaviour's own method rather than recursing.
        /// </summary>
        Coroutine ICoroutineStarter.StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        /// <summary>
        /// Unity stops the routine only if this is the same IEnumerator instance that was started.
        /// </summary>
        void ICoroutineStarter.StopCoroutine(IEnumerator routine)
        {
            StopCoroutine(routine);
        }
    }
}
