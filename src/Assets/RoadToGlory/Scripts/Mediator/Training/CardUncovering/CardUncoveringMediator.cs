/*
 * Drives a popup where the player reveals unopened cards, either one at a time by tapping or all
 * at once. On appearing it moves the cells from CardUncoveringCellProvider into the view's grid
 * and wires their clicks. Each reveal flips the cell, reports the card to UnopenedCardsModel and
 * refreshes the uncover-all button. Uncover-all runs as a coroutine hosted by ReminderUtil, which
 * reveals the covered cards with a short pause between them and stops once the popup is closed. On
 * disappearing, the cells go back to the provider and SyncUncoveredCardsSignal is dispatched.
 */
using UnityEngine;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Tracking;
	using View;
	using UI;
	using Util;
	using Models;

    public class CardUncoveringMediator : Mediator<CardUncoveringView>
    {
        /// <summary>
        /// Pause in seconds after each card during uncover-all; with 8 covered cards the run takes
        /// about 8 × 0.05 = 0.4 s, since it also waits after the last card.
        /// </summary>
        private const float WaitTimeUncoveringEachCard = 0.05f;

        [Inject]
        public SyncUncoveredCardsSignal SyncUncoveredCardsSignal { get; set; }

        [Inject]
        public IUnopenedCardsModel UnopenedCardsModel { get; set; }

        [Inject]
        public ICardUncoveringCellProvider CardUncoveringCellProvider { get; set; }

        [Inject]
        public IReminderUtil ReminderUtil { get; set; }
        
        [Inject]
        public ITrackingService TrackingService { get; set; }

    	public override MediatorType MediatorType { get { return MediatorType.Popup; } }

        /// <summary>
        /// Set while uncover-all runs, which blocks single taps and a second uncover-all. It is
        /// cleared only in OnViewWillAppear.
        /// </summary>
        private bool _uncoveringCards;
        /// <summary>
        /// Set by Close so that a running uncover-all coroutine leaves its loop at the next step
        /// instead of flipping more cells after the popup closed.
        /// </summary>
        private bool _closed;

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();

            foreach (KeyValuePair<CoveredCardGridCell, UnopenedCard> pair in CardUncoveringCellProvider.Pairs)
            {
                // Per-iteration copy captured by the handler, so each cell reports its own cell
                // and card.
                var pairForLater = pair;
                pair.Key.OnClick += () =>OnCardClicked(pairForLater.Key, pairForLater.Value);

                var tr = pair.Key.transform;
                // Reparenting can change the cell's local scale, so the scale is reset to one
                // right after.
                tr.SetParent(view.CardsGrid.transform);
                tr.localScale = Vector3.one;
            }
            
            view.CloseButton.onClick.AddListener(OnCloseButtonClicked);
            view.UncoverAllCardsButton.onClick.AddListener(OnUncoverAllCardsButtonClicked);

            _closed = false;
            _uncoveringCards = false;
            // Disables uncover-all at once if no provided cell starts covered.
            UpdateUncoverAllButtonState();

            view.CardsScrollRect.verticalNormalizedPosition = 1;
            view.DescriptionTextLabel.text = localization.GetText("card_uncovering_description", UnopenedCardsModel.CardsToUncover.Count);
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            view.TitleLabel.text  =localization.GetText("card_uncovering_title");
            view.DescriptionHeaderLabel.text = localization.GetText("card_uncovering_description_header");
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            
            CardUncoveringCellProvider.ReturnAssets();

            view.CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
            view.UncoverAllCardsButton.onClick.RemoveListener(OnUncoverAllCardsButtonClicked);

            SyncUncoveredCardsSignal.Dispatch();
        }

        public override void OnBackButtonClicked()
        {
            TrackingService.TrackCardUncovering(CardUsageAction.back, UnopenedCardsModel.UncoveredCards.Count);
            
            Close();
        }

        private void OnCardClicked(CoveredCardGridCell cell, UnopenedCard card)
        {
            if (_uncoveringCards) { return; }

            UncoverCard(cell, card);
        }

        private void OnCloseButtonClicked()
        {
            TrackingService.TrackCardUncovering(CardUsageAction.close, UnopenedCardsModel.UncoveredCards.Count);
            
            Close();
        }

        private void OnUncoverAllCardsButtonClicked()
        {
            if (_uncoveringCards) { return; }

            _uncoveringCards = true;

            // Snapshot of the cells still covered at this moment. Taps are ignored during the run,
            // so taps cannot make this list stale.
            var coveredCards = CardUncoveringCellProvider.Pairs.Where(x => x.Key.Covered).ToList();
            ReminderUtil.StartCoroutine(DoUncoverAllCards(coveredCards));
        }

        private IEnumerator DoUncoverAllCards(List<KeyValuePair<CoveredCardGridCell, UnopenedCard>> cards)
        {
            var count = 0;
            // Closing ends the loop early; the uncover_all event below is still tracked, with the
            // uncovered count reached so far.
            while (count < cards.Count && !_closed)
            {
                var cardCell = cards[count].Key;
                var cardData = cards[count].Value;

                UncoverCard(cardCell, cardData);

                count++;
                yield return new WaitForSeconds(WaitTimeUncoveringEachCard);
            }
            
            TrackingService.TrackCardUncovering(CardUsageAction.uncover_all, UnopenedCardsModel.UncoveredCards.Count);
        }

        private void UncoverCard(CoveredCardGridCell cardCell, UnopenedCard unopenedCard)
        {
            cardCell.Uncover();
            // Clearing the cell's callback drops the handler added in OnViewWillAppear, so a
            // revealed card ignores further taps.
            cardCell.OnClick = null;

            UnopenedCardsModel.UncoveredCard(unopenedCard);

            UpdateUncoverAllButtonState();
        }

        private void UpdateUncoverAllButtonState()
        {
            // True when no provided cell is still covered; for example, 5 assets all revealed
            // gives 0 covered and a disabled button.
            var uncoveringCards = CardUncoveringCellProvider.Assets.Count(x => x.Covered) == 0;
            view.UncoverAllCardsButton.interactable = !uncoveringCards;
        }

        private void Close()
        {
            // Set before CloseView so the coroutine sees it on its next resumption.
            _closed = true;
            ViewManager.CloseView(this, null, CloseType.Ok);
        }
    }
}
