/*
 * Shows and hides the room preset window and builds its rows. Init creates a fresh shared
 * resource, keeps the input devices and hides the window, so it must run before AddItem, which
 * hands those devices to each new row's cursor, and before TrySetActivation, which reads the
 * shared resource. AddItem creates a row from the prefab under one of three column parents and
 * resets its local transform. InteractionAllowed sets a per-hand permission on every button
 * beneath the list.
 */
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Component for the RoomPresetListBehaviour prefab
    /// </summary>
    public class RoomPresetListBehaviour : MonoBehaviour, IRoomPresetListBehaviour, ISurface
    {
        [SerializeField]
        private GameObject listItemPrefab;
        [SerializeField]
        private Transform leftParent;
        [SerializeField]
        private Transform middleParent;
        [SerializeField]
        private Transform rightParent;
        
        private IInputDevices inputDevices_;
        private ButtonBehaviour[] buttonBehaviours_;
        private ISharedResource sharedRes_;

        /// <inheritdoc/>
        public ISharedResource SharedRes => sharedRes_;
        
        public void Init(IInputDevices inputDevices)
        {
            sharedRes_ = new SharedResource();
            inputDevices_ = inputDevices;
            Close();
        }
        
        public bool TrySetActivation(bool activation)
        {
            // While the shared resource has a holder, visibility is left alone and the real
            // current state is returned, so the caller learns that the request was ignored.
            if (!sharedRes_.HasNoHolder()) return gameObject.activeSelf;
            
            gameObject.SetActive(activation);
            return activation;
        }

        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }

        /// <summary>
        /// Open the preset list window.
        /// </summary>
        public void Open()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the preset list window.
        /// </summary>
        /// SetActive: Used to disable the transform and presetlist
        public void Close()
        {
            gameObject.SetActive(false);
        }
        
        public IRoomPresetListItemBehaviour AddItem(RoomPresetListColumn column)
        {
            GameObject ui = Instantiate(listItemPrefab, Vector3.zero, Quaternion.identity);
            ui.GetComponentInChildren<SurfaceCursorBehaviour>().Init(inputDevices_);
            // SetParent keeps the world pose by default, so the local position, scale and rotation
            // are corrected afterwards.
            ui.transform.SetParent(GetParent(column));
            
            Vector3 position = ui.transform.localPosition;
            // Only depth is zeroed, which puts the row flat in its column's plane while keeping
            // its x and y.
            position.z = 0.0f;
            ui.transform.localPosition = position;
            // Reparenting under a scaled parent would leave a compensating scale, so it is reset
            // to one.
            ui.transform.localScale = Vector3.one;
            ui.transform.localRotation = Quaternion.identity;
            
            return ui.GetComponent<RoomPresetListItemBehaviour>();
        }

        private Transform GetParent(RoomPresetListColumn column)
        {
            switch (column)
            {
                case RoomPresetListColumn.Left:
                    return leftParent;
                
                case RoomPresetListColumn.Middle:
                    return middleParent;
                
                case RoomPresetListColumn.Right:
                    return rightParent;
            }

            // A column value outside the three cases yields null, and the row is then parented to
            // the scene root.
            return null;
        }

        public void InteractionAllowed(InteractionHand hand, bool isAllowed)
        {
            // Buttons are looked up on every call, inactive ones included, so rows added after
            // Init are covered too.
            buttonBehaviours_ = gameObject.GetComponentsInChildren<ButtonBehaviour>(true);

            foreach (ButtonBehaviour buttonBehaviour in buttonBehaviours_)
            {
                // Hand values other than Left and Right change nothing.
                switch (hand)
                {
                    case InteractionHand.Left:
                        buttonBehaviour.Controller.InteractionAllowedLeftHand = isAllowed;
                        break;
                    
                    case InteractionHand.Right:
                        buttonBehaviour.Controller.InteractionAllowedRightHand = isAllowed;
                        break;
                }
            }
        }
    }
}
