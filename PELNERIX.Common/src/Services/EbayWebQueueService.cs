/*
 * Runs eBay API requests for work objects taken off a queue, choosing the request by the runtime
 * type of each object: item details, category children, searches, official time, the category
 * version, a seller's listings and a seller's events. Results are written back into the queued
 * object and announced through CompositeUI event broker topics. Each successful request bumps a
 * counter on the shared UsageStats. Every handler treats an API error whose message contains
 * "timed" as retryable and enqueues the same object again, while other failures are logged,
 * reported by event or rethrown wrapped, depending on the handler. Several handlers set Site on
 * the static EbayApiContext.Context before calling, so the site in effect is whatever the last
 * such handler set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELNERIX.Common.Abstracts;
using eBay.Service.Call;
using eBay.Service.Core.Soap;
using PELNERIX.Common.DataObjects;
using eBay.Service.Core.Sdk;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Constants;

namespace PELNERIX.Common.Services
{
    public class EbayWebQueueService : QueueService
    {
        /// <summary>
        /// Counters held by reference and shared with whoever built the service; each handler
        /// increments its own counter only after its request succeeds, never on timeout or error.
        /// </summary>
        private UsageStats _currentStats;

        /// <summary>
        /// Subscribers are linked by this topic string through the event broker, so renaming it
        /// disconnects any subscriber still using the old string.
        /// </summary>
        [EventPublication("topic://PELNERIX/SearchDetailChanged")]
        public event EventHandler<DataEventArgs<Search>> SearchDetailChanged;

        [EventPublication("topic://PELNERIX/SearchFailed")]
        public event EventHandler<DataEventArgs<Search>> SearchFailed;

        [EventPublication("topic://PELNERIX/CategoryLoaded")]
        public event EventHandler<DataEventArgs<Category>> CategoryLoaded;

        /// <summary>
        /// Carries eBay's official time already shifted by the local UTC offset, not the raw value
        /// returned by the API.
        /// </summary>
        [EventPublication("topic://PELNERIX/EbayOfficalTimeReceived")]
        public event EventHandler<DataEventArgs<DateTime>> EbayOfficialTimeReceived;

        /// <summary>
        /// Raised with empty EventArgs only after the new category version has been written to
        /// settings and saved.
        /// </summary>
        [EventPublication("topic://PELNERIX/eBayCategoryVersionChanged")]
        public event EventHandler eBayCategoryVersionChanged;

        [EventPublication("topic://PELNERIX/ImportBySellerIDFinished")]
        public event EventHandler<DataEventArgs<FullSellerDetail>> ImportBySellerIDFinished;

        /// <summary>
        /// Raised only on success; a seller rejected with error 904 produces no event at all.
        /// </summary>
        [EventPublication("topic://PELNERIX/GetSellerEventsFinished")]
        public event EventHandler<DataEventArgs<SellerEvents>> GetSellerEventsFinished;

        private AlerterService _alerterService;
        /// <summary>
        /// Injected by the CompositeUI container; search completion alerts and seller-list failure
        /// status messages go through it, so it must be set before those handlers run.
        /// </summary>
        [ServiceDependency]
        public AlerterService AlerterService
        {
            get { return _alerterService; }
            set { _alerterService = value; }
        }



        /// <summary>
        /// maxThreads goes to QueueService, and currentStats is kept by reference and mutated by
        /// the handlers.
        /// </summary>
        public EbayWebQueueService(int maxThreads, UsageStats currentStats) 
            : base(maxThreads)
        {
            _currentStats = currentStats;
        }



        public override void HandleObjectProcess(object targetObject)
        {
            // Dispatches on the runtime type; an object matching none of these is dropped without
            // error. A boxed DateTime only selects the official-time request, since that handler
            // replaces its value with eBay's time.
            if (targetObject is AuctionItem)
                ProcessItem((AuctionItem) targetObject);
            else if (targetObject is Category)
                ProcessItem((Category)targetObject);
            else if (targetObject is Search)
                ProcessItem((Search)targetObject);
            else if (targetObject is DateTime)
                ProcessItem((DateTime)targetObject);
            else if (targetObject is CategoryVersion)
                ProcessItem((CategoryVersion)targetObject);
            else if (targetObject is FullSellerDetail)
                ProcessItem((FullSellerDetail)targetObject);
            else if (targetObject is SellerEvents)
                ProcessItem((SellerEvents)targetObject);
        }



        private void ProcessItem(CategoryVersion catVersion)
        {
            try
            {
                GetCategoriesCall call = new GetCategoriesCall(EbayApiContext.Context);

                call.EnableCompression = true;
                call.ViewAllNodes = false;

                // The call is made for the version string in CategoryVersionResponse; the returned
                // categories are not used here.
                call.GetCategories();
                
                // Any difference from the version carried in catVersion, not only a newer one,
                // saves the response version and then raises the event, so subscribers reading the
                // setting see the new value.
                if (!call.CategoryVersionResponse.Equals(catVersion.Version))
                {
                    Settings.Default.Ebay_Category_Version = call.CategoryVersionResponse;
                    Settings.Default.Save();
                    if (eBayCategoryVersionChanged != null)
                        eBayCategoryVersionChanged(this, new EventArgs());
                }

                _currentStats.GetCategories++;
            }
            catch (ApiException ex)
            {
                // A timeout is logged and the same request re-queued; any other API error is
                // rethrown with all error texts attached. That rethrow leaves the try statement
                // directly, because a sibling catch never handles what another catch throws, so
                // the general catch below does not rewrap it.
                if (ex.Message.ToLower().Contains("timed"))
                {
                    //Failed due to ebay timeout.. put the process in the back of the queue
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned a Timeout error while calling the 'GetCategories' method"), Constants.Enums.ErrorLevel.Log);
                    Enqueue(catVersion);
                }
                else
                    throw new Exception("The eBay web service returned error(s) while atempting to process the category list request.\n\n" + ConcatApiException(ex));
            }
            catch (Exception ex)
            {
                // Non-API failures, such as a settings save error, are wrapped and passed to the
                // queue's caller.
                throw new Exception("Error: Method 'Common.Services.EbayWebQueueService.ProcessItem' has failed.", ex);
            }
        }

        /// <summary>
        /// Starts from the exception message and appends each error's LongMessage on its own line
        /// only when there are two or more errors. With errors "A" and "B" the result is the
        /// message, then "\nA\nB"; with a single error only the message is returned. The inner call
        /// binds to the ErrorType overload, so it does not recurse.
        /// </summary>
        private string ConcatApiException(ApiException error)
        {
            string errorMsg = error.Message;
            if (error.Errors.Count > 1)
                foreach (ErrorType errorEx in error.Errors)
                    errorMsg += "\n" + ConcatApiException(errorEx);
            return errorMsg;
        }

        private string ConcatApiException(ErrorType error)
        {
            return error.LongMessage;
        }

        /// <summary>
        /// Loads one page of a seller's listings into sellerDetail.Auctions, stopping once the count
        /// reaches WatchSpaces. The finished event is raised on success and on every failure except
        /// a timeout, since the retry raises it later.
        /// </summary>
        private void ProcessItem(FullSellerDetail sellerDetail)
        {
            // WatchSpaces caps the running total of Auctions across all pages, not the count added
            // from one page.
            int maxResults = sellerDetail.WatchSpaces;

            try
            {
                GetSellerListCall call = new GetSellerListCall(EbayApiContext.Context);

                // Asks only for listings whose end time falls between now in UTC and 120 days
                // ahead.
                DateTime timeFrom = DateTime.Now.ToUniversalTime();
                DateTime timeTo = timeFrom.AddDays(120);

                int pageSize = 20;
                int maxPages = 200;


                call.DetailLevelList = new DetailLevelCodeTypeCollection();
                call.DetailLevelList.Add(DetailLevelCodeType.ReturnAll);
                call.EndTimeFrom = timeFrom;
                call.EndTimeTo = timeTo;
                call.Sort = 2;
                call.Pagination = new PaginationType();
                call.Pagination.EntriesPerPage = pageSize;
                // The page number comes from sellerDetail, so moving to the next page of 20 means
                // queuing the seller again with a higher PageNumber.
                call.Pagination.PageNumber = sellerDetail.PageNumber;
                call.UserID = sellerDetail.Name;

                ItemTypeCollection sellerList = call.GetSellerList();

                string newGroup = string.Empty;
                foreach (ItemType itemType in sellerList)
                {
                    // With WatchSpaces 30 and 25 auctions already held, at most 5 of this page's
                    // 20 items are added.
                    if (sellerDetail.Auctions.Count >= maxResults)
                        break;

                    newGroup = string.Format("{0} page {1}", sellerDetail.Name, (sellerDetail.Auctions.Count / maxPages) + 1);

                    // Items are flagged as fully detailed because the list request asked for
                    // ReturnAll, so a later GetItem for them skips that detail level.
                    AuctionItem item = new AuctionItem(itemType);
                    item.WatchGroup = newGroup;
                    item.HasFullDetail = true;
                    item.Seller = sellerDetail.Name;
                    
                    sellerDetail.Auctions.Add(item);
                }
                // TotalNumberOfEntries is the seller's full count on eBay, which the caller can
                // compare with Auctions.Count to decide whether more pages remain.
                sellerDetail.TotalAuctions = call.PaginationResult.TotalNumberOfEntries;
                ImportBySellerIDFinished(this, new DataEventArgs<FullSellerDetail>(sellerDetail));

                _currentStats.GetSellerList++;
            }
            catch (ApiException ex)
            {
                if (ex.Message.ToLower().Contains("timed"))
                {
                    //Failed due to ebay timeout.. put the process in the back of the queue
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned a Timeout error while calling the 'GetSellerList' method"), Constants.Enums.ErrorLevel.Log);
                    Enqueue(sellerDetail);
                }
                else if (ex.Errors.Count > 0 && ex.Errors[0].ErrorCode.Equals("21"))
                {
                    //The user name is invalid -> most likely still a temp id
                    sellerDetail.ErrorMsg += "The user name could not be found in the eBay database";
                }
                else
                    ErrorHandler.OnError(new Exception("The eBay web service returned error(s) while atempting to process the 'GetSellerList' request for seller ID '" + sellerDetail.Name + "'.\n\n" + ConcatApiException(ex)), Constants.Enums.ErrorLevel.Fatal);

                // Runs after every API error branch above, the timeout branch included, so
                // listeners get the seller back with its ErrorMsg or partial Auctions even while a
                // retry is queued.
                if (ImportBySellerIDFinished != null)
                    ImportBySellerIDFinished(this, new DataEventArgs<FullSellerDetail>(sellerDetail));
            }
            catch (Exception ex)
            {
                // Failures outside the API are logged, shown as a status alert naming the seller,
                // and still reported through the finished event instead of being rethrown.
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Service.EbayWebQueueService.ImportBySellerId' has failed.", ex), Constants.Enums.ErrorLevel.Log);
                _alerterService.StatusAlert("Get Seller '" + sellerDetail.Name + "' (Failed)");
                if (ImportBySellerIDFinished != null)
                    ImportBySellerIDFinished(this, new DataEventArgs<FullSellerDetail>(sellerDetail));
            }
        }

        private void ProcessItem(DateTime date)
        {
            try
            {
                GeteBayOfficialTimeCall call = new GeteBayOfficialTimeCall(EbayApiContext.Context);

                // The incoming value is discarded and replaced by the time eBay returns.
                date = call.GeteBayOfficialTime();
                // Adds the machine's current UTC offset in hours; on a machine at UTC+2, 10:00
                // becomes 12:00.
                date = date.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours);
                
                if (EbayOfficialTimeReceived != null)
                    EbayOfficialTimeReceived(this, new DataEventArgs<DateTime>(date));
                _currentStats.GetEbayOfficialTime++;
            }
            catch (ApiException ex)
            {
                // Timeouts are re-queued; other API errors are rethrown out of the method, because
                // the general catch below only receives non-API failures and only logs them.
                if (ex.Message.ToLower().Contains("timed"))
                {
                    //Failed due to ebay timeout.. put the process in the back of the queue
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned a Timeout error while calling the 'GeteBayOfficialTime' method"), Constants.Enums.ErrorLevel.Log);
                    Enqueue(date);
                }
                else
                    throw new Exception("The eBay web service returned error(s) while atempting to process the 'GeteBayOfficialTime' request.\n\n" + ConcatApiException(ex));
            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.Service.EbayWebQueueService.GetEbayOfficalTime' has failed.", ex), Constants.Enums.ErrorLevel.Log);
            }
        }

        private void ProcessItem(AuctionItem auction)
        {
            try
            {
                GetItemCall call = new GetItemCall(EbayApiContext.Context);

                // ReturnAll is requested only for auctions not yet flagged as fully detailed;
                // items created from a seller list already carry the flag.
                if (!auction.HasFullDetail)
                    call.DetailLevelList.Add(DetailLevelCodeType.ReturnAll);

                // Points the shared context at the auction's own site before the lookup, so the
                // item is fetched from the right eBay site.
                EbayApiContext.Context.Site = auction.Site;
                ItemType itemType = call.GetItem(auction.Id);

                // The response overwrites the auction's fields; only after that succeeds is it
                // flagged fully detailed and set to Ready.
                auction.PopulateItem(itemType);

                auction.HasFullDetail = true;
                auction.RefreshStatus = Constants.Enums.AuctionRefreshStatus.Ready;

                _currentStats.GetItem++;
            }
            catch (ApiException ex)
            {
                // Error 10007 is checked before the timeout test and only logged: the auction is
                // neither re-queued nor set to Ready, so its refresh status stays as it was.
                if (ex.Errors.Count > 0 && ex.Errors[0].ErrorCode.Equals("10007"))
                {
                    //Unexcepted ebay internal server   
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned an internal server error while calling 'GetItem' for auction " + auction.Id), Constants.Enums.ErrorLevel.Log);
                }                
                else if (ex.Message.ToLower().Contains("timed"))
                {
                    //Failed due to ebay timeout.. put the process in the back of the queue
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned a Timeout error while calling 'GetItem' for auction " + auction.Id), Constants.Enums.ErrorLevel.Log);
                    Enqueue(auction);
                }
                else
                    throw new Exception("The eBay web service returned error(s) while atempting to call the 'GetItem' request for auction " + auction.Id + ".\n\n" + ConcatApiException(ex));
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Method 'Common.Services.EbayWebQueueService.GetItem' has failed.", ex);
            }
        }

        private void ProcessItem(Category targetCat)
        {
            try
            {
                EbayApiContext.Context.Site = targetCat.Site;
                
                GetCategoriesCall call = new GetCategoriesCall(EbayApiContext.Context);

                call.EnableCompression = true;
                call.DetailLevelList.Add(DetailLevelCodeType.ReturnAll);
                call.ViewAllNodes = true;
                // Asks for one level below the target. A level 0 target sends no parent and gets
                // the top-level categories, while a deeper target sends its own ID as parent; a
                // level 2 target with ID "X" requests level 3 under "X".
                call.LevelLimit = targetCat.Level + 1;
                if (targetCat.Level > 0)
                {
                    call.CategoryParent = new StringCollection();
                    call.CategoryParent.Add(targetCat.ID);
                }

                CategoryTypeCollection categories = call.GetCategories();



                Category newCat;
                foreach (CategoryType childCat in categories)
                {
                    // Entries carrying the target's own ID are skipped so a category is never
                    // listed as its own child.
                    if (childCat.CategoryID != targetCat.ID)
                    {
                        newCat = new Category();

                        newCat.ID = childCat.CategoryID;
                        newCat.Name = childCat.CategoryName;
                        // Children inherit the target's site and sit one level deeper, so queuing
                        // a child later produces the right LevelLimit and parent for its own
                        // children.
                        newCat.HasChildren = !childCat.LeafCategory;
                        newCat.Site = targetCat.Site;
                        newCat.Level = targetCat.Level + 1;

                        // The list is created on first use; existing children are kept and the new
                        // ones appended after them.
                        targetCat.Children = targetCat.Children ?? new List<Category>();
                        targetCat.Children.Add(newCat);
                    }
                }
                // Children are sorted before subscribers receive the category.
                targetCat.Children.Sort();


                if (CategoryLoaded != null)
                    CategoryLoaded(this, new DataEventArgs<Category>(targetCat));

                _currentStats.GetCategories++;
            }
            catch (ApiException ex)
            {
                if (ex.Message.ToLower().Contains("timed"))
                {
                    //Failed due to ebay timeout.. put the process in the back of the queue
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned a Timeout error while calling 'GetCategories' method"), Constants.Enums.ErrorLevel.Log);
                    Enqueue(targetCat);
                }
                else
                    throw new Exception("The eBay web service returned error(s) while atempting to process the 'GetCategories' request.\n\n" + ConcatApiException(ex));
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Method 'Common.Services.EbayWebQueueService.LoadCategoryChildren' has failed.", ex);
            }
        }

        private void ProcessItem(Search search)
        {
            try
            {
                EbayApiContext.Context.Site = search.Site; 

                // Stamped before the request, so a search that later times out or fails still
                // shows when it was last run.
                search.LastRan = DateTime.Now;

                GetSearchResultsCall call = new GetSearchResultsCall(EbayApiContext.Context);

                call.DetailLevelList.Add(DetailLevelCodeType.ReturnAll);

                //Add any search flags needed
                if (search.AcceptsPayPal ||  search.SearchDescription)
                    call.SearchFlagsList = new SearchFlagsCodeTypeCollection();

                if (search.SearchDescription)
                    call.SearchFlagsList.Add(SearchFlagsCodeType.SearchInDescription);

                if (search.AcceptsPayPal)
                    call.SearchFlagsList.Add(SearchFlagsCodeType.PayPalBuyerPaymentOption);

                //Add store search settings
                if (!string.IsNullOrEmpty(search.StoreFilter))
                {
                    call.StoreSearchFilter = new SearchStoreFilterType();
                    call.StoreSearchFilter.StoreName = search.StoreFilter;
                    call.StoreSearchFilter.StoreSearch = StoreSearchCodeType.AllItemsInTheStore;
                    call.StoreSearchFilter.StoreSearchSpecified = true;
                }

                //Add price filter settings
                if (search.PriceFrom > 0 || search.PriceTo > 0)
                {
                    call.PriceRangeFilter = new PriceRangeFilterType();
                    call.PriceRangeFilter.MinPrice = new AmountType();

                    call.PriceRangeFilter.MinPrice.Value = search.PriceFrom;
                    // No maximum is sent when none is set; a maximum of 0 would match nothing.
                    if (search.PriceTo > 0)
                        call.PriceRangeFilter.MaxPrice = new AmountType { Value = search.PriceTo };
                }

                //Add location filter
                if (search.UseLocationFilter)
                {
                    call.SearchLocationFilter = new SearchLocationFilterType();
                    call.SearchLocationFilter.CountryCode = search.LocationFilter;
                    call.SearchLocationFilter.CountryCodeSpecified = true;
                    call.SearchLocationFilter.ItemLocation = ItemLocationCodeType.ItemLocatedIn;
                    call.SearchLocationFilter.ItemLocationSpecified = true;

                }

                //Add seller filters
                if (search.SellersExcluded != null && search.SellersExcluded.Count > 0)
                {
                    // Exclusions and inclusions share one UserIdFilter; the ?? lets whichever
                    // block runs first create it and the other reuse it.
                    call.UserIdFilter = call.UserIdFilter ?? new UserIdFilterType();
                    call.UserIdFilter.ExcludeSellers = new StringCollection(search.SellersExcluded.ToArray());
                }
                if (search.SellersIncluded != null && search.SellersIncluded.Count > 0)
                {
                    call.UserIdFilter = call.UserIdFilter ?? new UserIdFilterType();
                    call.UserIdFilter.IncludeSellers = new StringCollection(search.SellersIncluded.ToArray());
                }

                //Add categoryID 
                if (search.Category != null)
                    call.CategoryID = search.Category.ID;

                call.Order = search.SortOrder;


                // A null term is sent as an empty string, so searches driven only by filters still
                // run.
                SearchResultItemTypeCollection searchResults = call.GetSearchResults(search.Term == null ? string.Empty : search.Term);

                // Earlier results are cleared only after a successful response, so a failed
                // request leaves the previous list in place.
                search.Results.Clear();

                string tempItemId;
                foreach (SearchResultItemType item in searchResults)
                {
                    // Exclusions are matched on "ItemID - Title"; an item with ID 123 and title
                    // "Lamp" is checked as "123 - Lamp", so a changed title no longer matches its
                    // exclusion.
                    tempItemId = string.Format("{0} - {1}", item.Item.ItemID, item.Item.Title);
                    if (search.ExcludedAuctions == null || !search.ExcludedAuctions.Contains(tempItemId))
                        search.Results.Add(new AuctionItem(item.Item));
                }

                if (SearchDetailChanged != null)
                    SearchDetailChanged(this, new DataEventArgs<Search>(search));


                // Alerts when AlertOnSearchComplete is set and either AlertOnlyWithResults is off
                // or at least one result survived the exclusions.
                if (search.AlertOnSearchComplete)
                {
                    if ((search.AlertOnlyWithResults && search.Results.Count > 0)
                        || !search.AlertOnlyWithResults)
                    {
                        //AlertMesseage
                        Alert alert = new Alert();
                        alert.Title = "Search: " + search.Title + " Complete";
                        alert.Source = search;
                        alert.AlertType = Constants.Enums.AlertTypes.NotificationAlert;
                        alert.Message = "Search: " + search.Title + " Complete. Matched Results: " + search.Results.Count;
                        AlerterService.RaiseAlert(alert);
                    }
                }

                _currentStats.GetSearchResults++;
            }
            catch (ApiException ex)
            {
                // Timeouts re-queue the search without raising SearchFailed. Other API errors
                // raise SearchFailed here once, and their rethrow bypasses the general catch
                // below, so subscribers are not told twice.
                if (ex.Message.ToLower().Contains("timed"))
                {
                    //Failed due to ebay timeout.. put the process in the back of the queue
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned a Timeout error while calling 'GetSearchResults' method"), Constants.Enums.ErrorLevel.Log);
                    Enqueue(search);
                }
                else
                {
                    if (SearchFailed != null)
                        SearchFailed(this, new DataEventArgs<Search>(search));

                    throw new Exception("The eBay web service returned error(s) while atempting to process the 'GetSearchResults' request for search '" + search.Title + "'.\n\n" + ConcatApiException(ex));
                }
            }
            catch (Exception ex)
            {
                if (SearchFailed != null)
                    SearchFailed(this, new DataEventArgs<Search>(search));

                throw new Exception("Error: Method 'Common.Services.EbsyWebQueueService.ProcessItem' has failed for search item " + search.Title, ex);
            }
        }

        private void ProcessItem(SellerEvents sellerEvents)
        {
            try
            {
                GetSellerEventsCall call = new GetSellerEventsCall(EbayApiContext.Context);

                call.DetailLevelList.Add(DetailLevelCodeType.ReturnAll);

                call.UserID = sellerEvents.SellerName;

                // The window starts at the last update; if that is now or later, it starts five
                // minutes before now instead, so a LastUpdate one minute in the future yields the
                // last five minutes.
                DateTime timeFrom = sellerEvents.LastUpdate;

                DateTime timeTo = DateTime.Now;

                if (timeFrom.CompareTo(timeTo) > -1)
                    timeFrom = timeTo.AddMinutes(-5);

                // Items is replaced by this window's events rather than merged with results from
                // earlier windows.
                sellerEvents.Items = call.GetSellerEvents(new TimeFilter(timeFrom, timeTo));

                if (GetSellerEventsFinished != null)
                    GetSellerEventsFinished(this, new DataEventArgs<SellerEvents>(sellerEvents));

                _currentStats.GetSellerEvents++;
            }
            catch (ApiException ex)
            {
                if (ex.Message.ToLower().Contains("timed"))
                {
                    //Failed due to ebay timeout.. put the process in the back of the queue
                    ErrorHandler.OnError(new Exception("Error: The eBay api has returned a Timeout error while calling 'GetSellerEvents' method for seller " + sellerEvents.SellerName), Constants.Enums.ErrorLevel.Log);
                    Enqueue(sellerEvents);
                }
                else
                {
                    //904: seller does not exist
                    if (ex.Errors != null && ex.Errors.Count > 0 && ex.Errors[0].ErrorCode.Equals("904"))
                        //ignore!
                        return;

                    // Any other API error is thrown with its concatenated texts and passes
                    // straight to the caller without being rewrapped by the general catch.
                    throw new Exception("The eBay web service returned error(s) while atempting to process the 'GetSellerEvents' request for seller '" + sellerEvents.SellerName + "'.\n\n" + ConcatApiException(ex));
                }
            }
            catch (Exception ex)
            {
                // Non-API failures are wrapped with the seller's name and thrown to the queue's
                // caller.
                throw new Exception("Error: Method 'Common.Services.EbayWebQueueService.ProcessItem' has failed for seller " + sellerEvents.SellerName, ex);
            }
        }
    }
}
