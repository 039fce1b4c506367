/*
 * Holds the references of the club profile popup, grouped under Inspector headers for header, club
 * info, statistics, last matches, formation and buttons. UserProfileMediator fills these fields
 * for the other club and, in the statistics and last-match groups, for the user's own club
 * alongside it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// View of the club profile popup.
    /// </summary>
    public class UserProfileView : MediatorView
    {
        [Header("Header")]
        public TextMeshProUGUI teamName;
        public Image teamLogoSmall;
        public Image teamLogoLarge;
        public Image HomeJerseyImage;
        public Image AwayJerseyImage;
        public TextMeshProUGUI clubInfoTabLabel;
        public TextMeshProUGUI statisticsTabLabel;
        public TextMeshProUGUI formationTabLabel;

        [Header("Club Info")]
        public Image clubInfoTeamLogo;
        public TextMeshProUGUI clubInfoTeamName;
        public RatingQualityView teamRating;
        public TextMeshProUGUI teamRatingLabel;
        public TextMeshProUGUI divisionLabel;
        public TextMeshProUGUI foundedLabel;
        public TextMeshProUGUI avgPlayerAgeLabel;
        public TextMeshProUGUI division;
        public TextMeshProUGUI founded;
        public TextMeshProUGUI avgAge;
        public TextMeshProUGUI leaguePositionLabel;
        public TextMeshProUGUI leaguePositionHeader;

        [Header("Statistics")]
        public TextMeshProUGUI statsOwnTeamName;
        public TextMeshProUGUI statsOtherTeamName;
        public StatListItem goalsFor;
        public StatListItem goalsAgainst;
        public StatListItem possessions;
        public StatListItem attemptsFor;
        public StatListItem attemptsAgainst;
        /// <summary>
        /// The mediator renders this row as a pass-completion percentage for both clubs.
        /// </summary>
        public StatListItem passPercent;

        [Header("Last Matches")]
        public TextMeshProUGUI lastMatchesLabel;
        /// <summary>
        /// The array length sets how many result slots each side has; the mediator hides slots that
        /// have no result.
        /// </summary>
        public Image[] ownMatchIconList;
        public Image[] otherMatchIconList;

        [Header("Formation")]
        public RectTransform formationPlayerContainer;

        [Header("Buttons")]
        public Button closeButton;

        public void OnValidate()
        {
        }
    }
}
