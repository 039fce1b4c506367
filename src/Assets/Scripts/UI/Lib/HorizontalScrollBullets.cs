/*
 * Selects the toggle at a given index by switching it on and passing it to NotifyToggleOn from the
 * base group; indexes outside the list are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class HorizontalScrollBullets : TwoStateToggleGroup
    {
        public List<TwoStateToggle> toggles;

        public void EnableToggleAtIndex(int index)
        {
            if (index >= 0 && index < toggles.Count)
            {
                TwoStateToggle selectedToggle = toggles[index];
                selectedToggle.isOn = true;
                NotifyToggleOn(selectedToggle);
            }
        }
    }

}//Close namespace
