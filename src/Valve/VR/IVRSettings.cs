/*
 * Declares plain structs and enums whose names match OpenVR API types; nothing here runs code. The
 * structs use the default sequential layout of C# structs, so field order and field types fix
 * their memory layout. The enums carry explicit integer values, so changing one changes which name
 * an incoming integer maps to.
 */
namespace Valve.VR
{
    /// <summary>
    /// Both fields are raw pointers; IntPtr owns nothing and keeps nothing alive, so whatever they
    /// point to has to stay valid elsewhere.
    /// </summary>
    public struct AppOverrideKeys_t
    {
        public System.IntPtr pchKey;
        public System.IntPtr pchValue;
    }

    /// <summary>
    /// Thirteen raw pointer slots; default(COpenVRContext) leaves every slot IntPtr.Zero.
    /// </summary>
    public struct COpenVRContext
    {
        public System.IntPtr m_pVRSystem;
        public System.IntPtr m_pVRChaperone;
        public System.IntPtr m_pVRChaperoneSetup;
        public System.IntPtr m_pVRCompositor;
        public System.IntPtr m_pVROverlay;
        public System.IntPtr m_pVRResources;
        public System.IntPtr m_pVRRenderModels;
        public System.IntPtr m_pVRExtendedDisplay;
        public System.IntPtr m_pVRSettings;
        public System.IntPtr m_pVRApplications;
        public System.IntPtr m_pVRTrackedCamera;
        public System.IntPtr m_pVRScreenshots;
        public System.IntPtr m_pVRDriverManager;
    }

    /// <summary>
    /// Width, height, bytes-per-pixel and sequence are unsigned, so arithmetic on them is uint
    /// arithmetic and can wrap silently in unchecked code.
    /// </summary>
    public struct CameraVideoStreamFrameHeader_t
    {
        public EVRTrackedCameraFrameType eFrameType;
        public uint nWidth;
        public uint nHeight;
        public uint nBytesPerPixel;
        public uint nFrameSequence;
        public TrackedDevicePose_t standingTrackedDevicePose;
    }
    public struct D3D12TextureData_t
    {
        public System.IntPtr m_pResource;
        public System.IntPtr m_pCommandQueue;
        public uint m_nNodeMask;
    }
    /// <summary>
    /// Two floats for each of red, green and blue, in that fixed order.
    /// </summary>
    public struct DistortionCoordinates_t
    {
        public float rfRed0;
        public float rfRed1;
        public float rfGreen0;
        public float rfGreen1;
        public float rfBlue0;
        public float rfBlue1;
    }
    public struct DriverDirectMode_FrameTiming
    {
        public uint m_nSize;
        public uint m_nNumFramePresents;
        public uint m_nNumMisPresented;
        public uint m_nNumDroppedFrames;
        public uint m_nReprojectionFlags;
    }
    /// <summary>
    /// No member is zero, so default(EChaperoneConfigFile) is an unnamed value.
    /// </summary>
    public enum EChaperoneConfigFile
    {
        Live = 1,
        Temp = 2,
    }
    public enum EChaperoneImportFlags
    {
        EChaperoneImport_BoundsOnly = 1,
    }
    /// <summary>
    /// The five styles run from 0 to 4; COLLISION_BOUNDS_STYLE_COUNT equals 5, the number of styles
    /// before it.
    /// </summary>
    public enum ECollisionBoundsStyle
    {
        COLLISION_BOUNDS_STYLE_BEGINNER = 0,
        COLLISION_BOUNDS_STYLE_INTERMEDIATE = 1,
        COLLISION_BOUNDS_STYLE_SQUARES = 2,
        COLLISION_BOUNDS_STYLE_ADVANCED = 3,
        COLLISION_BOUNDS_STYLE_NONE = 4,
        COLLISION_BOUNDS_STYLE_COUNT = 5,
    }
    public enum EColorSpace
    {
        Auto = 0,
        Gamma = 1,
        Linear = 2,
    }
    /// <summary>
    /// Unknown is -1, so default(EDeviceActivityLevel) is Idle (0), not Unknown.
    /// </summary>
    public enum EDeviceActivityLevel
    {
        k_EDeviceActivityLevel_Unknown = -1,
        k_EDeviceActivityLevel_Idle = 0,
        k_EDeviceActivityLevel_UserInteraction = 1,
        k_EDeviceActivityLevel_UserInteraction_Timeout = 2,
        k_EDeviceActivityLevel_Standby = 3,
    }
    public enum EDualAnalogWhich
    {
        k_EDualAnalog_Left = 0,
        k_EDualAnalog_Right = 1,
    }
    public enum EGamepadTextInputLineMode
    {
        k_EGamepadTextInputLineModeSingleLine = 0,
        k_EGamepadTextInputLineModeMultipleLines = 1,
    }
    public enum EGamepadTextInputMode
    {
        k_EGamepadTextInputModeNormal = 0,
        k_EGamepadTextInputModePassword = 1,
        k_EGamepadTextInputModeSubmit = 2,
    }
    public enum EHiddenAreaMeshType
    {
        k_eHiddenAreaMesh_Standard = 0,
        k_eHiddenAreaMesh_Inverse = 1,
        k_eHiddenAreaMesh_LineLoop = 2,
        /// <summary>
        /// Max is 3, one past the last mesh type (LineLoop, 2).
        /// </summary>
        k_eHiddenAreaMesh_Max = 3,
    }
    public enum EOverlayDirection
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
        /// <summary>
        /// Count is 4, one past Right (3), matching the four directions.
        /// </summary>
        Count = 4,
    }
    public enum ETextureType
    {
        DirectX = 0,
        OpenGL = 1,
        Vulkan = 2,
        IOSurface = 3,
        DirectX12 = 4,
    }
    /// <summary>
    /// Invalid is 0, so an unset role reads as Invalid.
    /// </summary>
    public enum ETrackedControllerRole
    {
        Invalid = 0,
        LeftHand = 1,
        RightHand = 2,
    }
    public enum ETrackedDeviceClass
    {
        Invalid = 0,
        HMD = 1,
        Controller = 2,
        GenericTracker = 3,
        TrackingReference = 4,
        DisplayRedirect = 5,
    }
}
