/*
 * Reports whether a view type belongs to a fixed set of navigation views.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.View
{
    public class ViewTypeHelper : IViewTypeHelper
    {
        /// <summary>
        /// Holds the same nine view types as the top-level list in ViewManager, but as a separate
        /// list; the two are not linked.
        /// </summary>
        private readonly List<ViewType> NavigationViews = new List<ViewType>
        {
            ViewType.competitions,
            ViewType.club_management,
            ViewType.transfer_market,
            ViewType.team_drills,
            ViewType.card_training,
            ViewType.squad_and_tactics,
            ViewType.matches,
            ViewType.dashboard,
            ViewType.loading_screen
        };

        public bool IsViewTypeNavigationView(ViewType viewType)
        {
            return NavigationViews.Contains(viewType);
        }
    }
}
