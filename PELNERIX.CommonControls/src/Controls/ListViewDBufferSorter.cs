using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PELNERIX.CommonControls.Controls
{
    /// <summary>
    /// Orders list items by the text of the selected column: numbers within the text (a price
    /// "USD 120.00", a time left "9 days 23:59:30") by their value, the rest as text.
    /// SortOrder.None leaves the order unchanged.
    /// </summary>
    public class ListViewDBufferSorter : IComparer
    {
        // splits "USD 1,200.00" into "USD ", "1,200.00", "": numbers at the odd indexes
        private static readonly Regex Numbers = new Regex(@"(\d+(?:[.,]\d+)*)");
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
            string[] partsX = Numbers.Split(CellText((ListViewItem)x));
            string[] partsY = Numbers.Split(CellText((ListViewItem)y));
            int result = 0;
            for (int i = 0; result == 0 && i < Math.Min(partsX.Length, partsY.Length); i++)
            {
                double numX, numY;
                result = i % 2 == 1 && double.TryParse(partsX[i], out numX) && double.TryParse(partsY[i], out numY)
                    ? numX.CompareTo(numY)
                    : String.Compare(partsX[i], partsY[i], StringComparison.CurrentCultureIgnoreCase);
            }
            if (result == 0) result = partsX.Length.CompareTo(partsY.Length);
            return (_sortOrder == SortOrder.Descending) ? -result : result;
        }

        private string CellText(ListViewItem item)
        {
            return (_selectedColumn < item.SubItems.Count) ? item.SubItems[_selectedColumn].Text : String.Empty;
        }
    }
}
