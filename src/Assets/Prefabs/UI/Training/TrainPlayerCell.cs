/*
 * Shows one squad player in the training list. A mediator calls UpdateWithPlayerDetails to fill in
 * the name, age, position, skip cost, ability flag and injury state, and to store the clock.
 * UpdateStatLabels, UpdateHighlights and UpdateWithSpecialAbilityIcon then fill in the stat
 * levels, the gained-XP highlights and the ability sprite. About once per second, Update compares
 * nextCardTraining with that clock to show or hide the blocked overlay and its countdown. The
 * blocked and injured flags feed Interactable. Confirming the two-step skip button raises OnReset
 * with this cell so its owner can act on it.
 */
using System;
using System.Timers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.UI
{
    public class TrainPlayerCell : BasePlayerCell
    {
        /// <summary>
        /// Seconds between blocked-state checks in Update, measured against Time.time.
        /// </summary>
        private const float updateInterval = 1f;

        /// <summary>
        /// Signature for OnReset; the cell passes itself, so one handler can serve many cells.
        /// </summary>
        public delegate void ResetHandler(TrainPlayerCell cell);

        public string playerID { get; set; }
        public PlayerTypes type { get; set; }

        /// <summary>
        /// When the player may train again; while this lies after the current time from _timeUtil,
        /// the cell counts as blocked.
        /// </summary>
        public DateTime nextCardTraining { get; set; }

        [Header("labels")]
        public TextMeshProUGUI positionLabel;
        public TextMeshProUGUI playerName;
        public TextMeshProUGUI playerAge;
        public TextMeshProUGUI shootingStat;
        public TextMeshProUGUI shooting;
        public TextMeshProUGUI passingStat;
        public TextMeshProUGUI passing;
        public TextMeshProUGUI controlStat;
        public TextMeshProUGUI control;
        public TextMeshProUGUI blockingStat;
        public TextMeshProUGUI blocking;
        public TextMeshProUGUI interceptStat;
        public TextMeshProUGUI intercept;
        public TextMeshProUGUI tacklingStat;
        public TextMeshProUGUI tackling;
        public TextMeshProUGUI resetTime;
        public TextMeshProUGUI injuryLabel;
        
        [Header("images")]
        public Image positionIcon;
        public Image abilityIcon;
        public Image shootingBackground;
        public Image passingBackground;
        public Image controlBackground;
        public Image blockingBackground;
        public Image interceptBackground;
        public Image tacklingBackground;
        
        [Header("transforms")]
        public RectTransform abilityIconTransform;
        public RectTransform blockedTransform;
        public RectTransform injuryTransform;
        
        [Header("other")]
        public RatingQualityView levelIcon;
        public TwoStepButton TwoStepButton;
        /// <summary>
        /// Raised from OnResetClick after the skip button's confirm step; it may be left null.
        /// </summary>
        public ResetHandler OnReset;

        /// <summary>
        /// Time.time after which Update runs the next check; starting at 0 makes the first Update
        /// check at once.
        /// </summary>
        float nextUpdate = 0;
        
        /// <summary>
        /// Clock handed in by UpdateWithPlayerDetails; IsBlocked and the countdown read it, so it
        /// has to be set before the first blocked check runs.
        /// </summary>
        ITimeUtil _timeUtil;
        /// <summary>
        /// Set by UpdateCellBlockedState; true while nextCardTraining is still in the future.
        /// </summary>
        bool _blockedForWaiting = false;

        /// <summary>
        /// True while the player has one or more injury days left; set in UpdateWithPlayerDetails.
        /// </summary>
        bool _injured = false;

        void OnEnable()
        {
            // The subscription follows the enabled state and is paired with the removal in
            // OnDisable, so a disabled cell receives no confirm clicks and is never subscribed
            // twice.
            TwoStepButton.OnConfirmClicked += OnResetClick;
        }

        void OnDisable()
        {
            TwoStepButton.OnConfirmClicked -= OnResetClick;
        }

        protected override bool Interactable
        {
            get
            {
                // The cell accepts interaction only when the player is neither waiting on a
                // cooldown nor injured.
                return !_blockedForWaiting && !_injured;
            }
        }

        void Update()
        {
            // Only check for the blocked state every second
            //  This way we save performance (Update does not really need to be called at the frame rate)
            if (Time.time > nextUpdate)
            {
                // Schedules the next check from the current time; for example, a check at 10.3 s
                // sets the next one for 11.3 s.
                nextUpdate = Time.time + updateInterval;
                UpdateCellBlockedState();   
            }
        }

        public void UpdateWithPlayerDetails(TeamPlayerData player, ITimeUtil timeUtil, ILocalizationService localization, ICardTrainingUtil cardTrainingUtil, 
                                            IAssetsCache assetsCache, IAssetNameHelper assetnameHelper)
        {
            // Use service from the mediators. Mediator should always know it first
            _timeUtil = timeUtil;

            playerName.text = player.lastName;
            positionIcon.color = Constants.ColorForType[player.position];
            // The age is passed as an argument into the player_age text.
            playerAge.text = localization.GetText("player_age", player.ageData.age);
            playerID = player.ID;
            type = player.position;
            positionLabel.text = player.position.ToString();
            nextCardTraining = player.nextCardTraining;

            // The skip cost is computed per player and shown on the two-step button next to the
            // token icon.
            var tokenForSkippingCooldown = cardTrainingUtil.TokenCostToSkipTraining(player).ToString();
            TwoStepButton.Configure (localization.GetText("button_skip"), assetsCache.GetSpriteByName(assetnameHelper.GetEconomyIconName(EconomyType.tokens)));
            TwoStepButton.SetCost (tokenForSkippingCooldown);


            if (player.specialAbility.HasAbility())
            {
                abilityIconTransform.gameObject.SetActive(true);
            }
            else 
            {
                abilityIconTransform.gameObject.SetActive(false);
            }


            // injured holds a count of days; any positive count marks the player injured, and zero
            // leaves them fit.
            _injured = player.injured > 0;


            if (_injured)
            {
                // Player is injured and cannot be trained
                injuryTransform.gameObject.SetActive(true);
                // Passing both keys along with the day count lets the localization service choose
                // the singular or plural text.
                LocalizationSingularPlural locKey = new LocalizationSingularPlural("squad_injured_player_day", "squad_injured_player_days");
                injuryLabel.text = localization.GetText(locKey, player.injured);
            }
            else
            {
                //PlayerIsFit
                injuryTransform.gameObject.SetActive(false);
            }

            // Runs the blocked check immediately, so the overlay is correct at once instead of
            // waiting up to a second for Update.
            UpdateCellBlockedState();            
            UpdateLocalization(localization);
        }


        /// <summary>
        /// Writes each stat's level from the training result into its value label.
        /// </summary>
        public void UpdateStatLabels(TrainingResult result)
        {
            shootingStat.text = result.scoring.level.ToString();
            passingStat.text = result.passing.level.ToString();
            controlStat.text = result.control.level.ToString();
            blockingStat.text = result.blocking.level.ToString();
            interceptStat.text = result.intercepting.level.ToString();
            tacklingStat.text = result.tackling.level.ToString();
        }

        private void UpdateLocalization(ILocalizationService localization)
        {
            shooting.text = localization.GetText("shooting");
            passing.text = localization.GetText("passing");
            control.text = localization.GetText("ball_control");
            blocking.text = localization.GetText("blocking");
            intercept.text = localization.GetText("intercepting");
            tackling.text = localization.GetText("tackling");
        }


        /// <summary>
        /// Shows a stat's background only when that stat gained positive XP; a zero or negative
        /// gain hides it.
        /// </summary>
        public void UpdateHighlights(StatXpGain xp)
        {
            shootingBackground.gameObject.SetActive((xp.scoring > 0));
            passingBackground.gameObject.SetActive((xp.pass > 0));
            controlBackground.gameObject.SetActive((xp.control > 0));
            blockingBackground.gameObject.SetActive((xp.blocking > 0));
            interceptBackground.gameObject.SetActive((xp.interception > 0));
            tacklingBackground.gameObject.SetActive((xp.tackling > 0));
        }

        public void UpdateWithSpecialAbilityIcon(Sprite icon)
        {
            // A null sprite leaves the current icon in place.
            if (icon != null)
            {
                abilityIcon.sprite = icon;
            }
        }


        /// <summary>
        /// Refreshes _blockedForWaiting and shows or hides the overlay to match; while blocked, it
        /// also writes the remaining time.
        /// </summary>
        void UpdateCellBlockedState()
        {
            _blockedForWaiting = IsBlocked();

            blockedTransform.gameObject.SetActive(_blockedForWaiting);

            if (_blockedForWaiting)
            {
				TimeSpan remaining = nextCardTraining.Subtract(_timeUtil.CurrentTime);
                // Formats hours, minutes and seconds with two digits each; for example, 1 h 5 min
                // 3 s becomes 01:05:03.
                resetTime.text = $"{remaining.Hours:D2}:{remaining.Minutes:D2}:{remaining.Seconds:D2}";
            }

        }

        /// <summary>
        /// Forwards the confirmed skip click, invoking OnReset only when a handler is attached.
        /// </summary>
        void OnResetClick()
        {
            if (OnReset != null)
            {
                OnReset(this);
            }
        }

        /// <summary>
        /// The player is blocked only while the next training time is strictly later than now; at
        /// exactly that time, the player is free.
        /// </summary>
        bool IsBlocked()
        {
            return nextCardTraining > _timeUtil.CurrentTime;
        }
    }
}
