// Stand-in for UnityEngine.UI selectables (Button, Toggle, ToggleGroup, InputField): they hold their values and raise their events.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        // As Unity's editor does on adding a selectable, the graphic defaults to the one on the same object.
        public Image image
        {
            get
            {
                if (targetGraphic == null)
                {
                    targetGraphic = GetComponent<Graphic>();
                }
                return targetGraphic as Image;
            }
            set { targetGraphic = value; }
        }

        public virtual bool IsInteractable()
        {
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool _isOn;
        [SerializeField] private ToggleGroup _group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set { Set(value, true); }
        }

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null)
                {
                    _group.toggles.Remove(this);
                }
                _group = value;
                JoinGroup();
            }
        }

        protected virtual void OnEnable()
        {
            JoinGroup();
        }

        protected virtual void OnDisable()
        {
            if (_group != null)
            {
                _group.toggles.Remove(this);
            }
        }

        private void JoinGroup()
        {
            if (_group != null && IsActive())
            {
                if (!_group.toggles.Contains(this))
                {
                    _group.toggles.Add(this);
                }
                if (_isOn)
                {
                    _group.NotifyToggleOn(this);
                }
            }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        private void Set(bool value, bool sendCallback)
        {
            if (_isOn == value)
            {
                return;
            }
            _isOn = value;
            if (_group != null && (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff)))
            {
                _isOn = true;
                _group.NotifyToggleOn(this, sendCallback);
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(_isOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff;

        public bool AnyTogglesOn()
        {
            return toggles.Any(t => t.isOn);
        }

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var other in toggles.ToList())
            {
                if (other == toggle)
                {
                    continue;
                }
                if (sendCallback)
                {
                    other.isOn = false;
                }
                else
                {
                    other.SetIsOnWithoutNotify(false);
                }
            }
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Pin
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string _text = "";

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public ContentType contentType;
        public bool shouldHideMobileInput;

        private bool _focused;

        public bool isFocused
        {
            get { return _focused && EventSystem.current.currentSelectedGameObject == gameObject; }
        }

        public string text
        {
            get { return _text; }
            set
            {
                value = value ?? "";
                if (value == _text)
                {
                    return;
                }
                _text = value;
                onValueChanged.Invoke(_text);
            }
        }

        public void ActivateInputField()
        {
            _focused = true;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public void DeactivateInputField()
        {
            _focused = false;
        }

        internal string Validate(string typed)
        {
            switch (contentType)
            {
                case ContentType.IntegerNumber:
                case ContentType.Pin:
                    return new string(typed.Where((c, i) => char.IsDigit(c) || (c == '-' && i == 0 && contentType == ContentType.IntegerNumber)).ToArray());
                case ContentType.DecimalNumber:
                    return new string(typed.Where((c, i) => char.IsDigit(c) || c == '.' || (c == '-' && i == 0)).ToArray());
                case ContentType.Alphanumeric:
                    return new string(typed.Where(char.IsLetterOrDigit).ToArray());
                default:
                    return typed;
            }
        }
    }
}
