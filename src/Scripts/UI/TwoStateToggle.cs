using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class TwoStateToggle : Selectable, IPointerClickHandler
    {
        public GameObject onState;
        public GameObject offState;
        public Toggle.ToggleEvent onValueChanged = new Toggle.ToggleEvent();

        [SerializeField]
        protected bool m_IsOn;

        private TwoStateToggleGroup _group;

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        public void SetToggleGroup(TwoStateToggleGroup group, bool setMemberValue = true)
        {
            if (_group != null)
            {
                _group.UnregisterToggle(this);
            }
            _group = group;
            if (_group != null)
            {
                _group.RegisterToggle(this);
                if (setMemberValue && m_IsOn)
                {
                    _group.NotifyToggleOn(this);
                }
            }
        }

        protected virtual void Set(bool value, bool sendCallback = true)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            if (_group != null && (m_IsOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff)))
            {
                m_IsOn = true;
                _group.NotifyToggleOn(this, sendCallback);
            }
            UpdateState();
            if (sendCallback)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public void SetWithoutNotify(bool value)
        {
            Set(value, false);
        }

        private void UpdateState()
        {
            if (onState != null)
            {
                onState.SetActive(m_IsOn);
            }
            if (offState != null)
            {
                offState.SetActive(!m_IsOn);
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
}
