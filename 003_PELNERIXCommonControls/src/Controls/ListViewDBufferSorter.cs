using System;
using System.Collections;
using System.Windows.Forms;

namespace PELNERIX.CommonControls.Controls
{
    /// <summary>
    /// Orders list items by the text of the selected column: numerically when both are numbers,
    /// else as text. SortOrder.None leaves the order unchanged.
    /// </summary>
    public class ListViewDBufferSorter : IComparer
    {
        private int _selectedColumn;
        private SortOrder _sortOrder = SortOrder.None;

        public int SelectedColumn
        {
            get { return _selectedColumn; }
            set
            {
                _selectedColumn = value;
                // choosing a column sorts by it even before any order was set
                if (_sortOrder == SortOrder.None) _sortOrder = SortOrder.Ascending;
            }
        }

        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        public int Compare(object x, object y)
        {
            if (_sortOrder == SortOrder.None) return 0;
            string textX = CellText((ListViewItem)x);
            string textY = CellText((ListViewItem)y);
            double numX, numY;
            int result = double.TryParse(textX, out numX) && double.TryParse(textY, out numY)
                ? numX.CompareTo(numY)
                : String.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);
            return (_sortOrder == SortOrder.Descending) ? -result : result;
        }

        private string CellText(ListViewItem item)
        {
            return (_selectedColumn < item.SubItems.Count) ? item.SubItems[_selectedColumn].Text : String.Empty;
        }
    }
}
