/*
 * Builds the navigation footer and header once and records them on the context view. Later runs
 * only make the footer visible again.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowNavigation : Command
    {
        [Inject]
        public IMediatorFactory MediatorFactory { get; set; }

        [Inject]
        public IContextView ContextView { get; set; }

        public override void Execute()
        {
            // IsNavigationCreated makes repeat calls cheap. They reuse the stored mediator instead
            // of instantiating the prefabs again.
            if (ContextView.IsNavigationCreated)
            {
                ContextView.NavigationMediator.ShowFooter(true);
                return;
            }

            // Each prefab is loaded from Resources, instantiated, and given a mediator through the
            // factory. OnViewWillAppear runs before its root is attached.
            var navigationPrefab = Resources.Load("Navigation/Navigation") as GameObject;
            var navigation = GameObject.Instantiate(navigationPrefab) as GameObject;
            IMediatableView mediatableView = navigation.GetComponent(typeof(IMediatableView)) as IMediatableView;
            IMediator navigationMediator = MediatorFactory.GetMediator(mediatableView);
            navigationMediator.OnViewWillAppear();
            RectTransform navigationRootTransform = navigationMediator.GetRootTransform();
            // Passing false to SetParent keeps the root's local layout values instead of
            // preserving its world position.
            navigationRootTransform.SetParent(ContextView.NavigationTransform, false);

            // header
            var headerPrefab = Resources.Load("Navigation/Header") as GameObject;
            var header = GameObject.Instantiate(headerPrefab) as GameObject;
            mediatableView = header.GetComponent(typeof(IMediatableView)) as IMediatableView;
            IMediator headerMediator = MediatorFactory.GetMediator(mediatableView);
            headerMediator.OnViewWillAppear();
            var headerRootTransform = headerMediator.GetRootTransform();
            headerRootTransform.SetParent(ContextView.HeaderTransform, false);

            // memorize
            ContextView.NavigationMediator = (NavigationMediator) navigationMediator;
            ContextView.IsNavigationCreated = true;
        }
    }
}
