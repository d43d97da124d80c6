// Stand-in for Unity's UI controls (UnityEngine.UI: Graphic, Text, Image, RawImage, Selectable,
// Button, Toggle, ToggleGroup, Slider, Dropdown, InputField, ScrollRect, layout groups) and the
// TextGenerator that Text hands out. Own code, written from the project's callers: the controls
// keep their state and raise their events; they draw nothing.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>Text layout cache of a UI Text; nothing is laid out here, so there is nothing to drop.</summary>
    public class TextGenerator
    {
        public void Invalidate()
        {
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Something drawn on a canvas: a colour and a rectangle.</summary>
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color color_ = Color.white;

        public Color color
        {
            get { return color_; }
            set { color_ = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>Asks for a new mesh; nothing is drawn here, so there is nothing to rebuild.</summary>
        public void SetVerticesDirty()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string text_ = string.Empty;

        [SerializeField]
        private Font font_;

        private TextGenerator cachedTextGenerator_;

        /// <summary>The shown string; null is stored as empty.</summary>
        public string text
        {
            get { return text_; }
            set { text_ = value ?? string.Empty; }
        }

        public Font font
        {
            get { return font_; }
            set { font_ = value; }
        }

        public TextGenerator cachedTextGenerator
        {
            get { return cachedTextGenerator_ ?? (cachedTextGenerator_ = new TextGenerator()); }
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite sprite_;

        [SerializeField]
        private float fillAmount_ = 1f;

        public Sprite sprite
        {
            get { return sprite_; }
            set { sprite_ = value; }
        }

        /// <summary>The filled part, kept within 0..1.</summary>
        public float fillAmount
        {
            get { return fillAmount_; }
            set { fillAmount_ = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture texture_;

        public Texture texture
        {
            get { return texture_; }
            set { texture_ = value; }
        }
    }

    /// <summary>A control the pointer can press and the event system can select.</summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool interactable_ = true;

        public bool interactable
        {
            get { return interactable_; }
            set { interactable_ = value; }
        }

        /// <summary>Makes this the event system's selected object, when there is an event system.</summary>
        public void Select()
        {
            var eventSystem = EventSystem.current;
            if (eventSystem != null)
            {
                eventSystem.SetSelectedGameObject(gameObject);
            }
        }

        /// <summary>A press on an interactable control selects it.</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (interactable_)
            {
                Select();
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        private bool isOn_;

        private ToggleGroup group_;

        // Serialized, so that a prefab's clone keeps the persistent listeners wired in the editor.
        [SerializeField]
        private ToggleEvent onValueChanged_ = new ToggleEvent();

        /// <summary>
        /// On or off; a change raises onValueChanged with the new state. Turning on a toggle of a
        /// group turns the group's other toggles off; the group's last toggle on stays on.
        /// </summary>
        public bool isOn
        {
            get { return isOn_; }
            set
            {
                if (isOn_ == value || (!value && group_ != null && !group_.AnyOtherOn(this)))
                {
                    return;
                }
                isOn_ = value;
                if (value && group_ != null)
                {
                    group_.TurnOthersOff(this);
                }
                onValueChanged_.Invoke(value);
            }
        }

        public ToggleGroup group
        {
            get { return group_; }
            set
            {
                group_?.toggles_.Remove(this);
                group_ = value;
                group_?.toggles_.Add(this);
            }
        }

        public ToggleEvent onValueChanged
        {
            get { return onValueChanged_; }
        }
    }

    /// <summary>
    /// The toggles whose group it is: one of them on at a time, and none switched off by itself.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles_ = new List<Toggle>();

        internal bool AnyOtherOn(Toggle toggle)
        {
            return toggles_.Exists(other => other != toggle && other.isOn);
        }

        internal void TurnOthersOff(Toggle on)
        {
            foreach (var toggle in toggles_.ToArray())
            {
                if (toggle != on)
                {
                    toggle.isOn = false;
                }
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float minValue_;

        [SerializeField]
        private float maxValue_ = 1f;

        [SerializeField]
        private float value_;

        private readonly SliderEvent onValueChanged_ = new SliderEvent();

        // minValue and maxValue are set by whoever builds the slider (the scene).
        public float minValue
        {
            get { return minValue_; }
            set
            {
                if (minValue_ != value)
                {
                    minValue_ = value;
                    Set(value_);
                }
            }
        }

        public float maxValue
        {
            get { return maxValue_; }
            set
            {
                if (maxValue_ != value)
                {
                    maxValue_ = value;
                    Set(value_);
                }
            }
        }

        /// <summary>
        /// Kept within minValue..maxValue; a change raises onValueChanged with the stored value.
        /// </summary>
        public float value
        {
            get { return value_; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged
        {
            get { return onValueChanged_; }
        }

        private void Set(float input)
        {
            var stored = Mathf.Clamp(input, Math.Min(minValue_, maxValue_), Math.Max(minValue_, maxValue_));
            if (stored == value_)
            {
                return;
            }
            value_ = stored;
            onValueChanged_.Invoke(stored);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [Serializable]
        public class OptionData
        {
            [SerializeField]
            private string text_;

            public string text
            {
                get { return text_; }
                set { text_ = value; }
            }
        }

        [SerializeField]
        private List<OptionData> options_ = new List<OptionData>();

        [SerializeField]
        private int value_;

        private readonly DropdownEvent onValueChanged_ = new DropdownEvent();

        public List<OptionData> options
        {
            get { return options_; }
        }

        /// <summary>
        /// The chosen option's index, kept within the options when there are some; a change raises
        /// onValueChanged with the stored index.
        /// </summary>
        public int value
        {
            get { return value_; }
            set
            {
                var stored = options_.Count > 0 ? Mathf.Clamp(value, 0, options_.Count - 1) : value;
                if (stored == value_)
                {
                    return;
                }
                value_ = stored;
                onValueChanged_.Invoke(stored);
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return onValueChanged_; }
        }

        /// <summary>Removes every option; the index goes back to 0.</summary>
        public void ClearOptions()
        {
            options_.Clear();
            value_ = 0;
        }

        /// <summary>Shows the chosen option's caption; nothing is drawn here, so there is nothing to update.</summary>
        public void RefreshShownValue()
        {
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard,
            DecimalNumber,
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string text_ = string.Empty;

        [SerializeField]
        private ContentType contentType_ = ContentType.Standard;

        [SerializeField]
        private Text textComponent_ = null;

        // Not serialized: a clone keeps its own events, with what its constructor added to them.
        private readonly OnChangeEvent onValueChanged_ = new OnChangeEvent();
        private readonly SubmitEvent onEndEdit_ = new SubmitEvent();

        /// <summary>
        /// The field's text. A DecimalNumber field keeps only the characters of a decimal number
        /// (digits, a leading minus, one point); a change raises onValueChanged.
        /// </summary>
        public string text
        {
            get { return text_; }
            set
            {
                var accepted = Accept(value ?? string.Empty);
                if (accepted == text_)
                {
                    return;
                }
                text_ = accepted;
                onValueChanged_.Invoke(accepted);
            }
        }

        public ContentType contentType
        {
            get { return contentType_; }
            set { contentType_ = value; }
        }

        /// <summary>The Text that shows the field's content.</summary>
        public Text textComponent
        {
            get { return textComponent_; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return onValueChanged_; }
        }

        /// <summary>Raised by whoever ends an edit (the player's typing, a test); the field never raises it itself.</summary>
        public SubmitEvent onEndEdit
        {
            get { return onEndEdit_; }
        }

        /// <summary>Opens the field for typing: it becomes the selected object.</summary>
        public void ActivateInputField()
        {
            if (interactable)
            {
                Select();
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            ActivateInputField();
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        private string Accept(string input)
        {
            if (contentType_ != ContentType.DecimalNumber)
            {
                return input;
            }
            var accepted = new StringBuilder();
            var hasPoint = false;
            foreach (var c in input)
            {
                if (c >= '0' && c <= '9')
                {
                    accepted.Append(c);
                }
                else if (c == '-' && accepted.Length == 0)
                {
                    accepted.Append(c);
                }
                else if (c == '.' && !hasPoint)
                {
                    hasPoint = true;
                    accepted.Append(c);
                }
            }
            return accepted.ToString();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
    }
}
