using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class CardTrainingMediator : Mediator<CardTrainingView>
    {
        [Inject]
        public IPlayerTrainingTableViewDataSource PlayerTrainingDataSource { get; set; }

        [Inject]
        public IUnopenedCardsModel UnopenedCardsModel { get; set; }

        [Inject]
        public OpenUnopenedCardsSignal OpenUnopenedCardsSignal { get; set; }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            DispatchViewTypeChange(ViewType.card_training);
            PlayerTrainingDataSource.InitializeTableView(view.PlayerTableView);
            view.UnopenedCardsButton.onClick.AddListener(OnUnopenedCardsClicked);
            UnopenedCardsModel.OnAddedCardsToUncover += UpdateUnopenedCardsButton;
            UpdateUnopenedCardsButton();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            PlayerTrainingDataSource.RemoveTableView();
            view.UnopenedCardsButton.onClick.RemoveListener(OnUnopenedCardsClicked);
            UnopenedCardsModel.OnAddedCardsToUncover -= UpdateUnopenedCardsButton;
        }

        private void UpdateUnopenedCardsButton()
        {
            int count = UnopenedCardsModel.CardsToUncover.Count;
            view.UnopenedCardsButton.gameObject.SetActive(count > 0);
            view.UnopenedCardsButton.GetLabel().text = localization.GetText("player_training_unopened_cards", count);
        }

        private void OnUnopenedCardsClicked()
        {
            OpenUnopenedCardsSignal.Dispatch();
        }
    }
}
