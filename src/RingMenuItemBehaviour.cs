/*
 * Colours one ring menu item by its state and sets its label, reversed when flipText is set. The
 * renderer colour changes at once, but the text colour is only recorded. Update later starts a
 * coroutine that recolours each visible character's vertices at the end of the frame.
 */
using System;
using System.Collections;
using System.Linq;
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TorlaNor
{
	/// <summary>
	/// This class holds the behaviour for every singe ring menu item (top, botton, left, right, middle).
	/// </summary>
	public class RingMenuItemBehaviour : MonoBehaviour, IRingMenuItemBehaviour
	{
		[SerializeField] private Renderer rendererComp;
		[SerializeField] private Color renderActiveColor;
		[SerializeField] private Color renderInactiveColor;
		[SerializeField] private Color renderSelectedColor;

		[SerializeField] private TextMeshPro textsMesh;
		[SerializeField] private TMP_Text m_TextComponent;
		[SerializeField] private bool flipText;
		[SerializeField] private Color textActiveColor;
		[SerializeField] private Color textInactiveColor;
		[SerializeField] private Color textSelectedColor;

		private Color newTextColor;
		private bool setTextColor;

		public void SetColors(bool isActive, bool isSelected)
		{
			// Inactive items get the inactive colours whatever isSelected says; active ones get
			// the selected or the active colours.
			var c = renderInactiveColor;
			newTextColor = textInactiveColor;
			if (isActive)
			{
				if (isSelected)
				{
					c = renderSelectedColor;
					newTextColor = textSelectedColor;

				}
				else
				{
					c = renderActiveColor;
					newTextColor = textActiveColor;
				}
			}

			rendererComp.material.color = c;
			setTextColor = true;
		}

		public void Update()
		{
			// Coroutines cannot start on an inactive object, so the flag stays set until the item
			// is active and enabled, and the latest colour is applied then.
			if (isActiveAndEnabled && setTextColor)
			{
				if (m_TextComponent != null)
				{
					StartCoroutine(SetTextMeshColor(newTextColor));
				}

				setTextColor = false;
			}
		}

		public void SetText(string text)
		{
			textsMesh.text = flipText ? Reverse(text) : text;
		}

		private string Reverse(string s)
		{
			// Reverses by UTF-16 code unit, so "abc" becomes "cba".
			char[] charArray = s.ToCharArray();
			Array.Reverse(charArray);
			return new string(charArray);
		}
		
		public IEnumerator SetTextMeshColor(Color32 _color)
		{
			// Waits for the end of the frame before reading the text info, so it holds this
			// frame's character layout.
			yield return new WaitForEndOfFrame();
			
			TMP_TextInfo textInfo = m_TextComponent.textInfo;

			int characterCount = textInfo.characterCount;

			for (int i = 0; i < characterCount; i++)
			{
				if (!textInfo.characterInfo[i].isVisible)
					continue;

				// Get the index of the material / sub text object used by this character.
				int meshIndex = textInfo.characterInfo[i].materialReferenceIndex;
				int vertexIndex = textInfo.characterInfo[i].vertexIndex;

				// Get a reference to the vertex color
				Color32[] vertexColors = textInfo.meshInfo[meshIndex].colors32;

				// Each visible character is a quad of four vertices starting at vertexIndex, so
				// all four get the colour.
				vertexColors[vertexIndex] = _color;
				vertexColors[vertexIndex + 1] = _color;
				vertexColors[vertexIndex + 2] = _color;
				vertexColors[vertexIndex + 3] = _color;
			}

			// Pushes only the changed vertex colours back to the mesh.
			m_TextComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.Colors32);
		}
	}
}
