// Stand-in for AVPro Video's DisplayUGUI component, which shows a MediaPlayer's video in the UI:
// plain, it keeps its scale mode and draws nothing. Own code, written from the project's callers.

using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class DisplayUGUI : MonoBehaviour
    {
        public ScaleMode _scaleMode = ScaleMode.StretchToFill;
    }
}
