// Stand-in for TextMesh Pro's text layout data (TMP_TextInfo, TMP_CharacterInfo, TMP_LineInfo,
// TMP_MeshInfo) and flags (TMP_VertexDataUpdateFlags, TextRenderFlags): plain arrays laid out from
// the text, no font involved. Own code, written from the project's callers.

using System;
using UnityEngine;

namespace TMPro
{
    public enum TextRenderFlags
    {
        DontRender = 0,
        Render = 1,
    }

    [Flags]
    public enum TMP_VertexDataUpdateFlags
    {
        Colors32 = 1,
        All = 0xFF,
    }

    public struct TMP_CharacterInfo
    {
        /// <summary>False for white space (spaces, line breaks), which has a quad but shows nothing.</summary>
        public bool isVisible;

        /// <summary>Index of the TMP_MeshInfo holding this character's quad.</summary>
        public int materialReferenceIndex;

        /// <summary>Index of the first of the quad's four vertices in that mesh.</summary>
        public int vertexIndex;

        /// <summary>The y of the character's line's baseline.</summary>
        public float baseLine;
    }

    public struct TMP_LineInfo
    {
        public float lineHeight;
    }

    public struct TMP_MeshInfo
    {
        public Vector3[] vertices;
        public Color32[] colors32;
    }

    /// <summary>
    /// One character info a character of the text; one mesh (material index 0) with four vertices
    /// a character (bottom left, top left, top right, bottom right) and their colours; one line
    /// info a line (at least one). Characters advance CharacterAdvance along x; each line starts
    /// at x 0, its baseline LineHeight below the previous one, the first at y 0.
    /// </summary>
    public class TMP_TextInfo
    {
        public const float CharacterAdvance = 0.6f;
        public const float GlyphWidth = 0.5f;
        public const float GlyphHeight = 0.7f;
        public const float LineHeight = 1.2f;

        public int characterCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
        public TMP_MeshInfo[] meshInfo = new TMP_MeshInfo[0];

        internal static TMP_TextInfo LayOut(string text, Color32 color)
        {
            var count = text.Length;
            var info = new TMP_TextInfo
            {
                characterCount = count,
                characterInfo = new TMP_CharacterInfo[count],
            };
            var vertices = new Vector3[count * 4];
            var colors = new Color32[count * 4];
            var lines = 1;
            var x = 0f;
            var baseLine = 0f;
            for (var i = 0; i < count; i++)
            {
                var vertexIndex = i * 4;
                info.characterInfo[i] = new TMP_CharacterInfo
                {
                    isVisible = !char.IsWhiteSpace(text[i]),
                    materialReferenceIndex = 0,
                    vertexIndex = vertexIndex,
                    baseLine = baseLine,
                };
                vertices[vertexIndex] = new Vector3(x, baseLine, 0f);
                vertices[vertexIndex + 1] = new Vector3(x, baseLine + GlyphHeight, 0f);
                vertices[vertexIndex + 2] = new Vector3(x + GlyphWidth, baseLine + GlyphHeight, 0f);
                vertices[vertexIndex + 3] = new Vector3(x + GlyphWidth, baseLine, 0f);
                for (var j = 0; j < 4; j++)
                {
                    colors[vertexIndex + j] = color;
                }
                if (text[i] == '\n')
                {
                    ++lines;
                    x = 0f;
                    baseLine -= LineHeight;
                }
                else
                {
                    x += CharacterAdvance;
                }
            }
            info.lineInfo = new TMP_LineInfo[lines];
            for (var i = 0; i < lines; i++)
            {
                info.lineInfo[i].lineHeight = LineHeight;
            }
            info.meshInfo = new[] { new TMP_MeshInfo { vertices = vertices, colors32 = colors } };
            return info;
        }
    }
}
