// Stand-in for TextMesh Pro's TMP_Text and TextMeshPro components (TMPro): plain, they keep their
// text and render mode and draw nothing. The mesh data that the project's scripts read and change
// (textInfo) is laid out from the text as simple quads, so the callers' loops over characters and
// vertices run. Own code, written from the project's callers.

using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// textInfo is rebuilt from the text the first time it is read after the text changed (as the
    /// real component rebuilds its mesh before rendering), and by ForceMeshUpdate. Changes the
    /// callers make to its vertices and colours stay until then; UpdateVertexData only hands them
    /// to a renderer, so here it does nothing.
    /// </summary>
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField]
        private string text_ = string.Empty;

        private TextRenderFlags renderMode_ = TextRenderFlags.Render;
        private TMP_TextInfo textInfo_;
        private bool meshDirty_ = true;

        /// <summary>The shown string; null is stored as empty.</summary>
        public string text
        {
            get { return text_; }
            set
            {
                var newText = value ?? string.Empty;
                if (newText != text_)
                {
                    text_ = newText;
                    meshDirty_ = true;
                }
            }
        }

        public TextRenderFlags renderMode
        {
            get { return renderMode_; }
            set { renderMode_ = value; }
        }

        public TMP_TextInfo textInfo
        {
            get
            {
                if (meshDirty_ || textInfo_ == null)
                {
                    ForceMeshUpdate();
                }
                return textInfo_;
            }
        }

        /// <summary>Lays the text out again: fresh vertices and colours from the text and colour.</summary>
        public void ForceMeshUpdate()
        {
            textInfo_ = TMP_TextInfo.LayOut(text_, color);
            meshDirty_ = false;
        }

        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags)
        {
        }
    }

    /// <summary>The 3D (mesh renderer) text component.</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
