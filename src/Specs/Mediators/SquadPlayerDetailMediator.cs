/*
 * Runs the squad player detail popup for the player whose ID arrives as the payload string. On
 * appear it resolves that player from the user team and fills the star ratings, special ability,
 * base info, stats, info box and jersey. It also sets up a single action button that either heals
 * an injury or restores condition. Heal and rest dispatch signals whose callbacks reload the
 * player from the team and redraw the affected parts, so _playerData is re-read after each
 * completed action.
 */
using System;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.User;
using Alsanor.Strange.Mediators;
using UnityEngine.UI;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Assets;

using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using TMPro;

namespace Alsanor.RoadToGlory.Mediators
{
	public class SquadPlayerDetailMediator : Mediator<SquadPlayerDetailView>
	{
		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public IAssetsCache AssetCache { get; set; }
		[Inject] public IStarRatingRenderer StarRatingRenderer { get; set; }
		[Inject] public IConditionUtil ConditionUtil { get; set; }
		[Inject] public IInjuryUtil InjuryUtil { get; set; }
		[Inject] public IEconomyModel EconomyModel { get; set; }
		[Inject] public IAssetNameHelper AssetNameHelper { get; set; }
		[Inject] public IJerseyModel JerseyModel { get; set; }
		[Inject] public ISpecialAbilitiesModel SpecialAbilitiesModel { get; set; }
		[Inject] public IPromptUtil PromptUtil { get; set; }
		[Inject] public IUserController UserController { get; set; }

		[Inject] public TryHealInjuredPlayerSignal TryHealInjurySignal { get; set; }
		[Inject] public TryReleasePlayerSignal TryReleasePlayerSignal { get; set; }
		[Inject] public RestorePlayerConditionSignal RestorePlayerConditionSignal { get; set; }
		
		private TeamPlayerData _playerData;
		
		public override MediatorType MediatorType { get { return MediatorType.Popup; } }

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();
			
			view.CloseButton.onClick.AddListener(OnClose);
			// Release stays disabled while IsFTUE reports true.
			view.ReleaseButton.interactable = !UserController.IsFTUE();
			view.ReleaseButton.onClick.AddListener(OnReleaseTapped);
			
			view.SpecialAbilityContainer.OnClicked += HandleSpecialAbilityClicked;

			// Player data must be loaded before UpdatePlayerView, which reads _playerData
			// throughout.
			SetupPlayerFromPayload();
			UpdatePlayerView();
		}
		
		public override void UpdateLocalization()
		{
			// Only the static labels are set here; text for each player is set through
			// UpdatePlayerView.
			view.CloseButton.GetLabel().text = localization.GetText("button_close");
			view.CenterHeaderLabel.text = localization.GetText("squad_lineup");
			view.ReleaseButton.GetLabel().text = localization.GetText("release_player_button");
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			
			view.CloseButton.onClick.RemoveListener(OnClose);
			view.RestOrCureButton.OnConfirmClicked -= HandleRestClicked;
			view.SpecialAbilityContainer.OnClicked -= HandleSpecialAbilityClicked;
			view.ReleaseButton.onClick.RemoveListener(OnReleaseTapped);
		}

		private void SetupPlayerFromPayload()
		{
			if (payload != null)
			{
				UpdatePlayerData(payload as string);
			}
		}
		
		private void UpdatePlayerData(string playerId)
		{
			// Resolves the ID against the user team, then derives the rest or heal button state
			// from that record.
			_playerData = UserTeam.PlayerByID(playerId);
			UpdateRestOrHealState();
		}
		
		private void RefreshPlayerData()
		{
			// Re-reads the player by the current ID to pick up values changed by a completed
			// signal, then re-evaluates the action button.
			_playerData = UserTeam.PlayerByID(_playerData.ID);
			UpdateRestOrHealState();
		}

		private void UpdateRestOrHealState()
		{
			// Both handlers are removed first, so repeated calls never leave more than one
			// subscribed, and a player who needs neither action ends up with none.
			view.RestOrCureButton.OnConfirmClicked -= HandleCureClicked;
			view.RestOrCureButton.OnConfirmClicked -= HandleRestClicked;
		
			bool needsRest = Math.Abs(ConditionUtil.PredictConditionForNextMatch(_playerData) - Constants.PLAYER_MAX_CONDITION) > 0.1f;
			// injured is a count of days, as the day label in the curing state shows; any positive
			// value counts as injured.
			bool injured = _playerData.injured > 0;

			view.RestOrCureButton.gameObject.SetActive(injured || needsRest);
			view.CureBackgroundContainer.gameObject.SetActive(injured);
	
			// Injury takes precedence over rest: an injured player who also lacks condition gets
			// the cure action.
			if (injured)
			{
				UpdateToCuringState();
			}
			else if (needsRest)
			{
				UpdateToRestingState();
			}
		}

