/*
 * Shows auction items as rows in a details list view, with columns built from saved column
 * settings and rows kept in step as the items change. BeginPopulateListView clears the view and
 * ItemMap, then starts a worker thread. The worker waits for OnLoad to finish, adds the columns on
 * the UI thread and creates or refreshes one row per auction, keyed by auction id. A once-a-second
 * timer recolors rows, moves ended ones into the Ended group and rewrites rows whose item was
 * updated; it also registers a scheduler callback that refreshes visible time-left cells. The
 * _settingUp flag is shared across these paths, so the timer, the callback and the width handler
 * do nothing while a rebuild runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using PELNERIX.Common;
using PELNERIX.Common.DataObjects;
using PELNERIX.Common.Constants;
using PELNERIX.Common.Services;
using PELNERIX.Common.Helpers;
using PELNERIX.CommonControls.Controls;
using PELNERIX.CommonControls.Presenters;
using PELNERIX.CommonControls.Interfaces;

namespace PELNERIX.CommonControls.Views
{
    [SmartPart]
    public partial class AuctionList : UserControl, IListViewContextMenu
    {
        /// <summary>
        /// Pairs a row with the auction it shows; LastOutput holds the item's LastUpdate as of the
        /// last time the row was written, so timer1_Tick spots a newer update by comparing the two.
        /// </summary>
        private class ListItemToAuctionItemMap
		{
			ListViewItem         _listItem;
			AuctionItem      _auctionItem;
			DateTime        _lastOutput;
			public DateTime LastOutput { get { return _lastOutput; } set { _lastOutput = value; } }
			public ListViewItem ListItem { get { return _listItem; } }
			public AuctionItem AuctionItem { get { return _auctionItem; } }

			public ListItemToAuctionItemMap(ListViewItem listItem, AuctionItem auctionItem)
			{
				_listItem      = listItem;
				_auctionItem      = auctionItem;
				// Starting from the item's current LastUpdate means a fresh entry does not count
				// as changed until the item is updated again.
				_lastOutput = auctionItem.LastUpdate;
			}
		}

        #region Private Variables
		/// <summary>
		/// Selects which saved column setting ColumnInfoList reads and which one
		/// lvResults_ColumnWidthChanged writes back.
		/// </summary>
		private Enums.ListViewTypes _listViewType = Enums.ListViewTypes.SearchResults;
		private const string        AUCTION_ENDED_TEXT = "Ended";
		private delegate void AddColumnDelegate(ColumnHeader[] ch);
		private delegate void AddToListDelegate(ListViewItem li, DateTime endTime);
		private delegate void UpdateTimeLeftDelegate();
		/// <summary>
		/// Keys are auction id strings and values are ListItemToAuctionItemMap entries; created
		/// lazily by the ItemMap property.
		/// </summary>
		private Hashtable                  _itemMap;
		/// <summary>
		/// True during construction and while a rebuild runs; BeginPopulateListView ignores a
		/// second request while it is set, and the timer, time-left and width handlers return
		/// early.
		/// </summary>
		private bool			_settingUp;
		private List<AuctionItem>          _auctions;
		private List<ColumnInfo>           _colInfos;       
		private ImageService               _imageService;
		/// <summary>
		/// Set only for the duration of OnLoad; PopulateListView polls it before touching any
		/// control.
		/// </summary>
		private bool                       _loading;  
		/// <summary>
		/// Null until the first timer tick creates and schedules it, and reset to null when
		/// UpdateTimeLeftCallBack fails, so the next tick builds a new one.
		/// </summary>
		private ScheduledCallbackObject    _timeLeftCallBack;
		private System.ComponentModel.IContainer components;
		private MenuController             _menuController;
		/// <summary>
		/// Only the injection constructor sets this; without it OnLoad skips the image list, width
		/// persistence, group setting and CreateMenu.
		/// </summary>
		private bool                       _hasParentWorkItem;
		private Scheduler                  _scheduler;
		/// <summary>
		/// Toggled by the StopServices and StartServices topics; while true the time-left refresh
		/// does not run.
		/// </summary>
		private bool                       _servicesStopped;
		private ListViewDBuffer lvResults;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Adds three fixed groups named lvgEnded, lvgToday and lvgTomorrow, which later code looks
		/// up by name, and a 1000 ms timer that drives timer1_Tick; the sorter starts on column 0
		/// with no order.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            ListViewGroup listViewGroup1 = new ListViewGroup(AUCTION_ENDED_TEXT, HorizontalAlignment.Left);
            ListViewGroup listViewGroup2 = new ListViewGroup("Ends Today", HorizontalAlignment.Left);
            ListViewGroup listViewGroup3 = new ListViewGroup("Ends Tomorrow", HorizontalAlignment.Left);
            ListViewDBufferSorter listViewDBufferSorter1 = new ListViewDBufferSorter();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lvResults = new ListViewDBuffer();
            this.SuspendLayout();
            //
            // timer1
            //
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            //
            // lvResults
            //
            this.lvResults.ContextMenuStrip = this.contextMenuStrip1;
            this.lvResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvResults.FullRowSelect = true;
            listViewGroup1.Header = AUCTION_ENDED_TEXT;
            listViewGroup1.Name = "lvgEnded";
            listViewGroup2.Header = "Ends Today";
            listViewGroup2.Name = "lvgToday";
            listViewGroup3.Header = "Ends Tomorrow";
            listViewGroup3.Name = "lvgTomorrow";
            this.lvResults.Groups.AddRange(new ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            listViewDBufferSorter1.SelectedColumn = 0;
            listViewDBufferSorter1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.lvResults.ListViewDBufferItemSorter = listViewDBufferSorter1;
            this.lvResults.Location = new System.Drawing.Point(0, 0);
            this.lvResults.Name = "lvResults";
            this.lvResults.Size = new System.Drawing.Size(618, 325);
            this.lvResults.TabIndex = 1;
            this.lvResults.UseCompatibleStateImageBehavior = false;
            this.lvResults.View = System.Windows.Forms.View.Details;
            this.lvResults.MouseDoubleClick += new MouseEventHandler(lvResults_MouseDoubleClick);
            this.lvResults.ColumnClick += new ColumnClickEventHandler(lvResults_ColumnClick);
            this.lvResults.MouseMove += new MouseEventHandler(lvResults_MouseMove);
            this.lvResults.KeyUp += new KeyEventHandler(lvResults_KeyUp);
            //
            // AuctionList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = PELNERIX.CommonControls.Properties.Resources.BGStrip; 
            this.Controls.Add(this.lvResults);
            this.Name = "AuctionList";
            this.Size = new System.Drawing.Size(618, 325);
            this.ResumeLayout(false);
        }

		#region Public Properties
		public MenuController MenuController
		{  
			get { return _menuController; }
			set { _menuController = value; }
		}

		public ScheduledCallbackObject TimeLeftCallBack
		{
			get { return _timeLeftCallBack; }
			set { _timeLeftCallBack = value; }
		}

		/// <summary>
		/// Creates the table on first access, so callers never see null.
		/// </summary>
		public Hashtable ItemMap
		{
			get { _itemMap = _itemMap ?? new Hashtable(); return _itemMap; }
		}

		public Enums.ListViewTypes ListViewType
		{
			get { return _listViewType;  }
			set { _listViewType = value; }
		}

		/// <summary>
		/// Loaded from WatchColumnInfo or SearchColumnInfo according to ListViewType and cached;
		/// assigning null, as OnColumnSequenceChanged does, forces a reload on the next read.
		/// </summary>
		private List<ColumnInfo> ColumnInfoList
		{
			get 
			{
				if(_colInfos == null)
				{
					switch(ListViewType)
					{
						case Enums.ListViewTypes.WatchList:  _colInfos = Transform.StringCollectionToColumnInfo(Settings.Default.WatchColumnInfo);  break;
						case Enums.ListViewTypes.SearchResults: _colInfos = Transform.StringCollectionToColumnInfo(Settings.Default.SearchColumnInfo); break;
					}
				}
				return _colInfos;
			}
			set { _colInfos = value; }
		}

		/// <summary>
		/// The source list that PopulateListView walks; assigning it alone does not refresh the
		/// view until BeginPopulateListView is called.
		/// </summary>
		public List<AuctionItem> Auctions
		{
			get { return _auctions; }
			set { _auctions = value; }
		}
		#endregion

		#region Public ServiceDependencies
		/// <summary>
		/// Filled by the CompositeUI builder; supplies the image list and the image index for each
		/// row and tooltip.
		/// </summary>
		[ServiceDependency]
		public ImageService ImageService
		{
			get { return _imageService; }
			set {  _imageService = value;  }
		}

		[ServiceDependency]
		public Scheduler Scheduler
		{
			get { return _scheduler; }
			set { _scheduler = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// _settingUp stays true around InitializeComponent so handlers fired during setup return
		/// early.
		/// </summary>
		public AuctionList()
		{
			_settingUp = true;
			InitializeComponent(); 
			_hasParentWorkItem = false;
			_settingUp = false;
		}

		/// <summary>
		/// Runs the parameterless constructor first, then registers a MenuController for this view
		/// in the parent work item's Items.
		/// </summary>
		[InjectionConstructor]
		public AuctionList([Dependency] WorkItem parentWorkItem) : this()
		{
			_menuController = new MenuController(this);
			parentWorkItem.Items.Add(_menuController);
			_hasParentWorkItem = true;
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			// Kept true through the whole of OnLoad so a rebuild thread started meanwhile waits in
			// PopulateListView.
			_loading = true;
			base.OnLoad(e);

			if(_hasParentWorkItem)
			{
				lvResults.SmallImageList        = ImageService.ImageList;
				lvResults.ColumnWidthChanged   += new ColumnWidthChangedEventHandler(lvResults_ColumnWidthChanged);
				lvResults.ShowGroups            = Settings.Default.GroupListedItems;
				// Raised after the list settings are applied, so subscribers build the menu
				// against the configured view.
				if(CreateMenu != null) CreateMenu(this, EventArgs.Empty);
			}
			_loading = false;
		}

		/// <summary>
		/// Raised with the ItemURL of the double-clicked row.
		/// </summary>
		[EventPublication("topic://PELNERIX/URLSelected")]
		public event EventHandler<DataEventArgs<string>> AuctionItemURLSelected;

		[EventSubscription("topic://PELNERIX/StopServices")]
		public void OnStopServices(object sender, EventArgs e)  { _servicesStopped = true;  }

		[EventSubscription("topic://PELNERIX/StartServices")]
		public void OnStartServices(object sender, EventArgs e) { _servicesStopped = false; }

		/// <summary>
		/// Menus are rebuilt, ShowGroups follows the setting, and then a full rebuild runs, because
		/// AddToList assigns groups only when grouping is on.
		/// </summary>
		[EventSubscription("topic://PELNERIX/ListGroupingChanged", ThreadOption.UserInterface)]
		public void OnListGroupingChanged(object sender, EventArgs e)
		{
			if(CreateMenu != null) CreateMenu(this, EventArgs.Empty);
			lvResults.ShowGroups = Settings.Default.GroupListedItems;
			BeginPopulateListView();
		}

		[EventSubscription("topic://PELNERIX/WatchListUpdated", ThreadOption.UserInterface)]
		public void OnWatchListUpdated(object sender, EventArgs e) 
		{
			// Notifications raised by this same instance are ignored.
			if(sender.Equals(this)) return;
			if(CreateMenu != null) CreateMenu(this, EventArgs.Empty);
		}

		[EventSubscription("topic://PELNERIX/ColumnSequenceChanged", ThreadOption.UserInterface)]
		public void OnColumnSequenceChanged(object sender, DataEventArgs<Enums.ListViewTypes>e) 
		{
			// Only the view whose list type is named in the event reacts; clearing the cached
			// columns makes the rebuild read the new sequence from settings.
			if(e.Data != ListViewType) return;
			ColumnInfoList = null;
			BeginPopulateListView();
		}

		[EventSubscription("topic://PELNERIX/AlertsTriggersCleared", ThreadOption.UserInterface)]
		public void OnAlertsTriggersCleared(object sender, DataEventArgs<List<AuctionItem>> e)
		{
			// Items not currently shown are ignored; shown ones are rewritten so their background
			// reflects the cleared triggers.
			if(sender == this) return;
			foreach(AuctionItem ai in e.Data)
			{
				if(ItemMap.Contains(ai.Id)) PopulateListItem(ai);
			}
		}

		/// <summary>
		/// Clears the controls directly, so it is called on the UI thread; a request made while a
		/// rebuild is running is dropped, not queued.
		/// </summary>
		public void BeginPopulateListView()
		{
			if(_settingUp) return;
			_settingUp = true; 
			ItemMap.Clear();
			lvResults.Items.Clear();
			lvResults.Columns.Clear();
			Thread thrd = new Thread(new ThreadStart(PopulateListView));
			thrd.Start();
		}

		private void PopulateListView()
		{
			try
			{
				// Waits in 100 ms steps until OnLoad has finished.
				while(_loading) 
					Thread.Sleep(100);

				Thread.Sleep(1);
				AddColumnDelegate acd = new AddColumnDelegate(AddColumn);  
				List<ColumnHeader> clms = new List<ColumnHeader>();

				foreach(ColumnInfo ci in ColumnInfoList) 
				{
					ColumnHeader ch = new ColumnHeader();
					ch.Name = ci.Name;
					ch.Text = ci.DisplayText;
					ch.Width = ci.Width;
					clms.Add(ch);
				}
				// Headers are built on the worker but added on the UI thread; Invoke blocks until
				// AddColumn returns, so the columns exist before CreateListViewItem counts them.
				this.Invoke(acd, new object[] { clms.ToArray() });

				if(Auctions != null)
				{
					// Each auction goes through PopulateListItem, which stops creating rows once
					// 200 are mapped.
					for(int i = 0; i < Auctions.Count; i++)
					{
						PopulateListItem(Auctions[i]);
					}
				}
			}
			catch(Exception ex) { ErrorHandler.OnError(new Exception("An error occured while populating the list view.", ex), Enums.ErrorLevel.Display); }
			// Reached after success and after a caught error alike, which re-enables the timer and
			// the handlers.
			_settingUp = false;
		}

		private void AddColumn(ColumnHeader[] ch)
		{
			lock(lvResults) for(int i = 0; i < ch.Length; i++) lvResults.Columns.Add(ch[i]);
		}

		private void AddToList(ListViewItem li, DateTime endTime)
		{
			lvResults.Items.Add(li);
			if(Settings.Default.GroupListedItems) AssignListItemToGroup(li, endTime);
		}
		
		/// <summary>
		/// Adds one blank subitem per column after the item's own first subitem, so each column
		/// index has a subitem; Tag holds the auction id used as the ItemMap key.
		/// </summary>
		private ListViewItem CreateListViewItem(string id)
		{
			ListViewItem li = new ListViewItem();
			for(int i = 0; i < lvResults.Columns.Count; i++)
				li.SubItems.Add(new ListViewItem.ListViewSubItem());
			li.Tag = id;
			return li;
		}

		/// <summary>
		/// Returns at once when the map already holds 200 entries, whether or not the item is
		/// listed. Otherwise it creates the row and map entry for an unseen id, then writes each
		/// column value into the subitem at that column's DisplayIndex.
		/// </summary>
		private void PopulateListItem(AuctionItem item)
		{
			if(ItemMap.Count >= 200) return;
			bool newListItem = !ItemMap.Contains(item.Id);
			if(newListItem) 
				ItemMap.Add(item.Id, new ListItemToAuctionItemMap(CreateListViewItem(item.Id), item));

			ListViewItem li = ((ListItemToAuctionItemMap)ItemMap[item.Id]).ListItem;
			foreach(ColumnInfo ci in ColumnInfoList)
			{
				// Columns with width 0 are hidden, so their cells are left untouched.
				if(ci.Width == 0) continue;
				switch(ci.Name)
				{
					case "clmId":			  UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.Id);								 break;
					case "clmTitle":		  UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.Title);							 break;
					case "clmPrice":		  UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.CurrentPrice);					 break;
					case "clmStartDate":      UpdateIfDirty(li.SubItems[ci.DisplayIndex], Transform.DateToString(item.StartDate));  break;
					case "clmEndDate":        UpdateIfDirty(li.SubItems[ci.DisplayIndex], Transform.DateToString(item.EndDate));     break;
					case "clmBidCount":       UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.BidCount.ToString());			     break;
					case "clmHighBidder":     UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.HighBidder);						 break;
					case "clmSeller":	      UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.Seller);							 break;
					case "clmBuyItNow":	      UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.BuyItNow);						 break;
					case "clmLastRefresh":    UpdateIfDirty(li.SubItems[ci.DisplayIndex], Transform.DateToString(item.LastUpdate)); break;
					case "clmQuantity":       UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.Quantity.ToString());			     break;
					case "clmQuantitySold":   UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.QuantitySold.ToString());	         break;
					case "clmShippingCost":   UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.ShippingCost);						 break;
					// Computed once here; UpdateTimeLeft keeps this cell current between item
					// updates.
					case "clmTimeLeft":       UpdateIfDirty(li.SubItems[ci.DisplayIndex], GetTimeLeftString(item.EndDate));		 break;					
					case "clmLocation":       UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.ItemLocation);				     break;
					case "clmDuration":		  UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.AuctionDuration);			     break;
					case "clmHitCount":       UpdateIfDirty(li.SubItems[ci.DisplayIndex], item.HitCount.ToString());		         break;
				}
			}
			li.Tag					= item.Id;
			li.ImageIndex           = ImageService.GetImageIndex(item.ImageURL);
			// Background depends only on the alert fields, the same rule timer1_Tick applies each
			// second.
			li.BackColor            = GetListItemBackgroundColor(item);

            // Only a newly created row is added to the list, marshalled to the UI thread.
            if (newListItem) this.Invoke(new AddToListDelegate(AddToList), new object[] { li, item.EndDate });
		}

		/// <summary>
		/// Writes only when the text differs, so unchanged cells are not reassigned on every
		/// refresh.
		/// </summary>
		private void UpdateIfDirty(ListViewItem.ListViewSubItem subItem, string newText)
		{
			if(!subItem.Text.Equals(newText))	subItem.Text = newText;
		}

		/// <summary>
		/// Triggered alerts take precedence: AlertsTriggered 4 with AlertFlags 4 gives MistyRose.
		/// Flags set with nothing triggered give green (192, 255, 192), and anything else gives
		/// white.
		/// </summary>
		private System.Drawing.Color GetListItemBackgroundColor(AuctionItem auction)
		{
			if(auction.AlertsTriggered != 0) return System.Drawing.Color.MistyRose;  //Red
			if(auction.AlertFlags != 0)		return System.Drawing.Color.FromArgb(128 + 64, 255, 128 + 64); //Green
			return System.Drawing.Color.White;										 //White
		}
		
		private void AssignListItemToGroup(ListViewItem lvItem, DateTime endDate)
		{
			// Compare below 1 means the end time is at or before now, so the row goes to the Ended
			// group.
			if(DateTime.Compare(endDate, DateTime.Now) < 1) { lvItem.Group = lvResults.Groups["lvgEnded"]; return; }
			
			// Day distance counts calendar days rather than 24-hour spans. For example, three days
			// after today gives 3, so the item goes to "Group_3".
			int daysAway = (endDate.Date - DateTime.Now.Date).Days;
			if(daysAway == 0) lvItem.Group = lvResults.Groups["lvgToday"];
			if(daysAway == 1) lvItem.Group = lvResults.Groups["lvgTomorrow"];
			if(daysAway > 1 && daysAway < 7) 
			{
				// Groups for 2 to 6 days away are created on demand, one per day, with a header
				// made of the weekday name and the yyyy-MM-dd date.
				string key = "Group_" + daysAway.ToString();
				string text = "Ends " + endDate.ToString("dddd") + " " + endDate.ToString("yyyy-MM-dd");
				// The Groups name indexer returns null for an unknown key; Add returns the new
				// index, which fetches the group just created.
				ListViewGroup lvg = lvResults.Groups[key] ?? lvResults.Groups[lvResults.Groups.Add(new ListViewGroup(key, text))];
				lvItem.Group = lvg;
			}
			// Everything 7 or more days away shares one NextWeek group.
			if(daysAway >= 7) 
			{
				if(lvResults.Groups["NextWeek"] == null)
				  lvResults.Groups.Add(new ListViewGroup("NextWeek", "Ends Next Week")); 
				lvItem.Group = lvResults.Groups["NextWeek"];
			}
		}

		/// <summary>
		/// Linear search by column name; returns null when no column has that name.
		/// </summary>
		private ColumnInfo GetColInfo(string name)
		{
			foreach(ColumnInfo ci in ColumnInfoList) 
				if(ci.Name.Equals(name)) return ci;
			return null;
		}

		/// <summary>
		/// Returns the Ended text once the end time is at or before now; otherwise formats the
		/// remaining span with Transform.TimeSpanToString.
		/// </summary>
		private string GetTimeLeftString(DateTime endTime)
		{
			bool finished = DateTime.Compare(endTime, DateTime.Now) < 1;
			return (finished) ? AUCTION_ENDED_TEXT : Transform.TimeSpanToString(endTime.Subtract(DateTime.Now));
		}

		private void lvResults_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Uses the first selected row and finds its item through the row Tag in ItemMap.
			if(lvResults.SelectedItems.Count == 0) return;
			ListViewItem li = lvResults.SelectedItems[0];
			if(AuctionItemURLSelected != null)
				AuctionItemURLSelected(this, new DataEventArgs<string>(((ListItemToAuctionItemMap)ItemMap[(string)li.Tag]).AuctionItem.ItemURL));
		}

		/// <summary>
		/// Run by the Scheduler. It marshals UpdateTimeLeft onto the UI thread when the view is
		/// visible and services are running, then schedules itself again.
		/// </summary>
		public void UpdateTimeLeftCallBack()
		{
			try
			{
				Thread.Sleep(10);
				if(Visible && !_servicesStopped) this.Invoke(new UpdateTimeLeftDelegate(UpdateTimeLeft));
				// Integer division scales the delay with row count: 99 rows wait 1 s, 199 rows
				// wait 1 s, and 250 rows wait 2 s.
				int updateInSecs = ItemMap.Values.Count < 100 ? 1 : ItemMap.Values.Count / 100;
				TimeLeftCallBack.CallBackAt = DateTime.Now.AddSeconds(updateInSecs);
				Scheduler.AddScheduledCallBack(TimeLeftCallBack);
			}
			catch (Exception) { TimeLeftCallBack = null; }
		}

		/// <summary>
		/// Rewrites the time-left cell only for rows whose item is unchanged since last output,
		/// because changed rows are rewritten by timer1_Tick.
		/// </summary>
		private void UpdateTimeLeft()
		{
			// Like timer1_Tick, skipped while the worker thread rebuilds the columns and the map.
			if(_settingUp) return;
			ListViewItem.ListViewSubItem lvsi = null;
			// The header index is used as the subitem index for each row.
			int clmTimeLeftDisplayIndex       = lvResults.Columns["clmTimeLeft"].Index;
			Rectangle clmTimeLeftBounds;
			Rectangle cliBounds         = lvResults.ClientRectangle;
			Point     lvsiLocation;
			// When the time-left column is hidden by width 0, no row is touched.
			bool      retainCurrent     = lvResults.Columns["clmTimeLeft"].Width == 0;
			double    timeLeft;

			foreach(ListItemToAuctionItemMap values in ItemMap.Values)
			{
				// Stopping services mid-pass ends the pass immediately.
				if(_servicesStopped) return;
				timeLeft = values.AuctionItem.TimeLeft.TotalSeconds;
				if(DateTime.Compare(values.LastOutput, values.AuctionItem.LastUpdate) == 0 && !retainCurrent)
				{
					lvsi = values.ListItem.SubItems[clmTimeLeftDisplayIndex];
					clmTimeLeftBounds = lvsi.Bounds;
					lvsiLocation = new Point(clmTimeLeftBounds.X, clmTimeLeftBounds.Y);
					//Don't update text unless it is visible by the viewer
					if(cliBounds.Contains(lvsiLocation) && !lvsi.Text.Equals(AUCTION_ENDED_TEXT))	
						lvsi.Text = GetTimeLeftString(values.AuctionItem.EndDate);
				}
			}
		}

		/// <summary>
		/// Runs every second on the UI thread while visible and not rebuilding; the first tick
		/// creates the time-left callback and schedules it for now.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if(!Visible || _settingUp) return;
			try
			{
				if(TimeLeftCallBack == null)
				{
					TimeLeftCallBack = new ScheduledCallbackObject(new ScheduledCallbackObject.ScheduledCallBack(UpdateTimeLeftCallBack), DateTime.Now);
					Scheduler.AddScheduledCallBack(TimeLeftCallBack);
				}

				Color finalColor = Color.White;
				ListViewGroup listGroup = lvResults.Groups["lvgEnded"];
                double timeLeft;
				foreach(ListItemToAuctionItemMap values in ItemMap.Values)
				{
                    timeLeft = values.AuctionItem.TimeLeft.TotalSeconds;
					// Any row with under one second left is moved into the Ended group.
					if(timeLeft < 1d && values.ListItem.Group != listGroup) values.ListItem.Group = listGroup;

					// Blue marks rows with between 0 and AboutToEndDuration seconds left; each
					// color is compared first so unchanged rows are not reassigned.
					if (Settings.Default.Highlight_About_To_End_Auctions && timeLeft < Settings.Default.AboutToEndDuration && timeLeft > 0)
					{
						if(!values.ListItem.ForeColor.Equals(System.Drawing.Color.Blue))
							values.ListItem.ForeColor = System.Drawing.Color.Blue;
					}
					else
					{
						if(!values.ListItem.ForeColor.Equals(System.Drawing.SystemColors.ControlText))
							values.ListItem.ForeColor = System.Drawing.SystemColors.ControlText;
					}

					finalColor = GetListItemBackgroundColor(values.AuctionItem);
					if(!values.ListItem.BackColor.Equals(finalColor)) values.ListItem.BackColor = finalColor;

					// A differing LastUpdate means the item was refreshed since the row was
					// written. The row is rewritten, LastOutput catches up, and the row is
					// regrouped by end date, since PopulateListItem does not regroup existing
					// rows.
					if(DateTime.Compare(values.LastOutput, values.AuctionItem.LastUpdate) != 0)
					{
						PopulateListItem(values.AuctionItem);
						values.LastOutput = values.AuctionItem.LastUpdate;
						AssignListItemToGroup(values.ListItem, values.AuctionItem.EndDate);
					}
				}

			}
			catch(Exception ex) { ErrorHandler.OnError(new Exception("An error has occured in the auction list automated refresh. If this error persists, please restart the application.", ex), Enums.ErrorLevel.Fatal); }
		}

		/// <summary>
		/// Persists a user's width change by updating the matching ColumnInfo, serializing the
		/// whole list into the setting for this list type, and saving settings.
		/// </summary>
		private void lvResults_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Skipped during a rebuild, so widths applied while columns are being added are not
			// saved.
			if(_settingUp) return;
			ColumnHeader ch = lvResults.Columns[e.ColumnIndex];
			if(GetColInfo(ch.Name).Width == ch.Width) return;
			GetColInfo(ch.Name).Width = ch.Width;
			switch(ListViewType)
			{
				case Enums.ListViewTypes.WatchList:  Settings.Default.WatchColumnInfo  = Transform.ColumnInfoToStringCollection(ColumnInfoList); break;
				case Enums.ListViewTypes.SearchResults: Settings.Default.SearchColumnInfo = Transform.ColumnInfoToStringCollection(ColumnInfoList); break;
			}
			Settings.Default.Save();
		}

		private void lvResults_KeyUp(object sender, KeyEventArgs e) 
		{
			// Ctrl+A selects every row; Delete raises RemoveSelected for subscribers to act on the
			// selection.
			if(e.Control && e.KeyCode == Keys.A) SelectAll = true;
			if(e.KeyCode == Keys.Delete && RemoveSelected != null) RemoveSelected(this, EventArgs.Empty);
		}

		private void lvResults_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the current sort column toggles between ascending and descending, and None
			// becomes ascending. Clicking another column makes it the sort column and keeps the
			// current order.
			if(lvResults.ListViewDBufferItemSorter.SelectedColumn == e.Column)
				lvResults.ListViewDBufferItemSorter.SortOrder = (lvResults.ListViewDBufferItemSorter.SortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			else
				lvResults.ListViewDBufferItemSorter.SelectedColumn = e.Column;
			lvResults.Sort();
		}
		#region Hook Functions
		/// <summary>
		/// Created lazily on the first mouse move over the list.
		/// </summary>
		private ToolTip _toolTip1;
		/// <summary>
		/// Item under the pointer as of the last mouse move; null when the pointer is not over a
		/// mapped row, which makes toolTip1_Popup cancel the tip.
		/// </summary>
		private AuctionItem _auctionUnderMouse;   

		private void lvResults_MouseMove(object sender, MouseEventArgs e)
		{
			if(_toolTip1 == null)
			{
				_toolTip1 = new System.Windows.Forms.ToolTip();
				_toolTip1.AutoPopDelay = 32767;
				_toolTip1.InitialDelay = 1000;
				// The tooltip is owner-drawn, so this text is never rendered; toolTip1_Draw paints
				// the content.
				_toolTip1.SetToolTip(lvResults, "hook");
				_toolTip1.OwnerDraw = true;
				_toolTip1.ReshowDelay = 100;
				_toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
				_toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw);
				_toolTip1.Popup += new PopupEventHandler(toolTip1_Popup);
			}

			ListViewItem li = lvResults.GetItemAt(e.X, e.Y);
			// Rows without a non-empty Tag, or whose id is not mapped, clear the current item.
			if(li == null || li.Tag == null || string.IsNullOrEmpty((string)li.Tag) || !ItemMap.Contains(li.Tag))
			{
				_auctionUnderMouse = null; return;
			}
			AuctionItem ai = ((ListItemToAuctionItemMap)ItemMap[(string)li.Tag]).AuctionItem;
			
			if(_auctionUnderMouse != ai)
			{
				_auctionUnderMouse = ai;
			}
		}

		private void toolTip1_Popup(object sender, PopupEventArgs e)
		{
			// Height is 105 without alert flags and 150 with them, to fit the alert grid. Width
			// grows to the title width plus 70 when that exceeds 400; a 380 px title gives 450.
			if(_auctionUnderMouse == null) { e.Cancel = true; return; }
			Size popUpSize = new Size(400, (_auctionUnderMouse.AlertFlags == 0) ? 105 : 150);
			int minWidth = TextRenderer.MeasureText(_auctionUnderMouse.Title, SystemFonts.CaptionFont).Width + 70;
			popUpSize.Width = (minWidth > popUpSize.Width) ? minWidth : popUpSize.Width;
			e.ToolTipSize = popUpSize;
		}

		private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
		{
			// Draws a 32x32 icon at (4,4) and the title at x 40, then four text columns at y 44
			// placed by their measured widths, followed by the about-to-end note and the alert
			// grid.
			e.DrawBackground();
			TimeSpan ts = _auctionUnderMouse.TimeLeft;
			double totalSeconds = ts.TotalSeconds;
			Image img = ImageService.ImageList.Images[ImageService.GetImageIndex(_auctionUnderMouse.ImageURL)];
			if(img != null) 
			{
				Rectangle rect = new Rectangle(4, 4, 32, 32);
				e.Graphics.DrawImageUnscaledAndClipped(img, rect);
				e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, rect);
			}

			Font fntCapt = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			Font fntText = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			string TextL1 = "Price:" + "\n" + "Quantity:" + "\n" + "Time Left:";
			// Price falls back to BuyItNow when CurrentPrice is empty.
			string TextL2 = ((_auctionUnderMouse.CurrentPrice == string.Empty)?_auctionUnderMouse.BuyItNow:_auctionUnderMouse.CurrentPrice) + "\n" + _auctionUnderMouse.Quantity  + "\n" + GetTimeLeftString(_auctionUnderMouse.EndDate);
			string TextL3 = "Shipping:" + "\n" + "Bid Count:" + "\n" + "Last Refresh:";
			string TextL4 = _auctionUnderMouse.ShippingCost + "\n" + _auctionUnderMouse.BidCount.ToString() + "\n" + Transform.DateToString(_auctionUnderMouse.LastUpdate);
			Size s12 = TextRenderer.MeasureText(TextL1, fntCapt);
			Size s22 = TextRenderer.MeasureText(TextL2, fntText);
			Size s32 = TextRenderer.MeasureText(TextL3, fntCapt);
			Size s42 = TextRenderer.MeasureText(TextL4, fntText);
			
			e.Graphics.DrawString(_auctionUnderMouse.Title, SystemFonts.CaptionFont, System.Drawing.SystemBrushes.ControlText, new PointF(40, 4));
			if(!string.IsNullOrEmpty(_auctionUnderMouse.WatchGroup))
				e.Graphics.DrawString("Watch Group: " + _auctionUnderMouse.WatchGroup, fntText, System.Drawing.SystemBrushes.ControlText, new PointF(40, 22));
			e.Graphics.DrawString(TextL1, fntCapt, System.Drawing.SystemBrushes.ControlText, new PointF(4, 44));
			// Each block starts where the previous measured blocks end, so labels and values line
			// up without fixed widths.
			e.Graphics.DrawString(TextL2, fntText, System.Drawing.SystemBrushes.ControlText, new PointF(s12.Width + 4, 44));
			e.Graphics.DrawString(TextL3, fntCapt, System.Drawing.SystemBrushes.ControlText, new PointF(s12.Width + s22.Width + 8, 44));
			e.Graphics.DrawString(TextL4, fntText, System.Drawing.SystemBrushes.ControlText, new PointF(s12.Width + s22.Width + s32.Width + 8, 44));
			if(totalSeconds > 0 && totalSeconds < Settings.Default.AboutToEndDuration)
				e.Graphics.DrawString("This auction is about to end", fntText, System.Drawing.SystemBrushes.ControlText, new PointF(s12.Width + s22.Width + s32.Width + 8, 44 + 43));
			if(_auctionUnderMouse.AlertFlags != 0)
			{
				int textMarginY = 43 + 44;
				int i = 0;
				StringFormat sf = new StringFormat();
				sf.Alignment = System.Drawing.StringAlignment.Center;
				TextL1 = "Alerts:";
				e.Graphics.DrawString(TextL1, fntCapt, System.Drawing.SystemBrushes.ControlText, new PointF(4, textMarginY));
				Size lineSize = TextRenderer.MeasureText(TextL1, fntCapt);
				TextL1 = " (Selected) ";
				e.Graphics.DrawString(TextL1, fntText, System.Drawing.Brushes.Blue, new PointF(s12.Width, textMarginY));
				TextL1 = " (Triggered) ";
				e.Graphics.DrawString(TextL1, fntText, System.Drawing.Brushes.Red, new PointF(s12.Width + s22.Width + 4, textMarginY));
				textMarginY += lineSize.Height + 1;

				e.Graphics.DrawLine(SystemPens.ControlDarkDark, new Point(4, textMarginY), new Point(e.Bounds.Width - 4, textMarginY));
				textMarginY += 4;
				// Cells are a third of the inner width; a 400 px tooltip gives (400 - 12) / 3 =
				// 129 px.
				Size cellSize = new Size((e.Bounds.Width - 12) / 3, 2 * lineSize.Height + 2 * lineSize.Height);
								
				// A three-column grid of eight cells filled row by row, one cell per set alert.
				Rectangle[] layout = new Rectangle[] {new Rectangle(4                , textMarginY, cellSize.Width, lineSize.Height),
													  new Rectangle(    cellSize.Width + 4, textMarginY, cellSize.Width, lineSize.Height),
													  new Rectangle(2 * cellSize.Width + 4, textMarginY, cellSize.Width, lineSize.Height),
													  new Rectangle(4                , textMarginY + lineSize.Height, cellSize.Width, lineSize.Height),
													  new Rectangle(    cellSize.Width + 4, textMarginY + lineSize.Height, cellSize.Width, lineSize.Height),
													  new Rectangle(2 * cellSize.Width + 4, textMarginY + lineSize.Height, cellSize.Width, lineSize.Height),
													  new Rectangle(4                , textMarginY + lineSize.Height + lineSize.Height, cellSize.Width, lineSize.Height),
													  new Rectangle(    cellSize.Width + 4, textMarginY + lineSize.Height + lineSize.Height, cellSize.Width, lineSize.Height)};

				Brush sb;
				foreach(Enums.AuctionAlerts aa in Enum.GetValues(typeof(Enums.AuctionAlerts)))
				{
					// Each set, nonzero alert goes into the next cell. It is drawn red when all
					// its bits are in AlertsTriggered, and blue otherwise, matching the legend.
					if(aa != 0 && _auctionUnderMouse.AlertSet(aa))
					{
						sb = ((int)aa & _auctionUnderMouse.AlertsTriggered) == (int)aa ? System.Drawing.Brushes.Red : System.Drawing.Brushes.Blue;
						e.Graphics.DrawString(Transform.AuctionAlertToString(aa), fntText, sb, layout[i++], sf);
					}
				}
				sf.Dispose();
			}
			fntCapt.Dispose(); fntText.Dispose(); e.Graphics.Dispose();
		}

		#endregion

		/// <summary>
		/// Maps each selected row back to its item through the row Tag; order follows
		/// SelectedItems.
		/// </summary>
		public List<AuctionItem> SelectedAuctions
		{
			get
			{
				List<AuctionItem> items = new List<AuctionItem>();
				foreach(ListViewItem li in lvResults.SelectedItems) 
					items.Add(((ListItemToAuctionItemMap)ItemMap[li.Tag]).AuctionItem);
				return items;
			}
		}

		/// <summary>
		/// Replaces the list's context menu with the supplied strip.
		/// </summary>
		ContextMenuStrip IListViewContextMenu.ListViewContextMenu
		{
			set { lvResults.ContextMenuStrip = value; }
		}

		/// <summary>
		/// Setting false leaves the selection unchanged.
		/// </summary>
		public bool SelectAll
		{
			set
			{
				if(value)
					foreach(ListViewItem li in lvResults.Items)
						li.Selected = true;
			}
		}

		/// <summary>
		/// Rewrites or adds the row for the item through PopulateListItem, so the 200-row limit
		/// applies.
		/// </summary>
		public AuctionItem RepaintAuctionItem
		{
			set { PopulateListItem(value); }
		}
		
		/// <summary>
		/// RemoveSelected is raised on Delete; CreateMenu is raised from OnLoad and on grouping or
		/// watch-list changes.
		/// </summary>
		public event EventHandler RemoveSelected;
		public event EventHandler CreateMenu;
	}
}
