using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    public class CupMediator : Mediator<CupView>
    {
        private const string MatchCellPath = "Matches/MatchListCell";

        [Inject] public ICupsModel CupsModel { get; set; }
        [Inject] public ICupLocalizationHelper CupLocalizationHelper { get; set; }
        [Inject] public ICupTableSeparatorProvider CupTableSeparatorProvider { get; set; }
        [Inject] public IMatchListTableCellRenderer MatchListTableCellRenderer { get; set; }
        [Inject] public IAssetPool AssetPool { get; set; }
        [Inject] public ShowMatchSignal ShowMatchSignal { get; set; }

        private readonly List<MatchListTableCell> _matchCells = new List<MatchListTableCell>();

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.RulesButton.onClick.AddListener(HandleRulesButtonClicked);
            view.CupStateLabel.text = CupLocalizationHelper.GetLocalizedCupState();
            ShowRounds();
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            view.RulesButton.onClick.RemoveListener(HandleRulesButtonClicked);
            CupTableSeparatorProvider.ReturnAssets();
            foreach (MatchListTableCell cell in _matchCells)
            {
                cell.OnCellClick = null;
                AssetPool.ReturnToPool(cell.gameObject);
            }
            _matchCells.Clear();
        }

        // Each round: its separator (name and rewards), then the user's match of that round.
        private void ShowRounds()
        {
            var separators = CupTableSeparatorProvider.Pairs.ToList();
            List<MatchSchedule> matches = CupsModel.CupMatches;
            for (int round = 1; round <= CupsModel.MaxCupRound; round++)
            {
                string roundKey = CupLocalizationHelper.GetKeyForCupRound(round);
                foreach (var separator in separators.Where(x => x.Value.RoundKey == roundKey))
                {
                    AddToTable(separator.Key.transform);
                }
                foreach (MatchSchedule match in matches.Where(x => CupsModel.GetCupRoundForSchedule(x) == round))
                {
                    MatchListTableCell cell = AssetPool.GetFromPool<MatchListTableCell>(MatchCellPath);
                    MatchListTableCellRenderer.Render(match, cell);
                    cell.OnCellClick = HandleMatchClicked;
                    _matchCells.Add(cell);
                    AddToTable(cell.transform);
                }
            }
        }

        private void AddToTable(Transform row)
        {
            row.SetParent(view.TableContainer, false);
            row.SetAsLastSibling();
            row.localScale = Vector3.one;
        }

        private void HandleMatchClicked(TableViewCell cell)
        {
            ShowMatchSignal.Dispatch(((MatchListTableCell)cell).MatchSchedule);
        }

        private void HandleRulesButtonClicked()
        {
            ViewManager.OpenView(ViewType.cup_rules);
        }
    }
}
