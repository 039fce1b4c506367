using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class TableView : MonoBehaviour
    {
        public RectTransform content;
        public ITableViewDataSource dataSource;

        private readonly List<TableViewCell> _cells = new List<TableViewCell>();

        public void ReloadData()
        {
            foreach (TableViewCell cell in _cells)
            {
                dataSource.ReturnCellForReuse(this, cell);
            }
            _cells.Clear();

            Transform parent = content != null ? content : transform;
            int rows = dataSource.GetNumberOfRowsForTableView(this);
            for (int row = 0; row < rows; row++)
            {
                TableViewCell separator = dataSource.GetSeperatorCellForRowInTableView(this, row);
                if (separator != null)
                {
                    AddCell(separator, parent, float.NaN);
                }
                AddCell(dataSource.GetCellForRowInTableView(this, row), parent, dataSource.GetHeightForRowInTableView(this, row));
            }
        }

        private void AddCell(TableViewCell cell, Transform parent, float height)
        {
            cell.transform.SetParent(parent, false);
            cell.transform.SetAsLastSibling();
            var rect = cell.transform as RectTransform;
            if (rect != null && !float.IsNaN(height))
            {
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
            }
            cell.gameObject.SetActive(true);
            _cells.Add(cell);
        }
    }
}
