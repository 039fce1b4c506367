/*
 * Declares a bench view that is set up from a BenchView and a list of bench players and can be
 * opened, closed, cleared and queried. Four events report clicks and drags, each with a
 * DraggableCell and a string. Other calls update bench cells and condition elements or move a cell
 * back to its starting position.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.UI.SquadTactics
{
    public interface IBenchViewRenderer
    {
        event Action<DraggableCell, string> OnBenchPlayerClick;
        event Action<DraggableCell, string> OnBenchPlayerStartDrag;
        /// <summary>
        /// The end-drag and drag events also carry Unity's PointerEventData, while the click and
        /// start-drag events carry only the cell and the string.
        /// </summary>
        event Action<DraggableCell, string, PointerEventData> OnBenchPlayerEndDrag;
        event Action<DraggableCell, string, PointerEventData> OnBenchPlayerDrag;

        void OpenBench(Action onDone = null);
        void CloseBench();
        bool IsBenchOpen();
        List<BenchPlayerCell> BenchCells { get; }
        void ClearBenchView();
        void SetupBenchView(BenchView view, IList<TeamPlayerData> benchPlayers);
        void UpdateBenchCell(BenchPlayerCell benchCell, TeamPlayerData benchPlayer);
        void UpdateCondition(TeamPlayerData player, ConditionElement conditionElement, bool animate = false);
        void ReturnCellToInitialPosition(DraggableCell cell, bool animate = false);
    }
}
