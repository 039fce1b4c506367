using UnityEngine;
using strange.extensions.injector.api;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory
{
    public interface IContextView
    {
        bool IsInitialized { get; set; }
        bool IsNavigationCreated { get; set; }
        IInjectionBinder InjectionBinder { get; set; }
        NavigationMediator NavigationMediator { get; set; }
        global::Assets.Sources.UI.LoadingIndicator.LoadingIndicator LoadingIndicator { get; }
        RectTransform rootTransform { get; }
        RectTransform NotificationTransform { get; }
        RectTransform NavigationTransform { get; }
        RectTransform HeaderTransform { get; }
        RectTransform PopUpTransform { get; }

        void EnableInteraction();
        void DisableInteraction();
        bool IsInteractionEnabled();
    }
}
