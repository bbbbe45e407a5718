using System.Windows.Forms;

namespace PELNERIX.CommonControls.Controls
{
    /// <summary>
    /// A ListView drawn double-buffered, so frequent updates do not flicker. Its sorter is only
    /// attached on the first column click: until then rows keep the order they were added in.
    /// </summary>
    public class ListViewDBuffer : ListView
    {
        private ListViewDBufferSorter _listViewDBufferItemSorter;

        public ListViewDBuffer()
        {
            this.DoubleBuffered = true;
        }

        public ListViewDBufferSorter ListViewDBufferItemSorter
        {
            get { return _listViewDBufferItemSorter; }
            set { _listViewDBufferItemSorter = value; }
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            // attaching the sorter sorts the rows by the column and order the handlers chose
            this.ListViewItemSorter = _listViewDBufferItemSorter;
        }
    }
}
