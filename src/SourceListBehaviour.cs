/*
 * Hosts the source list surface. Like the meter bridge, it keeps a shared-resource token that
 * gates activation and switches per-hand interaction for every button it contains. It creates list
 * rows from a prefab and inserts them above a footer, which is moved back to the end after each
 * insertion. The three "set all" UnityEvent handlers only pass the requested state to subscribers,
 * who make the actual changes.
 */
using System;
using UnityEngine;
using TorlaNor.Core;

namespace TorlaNor
{
    public class SourceListBehaviour : MonoBehaviour, ISourceListBehaviour, ISurface
    {
        [SerializeField] private SurfaceCursorBehaviour surfaceCursorBehaviour;
        [SerializeField] private GameObject vrSourceEntryPrefab;
        [SerializeField] private Transform vrSourcesListParent;
        [SerializeField] private Transform footer;

        private IInputDevices inputDevices_;
        private ButtonBehaviour[] buttonBehaviours_;

        /// <summary>
        /// These events have no default handler, so they are raised with a null-conditional invoke.
        /// </summary>
        public event Action<bool> SetAllSourcesVisible;
        public event Action<bool> SetAllSourcesSolo;
        public event Action<bool> SetAllSourcesMute;

        public ISharedResource SharedRes { get; private set; }

        public void Init(IInputDevices inputDevices)
        {
            SharedRes = new SharedResource();
            inputDevices_ = inputDevices;

            // The list's own surface cursor is set up here, and each row gets its own cursor in
            // CreateNewItem.
            surfaceCursorBehaviour.Init(inputDevices);
        }

        public bool IsActive => gameObject.activeSelf;

        public bool TrySetActivation(bool activation)
        {
            // Changes activation only while nobody holds the shared resource; otherwise it returns
            // the current state.
            if (SharedRes.HasNoHolder())
            {
                gameObject.SetActive(activation);
                return activation;
            }

            return gameObject.activeSelf;
        }

        public ISourceListItemBehaviour CreateNewItem()
        {
            var obj = Instantiate(vrSourceEntryPrefab, new Vector3(0f, 0f, 0f),
                Quaternion.identity);
            obj.transform.SetParent(vrSourcesListParent, false);
            var itemBehaviour = obj.GetComponent<SourceListItemBehaviour>();
            
            // init projected cursor
            var projectedCursor = obj.GetComponent<SurfaceCursorBehaviour>();
            // Relies on Init having stored the input devices, and the prefab must carry both
            // SurfaceCursorBehaviour and SourceListItemBehaviour.
            projectedCursor.Init(inputDevices_);

            itemBehaviour.Init(inputDevices_);
            // SetParent appends the new row as the last child, so moving the footer back to the
            // end keeps it below every row.
            footer.SetAsLastSibling();
            return itemBehaviour;
        }

        public void UnityEventSetAllSourcesVisible(bool shouldBeVisible)
        {
            SetAllSourcesVisible?.Invoke(shouldBeVisible);
        }
        
        public void UnityEventSetAllSourcesSolo(bool shouldBeSolo)
        {
            SetAllSourcesSolo?.Invoke(shouldBeSolo);
        }
        
        public void UnityEventSetAllSourcesMute(bool shouldBeMute)
        {
            SetAllSourcesMute?.Invoke(shouldBeMute);
        }

        public void InteractionAllowed(InteractionHand hand, bool isAllowed)
        {
            // Collected again on each call, inactive buttons included, so rows added later are
            // covered.
            buttonBehaviours_ = gameObject.GetComponentsInChildren<ButtonBehaviour>(true);
            foreach (var bb in buttonBehaviours_)
            {
                switch (hand)
                {
                    case InteractionHand.Left:
                        bb.Controller.InteractionAllowedLeftHand = isAllowed;
                        break;
                    case InteractionHand.Right:
                        bb.Controller.InteractionAllowedRightHand = isAllowed;
                        break;
                }
            }
        }
    }
}
