/*
 * Declares four Show methods, one per touchpad tool (level, position, solo/mute, automation mode),
 * each paired with a getter for that tool's touchpad behaviour.
 */
namespace TorlaNor
{
    public interface ITouchpadDescription
    {
        void ShowLevelTool();

        void ShowPositionTool();

        void ShowSoloMuteTool();

        void ShowAutomationModeTool();

        ILevelTouchpadBehaviour LevelTouchpadBehaviour { get; }

        IPositionTouchpadBehaviour PositionTouchpadBehaviour { get; }

        ISoloMuteTouchpadBehaviour SoloMuteTouchpadBehaviour { get; }

        IAutomationModeTouchpadBehaviour AutomationModeTouchpadBehaviour { get; }
    }
}
