using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Localization;
using UnityEngine;

namespace Alsanor.RoadToGlory.Assets
{
    public class PathGameObjectPair
    {
        public PathGameObjectPair(string path, GameObject gameObject)
        {
            Path = path;
            GameObject = gameObject;
        }

        public string Path { get; private set; }
        public GameObject GameObject { get; private set; }
    }

    public class FormationPlayerViewBuilder : IFormationPlayerViewBuilder
    {
        private readonly Dictionary<ICompactPlayerView, List<PathGameObjectPair>> _injectedDisplayElements;

        [Inject]
        public IAssetPool AssetPool { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public ISchedulingUtil SchedulingUtil { get; set; }

        [Inject]
        public IConditionUtil ConditionUtil { get; set; }

        [Inject]
        public IInjuryUtil InjuryUtil { get; set; }

        [Inject]
        public IReminderUtil ReminderUtil { get; set; }

        [Inject]
        public IGridHelper GridHelper { get; set; }

        [Inject]
        public IRatingRenderHelper RatingRenderHelper { get; set; }

        [Inject]
        public IJerseyModel JerseyModel { get; set; }
		
        [Inject]
        public IUserCustomizationData UserCustomizationData { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public IAssetsCache AssetCache { get; set; }

        [Inject]
        public ICachedTextOutlineHelper CachedTextOutlineHelper { get; set; }

        public FormationPlayerViewBuilder()
        {
            _injectedDisplayElements = new Dictionary<ICompactPlayerView, List<PathGameObjectPair>>();
        }

        public IFormationPlayerViewBuilder BuildForTacticsSelect(TeamPlayerData player,
            out ICompactPlayerView playerView)
        {
            playerView = CreateBasePlayer();

            var jerseyId = UserCustomizationData.HomeJerseyId;

            SetupPlayerRating(playerView, player.roundedLevel, true);
            SetupJersey(playerView, jerseyId);
            SetupPlayerQuality(playerView, player.roundedLevel);
            SetupSpecialAbilityElement(playerView, player, true);

            return this;
        }

        public IFormationPlayerViewBuilder BuildForSquadAndTactics(TeamPlayerData player, out ICompactPlayerView playerView)
        {
            var jerseyId = UserCustomizationData.HomeJerseyId;

            AddDefaultAll(player, jerseyId, out playerView);
            SetupSpecialAbilityElement(playerView, player);
            SetupCenterStatusNotification(playerView, player);

            return this;
        }

        public IFormationPlayerViewBuilder BuildForSquadAndTacticsBench(TeamPlayerData player, out ICompactPlayerView playerView)
        {
            var jerseyId = UserCustomizationData.HomeJerseyId;

            AddDefaultAll(player, jerseyId, out playerView);
            SetupSpecialAbilityElement(playerView, player);
            SetupCenterStatusNotification(playerView, player);

            return this;
        }

        public IFormationPlayerViewBuilder BuildForTempoSetup(TeamPlayerData player, out ICompactPlayerView playerView)
        {
            playerView = CreateBasePlayer();

            var jerseyId = UserCustomizationData.HomeJerseyId;

            SetupJersey(playerView, jerseyId);
            SetupPlayerRating(playerView, player.roundedLevel, false);
            AddCondition(playerView, player);
            SetupPlayerQuality(playerView, player.roundedLevel);

            return this;
        }

        public IFormationPlayerViewBuilder BuildForTacklingStyleSetup(
            TeamPlayerData player,
            MatchTacklingStyle tacklingStyle,
            out ICompactPlayerView playerView)
        {
            playerView = CreateBasePlayer();

            var jerseyId = UserCustomizationData.HomeJerseyId;

            SetupJersey(playerView, jerseyId);
            SetupPlayerRating(playerView, player.roundedLevel, false);
            AddTacklingStyle(playerView, tacklingStyle);
            SetupPlayerQuality(playerView, player.roundedLevel);

            return this;
        }

        public IFormationPlayerViewBuilder BuildForMarkingOthers(float playerLevel, int jerseyId, out ICompactPlayerView playerView)
        {
            playerView = CreateBasePlayer();

            SetupPlayerRating(playerView, playerLevel, false);
            SetupJersey(playerView, jerseyId);
            SetupPlayerQuality(playerView, playerLevel);

            return this;
        }

        public IFormationPlayerViewBuilder BuildSimple(float rating, int jerseyId, out ICompactPlayerView playerView)
        {
            playerView = CreateBasePlayer();

            SetupPlayerRating(playerView, rating, false);
            SetupJersey(playerView, jerseyId);
            SetupPlayerQuality(playerView, rating);

            return this;
        }

        public IFormationPlayerViewBuilder GetPlayerFieldPosition(
            GridPoint point,
            bool isFacingUp,
            RectTransform fieldRect,
            out Vector3 position)
        {
            float horitzontalOffsetFactor;
            float verticalOffsetFactor;
            Rect rect = fieldRect.rect;
            horitzontalOffsetFactor = rect.width / 5;
            verticalOffsetFactor = fieldRect.rect.height / 6;
            position =
                GridHelper.PlayerSetupToPlayingFieldPosition(point, isFacingUp, fieldRect.rect);
            position.x *= horitzontalOffsetFactor;
            position.y *= verticalOffsetFactor;

            return this;
        }

        /// <summary>
        /// Sizes and attaches the <c>Player View</c> to the target field 
        /// </summary>
        /// <returns>This builder.</returns>
        /// <param name="playerView">Player view.</param>
        /// <param name="fieldRect">Field rect.</param>
        /// <param name="position">Position.</param>
        public IFormationPlayerViewBuilder ResizeAndAttachPlayerToField(ICompactPlayerView playerView,
            RectTransform fieldRect,
            Vector3 position)
        {
            var baseTeamCompactPlayerView = (BaseCompactPlayerView)playerView;

            var playerViewRectTransform = playerView.GetRectTransform();
            playerViewRectTransform.SetParent(fieldRect);
            playerViewRectTransform.localScale = Vector3.one;
            playerViewRectTransform.localPosition = position;
            
            baseTeamCompactPlayerView.SetRows();

            ReminderUtil.SetReminder(UnityCallbackType.LateUpdate, delegate
            {
                bool objectDestroyed = playerViewRectTransform == null || fieldRect == null;

                if (objectDestroyed)
                    return;

                float verticalScalingFactor =
                fieldRect.rect.height / 6 / playerViewRectTransform.sizeDelta.y;
                playerViewRectTransform.sizeDelta *= verticalScalingFactor;
            });
            

            return this;
        }

        public IFormationPlayerViewBuilder ResizeAndAttachPlayerToFieldContainer(ICompactPlayerView playerView,
            RectTransform fieldRect,
            RectTransform containerRect,
            Vector3 pos)
        {
            ResizeAndAttachPlayerToField(playerView, fieldRect, pos);

            var playerViewRectTransform = playerView.GetRectTransform();
            playerViewRectTransform.SetParent(containerRect);
            playerViewRectTransform.localScale = Vector3.one;

            return this;
        }
        public IFormationPlayerViewBuilder ResizeAndAttachPlayerToContainer(ICompactPlayerView playerView,
            RectTransform containerRect)
        {
            var baseTeamCompactPlayerView = (BaseCompactPlayerView)playerView;

            RectTransform playerViewRectTransform = playerView.GetRectTransform();
            playerViewRectTransform.SetParent(containerRect);
            playerViewRectTransform.localScale = Vector3.one;
            playerViewRectTransform.localPosition = Vector3.zero;

            baseTeamCompactPlayerView.SetRows();

            ReminderUtil.SetReminder(UnityCallbackType.LateUpdate, delegate
            {
                bool objectDestroyed = playerViewRectTransform == null || containerRect == null;

                if (objectDestroyed)
                    return;

                float verticalScalingFactor =
                containerRect.rect.height / playerViewRectTransform.sizeDelta.y;
                playerViewRectTransform.sizeDelta *= verticalScalingFactor;
            });

            return this;
        }

        public void UpdateStatusSquadTactics(ICompactPlayerView playerView, TeamPlayerData player)
        {
            SetupCenterStatusNotification(playerView, player);
        }

        public void Release(ICompactPlayerView baseCompactPlayerView)
        {
            if (baseCompactPlayerView == null)
            {
                Debug.LogWarning("Can't release a null player compact view!");
                return;
            }
            List<PathGameObjectPair> injectedDisplayElements;
            _injectedDisplayElements.TryGetValue(baseCompactPlayerView, out injectedDisplayElements);
            if (injectedDisplayElements != null)
            {
                foreach (PathGameObjectPair pair in injectedDisplayElements)
                {
                    UnityEngine.Object.Destroy(pair.GameObject);
                }
            }
            UnityEngine.Object.Destroy(((BaseCompactPlayerView)baseCompactPlayerView).gameObject);
            _injectedDisplayElements.Remove(baseCompactPlayerView);
        }

        public void ReleaseAll()
        {
            var playerViews = new List<ICompactPlayerView>(_injectedDisplayElements.Keys);
            foreach (var playerView in playerViews)
            {
                Release(playerView);
            }
        }
            
        #region private

        void AddDefaultAll(TeamPlayerData player, int jerseyId, out ICompactPlayerView playerView)
        {
            playerView = CreateBasePlayer();
            
            SetupName(playerView, player);
            SetupPlayerRating(playerView, player.roundedLevel, true);
            SetupJersey(playerView, jerseyId);
            SetupPosition(playerView, player);
            AddCondition(playerView, player);
            SetupPlayerQuality(playerView, player.roundedLevel);
        }

        BaseCompactPlayerView CreateBasePlayer()
        {
            var instance = AssetPool.GetFromPool("TeamPlayer/BaseTeamPlayer");
            var r = instance.GetComponent<BaseCompactPlayerView>();
            r.Init();
            _injectedDisplayElements.Add(r, new List<PathGameObjectPair>());
            return r;
        }

        void SetupJersey(ICompactPlayerView playerView, int jerseyId)
        {
            var element = playerView.GetElement<JerseyElement>();
            element.Setup(JerseyModel.GetJersey(jerseyId));
            playerView.ShowElement<JerseyElement>(true);
        }

        void SetupPosition(ICompactPlayerView playerView, TeamPlayerData player)
        {
            var element = playerView.GetElement<PositionElement>();
            element.Setup(player.position);
            playerView.ShowElement<PositionElement>(true);
        }

        void SetupName(ICompactPlayerView playerView, TeamPlayerData player)
        {
            var element = playerView.GetElement<NameElement>();
            element.Setup(player.lastName, CachedTextOutlineHelper);
            playerView.ShowElement<NameElement>(true);
        }

        void SetupPlayerQuality(ICompactPlayerView playerView, float rating)
        {
            var element = playerView.GetElement<QualityElement>();
            element.Setup(rating, RatingRenderHelper);
            playerView.ShowElement<QualityElement>(true);
        }

        void SetupPlayerRating(ICompactPlayerView playerView, float rating, bool showDecimal)
        {
            var element = playerView.GetElement<RatingElement>();
            element.Setup(rating, RatingRenderHelper, showDecimal);
            playerView.ShowElement<RatingElement>(true);
        }

        void AddCondition(ICompactPlayerView playerView, TeamPlayerData player)
        {
            var predictedCondition = ConditionUtil.PredictConditionForNextMatch(player);

            const string conditionElementPath = "TeamPlayer/elements/ConditionElement";
            ConditionElement conditionElement = AssetPool.GetFromPool(conditionElementPath)
                .GetComponent<ConditionElement>();
            conditionElement.Setup(player.condition, predictedCondition);
            _injectedDisplayElements[((BaseCompactPlayerView) playerView)]
                .Add(new PathGameObjectPair(conditionElementPath, conditionElement.gameObject));
            playerView.AddElement(conditionElement);
        }

        void AddTacklingStyle(ICompactPlayerView playerView, MatchTacklingStyle tacklingStyle)
        {
            const string tacklingElementPath = "TeamPlayer/elements/TacklingStyleElement";
            var tacklingElememnt =
                AssetPool.GetFromPool(tacklingElementPath).GetComponent<TacklingStyleElement>();
            tacklingElememnt.Setup(tacklingStyle);
            _injectedDisplayElements[((BaseCompactPlayerView) playerView)]
                .Add(new PathGameObjectPair(tacklingElementPath, tacklingElememnt.gameObject));
            playerView.AddElement(tacklingElememnt);
        }

        void SetupCenterStatusNotification(ICompactPlayerView playerView, TeamPlayerData player)
        {
            var displayStatusNotification = (CenterStatusNotificationElement)playerView.GetElement<CenterStatusNotificationElement>();

            Sprite sprite = null;

            if (player.IsInjured && player.redCards > 0)
            {
                sprite = AssetCache.GetSpriteByName("icon_red_card_injury");
            }
            else if (player.redCards > 0)
            {
                sprite = AssetCache.GetSpriteByName ("icon_red_card");
            }
            else if (player.IsInjured)
            {
                sprite = AssetCache.GetSpriteByName ("icon_injured");
            }

            if(sprite != null)
            {
                displayStatusNotification.Setup(sprite);
                playerView.ShowElement<CenterStatusNotificationElement>(true);

                FocusOnCenterStatus(playerView);
            }
        }

        void FocusOnCenterStatus(ICompactPlayerView playerView)
        {
            ((BaseCompactPlayerView) playerView).FadeAllExceptElement<CenterStatusNotificationElement>();
        }

        private void SetupSpecialAbilityElement(ICompactPlayerView playerView, TeamPlayerData player, bool highlight = false)
        {
            var element = (SpecialAbilityElement)playerView.GetElement<SpecialAbilityElement>();
            Sprite sprite = null;
            if (player.specialAbility.HasAbility())
            {
                sprite = AssetCache.GetSpriteByName(player.specialAbility.type);
            }
            element.Setup (sprite, highlight);
            playerView.ShowElement<SpecialAbilityElement>(sprite != null);
        }

        #endregion
    }
}
