/*
 * Exposes the navigation footer and the eight menu buttons as Inspector fields for the navigation
 * mediator to wire up. UpdateLocalization gives each button its label from its own key, and the
 * mediator calls it whenever localization is updated.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.UI {
  public class NavigationView: MediatorView {
    /// <summary>
    /// Header only groups these fields in the Unity Inspector and has no runtime effect.
    /// </summary>
    [Header("home")]
    public NavigationFooter NavigationFooter;

    [Header("competitions")]
    public NavigationMenuButton CompetitionsButton;

    [Header("management")]
    public NavigationMenuButton ManagementButton;

    [Header("transfer")]
    public NavigationMenuButton PlayerTransferButton;

    [Header("drills")]
    public NavigationMenuButton DrillButton;

    [Header("training")]
    public NavigationMenuButton TrainingButton;

    [Header("squad tactics")]
    public NavigationMenuButton SquadButton;

    [Header("matches")]
    public NavigationMenuButton MatchlistButton;

    [Header("dashboard")]
    public NavigationMenuButton DashboardButton;

    public void OnValidate() {}

    public void UpdateLocalization(ILocalizationService localization) {
      CompetitionsButton.UpdateButtonLabel(localization.GetText("nav_competitions"));
      ManagementButton.UpdateButtonLabel(localization.GetText("nav_management"));
      PlayerTransferButton.UpdateButtonLabel(localization.GetText("nav_transfer"));
      DrillButton.UpdateButtonLabel(localization.GetText("nav_drills"));
      TrainingButton.UpdateButtonLabel(localization.GetText("nav_training"));
      SquadButton.UpdateButtonLabel(localization.GetText("nav_squad_tactics"));
      MatchlistButton.UpdateButtonLabel(localization.GetText("nav_matches"));
      DashboardButton.UpdateButtonLabel(localization.GetText("nav_dashboard"));
    }
  }
}
