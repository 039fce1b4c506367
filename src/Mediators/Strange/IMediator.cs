using System;
using UnityEngine;
using Alsanor.RoadToGlory.View;

namespace Alsanor.Strange.Mediators
{
    public interface IMediator
    {
        ViewType viewType { get; set; }
        bool viewDidLoad { get; }

        void Setup(IMediatableView view);
        void Open(Action onComplete = null, object payload = null);
        void Close(Action<object> callback = null, object closePayload = null);
        void ImmediateClose(Action<object> callback = null, object closePayload = null);
        void OnViewWillAppear();
        void OnViewWillDisappear();
        void OnBackButtonClicked();
        void OnRemove();
        RectTransform GetRootTransform();
    }
}
