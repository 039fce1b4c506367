using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class CardTrainingPlayerMediator : Mediator<CardTrainingPlayerView>
    {
        private const int MaxSelectedCards = 2;
        private const string CardPath = "Training/CardTraining/TrainingCard";

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public ICardModel CardModel { get; set; }

        [Inject]
        public ILevelUtil LevelUtil { get; set; }

        [Inject]
        public IStarRatingRenderer StarRatingRenderer { get; set; }

        [Inject]
        public ISpecialAbilitiesModel SpecialAbilitiesModel { get; set; }

        [Inject]
        public SendUseCardsSignal SendUseCardsSignal { get; set; }

        private TeamPlayerData _player;
        private readonly List<CardType> _selected = new List<CardType>();
        private readonly List<KeyValuePair<TrainingCard, CardSet>> _cards = new List<KeyValuePair<TrainingCard, CardSet>>();

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            _player = UserTeam.PlayerByID(payload as string);
            _selected.Clear();

            view.OkButton.onClick.AddListener(OnOkClicked);
            view.CancelButton.onClick.AddListener(OnCancelClicked);
            view.firstSelectedCard.RemoveButton.onClick.AddListener(() => RemoveCard(0));
            view.secondSelectedCard.RemoveButton.onClick.AddListener(() => RemoveCard(1));
            view.SpecialAbilityContainer.OnClicked += OnSpecialAbilityClicked;
            view.InjuryOverlayTransform.gameObject.SetActive(false);
            view.RecoverPlayerButton.gameObject.SetActive(false);

            ShowPlayer();
            CreateCards();
            UpdateSelection();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            view.OkButton.onClick.RemoveListener(OnOkClicked);
            view.CancelButton.onClick.RemoveListener(OnCancelClicked);
            view.firstSelectedCard.RemoveButton.onClick.RemoveAllListeners();
            view.secondSelectedCard.RemoveButton.onClick.RemoveAllListeners();
            view.SpecialAbilityContainer.OnClicked -= OnSpecialAbilityClicked;
            _cards.ForEach(pair => Object.Destroy(pair.Key.gameObject));
            _cards.Clear();
        }

        public override void UpdateLocalization()
        {
            view.shooting.text = localization.GetText("shooting");
            view.passing.text = localization.GetText("passing");
            view.ballControl.text = localization.GetText("ball_control");
            view.blocking.text = localization.GetText("blocking");
            view.intercept.text = localization.GetText("intercepting");
            view.tackle.text = localization.GetText("tackling");
            view.condition.text = localization.GetText("squad_condition");
            view.specialAbility.text = localization.GetText("specialability_header");
            view.cancelButtonLabel.text = localization.GetText("button_cancel");
            view.okButtonLabel.text = localization.GetText("player_training_button_train");
        }

        public override void OnBackButtonClicked()
        {
            OnCancelClicked();
        }

        private void ShowPlayer()
        {
            view.playerName.text = _player.lastName;
            view.playerAge.text = localization.GetText("player_age", _player.ageData.age);
            view.playerPosition.text = _player.position.ToString();
            view.playerPositionIcon.color = Constants.ColorForType[_player.position];
            float condition = _player.condition / Constants.PLAYER_MAX_CONDITION;
            view.conditionBar.ChangeProgress(condition, condition, false);
            var ability = _player.specialAbility;
            view.SpecialAbilityContainer.UpdateSpecialAbility(ability, SpecialAbilitiesModel,
                ability.requiredXP > 0 ? (float)ability.currentXP / ability.requiredXP : 0f);
        }

        private void CreateCards()
        {
            foreach (var set in CardModel.GetAvailableSets())
            {
                var card = Object.Instantiate(Resources.Load<TrainingCard>(CardPath), view.cardsScrollList.content);
                card.name = set.Type.ToString();
                var type = set.Type;
                card.gameObject.AddComponent<PointerEventHandler>().OnClick += () => AddCard(type);
                _cards.Add(new KeyValuePair<TrainingCard, CardSet>(card, set));
            }
        }

        private int RemainingOfType(CardType type)
        {
            return CardModel.AmountOfType(type) - _selected.Count(selected => selected == type);
        }

        private void AddCard(CardType type)
        {
            if (_selected.Count >= MaxSelectedCards || RemainingOfType(type) <= 0)
            {
                return;
            }
            _selected.Add(type);
            UpdateSelection();
        }

        private void RemoveCard(int index)
        {
            if (index < _selected.Count)
            {
                _selected.RemoveAt(index);
                UpdateSelection();
            }
        }

        private void UpdateSelection()
        {
            foreach (var pair in _cards)
            {
                pair.Key.UpdateWithData(pair.Value.Type, pair.Value.BaseType, RemainingOfType(pair.Value.Type), pair.Value.CardRarity);
            }
            ShowSelectedCard(view.firstSelectedCard, 0);
            ShowSelectedCard(view.secondSelectedCard, 1);
            view.cardsLabel.text = localization.GetText(CardModel.AmountOfAllCards() > 0 ? "player_training_choose_cards" : "player_training_no_cards");
            view.OkButton.interactable = _selected.Count == MaxSelectedCards;

            var xp = new StatXpGain();
            _selected.ForEach(type => xp += CardModel.GetXpForCardType(type));
            var result = LevelUtil.GetTrainingResultFromXpGain(_player, xp);
            ShowStat(view.shootingProgress, view.shootingLabel, _player.scoring, result.scoring);
            ShowStat(view.passingProgress, view.passingLabel, _player.passing, result.passing);
            ShowStat(view.ballControlProgress, view.ballControlLabel, _player.control, result.control);
            ShowStat(view.blockingProgress, view.blockingLabel, _player.blocking, result.blocking);
            ShowStat(view.interceptProgress, view.interceptLabel, _player.intercepting, result.intercepting);
            ShowStat(view.tacklingProgress, view.tacklingLabel, _player.tackling, result.tackling);
            StarRatingRenderer.Render(view.levelRatingBar, _player, result);
        }

        private void ShowSelectedCard(SelectedCard slot, int index)
        {
            slot.Card.gameObject.SetActive(index < _selected.Count);
            slot.RemoveButton.gameObject.SetActive(index < _selected.Count);
            if (index < _selected.Count)
            {
                var set = CardModel.GetSetOfType(_selected[index]);
                slot.Card.UpdateWithData(set.Type, set.BaseType, 1, set.CardRarity);
            }
        }

        private void ShowStat(TwinProgressBar bar, TextMeshProUGUI label, PlayerStat now, PlayerStat trained)
        {
            bar.ChangeProgress(now.exactLevel - now.level, trained.level > now.level ? 1f : trained.exactLevel - trained.level);
            int gain = trained.xp - now.xp;
            label.text = gain > 0 ? localization.GetText("player_training_stat_gain", trained.level, gain) : trained.level.ToString();
        }

        private void OnSpecialAbilityClicked(SpecialPlayerAbility ability)
        {
            ViewManager.OpenView(ViewType.special_ability_information, ability);
        }

        private void OnOkClicked()
        {
            var cards = new List<CardType>(_selected);
            ViewManager.CloseView(this, null, CloseType.Ok);
            SendUseCardsSignal.Dispatch(cards, _player);
        }

        private void OnCancelClicked()
        {
            ViewManager.CloseView(this, new List<CardType>(_selected), CloseType.Cancel);
        }
    }
}
