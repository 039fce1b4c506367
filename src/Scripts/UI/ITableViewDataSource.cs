/*
 * Supplies a TableView with its row count, row heights, cells and separator cells, and takes cells
 * back for reuse. Every method receives the TableView.
 */
namespace Alsanor.RoadToGlory.UI
{
    public interface ITableViewDataSource
    {
        int GetNumberOfRowsForTableView(TableView tableView);

        float GetHeightForRowInTableView(TableView tableView, int row);

        TableViewCell GetCellForRowInTableView(TableView tableView, int row);

        TableViewCell GetSeperatorCellForRowInTableView(TableView tableView, int upcomingRow);

        void ReturnCellForReuse(TableView tableView, TableViewCell cell);
    }
}
