// Stand-in for AVPro Video's UpdateStereoMaterial component, which tells a stereo video material
// which eye a camera renders: plain, it keeps its camera and changes no material. Own code,
// written from the project's callers.

using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class UpdateStereoMaterial : MonoBehaviour
    {
        public Camera _camera;
    }
}
