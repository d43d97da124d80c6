/*
 * Creates entries for the GUI source list and relays list-wide visible, solo and mute switches as
 * events. Each UnityEvent method forwards its bool to the matching event. The events have no
 * default handler, so the null check makes a call with no subscribers do nothing.
 */
using TorlaNor.Core;
using System;
using UnityEngine;

namespace TorlaNor
{
    public class GuiSourceListBehaviour : MonoBehaviour, IGuiSourceListBehaviour
    {
        public event Action<bool> SetAllSourcesVisible;
        public event Action<bool> SetAllSourcesSolo;
        public event Action<bool> SetAllSourcesMute;

        [SerializeField]
        private RectTransform sourceEntryParent = null;
        [SerializeField]
        private GameObject sourceEntryPrefab = null;

        public IGuiSourceListItemBehaviour CreateNewItem()
        {
            // The entry is instantiated at the origin and then parented with worldPositionStays
            // false, so it takes its layout from sourceEntryParent. If the prefab lacks a
            // GuiSourceListItemBehaviour, the returned value is null.
            var source = Instantiate(sourceEntryPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            source.transform.SetParent(sourceEntryParent, false);

            return source.gameObject.GetComponent<GuiSourceListItemBehaviour>();
        }

        public void UnityEventSetAllSourcesVisible(bool shouldBeVisible)
        {
            if (SetAllSourcesVisible != null)
            {
                SetAllSourcesVisible(shouldBeVisible);
            }
        }

        public void UnityEventSetAllSourcesSolo(bool shouldBeSolo)
        {
            if (SetAllSourcesSolo != null)
            {
                SetAllSourcesSolo(shouldBeSolo);
            }
        }

        public void UnityEventSetAllSourcesMute(bool shouldBeMute)
        {
            if (SetAllSourcesMute != null)
            {
                SetAllSourcesMute(shouldBeMute);
            }
        }
    }
}
