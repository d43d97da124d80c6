/*
 * Hosts the meter bridge surface. It owns a shared-resource token that gates activation, creates
 * one item per virtual channel under a parent transform, and turns per-hand interaction on or off
 * for every button beneath it. Init must run before CreateNewItem, because each new item receives
 * the stored input devices.
 */
using UnityEngine;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MeteringBridgeBehaviour : MonoBehaviour, IMeterBridgeBehaviour, ISurface
    {
        #region Inspector Variables

        [SerializeField] private GameObject vrSourceEntryPrefab;
        [SerializeField] private Transform vrMeterbridgeParent;

        #endregion

        #region Class variables

        private IInputDevices inputDevices_;
        private ButtonBehaviour[] buttonBehaviours_;

        public ISharedResource SharedRes { get; private set; }

        #endregion


        /// <summary>
        /// IMeterbridgeBehaviour implementation
        /// </summary>

        public void Init(IInputDevices inputDevices)
        {
            SharedRes = new SharedResource();
            inputDevices_ = inputDevices;
        }

        public bool TrySetActivation(bool activation)
        {
            // Activation changes only while nobody holds the shared resource; otherwise the
            // current state is returned unchanged, so the return value is always the resulting
            // active state.
            if (SharedRes.HasNoHolder())
            {
                gameObject.SetActive(activation);
                return activation;
            }

            return gameObject.activeSelf;
        }

        public bool IsActive => gameObject.activeSelf;

        public IMeterBridgeItemBehaviour CreateNewItem(IVirtualChannel channel)
        {
            var obj = Instantiate(vrSourceEntryPrefab, new Vector3(0f, 0f, 0f),
                Quaternion.identity);
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // new parent instead of its world placement.
            obj.transform.SetParent(vrMeterbridgeParent, false);
            var itemBehaviour = obj.GetComponent<MeterBridgeItemBehaviour>();
            // The prefab has to carry both a MeterBridgeItemBehaviour and a
            // SurfaceCursorBehaviour; if either component is missing, GetComponent returns null
            // and the Init call fails.
            itemBehaviour.Init(channel.Id, inputDevices_);
            
            // init projected cursor
            var projectedCursor = obj.GetComponent<SurfaceCursorBehaviour>();
            projectedCursor.Init(inputDevices_);

            return itemBehaviour;
        }
    
        public void InteractionAllowed(InteractionHand hand, bool isAllowed)
        {
            // Buttons are collected again on every call, inactive ones included, so items created
            // since the last call are covered.
            buttonBehaviours_ = gameObject.GetComponentsInChildren<ButtonBehaviour>(true);
            foreach (var bb in buttonBehaviours_)
            {
                // Hand values other than Left and Right change nothing.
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
