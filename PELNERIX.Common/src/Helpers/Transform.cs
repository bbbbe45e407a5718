/*
 * Static helpers that convert between the stored, displayed and eBay forms of the application's
 * data: column layouts to and from string collections, dates and time spans to display text, alert
 * flags to and from their labels, and an eBay ItemType into an AuctionItem. MergeAuctionDetails
 * writes through AuctionItem's public setters, so when the item has full detail and alert bits
 * set, changed values raise alerts there. Fields whose source is absent from the eBay result are
 * left as they were, so a later merge into an existing item keeps earlier data.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using eBay.Service.Core.Soap;
using PELNERIX.Common.Constants;
using PELNERIX.Common.DataObjects;

namespace PELNERIX.Common.Helpers
{
    public class Transform
    {
        /// <summary>
        /// Converts a StringCollection to a List of ColumnInfo objects
        /// </summary>
        /// <param name="col">Input StringCollection</param>
        /// <returns>List of ColumnInfo objects</returns>
        public static List<ColumnInfo> StringCollectionToColumnInfo(StringCollection col)
        { 
            // Each entry must be "name,display text,width,display index"; the ColumnInfo
            // constructor parses it and throws on fewer than four fields or a non-numeric width or
            // index.
            List<ColumnInfo> columnInfoCollection = new List<ColumnInfo>();
            // Entries are converted in order, so the list keeps the stored order; DisplayIndex,
            // not list position, decides the column order once sorted.
            foreach (string s in col)
            { 
               columnInfoCollection.Add(new ColumnInfo(s));
            }
            return columnInfoCollection;
        }

        /// <summary>
        /// Converts a List of ColumnInfo objects to a StringCollection
        /// </summary>
        /// <param name="columnInfoList">Input list of ColumnInfo objects</param>
        /// <returns>Converted data as StringCollection</returns>
        public static StringCollection ColumnInfoToStringCollection(List<ColumnInfo> columnInfoList)
        { 
            StringCollection stringCollection = new StringCollection();
            foreach (ColumnInfo colInfo in columnInfoList)
            { 
                // ColumnInfo.ToString writes the same four comma-separated fields the string
                // constructor reads, so a saved layout round-trips unless the name itself holds a
                // comma.
                stringCollection.Add(colInfo.ToString());
            }
            return stringCollection;
        }

        public static string DateToString(DateTime date)
        {
            // Uses a fixed year-month-day, 24-hour pattern, so the text sorts in time order.
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string TimeSpanToString(TimeSpan time)
        {
            // Example: 1 day, 2 h, 5 min and 9 s gives "1 day 02:05:09"; any other day count, 0
            // included, takes the plural "days".
            return String.Format("{0} day{1} {2}:{3}:{4}", time.Days, (time.Days == 1 ? String.Empty : "s"), time.Hours.ToString("00"), time.Minutes.ToString("00"), time.Seconds.ToString("00"));
        }

        public static string AuctionAlertToString(Enums.AuctionAlerts auctionAlert)
        {
            string alertText = String.Empty;
            // Only the eight single flags have text; None or a combination of flags falls through
            // and returns an empty string.
            switch (auctionAlert)
            {
                case Enums.AuctionAlerts.AbountToEnd:
                    alertText = "About to end";
                    break;
                case Enums.AuctionAlerts.AuctionEnded:
                    alertText = "Has ended";
                    break;
                case Enums.AuctionAlerts.BidCountChanged:
                    alertText = "Bid count changed";
                    break;
                case Enums.AuctionAlerts.HighBidderChanged:
                    alertText = "High bidder changed";
                    break;
                case Enums.AuctionAlerts.PriceChanged:
                    alertText = "Price changed";
                    break;
                case Enums.AuctionAlerts.QuantitySoldChanged:
                    alertText = "Quantity sold changed";
                    break;
                case Enums.AuctionAlerts.HitCountChanged:
                    alertText = "Hit count changed";
                    break;
                case Enums.AuctionAlerts.QuantityEqualsZero:
                    alertText = "Quantity equals zero";
                    break;
            }
            return alertText;
        }

        public static Enums.AuctionAlerts StringToAuctionAlert(string alertText)
        {
            // Starts at AbountToEnd, so unknown text is logged and still returns that value rather
            // than None.
            Enums.AuctionAlerts auctionAlert = Enums.AuctionAlerts.AbountToEnd;
            // The labels match AuctionAlertToString exactly, so the two methods convert back and
            // forth for every single flag.
            switch (alertText)
            {
                case "About to end":
                    auctionAlert = Enums.AuctionAlerts.AbountToEnd;
                    break;
                case "Has ended":
                    auctionAlert = Enums.AuctionAlerts.AuctionEnded;
                    break;
                case "Bid count changed":
                    auctionAlert = Enums.AuctionAlerts.BidCountChanged;
                    break;
                case "High bidder changed":
                    auctionAlert = Enums.AuctionAlerts.HighBidderChanged;
                    break;
                case "Price changed":
                    auctionAlert = Enums.AuctionAlerts.PriceChanged;
                    break;
                case "Quantity sold changed":
                    auctionAlert = Enums.AuctionAlerts.QuantitySoldChanged;
                    break;
                case "Hit count changed":
                    auctionAlert = Enums.AuctionAlerts.HitCountChanged;
                    break;
                case "Quantity equals zero":
                    auctionAlert = Enums.AuctionAlerts.QuantityEqualsZero;
                    break;
                default:
                    ErrorHandler.OnError(new Exception("Error: Method 'Common.Helpers.Transform.StringToAuctionAlert' has failed. The specified string can not be transformed into an Auction Alert type."), Enums.ErrorLevel.Log);
                    break;
            }
            return auctionAlert;
        }

        //The ebay results are returned from the AuctionItem constructor, but if result is an item
        //that is already being watched, then merge the new detail data with the existing.
        //This prevents the current watched alert information from being enventually undone
        internal static void MergeAuctionDetails(AuctionItem auction, ItemType ebayItem)
        {
            try
            {
                auction.Title = ebayItem.Title;
                //BIN shows no current price
                if (ebayItem.ListingType == ListingTypeCodeType.FixedPriceItem
                    || ebayItem.ListingType == ListingTypeCodeType.StoresFixedPrice)
                {
                    // Fixed-price listings report their price as Buy It Now further down, so the
                    // current price is blanked here.
                    auction.CurrentPrice = String.Empty;
                }
                else
                {
                    // Formats as currency code, a space and a grouped amount with two decimals, so
                    // 1234.5 in USD becomes "USD 1,234.50"; the same pattern is used for every
                    // price below, and a change in this text is what the CurrentPrice setter
                    // treats as a price change.
                    auction.CurrentPrice = ebayItem.SellingStatus.CurrentPrice.currencyID + " " + ebayItem.SellingStatus.CurrentPrice.Value.ToString("#,##0.00");
                }
                auction.Id = ebayItem.ItemID;
                // Requires SellingStatus; a result without it throws here or on the price line
                // above, and the whole merge is reported as failed.
                auction.BidCount = ebayItem.SellingStatus.BidCount;
                // Both times are shifted by the local UTC offset in effect now; with an offset of
                // -5 hours an end time of 18:00 becomes 13:00.
                auction.EndDate = ebayItem.ListingDetails.EndTime.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours);
                auction.StartDate = ebayItem.ListingDetails.StartTime.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours);
                auction.Site = ebayItem.Site;
                auction.HitCount = ebayItem.HitCount;
                // Optional text fields are copied only when present, so a sparse result does not
                // wipe values an earlier merge filled in.
                if (!String.IsNullOrEmpty(ebayItem.ListingDetails.ViewItemURL))
                {
                    auction.ItemURL = ebayItem.ListingDetails.ViewItemURL;
                }
                if (!String.IsNullOrEmpty(ebayItem.Location)) 
                {
                    auction.ItemLocation = ebayItem.Location;
                }
                if (!String.IsNullOrEmpty(ebayItem.ListingDuration))
                {
                    auction.AuctionDuration = ebayItem.ListingDuration;
                }
                if (ebayItem.StartPrice != null)
                { 
                    auction.StartPrice = ebayItem.StartPrice.currencyID + " " + ebayItem.StartPrice.Value.ToString("#,##0.00");
                }
                if (ebayItem.ShippingDetails != null)
                {
                    AmountType shippingCost = null;

                    // Takes the flat-rate default cost first, else the first listed shipping
                    // option's cost, else "Unknown"; with no ShippingDetails at all the previous
                    // ShippingCost stays.
                    if (ebayItem.ShippingDetails.DefaultShippingCost != null) //flat rate
                    {
                        shippingCost = ebayItem.ShippingDetails.DefaultShippingCost;
                    }
                    else if (ebayItem.ShippingDetails.ShippingServiceOptions != null && ebayItem.ShippingDetails.ShippingServiceOptions.Count > 0)
                    {
                        shippingCost = ebayItem.ShippingDetails.ShippingServiceOptions[0].ShippingServiceCost;
                    }
                    
                    auction.ShippingCost = shippingCost == null ? "Unknown" : shippingCost.currencyID + " " + shippingCost.Value.ToString("#,##0.00");
                }
                if (ebayItem.PictureDetails != null)
                {
                    // Prefers the gallery image and falls back to the first full picture URL when
                    // the gallery URL is null or empty.
                    auction.ImageURL = ebayItem.PictureDetails.GalleryURL;
                    if (String.IsNullOrEmpty(auction.ImageURL) && ebayItem.PictureDetails.PictureURL != null && ebayItem.PictureDetails.PictureURL.Count > 0)
                    {
                        auction.ImageURL = ebayItem.PictureDetails.PictureURL[0];
                    }
                }

                if (ebayItem.SellingStatus.HighBidder != null)
                {
                    auction.HighBidder = ebayItem.SellingStatus.HighBidder.UserID;
                }

                if (ebayItem.Seller != null)
                {
                    auction.Seller = ebayItem.Seller.UserID;
                }

                // For fixed-price listings the current price is the Buy It Now price; for other
                // listings it comes from BuyItNowPrice when given and is left unchanged when not.
                if (ebayItem.ListingType == ListingTypeCodeType.FixedPriceItem
                    || ebayItem.ListingType == ListingTypeCodeType.StoresFixedPrice)
                {
                    auction.BuyItNow = ebayItem.SellingStatus.CurrentPrice.currencyID + " " + ebayItem.SellingStatus.CurrentPrice.Value.ToString("#,##0.00");
                }
                else if (ebayItem.BuyItNowPrice != null)
                {
                    auction.BuyItNow = ebayItem.BuyItNowPrice.currencyID + " " + ebayItem.BuyItNowPrice.Value.ToString("#,##0.00");
                }

                // A reported quantity of 0 is treated as 1, and sold units are subtracted to leave
                // the quantity still available: 10 listed with 3 sold gives 7, while 0 listed with
                // none sold gives 1.
                auction.Quantity = ebayItem.Quantity == 0 ? 1 : ebayItem.Quantity;
                if (ebayItem.SellingStatus != null)
                {
                    auction.QuantitySold = ebayItem.SellingStatus.QuantitySold;
                    auction.Quantity -= auction.QuantitySold;
                }

                if (ebayItem.CountrySpecified)
                {
                    // Adds a comma and the country name from CountryCodes.CodeToName to the
                    // location text when the result carries a country code.
                    auction.ItemLocation += ", " + CountryCodes.CodeToName(ebayItem.Country);
                }

            }
            catch (Exception err)
            {
                // Wraps any failure with the item-level message; PopulateItem catches and reports
                // it, while fields already assigned keep their new values.
                throw new Exception("Error: Unable to populate auction item.", err);
            }


        }

    }
}
