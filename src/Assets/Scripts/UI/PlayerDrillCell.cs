/*
 * Holds references for one player row in drill screens, with position, name, age, injury panel
 * with its cure button, and level bar.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class PlayerDrillCell : MonoBehaviour
    {
		public PlayerPosition          PlayerPosition;
		public TextMeshProUGUI         PlayerNameLabel;
		public TextMeshProUGUI         PlayerAgeLabel;
		public RectTransform           InjuryPanel;
	    public Image                   InjuredIcon;
	    public TextMeshProUGUI         InjuredFor;
	    public TwoStepButton           CureButton;
	    public PlayerLevelRatingBar    LevelRatingBar;
    }
}
