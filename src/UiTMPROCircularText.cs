/*
 * Bends the characters of a TextMeshPro component onto a circle whose radius is half the rect
 * height, and can recolour them. Warp waits for the end of the frame and rebuilds the mesh. It
 * then sums the distances between visible character centres and uses each running sum as an angle
 * in radians to move and rotate that character's quad. Color writes one colour into each visible
 * character's vertices. Both run as coroutines, started on enable or by UpdateMesh and
 * UpdateColor.
 */
using System.Collections;
using UnityEngine;

using TMPro;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UiTMPROCircularText : MonoBehaviour
{
    public float m_angleStep = 0.2f;
    public float m_angleOffset;
    public float m_kerningWeight = 1.0f;
    public float m_lineOffset = 0.3f;
    public bool m_flipText;
    /// <summary>
    /// When true, Warp sets the text to DontRender before ForceMeshUpdate, so the bent vertices
    /// reach the mesh only through UpdateVertexData.
    /// </summary>
    public bool m_blockMeshUpdate = true;

	private TMP_Text m_TextComponent;

	void Awake()
	{
		m_TextComponent = GetComponent<TMP_Text>();
	}

	void OnEnable()
	{
        StartCoroutine(Warp());
    }

    public void UpdateMesh()
    {
        // Unity cannot start a coroutine on an inactive object, so calls made while disabled do
        // nothing; OnEnable warps again on reactivation.
        if (isActiveAndEnabled)
            StartCoroutine(Warp());
    }

    public void UpdateColor(Color32 _color)
    {
        if (isActiveAndEnabled)
            StartCoroutine(Color(_color));
    }

    public IEnumerator Color(Color32 _color)
    {
        yield return new WaitForEndOfFrame();
        TMP_TextInfo textInfo = m_TextComponent.textInfo;
        int characterCount = textInfo.characterCount;
        for (int i = 0; i < characterCount; i++)
        {
            if (!textInfo.characterInfo[i].isVisible)
                continue;

            int vertexIndex = textInfo.characterInfo[i].vertexIndex;
            int meshIndex = textInfo.characterInfo[i].materialReferenceIndex;
            Color32[] destinationColors = textInfo.meshInfo[meshIndex].colors32;
            // Each visible character is a quad of four vertices starting at vertexIndex in its
            // material's mesh.
            destinationColors[vertexIndex + 0] = _color;
            destinationColors[vertexIndex + 1] = _color;
            destinationColors[vertexIndex + 2] = _color;
            destinationColors[vertexIndex + 3] = _color;
        }
        m_TextComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.Colors32);
	}

	IEnumerator Warp()
	{
		yield return new WaitForEndOfFrame();
        if (m_blockMeshUpdate)
            m_TextComponent.renderMode = TextRenderFlags.DontRender;

        m_TextComponent.ForceMeshUpdate();
		TMP_TextInfo textInfo = m_TextComponent.textInfo; 
		int characterCount = textInfo.characterCount;
        float[] faceCenterDistances = new float[textInfo.characterCount];
        Vector3[] faceCenterPositions = new Vector3[textInfo.characterCount];

		float endAngle = StoreCharDistances(ref faceCenterDistances, ref faceCenterPositions, textInfo);
		// A fixed offset plus m_angleOffset wrapped into [0, 2π) sets where the text starts on the
		// circle.
		float angleOffset = 1.5707958f + Mathf.Repeat(m_angleOffset, 2 * Mathf.PI);		
		float radius = m_TextComponent.rectTransform.rect.height * 0.5f;
	    Vector3 spreadMin = new Vector3(radius, 0, 0);
		Vector3 spreadMax = new Vector3(radius * Mathf.Cos(endAngle), radius * Mathf.Sin(endAngle), 0);
		// Vector3.Angle gives degrees from 0 to 180, hence Deg2Rad. Half of that angle, less the
		// offset, is subtracted from each character's angle below.
		float spreadAngle = Vector3.Angle(spreadMin, spreadMax) * Mathf.Deg2Rad * 0.5f - angleOffset;

		for (int i = 0; i < characterCount; i++)
        {
            if (!textInfo.characterInfo[i].isVisible)
                continue;

			int vertexIndex = textInfo.characterInfo[i].vertexIndex;
            int meshIndex = textInfo.characterInfo[i].materialReferenceIndex;
			Vector3[] sourceVertices = textInfo.meshInfo[meshIndex].vertices;

			float theta = faceCenterDistances[i];
			Vector3 characterLocationOnCircle = new Vector3(radius * Mathf.Cos(theta-spreadAngle), radius * Mathf.Sin(theta-spreadAngle), 0);
			float characterRotationZ;
			// The rotation follows the direction of the character's point on the circle. Flipping
			// uses the outward instead of the inward direction, which turns each glyph by 180
			// degrees.
			if (m_flipText)
				characterRotationZ = ConvertVectorToAngle(-Vector3.forward, Vector3.up, characterLocationOnCircle);
			else
				characterRotationZ = ConvertVectorToAngle(-Vector3.forward, Vector3.up, -characterLocationOnCircle);
            
			// Subtracting a vertex from itself zeroes it, and adding the offset leaves the quad
			// centred on the origin before the matrix rotates and places it.
			for (int j = 0; j < 4; j++)
			{
				Vector3 offset = sourceVertices[vertexIndex + j] - faceCenterPositions[i];
				sourceVertices[vertexIndex + j] -= sourceVertices[vertexIndex + j];
				sourceVertices[vertexIndex + j] += offset;
			}

			Matrix4x4 matrix = Matrix4x4.TRS(characterLocationOnCircle, Quaternion.Euler(0, 0, characterRotationZ), Vector3.one); 
			for (int j = 0; j < 4; j++)
			{
				sourceVertices[vertexIndex + j] = matrix.MultiplyPoint3x4(sourceVertices[vertexIndex + j]);
			}
		}
		m_TextComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.All);
	}

    private float StoreCharDistances(ref float[] _faceCenterDistances, ref Vector3[] _faceCenterPositions, TMP_TextInfo _textInfo)
    {
        float distanceSum = 0f;
        Vector3 lastFaceCenter = Vector3.zero;
        bool hasLastFaceCenter = false;
        for (int i = 0; i < m_TextComponent.textInfo.characterCount; i++)
        {
            if (!_textInfo.characterInfo[i].isVisible)
                continue;

            float currentCharDistance = 0f;
            int meshIndex = _textInfo.characterInfo[i].materialReferenceIndex;
            Vector3[] sourceVertices = _textInfo.meshInfo[meshIndex].vertices;
            Vector3 faceCenter = GetFaceCenter(sourceVertices, i, _textInfo);
            if (hasLastFaceCenter)
            {
                // The first visible character starts at distance 0; later ones add the gap to the
                // previous visible centre.
                currentCharDistance = Vector3.Magnitude(faceCenter - lastFaceCenter);
            }
            // m_kerningWeight scales each gap: centres 10 apart give 0, 10, 20 at weight 1 and 0,
            // 5, 10 at weight 0.5. Invisible characters keep 0 in both arrays.
            distanceSum += currentCharDistance * m_kerningWeight;
            _faceCenterDistances[i] = distanceSum;
            _faceCenterPositions[i] = faceCenter;
            lastFaceCenter = faceCenter;
            hasLastFaceCenter = true;
        }
        return distanceSum;
    }

    private Vector3 GetFaceCenter(Vector3[] _vertices, int _charNr, TMP_TextInfo _textInfo)
    {
        int vertexIndex = _textInfo.characterInfo[_charNr].vertexIndex;
        Vector3 faceCenter = Vector3.zero;
        for (int i = 0; i < 4; i++)
        {
            faceCenter += _vertices[vertexIndex + i];
        }
        faceCenter /= 4f;
        // Moves y onto the character's baseline, then raises it by the first line's height times
        // m_lineOffset, e.g. a height of 40 and an offset of 0.3 add 12.
        float baseLineOffset = faceCenter.y - _textInfo.characterInfo[_charNr].baseLine;
        faceCenter.y -= baseLineOffset;
        faceCenter.y += _textInfo.lineInfo[0].lineHeight * m_lineOffset;
        return faceCenter;
    }

    private float ConvertVectorToAngle(Vector3 _forwardDir, Vector3 _upDir, Vector3 _alignedXYVector, float _angleOffset = 180f)
	{
		// SignedAngle gives degrees in (-180, 180]. Adding 180 here and the default offset of 180
		// below puts a vector equal to -_upDir at 360, which the wrap turns into 0.
		float angle = Vector3.SignedAngle(-_upDir, _alignedXYVector, -_forwardDir) + 180f;
		angle = Mathf.Repeat(angle + _angleOffset, 360);  // wrap angle into range [0, 360) 
		return angle;
	}
}