		private void UpdateToCuringState()
		{
			view.RestOrCureButton.Configure(
						localization.GetText("squad_recover_player"),
						AssetCache.GetSpriteByName(AssetNameHelper.GetEconomyIconName(EconomyType.healing_tokens))
			);
			// The cost comes from InjuryUtil for this player, while resting always shows a cost of
			// one token.
			view.RestOrCureButton.SetCost(InjuryUtil.RequiredInjuryTokenForPlayer(_playerData).ToString());
			view.RestOrCureButton.OnConfirmClicked += HandleCureClicked;
						
			// Picks the singular or plural key according to the injured day count.
			var daysLabel = new LocalizationSingularPlural("squad_injured_player_day", "squad_injured_player_days");
			view.InjuredDaysLabel.text = localization.GetText(daysLabel, _playerData.injured);
		}

		private void UpdateToRestingState()
		{
			view.RestOrCureButton.Configure(
						localization.GetText("sub_rest_player"),
						AssetCache.GetSpriteByName(AssetNameHelper.GetEconomyIconName(EconomyType.resting_tokens))
			);
			view.RestOrCureButton.SetCost("1");
			view.RestOrCureButton.OnConfirmClicked += HandleRestClicked;
		}

		private void HandleCureClicked()
		{
			TryHealInjurySignal.Dispatch(_playerData, () =>
			{
				RefreshPlayerData();
				UpdateRestOrHealState();
			}, "heal_player_player_detail");
		}
		
		private void HandleSpecialAbilityClicked(SpecialPlayerAbility ability)
		{
			ViewManager.OpenView(ViewType.special_ability_information, ability);
		}

		private void HandleRestClicked()
		{
			// Does nothing when the predicted condition is already within 0.01 of the maximum.
			if (Math.Abs(ConditionUtil.PredictConditionForNextMatch(_playerData) - Constants.PLAYER_MAX_CONDITION) < 0.01f)
			{
				return;
			}

			// Without resting tokens, the purchase prompt opens and nothing is dispatched.
			if (EconomyModel.restingTokens <= 0) {
				PromptUtil.ShowPurchasePrompt(EconomyType.resting_tokens, InsufficientFundsType.rest_player, null);
				return;
			}

			RestorePlayerConditionSignal.Dispatch(_playerData, () =>
			{
				RefreshPlayerData();
				// The refresh also re-evaluates the button, which hides once the player no longer
				// needs rest; the condition bar then animates to the new values.
				UpdateCondition(animated: true);
			});
		}

		private void OnClose()
		{
			ViewManager.CloseView(this, null, CloseType.Ok);
		}

		private void UpdatePlayerView()
		{
			UpdateStarRating();
			UpdateSpecialAbility();
			UpdateBaseInformation();
			UpdateStats();
			UpdateInfoBox();
			UpdatePlayerJersey();
		}

		private void UpdatePlayerJersey()
		{
			view.PlayerJerseyImage.sprite = JerseyModel.GetUserJersey(true);
		}

		private void UpdateBaseInformation()
		{
			view.PlayerPosition.Setup(_playerData.position, true);
			view.PlayerNameLabel.text = _playerData.lastName;
			view.PlayerAgeLabel.text = localization.GetText("player_age", _playerData.ageData.age);
		}

		private void UpdateStats()
		{
			view.PlayerStatsElement.UpdateLocalization(localization);
			view.PlayerStatsElement.UpdateWithPlayeData(_playerData);
		}

		private void UpdateStarRating()
		{
			StarRatingRenderer.Render(view.LevelRatingBar, _playerData);
		}
		
		private void UpdateInfoBox()
		{
			UpdateCondition(false);
			view.PlayerInfoBoxView.PlayerNameLabel.text = _playerData.lastName;
			view.PlayerInfoBoxView.PlayerPosition.Setup(_playerData.position, false);
			StarRatingRenderer.Render(view.PlayerInfoBoxView.RatingQualityView, _playerData, smallBackground: false);

			// The condition explanation appears only when condition is below 100.
			view.PlayerInfoBoxView.ConditionExplanationContainer.gameObject.SetActive(_playerData.condition < 100f);
			view.PlayerInfoBoxView.ConditionExplanationLabel.text = localization.GetText("squad_condition");
		}

		private void UpdateCondition(bool animated)
		{
			// The animated path is used after a rest; the initial fill renders without animation.
			var predictedConditionForNextMatch = ConditionUtil.PredictConditionForNextMatch(_playerData);

			view.PlayerInfoBoxView.ConditionElement.Setup(_playerData.condition, predictedConditionForNextMatch, 0f);

			if (animated)
			{
				view.PlayerInfoBoxView.ConditionElement.RenderWithAnimation();
			}
			else 
			{
				view.PlayerInfoBoxView.ConditionElement.Render();	
			}
		}
		
		private void UpdateSpecialAbility()
		{
			view.SpecialAbilityContainer.UpdateSpecialAbility(_playerData.specialAbility, SpecialAbilitiesModel, 0f);
		}

		private void OnReleaseTapped()
		{
			// Both callbacks passed with the release request take no action here.
			TryReleasePlayerSignal.Dispatch(_playerData, () =>
			{
			}, reason =>
			{
			});
		}
	}
}
