using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class TwoStateToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;

        private readonly List<TwoStateToggle> _toggles = new List<TwoStateToggle>();

        public void RegisterToggle(TwoStateToggle toggle)
        {
            if (!_toggles.Contains(toggle))
            {
                _toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(TwoStateToggle toggle)
        {
            _toggles.Remove(toggle);
        }

        public bool AnyTogglesOn()
        {
            return _toggles.Any(t => t.isOn);
        }

        public void NotifyToggleOn(TwoStateToggle toggle, bool sendCallback = true)
        {
            foreach (TwoStateToggle other in _toggles.ToList())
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
                    other.SetWithoutNotify(false);
                }
            }
        }

        public void SetAllTogglesOff()
        {
            bool oldAllowSwitchOff = allowSwitchOff;
            allowSwitchOff = true;
            foreach (TwoStateToggle toggle in _toggles.ToList())
            {
                toggle.isOn = false;
            }
            allowSwitchOff = oldAllowSwitchOff;
        }
    }
}
