/*
 * Runs the popup shown after a transfer purchase. When the view appears, it hooks up both buttons
 * and fills the header, body and button labels from localization keys. When the view disappears,
 * it unhooks the same handlers. The close button only closes the popup. The squad button closes
 * the popup and then opens the squad-and-tactics view.
 */
using Alsanor.Strange.Mediators;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.UI.Transfer
{
	public class PlayerPurchaseConfirmMediator : Mediator<PlayerPurchaseConfirmView>
	{
		[Inject]
		public ILocalizationService LocalizationService { get; set; }

        public override MediatorType MediatorType
		{
			get
			{
				return MediatorType.Popup;
			}
		}

		/// <summary>
		/// Listeners are added on every appearance and removed in OnViewWillDisappear. Keep the two
		/// paired, or a reopened popup would run each click handler more than once.
		/// </summary>
		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();
			AddListeners();
			view.HeaderText.text = LocalizationService.GetText("transfer_market_win_header");
			view.DescriptionText.text = LocalizationService.GetText("transfer_market_win_body");
			view.CloseButtonLabel.text = LocalizationService.GetText("transfer_market_win_button_close");
			view.ToSquadButtonLabel.text = LocalizationService.GetText("transfer_market_win_button_go");
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			RemoveListeners();
		}

		private void AddListeners()
		{
			view.CloseButton.onClick.AddListener(OnCloseClick);
			view.ToSquadButton.onClick.AddListener(OnGoToSquadButtonClick);
		}

		private void RemoveListeners()
		{
			view.CloseButton.onClick.RemoveListener(OnCloseClick);
			view.ToSquadButton.onClick.RemoveListener(OnGoToSquadButtonClick);
		}

		private void OnCloseClick()
		{
			ViewManager.CloseView(this, CloseType.Cancel, CloseType.Ok);
		}

		/// <summary>
		/// Passes null where OnCloseClick passes CloseType.Cancel. The new view is opened only
		/// after this popup has been closed.
		/// </summary>
		private void OnGoToSquadButtonClick()
		{
			ViewManager.CloseView(this, null, CloseType.Ok);
			ViewManager.OpenView(ViewType.squad_and_tactics);
		}
	}
}
