/*
 * Drives the release confirmation popup. A payload that is missing or of another type gives the
 * error state; otherwise the coin gain is shown. The release button closes the popup with an Ok
 * result.
 */
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
	public class ReleasePlayerConfirmMediator : PopupMediator<ReleasePlayerConfirmView>
	{
		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();

			var releasePlayerConfirmPayload = payload as ReleasePlayerConfirmPayload;

			if (releasePlayerConfirmPayload == null)
			{
				view.ShowError();
			}
			else
			{
				view.ShowPotentialCoinGain(releasePlayerConfirmPayload);
			}

			// The listener is attached in both states; the view disables the button in the error
			// state, and OnViewWillDisappear removes the listener again.
			view.ReleaseButton.onClick.AddListener(HandleConfirmClicked);
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();

			view.ReleaseButton.onClick.RemoveListener(HandleConfirmClicked);
		}

		private void HandleConfirmClicked()
		{
			ViewManager.CloseView(this, CloseType.Ok, CloseType.Ok);
		}
	}
}
