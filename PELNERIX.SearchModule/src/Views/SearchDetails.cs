/*
 * Shows one Search in an editable panel and writes the user's edits back into that same object.
 * The Search arrives through CAB state injection and the services through service dependencies.
 * OnLoad fills the dropdowns and then copies the Search into every control with
 * UpdateSearchControls. Some edit handlers change a Search field, refresh the controls and publish
 * SearchDetailChanged; others only write the field. Search Now queues the Search on
 * EbayWebQueueService and disables the action buttons until a SearchDetailChanged from that
 * service or a SearchFailed event for this Search arrives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using eBay.Service.Core.Soap;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

using PELNERIX.Common;
using PELNERIX.Common.Abstracts;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;

namespace PELNERIX.SearchModule.Views
{
    [SmartPart]
    public partial class SearchDetails : System.Windows.Forms.UserControl
    {
        #region Fields

        /// <summary>
        /// Receives the status messages this panel posts when details update, a search starts or a
        /// search fails.
        /// </summary>
        [ServiceDependency]
        public AlerterService AlerterService { get; set; }

        /// <summary>
        /// Supplies the flag picture shown next to the selected site.
        /// </summary>
        [ServiceDependency]
        public ImageService ImageService { get; set; }
           
        /// <summary>
        /// SearchNow hands the Search to this queue, and SearchDetailChanged events sent by it
        /// re-enable the buttons.
        /// </summary>
        [ServiceDependency]
        public EbayWebQueueService EbayWebQueueService { get; set; }

        [ServiceDependency]
        public CategoryService CategoryService { get; set; }

        private bool _ignoreChange;
        /// <summary>
        /// True only while OnLoad fills and first syncs the controls. Handlers that check it skip
        /// their write-back, so filling a dropdown is not taken as a user edit.
        /// </summary>
        private bool _settingUp;

        #endregion

        #region Published Events

        /// <summary>
        /// Raised after a user edit changes the Search. This control's own OnSearchDetailChanged
        /// subscribes to the same topic.
        /// </summary>
        [EventPublication("topic://PELNERIX/SearchDetailChanged")]
        public event EventHandler<DataEventArgs<Search>> SearchDetailChanged;

        /// <summary>
        /// Raised by the category button with this Search, so that a subscriber can offer a
        /// category choice for it.
        /// </summary>
        [EventPublication("topic://PELNERIX/ShowCategorySelector")]
        public event EventHandler<DataEventArgs<Search>> ChangeSearchCategory;

        #endregion

        #region Subscribed Events

        /// <summary>
        /// ThreadOption.UserInterface delivers the call on the UI thread, which the control updates
        /// below require.
        /// </summary>
        [EventSubscription("topic://PELNERIX/SearchDetailChanged", ThreadOption.UserInterface)]
        public void OnSearchDetailChanged(object sender, DataEventArgs<Search> e)
        {
            // Changes to other panels' searches are ignored by comparing against this panel's own
            // Search object.
            if (e.Data != Search)
            {
                return;
            }

            // A change sent by the queue service ends the wait begun in SearchNow, so the disabled
            // buttons come back. Changes sent by this panel leave them as they are.
            if (sender is EbayWebQueueService)
            {
                EnableButtons(true);
            }

            // Refreshes every control from the Search, including the match count and the last and
            // next run times.
            UpdateSearchControls();

            AlerterService.StatusAlert(Search.Title + " - Search Details Updated");
        }

        [EventSubscription("topic://PELNERIX/SearchFailed", ThreadOption.UserInterface)]
        public void OnSearchFailed(object sender, DataEventArgs<Search> e)
        {
            // Every open panel hears this topic, so only the failed search's own panel reacts.
            if (e.Data != Search)
            {
                return;
            }

            // Restores the buttons SearchNow disabled, so the search can be run again.
            EnableButtons(true);

            AlerterService.StatusAlert(Search.Title + " - Search Failed");
        }
     
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public SearchDetails()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }  
        #endregion

        /// <summary>
        /// Injected from the WorkItem state by CAB. Every handler reads and writes this one object,
        /// so it must be set before OnLoad runs.
        /// </summary>
        [State]
        public Search Search { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Order matters here. Dropdown items must exist before UpdateSearchControls selects
            // among them, and the flag stays set across that first sync so the guarded handlers
            // neither write back nor publish.
            _settingUp = true;

            PopulateSiteDDL();
            PopulateSortOrderDDL();
            PopulateSchedulerControls();
            PopulateCountryFilterDDL();

            UpdateSearchControls();

            _settingUp = false;
        }

        /// <summary>
        /// Assigning a control value can raise its change handler. Those handlers either find that
        /// the Search already matches, write back the same value, or return early while _settingUp
        /// is set.
        /// </summary>
        private void UpdateSearchControls()
        {
            txtSearchTerm.Text = Search.Term;
            txtCategory.Text = Search.Category == null ? "All Categroies" : Search.Category.Name;
            ddlSite.SelectedItem = Search.Site;
            ddlSortOrder.SelectedItem = Search.SortOrder;
            // Zero ticks is the default DateTime, so it is shown as a search that has never run.
            txtLastRan.Text = (Search.LastRan.Ticks.Equals(0) ? "Never" : Transform.DateToString(Search.LastRan));
            txtResults.Text = (Search.Results == null ? "0" : Search.Results.Count.ToString());

            // For example, 1234.5 is shown as 1,234.50, using the current culture's separators.
            txtPriceFrom.Text = Search.PriceFrom.ToString("#,##0.00");
            txtPriceTo.Text = Search.PriceTo.ToString("#,##0.00");
            cbPayPal.Checked = Search.AcceptsPayPal;
            cbSearchDescription.Checked = Search.SearchDescription;

            // The items 0..6, 0..23 and 0..59 were added in order, so each index equals the value
            // it shows.
            ddlDays.SelectedIndex = Search.RepeatDuration.Days;
            ddlHours.SelectedIndex = (Search.RepeatDuration.Hours == -1 ? 0 : Search.RepeatDuration.Hours);
            ddlMinutes.SelectedIndex = (Search.RepeatDuration.Minutes == -1 ? 0 : Search.RepeatDuration.Minutes);
            txtRepeatDuration.Text = Transform.TimeSpanToString(Search.RepeatDuration);
            cbIsScheduled.Checked = Search.IsScheduled;

            ddlDays.Enabled = Search.IsScheduled;
            ddlHours.Enabled = Search.IsScheduled;
            ddlMinutes.Enabled = Search.IsScheduled;

            // The country dropdown holds names, so the stored code is converted to a name before
            // it is selected.
            ddlCountryFilter.SelectedItem = CountryCodes.CodeToName(Search.LocationFilter);
            cbLocationFilter.Checked = Search.UseLocationFilter;
            ddlCountryFilter.Enabled = Search.UseLocationFilter;

            cbAlertOnlyWithResults.Checked = Search.AlertOnlyWithResults;
            cbAlertOnSearchComplete.Checked = Search.AlertOnSearchComplete;

            txtStore.Text = Search.StoreFilter;

            // When a list is null, its box keeps whatever it showed before rather than being
            // cleared.
            if (Search.SellersExcluded != null)
            {
                lbExcludedSellers.Items.Clear();
                lbExcludedSellers.Items.AddRange(Search.SellersExcluded.ToArray());
            }

            if (Search.SellersIncluded != null)
            {
                lbIncludedSellers.Items.Clear();
                lbIncludedSellers.Items.AddRange(Search.SellersIncluded.ToArray());
            }

            if (Search.ExcludedAuctions != null)
            {
                lbExcludedAuctions.Items.Clear();
                lbExcludedAuctions.Items.AddRange(Search.ExcludedAuctions.ToArray());
            }

            // Next run is last run plus the repeat duration: last ran 10:00 with 1h 30m gives
            // 11:30. A search that never ran shows the current time, and an unscheduled one shows
            // Never.
            DateTime nextRun = (!Search.LastRan.Ticks.Equals(0)) ? Search.LastRan.AddTicks(Search.RepeatDuration.Ticks) : DateTime.Now;
            txtNextRun.Text = (Search.IsScheduled ? Transform.DateToString(nextRun) : "Never");
        }

        /// <summary>
        /// The items are the boxed SiteCodeType values themselves, so the site handler can cast
        /// SelectedItem straight back to the enum.
        /// </summary>
        private void PopulateSiteDDL()
        {
            ddlSite.Items.Clear();
            foreach (SiteCodeType siteCode in Enum.GetValues(typeof(SiteCodeType)))
            {
                ddlSite.Items.Add(siteCode);
            }
        }

        /// <summary>
        /// Sort orders work the same way: the items are enum values, so SelectedItem casts back to
        /// SearchSortOrderCodeType.
        /// </summary>
        private void PopulateSortOrderDDL()
        {
            ddlSortOrder.Items.Clear();
            foreach (SearchSortOrderCodeType sortOrder in Enum.GetValues(typeof (SearchSortOrderCodeType)))
            {
                ddlSortOrder.Items.Add(sortOrder);
            }
        }

        /// <summary>
        /// Only codes that map to a non-empty name without throwing are listed, so the dropdown can
        /// hold fewer entries than the enum.
        /// </summary>
        private void PopulateCountryFilterDDL()
        {
            ddlCountryFilter.Items.Clear();
            string countryName = null;
            foreach (CountryCodeType countryCode in Enum.GetValues(typeof(CountryCodeType)))
            {
                try
                {
                    countryName = CountryCodes.CodeToName(countryCode);
                    if (!String.IsNullOrEmpty(countryName))
                    {
                        ddlCountryFilter.Items.Add(countryName);
                    }
                }
                catch (Exception)
                {
                    
                }
            }
        }

        /// <summary>
        /// The longest duration that can be picked is 6 days 23 hours 59 minutes.
        /// </summary>
        private void PopulateSchedulerControls()
        {
            ddlDays.Items.Clear();
            ddlHours.Items.Clear();
            ddlMinutes.Items.Clear();

            for (int i = 0; i < 7; i++)
            {
                ddlDays.Items.Add(i);
            }

            for (int i = 0; i < 24; i++)
            {
                ddlHours.Items.Add(i);
            }

            for (int i = 0; i < 60; i++)
            {
                ddlMinutes.Items.Add(i);
            }
        }


        private void ddlSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedSite = (SiteCodeType)ddlSite.SelectedItem;
            // The flag updates even during setup, so the first sync in OnLoad shows it too.
            pbFlag.Image = ImageService.GetFlag(selectedSite);

            // A real site change clears the Category, and the title is rebuilt because it includes
            // the site.
            if (!_settingUp && (Search.Site != selectedSite))
            {
                Search.Site = selectedSite;
                Search.Category = null;

                UpdateSearchTitle();
                UpdateSearchControls();

                if (SearchDetailChanged != null)
                {
                    SearchDetailChanged(this, new DataEventArgs<Search>(Search));
                }
            }
        }

        private void butChangeCategory_Click(object sender, EventArgs e)
        {
            if (ChangeSearchCategory != null)
            {
                ChangeSearchCategory(this, new DataEventArgs<Search>(Search));
            }
        }

        private void txtSearchTerm_TextChanged(object sender, EventArgs e)
        {
            // A null Term counts as empty. The comparison also stops the refresh in
            // UpdateSearchControls from publishing again.
            if ((Search.Term ?? string.Empty).Equals(txtSearchTerm.Text))
            { return; }

            Search.Term = txtSearchTerm.Text;
            UpdateSearchTitle();

            if (SearchDetailChanged != null)
            {
                SearchDetailChanged(this, new DataEventArgs<Search>(Search));
            }
        }

        private void UpdateSearchTitle()
        {
            // For example, the term lamp on site US gives the title "lamp - US".
            Search.Title = Search.Term + " - " + Search.Site;
        }

        private void butSearchNow_Click(object sender, EventArgs e)
        {
            SearchNow();
        }

        /// <summary>
        /// Shared by the Search Now button and the Enter key in the term box.
        /// </summary>
        private void SearchNow()
        {
            // Checks the stored Term, which TextChanged keeps equal to the box's text.
            if (String.IsNullOrEmpty(Search.Term))
            {
                MessageBox.Show("Please specify a search term.", "No Search Term Specified", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            EbayWebQueueService.Enqueue(Search);
            // The buttons stay disabled until OnSearchDetailChanged sees the queue service as
            // sender, or OnSearchFailed arrives for this Search.
            EnableButtons(false);

            AlerterService.StatusAlert(Search.Title + " - Searching...");
        }

        private void txtPriceFrom_Leave(object sender, EventArgs e)
        {
            // An empty box restores the stored price instead of setting zero.
            if (String.IsNullOrEmpty(txtPriceFrom.Text))
            {
                txtPriceFrom.Text = Search.PriceFrom.ToString("#,##0.00");
                return;
            }

            double value;
            try
            {
                // NumberStyles.Currency accepts the current culture's currency symbol, thousands
                // separators and decimals, so input like 1,234.50 parses.
                value = double.Parse(txtPriceFrom.Text, System.Globalization.NumberStyles.Currency);
            }
            catch (FormatException)
            {
                txtPriceFrom.Text = Search.PriceFrom.ToString("#,##0.00");
                return;
            }

            if (Search.PriceFrom == value)
            { return; }

            Search.PriceFrom = value;
            // Keeps PriceFrom at or below PriceTo. With a range of 10 to 20, entering 25 here sets
            // both to 25.
            Search.PriceTo = (value > Search.PriceTo ? value : Search.PriceTo);

            // The refresh reformats the typed text and shows any adjusted PriceTo.
            UpdateSearchControls();

            if (SearchDetailChanged != null)
            {
                SearchDetailChanged(this, new DataEventArgs<Search>(Search));
            }
        }

        private void txtPriceTo_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtPriceTo.Text))
            {
                txtPriceTo.Text = Search.PriceTo.ToString("#,##0.00");
                return;
            }

            double value;
            try
            {
                value = double.Parse(txtPriceTo.Text, System.Globalization.NumberStyles.Currency);
            }
            catch (FormatException)
            {
                txtPriceTo.Text = Search.PriceTo.ToString("#,##0.00");
                return;
            }

            if (Search.PriceTo == value)
            { return; }

            Search.PriceTo = value;
            // Same rule from the other side: with a range of 10 to 20, entering 5 here makes both
            // 5.
            Search.PriceFrom = (value < Search.PriceFrom ? value : Search.PriceFrom);

            UpdateSearchControls();

            if (SearchDetailChanged != null)
            {
                SearchDetailChanged(this, new DataEventArgs<Search>(Search));
            }
        }

        private void ddlSortOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOrder = (SearchSortOrderCodeType)ddlSortOrder.SelectedItem;

            // Skipped while the dropdown is being filled during setup. Otherwise only a real
            // change is stored and published.
            if (!_settingUp && Search.SortOrder != selectedOrder)
            {
                Search.SortOrder = selectedOrder;
                UpdateSearchControls();

                if (SearchDetailChanged != null)
                {
                    SearchDetailChanged(this, new DataEventArgs<Search>(Search));
                }
            }
        }

        private void cbPayPal_CheckedChanged(object sender, EventArgs e)
        {
            // Comparing first keeps the sync in UpdateSearchControls from publishing a change the
            // user did not make.
            if (Search.AcceptsPayPal != cbPayPal.Checked)
            {
                Search.AcceptsPayPal = cbPayPal.Checked;

                if (SearchDetailChanged != null)
                {
                    SearchDetailChanged(this, new DataEventArgs<Search>(Search));
                }
            }
        }

        private void cbSearchDescription_CheckedChanged(object sender, EventArgs e)
        {
            if (Search.SearchDescription != cbSearchDescription.Checked)
            {
                Search.SearchDescription = cbSearchDescription.Checked;

                if (SearchDetailChanged != null)
                {
                    SearchDetailChanged(this, new DataEventArgs<Search>(Search));
                }
            }
        }

        /// <summary>
        /// Toggles the three action buttons as a group; the other controls stay editable while a
        /// search is queued.
        /// </summary>
        private void EnableButtons(bool enable)
        {
            butClearResults.Enabled = enable;
            butDelete.Enabled = enable;
            butSearchNow.Enabled = enable;
        }

        /// <summary>
        /// Stores the flag and enables the duration dropdowns to match, without publishing
        /// SearchDetailChanged.
        /// </summary>
        private void cbIsScheduled_CheckedChanged(object sender, EventArgs e)
        {
            if (Search.IsScheduled != cbIsScheduled.Checked)
            {
                Search.IsScheduled = cbIsScheduled.Checked;
            }

            ddlDays.Enabled = Search.IsScheduled;
            ddlHours.Enabled = Search.IsScheduled;
            ddlMinutes.Enabled = Search.IsScheduled;

            // Skipped during setup because OnLoad's UpdateSearchControls is already running and
            // set this box.
            if (!_settingUp)
            {
                UpdateSearchControls();
            }
        }

        private void ddlRepeatDuration_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Swallow events during set up as dropdowns fire off changed stuff
            if (_settingUp) { return;}

            // For example, 1 day, 2 hours and 30 minutes gives 1.02:30:00.
            TimeSpan newDuration = new TimeSpan(ddlDays.SelectedIndex, ddlHours.SelectedIndex, ddlMinutes.SelectedIndex, 0);
            // A duration that is too short, including all zeros, is raised to the configured
            // minimum, which is taken as seconds. TimeSpan normalises it, so 300 seconds would
            // show as 5 minutes.
            if (newDuration.TotalSeconds < Settings.Default.Min_SearchRepeatDuration)
            {
                newDuration = new TimeSpan(0, 0, Settings.Default.Min_SearchRepeatDuration);
            }

            Search.RepeatDuration = newDuration;

            // The refresh moves the dropdowns to the clamped value, which can raise this handler
            // again. It then rebuilds the duration from the updated indices and clamps again.
            UpdateSearchControls();
        }

        private void cbLocationFilter_CheckedChanged(object sender, EventArgs e)
        {
            // This handler and the country, alert and store handlers below write straight into the
            // Search without publishing SearchDetailChanged.
            Search.UseLocationFilter = cbLocationFilter.Checked;
            ddlCountryFilter.Enabled = cbLocationFilter.Checked;
        }

        private void ddlCountryFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected name is turned back into the code stored on the Search.
            Search.LocationFilter = CountryCodes.NameToCode(ddlCountryFilter.SelectedItem.ToString());
        }

        private void cbAlertOnSearchComplete_CheckedChanged(object sender, EventArgs e)
        {
            // The only-with-results option can be used only while completion alerts are on; the
            // designer starts it disabled.
            cbAlertOnlyWithResults.Enabled = cbAlertOnSearchComplete.Checked;
            Search.AlertOnSearchComplete = cbAlertOnSearchComplete.Checked;
        }

        private void cbAlertOnlyWithResults_CheckedChanged(object sender, EventArgs e)
        {
            Search.AlertOnlyWithResults = cbAlertOnlyWithResults.Checked;
        }

        private void txtStore_TextChanged(object sender, EventArgs e)
        {
            // Swallow events during set up as dropdowns fire off changed stuff
            if (_settingUp) {return;}

            // Outside setup, every keystroke overwrites StoreFilter.
            Search.StoreFilter = txtStore.Text;
        }

        private void butAddExcludedSeller_Click(object sender, EventArgs e)
        {
            string newExcludedSeller = txtAddExcludeSeller.Text;
            // Creates the list on first use, so the later Contains and Add calls have a list to
            // work on.
            Search.SellersExcluded = Search.SellersExcluded ?? new List<string>();

            // Empty names and exact duplicates are ignored. Contains is case-sensitive, so Bob and
            // bob are both kept.
            if (String.IsNullOrEmpty(newExcludedSeller) || Search.SellersExcluded.Contains(newExcludedSeller))
            {
                return;
            }

            Search.SellersExcluded.Add(newExcludedSeller);
            // The box is rebuilt from the list so both stay in the same order.
            lbExcludedSellers.Items.Clear();
            lbExcludedSellers.Items.AddRange(Search.SellersExcluded.ToArray());
        }

        private void butRemoveExcludedSeller_Click(object sender, EventArgs e)
        {
            if (lbExcludedSellers.SelectedItem == null)
            {
                return;
            }

            string removeExcludedSeller = lbExcludedSellers.SelectedItem.ToString();
            Search.SellersExcluded = Search.SellersExcluded ?? new List<string>();

            if (String.IsNullOrEmpty(removeExcludedSeller))
            {
                return;
            }

            // List.Remove deletes only the first entry equal to the selected text.
            Search.SellersExcluded.Remove(removeExcludedSeller);
            lbExcludedSellers.Items.Clear();
            lbExcludedSellers.Items.AddRange(Search.SellersExcluded.ToArray());
        }

        private void butAddIncludeSeller_Click(object sender, EventArgs e)
        {
            string newIncludedSeller = txtAddIncludeSeller.Text;
            Search.SellersIncluded = Search.SellersIncluded ?? new List<string>();

            // Same rules as for excluded sellers: empty names and exact, case-sensitive duplicates
            // are skipped.
            if (String.IsNullOrEmpty(newIncludedSeller) || Search.SellersIncluded.Contains(newIncludedSeller))
            {
                return;
            }

            Search.SellersIncluded.Add(newIncludedSeller);
            lbIncludedSellers.Items.Clear();
            lbIncludedSellers.Items.AddRange(Search.SellersIncluded.ToArray());
        }

        private void butRemoveIncludedSellers_Click(object sender, EventArgs e)
        {
            if (lbIncludedSellers.SelectedItem == null)
            {
                return;
            }

            string removeIncludedSeller = lbIncludedSellers.SelectedItem.ToString();
            Search.SellersIncluded = Search.SellersIncluded ?? new List<string>();

            if (String.IsNullOrEmpty(removeIncludedSeller))
            {
                return;
            }

            // Removes the first equal entry, then rebuilds the box from the list.
            Search.SellersIncluded.Remove(removeIncludedSeller);
            lbIncludedSellers.Items.Clear();
            lbIncludedSellers.Items.AddRange(Search.SellersIncluded.ToArray());
        }

        private void txtSearchTerm_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the term box runs the search straight away, unless it is already queued.
            if (e.KeyCode == Keys.Return && butSearchNow.Enabled)
            {
                SearchNow();
            }
        }

        /// <summary>
        /// Auctions are only removed here; the box shows whatever ExcludedAuctions already holds.
        /// </summary>
        private void butRemoveExcludedAuction_Click(object sender, EventArgs e)
        {
            if (lbExcludedAuctions.SelectedItem == null)
            {
                return;
            }

            string selectedAuction = lbExcludedAuctions.SelectedItem.ToString();
            Search.ExcludedAuctions = Search.ExcludedAuctions ?? new List<string>();

            if (String.IsNullOrEmpty(selectedAuction))
            {
                return;
            }

            Search.ExcludedAuctions.Remove(selectedAuction);
            lbExcludedAuctions.Items.Clear();
            lbExcludedAuctions.Items.AddRange(Search.ExcludedAuctions.ToArray());            
        }

        private void butClearAllExcludedAuctions_Click(object sender, EventArgs e)
        {
            // A null list is first replaced by an empty one, and clearing then empties the list
            // object in place.
            Search.ExcludedAuctions = Search.ExcludedAuctions ?? new List<string>();
            Search.ExcludedAuctions.Clear();
            lbExcludedAuctions.Items.Clear();
        }
    }
}
