/*
 * Popup that shows the intro text of the task TaskManager reports as active and closes on its
 * close button. The task is read once per appearance and kept in _currentTask.
 */
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.UI;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
	public class ModalFtueTaskPreviewMediator : Mediator<ModalFtueTaskPreview>
	{
		[Inject]
		public ITaskManager TaskManager { get; set; }

		private Task _currentTask;
		
		public override MediatorType MediatorType
		{
			get { return MediatorType.Popup; }
		}

		public override void OnViewWillAppear()
		{
			base.OnViewWillAppear();
			
			view.closeButton.onClick.AddListener(CloseView);

			_currentTask = TaskManager.GetActiveTask();
			view.messageLabel.text = localization.GetText(_currentTask.IntroDescriptionKey);
		}

		/// <summary>
		/// Empty override, so only the close button dismisses the popup.
		/// </summary>
		public override void OnBackButtonClicked()
		{
		}

		public override void OnViewWillDisappear()
		{
			base.OnViewWillDisappear();
			
			view.closeButton.onClick.RemoveListener(CloseView);
		}

		private void CloseView()
		{
			ViewManager.CloseView(this);
		}
	}
}
