/*
 * Eases the ring menu cursor toward a target position and shows or hides all of its renderers.
 */
using UnityEngine;
using TorlaNor.Core;
using TMPro;
using UnityEngine.UI;

namespace TorlaNor
{
	/// <summary>
	/// This class holds the behaviour for the position ring menu cursor.
	/// </summary>
	public class RingMenuCursorBehaviour : MonoBehaviour, IRingMenuCursorBehaviour
	{
		[SerializeField] private Renderer[] renderers;
		[SerializeField] private float lerpFactor = 0.25f;
		[SerializeField] private float cursorPositionScale = 1f;

		public void SetPosition(Vector2 position)
		{
			// Each call covers lerpFactor of the remaining gap: with 0.25, a cursor at 0 heading
			// for 1 reaches 0.25, then 0.4375. The local z also eases toward 0.
			transform.localPosition = Vector3.Lerp(transform.localPosition, position * cursorPositionScale, lerpFactor);
		}

		public void SetVisible(bool shouldBeVisible)
		{
			foreach (var renderer in renderers)
			{
				renderer.enabled = shouldBeVisible;
			}
		}
	}
}
