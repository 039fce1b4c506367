using System.Collections.Generic;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class LeagueMediator : Mediator<LeagueView>
    {
        private const string CellPath = "Competitions/League/LeagueTableCell";

        [Inject] public ILeagueModel LeagueModel { get; set; }
        [Inject] public IAssetPool AssetPool { get; set; }
        [Inject] public LoadLeagueTableSignal LoadLeagueTableSignal { get; set; }

        private readonly List<LeagueTableCell> _cells = new List<LeagueTableCell>();

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            LeagueModel.OnLeagueTableChanged += ShowTable;
            view.RulesButton.onClick.AddListener(HandleRulesButtonClicked);
            ShowTable();
            LoadLeagueTableSignal.Dispatch();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            LeagueModel.OnLeagueTableChanged -= ShowTable;
            view.RulesButton.onClick.RemoveListener(HandleRulesButtonClicked);
            ReturnCells();
        }

        private void ShowTable()
        {
            ReturnCells();
            if (LeagueModel.LeagueTable == null)
            {
                view.PositionLabel.text = string.Empty;
                return;
            }
            foreach (LeagueItem item in LeagueModel.LeagueTable)
            {
                LeagueTableCell cell = AssetPool.GetFromPool<LeagueTableCell>(CellPath);
                cell.Setup(item);
                cell.transform.SetParent(view.TableContainer, false);
                cell.transform.SetAsLastSibling();
                _cells.Add(cell);
            }
            view.PositionLabel.text = LeagueModel.GetLocalizedPositionInLeague();
        }

        private void ReturnCells()
        {
            _cells.ForEach(cell => AssetPool.ReturnToPool(cell.gameObject));
            _cells.Clear();
        }

        private void HandleRulesButtonClicked()
        {
            ViewManager.OpenView(ViewType.league_rules);
        }
    }
}
