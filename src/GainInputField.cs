/*
 * An input field for a gain value in dB that also works as a drag control. Pointer down, drag and
 * up are reported as events, and a double-click opens the field for typed entry. The end-edit
 * listener added in the constructor either reports the parsed value or restores the text shown
 * before editing.
 */
using TorlaNor.Core;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using InputField = UnityEngine.UI.InputField;

namespace TorlaNor
{
    public class GainInputField : InputField, IGainTextBehaviour
    {
        private const string disabledText_ = "---";

        private float dbValue_ = 0;
        private readonly GcFreeString gainString_;
        private string oldString_;
        
        public event Action<float> GainDragged = delegate { };
        public event Action GainTouched = delegate { };
        public event Action GainReleased = delegate { };
        public event Action GainAltClicked = delegate { };
        public event Action<float> GainEndEdited = delegate { };

        public GainInputField()
        {
            gainString_ = new GcFreeString(6);

            DecimalInputTextValidator inputTextValidator = new DecimalInputTextValidator();
            // The validator gets the current dB value along with the text. On null, the field
            // falls back to oldString_, the text captured when the double-click opened editing.
            onEndEdit.AddListener((newText) =>
            {
                float? parsedText = inputTextValidator.Validate(newText, dbValue_);

                if (parsedText != null)
                {
                    GainEndEdited(parsedText.Value);
                }
                else
                {
                    this.text = oldString_;
                }
            });
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // An Alt-click raises GainAltClicked but does not stop the double-click handling
            // below.
            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                GainAltClicked();
            }
            
            if (eventData.clickCount == 2)
            {
                // A disabled field showing "---" can't be opened for editing.
                if (disabledText_ == text)
                {
                    return;
                }

                // Content type is set back to decimal here, since Disable switches it to Standard
                // while "---" is shown.
                contentType = ContentType.DecimalNumber;
                ActivateInputField();

                oldString_ = gainString_.String;
            }
        }

        //Override OnSelect so that it does nothing - deactivates focusing on gain for color change
        public override void OnSelect(BaseEventData eventData)
        {

        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            GainTouched();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            GainReleased();
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            // Reports only the vertical pointer movement since the last drag event. In Unity's
            // screen space, an upward drag gives a positive value.
            GainDragged(eventData.delta.y);
        }

        #region IGainTextBehaviour implementation

        public float Gain
        {
            get { return dbValue_; }
            set
            {
                dbValue_ = value;
                // The value is rounded to one decimal only for display, so -3.456 stays in
                // dbValue_ but appears as "-3.5".
                gainString_.FormatFromDataType("{0:0.0}", (float)Math.Round(dbValue_, 1));

                text = gainString_.String;
            }
        }

        public void Disable()
        {
            contentType = ContentType.Standard;
            text = disabledText_;
        }

        #endregion
    }
}
