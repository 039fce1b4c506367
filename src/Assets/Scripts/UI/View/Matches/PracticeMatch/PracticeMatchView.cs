/*
 * Holds the UI references that PracticeMatchMediator fills: both team panels with profile buttons
 * and star ratings, the three match toggles with their cooldown labels, the cancel and schedule
 * buttons, the reward icons and counts, and the static localized labels.
 */
using UnityEngine;
using Alsanor.RoadToGlory.Mediators;
using UnityEngine.UI;
using TMPro;


namespace Alsanor.RoadToGlory.UI {
	public class PracticeMatchView : MediatorView {
		
        public SimpleTeamView homeTeam;
        public SimpleTeamView awayTeam;

        public Button homeProfileButton;
        public Button awayProfileButton;

        public RatingQualityView homeRating;
        public RatingQualityView awayRating;

        [Header("Match Buttons")]
        public Toggle localMatchToggle;
        /// <summary>
        /// Receives the formatted cooldown, while the matching StartingIn label holds the fixed
        /// "starting in" text.
        /// </summary>
        public TextMeshProUGUI localMatchDateLabel;

        public Toggle nationalMatchToggle;
        public TextMeshProUGUI nationalMatchDateLabel;

        public Toggle internationalMatchToggle;
        public TextMeshProUGUI internationalMatchDateLabel;

        [Header("Bottom Button Bar")]
        public Button cancelButton;
        public Button scheduleButton;

        [Header("Rewards")]
        public TextMeshProUGUI matchNameLabel;

        public Image cashRewardIcon;
        public Image cardsRewardIcon;
        public Image tokenRewardIcon;

        public TextMeshProUGUI cashRewardLabel;
        public TextMeshProUGUI cardsRewardLabel;
        public TextMeshProUGUI tokenRewardLabel;

        [Header("Localization")]
        public TextMeshProUGUI localMatchLabel;
        public TextMeshProUGUI    nationalMatchLabel;
        public TextMeshProUGUI     internationalMatchLabel;

        public TextMeshProUGUI     localMatchStartingInLabel;
        public TextMeshProUGUI     nationalMatchStartingInLabel;
        public TextMeshProUGUI     internationalMatchStartingInLabel;

        public TextMeshProUGUI headerLabel;
        public TextMeshProUGUI cancelButtonLabel;
        public TextMeshProUGUI scheduleButtonLabel;


	}
}
