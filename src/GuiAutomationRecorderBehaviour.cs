/*
 * Shows a recording indicator image that follows a shared automation recorder's start and finish
 * events, and offers a UnityEvent hook that toggles recording.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class GuiAutomationRecorderBehaviour : MonoBehaviour
    {
        public SharedAutomationRecorder sharedAutomationRecorder;
        public Image recordingState;

        public void Start()
        {
            // The recorder's Value must already be set when Start runs; the indicator is enabled
            // on start and disabled on finish.
            sharedAutomationRecorder.
                Value.OnStartRecording += delegate { recordingState.enabled = true; };
            sharedAutomationRecorder.
                Value.OnFinishRecording += delegate { recordingState.enabled = false; };
        }

        public void UnityEventToggleRecording()
        {
            sharedAutomationRecorder.Value.ToggleRecording();
        }
    }
}
