/*
 * Extends ITableViewDataSource with table setup and removal calls and a highlight call driven by a
 * StatXpGain.
 */
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.UIExtensions
{
    public interface IPlayerTrainingTableViewDataSource : ITableViewDataSource
    {
        void HighlightPlayerWithTraining(StatXpGain cardXp);
        void InitializeTableView(TableView playerTableView);
        void RemoveTableView();
    }
}
