/*
 * The caller sets ListViewType and then calls PopulateListViews, which parses the matching column
 * setting, sorts it and puts zero-width columns on the hidden side. The buttons move rows between
 * the two lists and reorder the shown one. OK writes widths and display indexes into the
 * ColumnInfo objects held in the rows' Tags, saves the settings and publishes
 * ColumnSequenceChanged. Cancel only publishes ColumnSelectCancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using PELNERIX.Common;
using PELNERIX.Common.Constants;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;

namespace PELNERIX.CommonControls.Views
{
    /// <summary>
    /// Chooses, hides and orders the columns of the search or watch list. A hidden column is kept
    /// in the setting with width 0; the shown ones come first, in the order chosen here.
    /// </summary>
    [SmartPart]
    public partial class ColumnSelector : UserControl
    {
        /// <summary>
        /// Given to a column that becomes shown while its stored width is 0, so that it is visible
        /// again.
        /// </summary>
        private const int DefaultColumnWidth = 100;
        /// <summary>
        /// Any value other than WatchList is treated as the search result list, both for reading
        /// and for saving.
        /// </summary>
        private Enums.ListViewTypes _listViewType;

        [EventPublication("topic://PELNERIX/ColumnSequenceChanged")]
        public event EventHandler<DataEventArgs<Enums.ListViewTypes>> ColumnSequenceChanged;

        [EventPublication("topic://PELNERIX/ColumnSelectCancelled")]
        public event EventHandler<DataEventArgs<Enums.ListViewTypes>> ColumnSelectCancelled;

        public ColumnSelector()
        {
            InitializeComponent();
        }

        public Enums.ListViewTypes ListViewType
        {
            get { return _listViewType; }
            set { _listViewType = value; }
        }

        /// <summary>
        /// ListViewType must be set first. The Clear calls let repeated calls rebuild the lists
        /// rather than add to them.
        /// </summary>
        public void PopulateListViews()
        {
            titleControl1.TitleText = "Select Columns - " + (ListViewType == Enums.ListViewTypes.WatchList ? "Watched Auctions" : "Search Results");
            lvHidden.Items.Clear();
            lvShown.Items.Clear();
            List<ColumnInfo> columns = Transform.StringCollectionToColumnInfo(ListViewType == Enums.ListViewTypes.WatchList ? Settings.Default.WatchColumnInfo : Settings.Default.SearchColumnInfo);
            // Uses ColumnInfo's default comparison. The shown list starts in the order this
            // yields.
            columns.Sort();
            foreach (ColumnInfo ci in columns)
            {
                ListViewItem li = new ListViewItem(ci.DisplayText);
                // The Tag carries the parsed ColumnInfo so that OK can write widths and indexes
                // back into the same objects.
                li.Tag = ci;
                (ci.Width == 0 ? lvHidden : lvShown).Items.Add(li);
            }
        }

        /// <summary>
        /// Moved rows go to the end of the target list.
        /// </summary>
        private void MoveSelected(ListView from, ListView to)
        {
            foreach (ListViewItem li in from.SelectedItems)
            {
                from.Items.Remove(li);
                to.Items.Add(li);
            }
        }

        /// <summary>
        /// Only the first selected row moves. A target outside the list, such as -1 for the top
        /// row, does nothing.
        /// </summary>
        private void MoveSelectedBy(int step)
        {
            if (lvShown.SelectedItems.Count == 0) return;
            ListViewItem li = lvShown.SelectedItems[0];
            int index = li.Index + step;
            if (index < 0 || index >= lvShown.Items.Count) return;
            lvShown.Items.Remove(li);
            lvShown.Items.Insert(index, li);
            // Reselecting lets repeated clicks keep moving the same row.
            li.Selected = true;
        }

        private void butShow_Click(object sender, EventArgs e)
        {
            MoveSelected(lvHidden, lvShown);
        }

        private void butHide_Click(object sender, EventArgs e)
        {
            MoveSelected(lvShown, lvHidden);
        }

        private void butUp_Click(object sender, EventArgs e)
        {
            MoveSelectedBy(-1);
        }

        private void butDown_Click(object sender, EventArgs e)
        {
            MoveSelectedBy(1);
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // Shown rows come first, in list order, followed by hidden ones. For example, shown
            // [Title, Price] and hidden [Seller] give DisplayIndex 0, 1 and 2, with Seller's width
            // set to 0 and a zero-width Price set to 100.
            List<ColumnInfo> columns = new List<ColumnInfo>();
            foreach (ListViewItem li in lvShown.Items)
            {
                ColumnInfo ci = (ColumnInfo)li.Tag;
                if (ci.Width == 0) ci.Width = DefaultColumnWidth;
                columns.Add(ci);
            }
            foreach (ListViewItem li in lvHidden.Items)
            {
                ((ColumnInfo)li.Tag).Width = 0;
                columns.Add((ColumnInfo)li.Tag);
            }
            for (int i = 0; i < columns.Count; i++)
                columns[i].DisplayIndex = i;

            if (ListViewType == Enums.ListViewTypes.WatchList)
                Settings.Default.WatchColumnInfo = Transform.ColumnInfoToStringCollection(columns);
            else
                Settings.Default.SearchColumnInfo = Transform.ColumnInfoToStringCollection(columns);
            Settings.Default.Save();

            // Listeners rebuild the columns of the list named by ListViewType.
            if (ColumnSequenceChanged != null)
                ColumnSequenceChanged(this, new DataEventArgs<Enums.ListViewTypes>(ListViewType));
        }

        /// <summary>
        /// Nothing is written: rows moved here change no setting, since only OK copies the
        /// ColumnInfo objects back.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e)
        {
            if (ColumnSelectCancelled != null)
                ColumnSelectCancelled(this, new DataEventArgs<Enums.ListViewTypes>(ListViewType));
        }
    }
}
