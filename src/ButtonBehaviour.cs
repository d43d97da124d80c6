/*
 * Hosts a trigger-collider button in the scene and hands its logic to a ButtonController built in
 * Init. The controller is built from the input devices and helper objects for events, text and
 * highlight. Update, LateUpdate, trigger stay and exit, and disable are all forwarded to that
 * controller. Init must run before the first Update or trigger callback, since those use
 * Controller and collider_ without a null check; only OnDisable checks for a missing controller.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TorlaNor
{
    [RequireComponent(typeof(BoxCollider))]
    public class ButtonBehaviour : MonoBehaviour, IButtonBehaviour
    {
        [SerializeField] private UnityEvent onClickEvent;
        [SerializeField] private bool updatedFromView;

        [SerializeField] private Toggle.ToggleEvent onActiveButton;
        [SerializeField] private Toggle.ToggleEvent onInactiveButton;
        
        [SerializeField] private TextMesh buttonTextMesh;
        [SerializeField] private Text buttonText;

        /// <summary>
        /// Public so owners such as the dashboard can set the controller's per-hand interaction
        /// flags directly.
        /// </summary>
        public IButtonController Controller { get; private set; }
        private IButtonHighlighter Highlighter { get; set; }
        private IButtonText ButtonText { get; set; }
        private IButtonEvents Events { get; set; }
        private Collider collider_;

        [SerializeField] private bool hasFeedback = true;
        [SerializeField] private GameObject highlight;

        public void Init(IInputDevices inputDevices)
        {
            Events = new ButtonEvents(onActiveButton, onInactiveButton, onClickEvent);
            ButtonText = new ButtonText(buttonTextMesh, buttonText);
            Highlighter = new ButtonHighlighter(highlight);

            Controller = new ButtonController(inputDevices, hasFeedback, ButtonText, Highlighter, Events, updatedFromView);

            collider_ = GetComponent<Collider>();
        }
        
        private void OnDisable()
        {
            if (Controller != null)
            {
                Controller.ResetState();
            }
        }

        private void Update()
        {
            // While the collider is disabled, the controller's state is reset every frame before
            // its update, so state gathered while the collider was enabled does not carry over.
            if (!collider_.enabled )
            {
                Controller.ResetState();
            }
            Controller.Update();
        }

        private void LateUpdate()
        {
            // Buttons without a highlight object skip highlighting altogether.
            if (highlight != null)
            {
                Controller.SetHighlight();
            }
        }

        private void OnTriggerStay(Collider other)
        {
            Controller.OnTriggerStay(other);
        }
        
        private void OnTriggerExit(Collider other)
        {
            Controller.OnTriggerExit(other);
        }

        public void SetToggleState(bool value)
        {
            Controller.SetToggleState(value);
        }

        public void SetButtonText(string value)
        {
            Controller.SetButtonText(value);
        }

        /// <summary>
        /// Activation happens before the toggle state is set; SetButtonInactive deactivates first,
        /// which runs OnDisable's reset before the toggle is cleared.
        /// </summary>
        public void SetButtonActive()
        {
            gameObject.SetActive(true);
            SetToggleState(true);
        }

        public void SetButtonInactive()
        {
            gameObject.SetActive(false);
            SetToggleState(false);
        }
        
        public Vector3 GetLocalPosition()
        {
            return transform.localPosition;
        }
        
        public void SetLocalPosition(Vector3 position)
        {
            transform.localPosition = position;
        }
    }
}
