using System;
using System.Collections.Generic;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.View
{
    public interface IViewManager
    {
        IEnumerable<ViewType> GetHistory();
        void OpenView(ViewType viewType);
        void OpenView(ViewType viewType, object payload);
        void OpenView(ViewType viewType, object payload, Action<object> callback);
        void OpenView(ViewType viewType, Action<object> callback);
        void CloseView(IMediator mediator, object closePayload = null, CloseType closeType = CloseType.Ok);
        void DestroyAllViews();
        IMediator GetOpenedMediator();
    }
}
