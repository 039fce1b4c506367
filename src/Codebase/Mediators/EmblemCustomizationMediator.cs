using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class EmblemCustomizationMediator : Mediator<UI.EmblemCustomizationView>
    {
        [Inject] public UI.IEmblemGridCellProvider GridCellProvider { get; set; }
        [Inject] public IUserCustomizationData UserCustomizationData { get; set; }
        [Inject] public ChangeKitCustomizationsSignal ChangeKitCustomizations { get; set; }
        [Inject] public ITrackingService TrackingService { get; set; }
        
        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            GridCellProvider.Assets.ForEach(cell =>
            {
                cell.OnCellClick += HandleEmblemCellClicked;
                view.CustomizationKitGrid.AddCell(cell);
            });
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            GridCellProvider.ReturnAssets();
        }

        private void HandleEmblemCellClicked(UI.CustomizationKitGridCell cell)
        {
            if (UserCustomizationData.EmblemId == cell.Id)
                return;

            var customizationKitVo = new CustomizationKitVo
            {
                Emblem = cell.Id,
                HomeTeamJersey = UserCustomizationData.HomeJerseyId,
                AwayTeamJersey = UserCustomizationData.AwayJerseyId,
                SuccessHandler = () =>
                {
                    UserCustomizationData.EmblemId = cell.Id;
                    GridCellProvider.RefreshAssets();
                    ViewManager.OpenView(ViewType.modal_success, localization.GetText("customization_emblem_change_success"));
                },
                ErrorHandler = error => { ViewManager.OpenView(ViewType.modal_failure, error.Message); }
            };
            
            ChangeKitCustomizations.Dispatch(customizationKitVo);
            TrackingService.TrackCustomizations(CustomizationTrackingType.Emblem, cell.Id);
        }
    }
}
