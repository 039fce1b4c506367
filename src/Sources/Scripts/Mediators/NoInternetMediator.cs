/*
 * Runs the no-connection popup. Each time it appears, the retry button gets its localized label
 * and a click handler, and these are removed again when it disappears. A click closes the popup
 * and, after a half-second wait in a coroutine, resends the failed backend request taken from the
 * payload and reconnects the auction service.
 */
using System.Collections;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Alsanor.Strange.Mediators;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.Mediators
{
	public class NoInternetMediator : Mediator<NoInternetView>
  {
    [Inject]
    public IBackendService BackendService { get; set; }

    [Inject]
    public ILocalizationService LocalizationService { get; set; }

    [Inject]
    public IAuctionService AuctionService { get; set; }

    public override MediatorType MediatorType {
      get { return MediatorType.Popup; }
    }
    
    public override void OnViewWillAppear() {
      base.OnViewWillAppear();
      view.RetryButton.onClick.AddListener(OnRetryButtonClicked);
      view.RetryButton.GetLabel().text = LocalizationService.GetText("no_internet_retry");
    }

    public override void OnViewWillDisappear() {
      base.OnViewWillDisappear();
      // Removing every listener keeps repeated appearances from stacking click handlers.
      view.RetryButton.onClick.RemoveAllListeners();
    }

    private void OnRetryButtonClicked() {
      // The payload is read with as, so a payload of any other type yields null here.
      var failedBackendRequest = payload as global::Assets.Sources.Model.FailedBackendRequest;
      // The popup closes before the delayed retry is scheduled.
      ViewManager.CloseView(this);

      Job.make(RetryBackendRequest(failedBackendRequest), true);
    }

    IEnumerator RetryBackendRequest(global::Assets.Sources.Model.FailedBackendRequest failedBackendRequest) {
      yield return new WaitForSeconds(0.5f);
      BackendService.RepeatRequest(failedBackendRequest.Request);
      AuctionService.Connect();
    }
  }
}
