using System.Collections;
using System.Collections.Generic;
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
	/// <summary>
	/// This class stores the objects that are part of the position ring menu.
	/// </summary>
	public class RingMenuLayerBehaviour : MonoBehaviour, IRingMenuLayerBehaviour
	{
		[SerializeField] private RingMenuItemBehaviour topMenuItemBehaviour;
		[SerializeField] private RingMenuItemBehaviour rightMenuItemBehaviour;
		[SerializeField] private RingMenuItemBehaviour bottomMenuItemBehaviour;
		[SerializeField] private RingMenuItemBehaviour leftMenuItemBehaviour;
		[SerializeField] private RingMenuItemBehaviour centerMenuItemBehaviour;
		[SerializeField] private RingMenuCursorBehaviour cursorBehaviour;

		public IRingMenuItemBehaviour TopMenuItemBehaviour => topMenuItemBehaviour;

		public IRingMenuItemBehaviour RightMenuItemBehaviour => rightMenuItemBehaviour;

		public IRingMenuItemBehaviour BottomMenuItemBehaviour => bottomMenuItemBehaviour;

		public IRingMenuItemBehaviour LeftMenuItemBehaviour => leftMenuItemBehaviour;

		public IRingMenuItemBehaviour CenterMenuItemBehaviour => centerMenuItemBehaviour;

		public IRingMenuCursorBehaviour CursorBehaviour => cursorBehaviour;

		/// <summary>
		/// Nothing happens while the layer is inactive, because a coroutine cannot start on an
		/// inactive object.
		/// </summary>
		public void AnimateSelection()
		{
			if (gameObject.activeSelf)
				StartCoroutine(ScaleLayerOverTime(8f, 0.8f * Vector3.one, Vector3.one));
		}

		private IEnumerator ScaleLayerOverTime(float timeScale, Vector3 scaleStart, Vector3 scaleEnd)
		{
			var currentTime = 0f;
			// A time scale of 8 makes the scale grow from 0.8 to 1 in about 0.125 s. The end
			// scale is set after the last step, which may stop just short of it.
			while (currentTime <= 1f)
			{
				transform.localScale = Vector3.Slerp(scaleStart, scaleEnd, currentTime);
				currentTime += Time.deltaTime * timeScale;
				yield return null;
			}
			transform.localScale = scaleEnd;
		}
	}
}
