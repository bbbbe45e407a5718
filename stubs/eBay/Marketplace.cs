// Stands in for the eBay .NET SDK's servers: the local marketplace file (XML) that every call
// reads afresh and answers from. Times in the file are offsets from the first load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using eBay.Service.Core.Soap;

namespace eBay.Service.Core.Sdk
{
    internal class Marketplace
    {
        private static readonly object _lock = new object();
        private static DateTime? _firstLoad;
        // Last seen text of each item, and when an edit of it was first seen (the file's write time).
        private static readonly Dictionary<string, string> _seen = new Dictionary<string, string>();
        private static readonly Dictionary<string, DateTime> _edited = new Dictionary<string, DateTime>();

        private XElement _root;
        private DateTime _base;
        private DateTime _now;
        internal List<ItemType> Items = new List<ItemType>();
        internal string CategoryVersion;

        internal static Marketplace Load(ApiContext context)
        {
            // Every call reads this file from disk. No request goes to the server URLs,
            // credentials, version or retry settings in the ApiContext, which the real SDK uses to
            // reach eBay.
            string path = Environment.GetEnvironmentVariable("PELNERIX_EBAY_DATA");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eBayStandIn.xml");

            Marketplace m = new Marketplace();
            DateTime written;
            try
            {
                m._root = XDocument.Load(path).Root;
                written = File.GetLastWriteTimeUtc(path);
            }
            catch (Exception ex)
            {
                throw new ApiException("Internal error to the application: the marketplace '" + path + "' can not be read. " + ex.Message, "10007");
            }

            // A "latency" attribute (milliseconds) delays every call. When it is above a positive
            // ApiContext.Timeout, the call waits only the timeout and then throws an ApiException
            // with no error code. For example, latency 5000 with timeout 2000 sleeps 2000 ms and
            // throws.
            int latency = (int?)m._root.Attribute("latency") ?? 0;
            int timeout = context == null ? 0 : context.Timeout;
            if (latency > 0)
            {
                Thread.Sleep(timeout > 0 ? Math.Min(latency, timeout) : latency);
                if (timeout > 0 && latency > timeout)
                    throw new ApiException("The request timed out after " + timeout + " ms.");
            }

            m.CategoryVersion = (string)m._root.Attribute("categoryVersion") ?? "1";
            lock (_lock)
            try
            {
                m._now = DateTime.UtcNow;
                if (_firstLoad == null)
                    _firstLoad = m._now;
                m._base = _firstLoad.Value;
                foreach (XElement x in m._root.Elements("Item"))
                {
                    ItemType item = m.ToItem(x);
                    string text = x.ToString(SaveOptions.DisableFormatting), old;
                    DateTime edited;
                    // Changed XML for an item already seen moves its LastChange to the file's
                    // write time, or to now if that is later. Only a reload after the edit notices
                    // it, so GetSellerEvents reports edits the real service would date itself.
                    if (_seen.TryGetValue(item.ItemID, out old) && old != text)
                        _edited[item.ItemID] = written < m._now ? written : m._now;
                    _seen[item.ItemID] = text;
                    if (_edited.TryGetValue(item.ItemID, out edited) && edited > item.LastChange)
                        item.LastChange = edited;
                    m.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                throw new ApiException("Internal error to the application: an item in the marketplace '" + path + "' is not valid. " + ex.Message, "10007");
            }
            return m;
        }

        private static string A(XElement x, string name)
        {
            return ((string)x.Attribute(name) ?? string.Empty).Trim();
        }

        private static T E<T>(string s, T otherwise) where T : struct
        {
            // A value outside the stub's enums makes Enum.Parse throw. The catch below turns that
            // into error 10007 for the whole file.
            return s.Length == 0 ? otherwise : (T)Enum.Parse(typeof(T), s, true);
        }

        private static int I(string s, int otherwise)
        {
            return s.Length == 0 ? otherwise : int.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>An offset in seconds ("600") or a TimeSpan ("-1.02:00:00") from the first load.</summary>
        private DateTime At(string s, DateTime otherwise)
        {
            double seconds;
            if (s.Length == 0)
                return otherwise;
            return _base + (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)
                ? TimeSpan.FromSeconds(seconds) : TimeSpan.Parse(s, CultureInfo.InvariantCulture));
        }

        private ItemType ToItem(XElement x)
        {
            CurrencyCodeType currency = E(A(x, "currency"), CurrencyCodeType.USD);
            Func<string, AmountType> amount = s => s.Length == 0 ? null
                : new AmountType { currencyID = currency, Value = double.Parse(s, CultureInfo.InvariantCulture) };
            DateTime start = At(A(x, "start"), _base), end = At(A(x, "end"), start.AddDays(7));
            string highBidder = A(x, "highBidder"), picture = A(x, "picture"), country = A(x, "country");

            ItemType item = new ItemType
            {
                ItemID = A(x, "id"),
                Site = E(A(x, "site"), SiteCodeType.US),
                Title = A(x, "title"),
                Description = ((string)x.Element("Description") ?? A(x, "description")).Trim(),
                Seller = new UserType { UserID = A(x, "seller") },
                PrimaryCategory = new CategoryType { CategoryID = A(x, "category") },
                ListingType = E(A(x, "type"), ListingTypeCodeType.Auction),
                StartPrice = amount(A(x, "startPrice")),
                BuyItNowPrice = amount(A(x, "buyItNow")),
                Currency = currency,
                Quantity = I(A(x, "quantity"), 1),
                HitCount = I(A(x, "hits"), 0),
                ListingDetails = new ListingDetailsType { StartTime = start, EndTime = end, ViewItemURL = A(x, "url") },
                ListingDuration = "Days_" + Math.Round((end - start).TotalDays),
                Location = A(x, "location"),
                StoreName = A(x, "store"),
                PayPal = A(x, "paypal") == "true"
            };
            item.SellingStatus = new SellingStatusType
            {
                CurrentPrice = amount(A(x, "price")) ?? item.StartPrice ?? new AmountType { currencyID = currency },
                BidCount = I(A(x, "bids"), 0),
                HighBidder = highBidder.Length == 0 ? null : new UserType { UserID = highBidder },
                QuantitySold = I(A(x, "sold"), 0)
            };
            if (A(x, "shipping").Length > 0)
                item.ShippingDetails = new ShippingDetailsType { DefaultShippingCost = amount(A(x, "shipping")) };
            if (picture.Length > 0)
                item.PictureDetails = new PictureDetailsType { GalleryURL = picture, PictureURL = new StringCollection(new[] { picture }) };
            if (country.Length > 0)
            {
                item.Country = E(country, CountryCodeType.Other);
                item.CountrySpecified = true;
            }
            // Last change: the given time, the start, or the end once passed.
            item.LastChange = new[] { At(A(x, "changed"), start), start, end <= _now ? end : start }.Max();
            return item;
        }

        internal bool IsActive(ItemType item)
        {
            return item.ListingDetails.StartTime <= _now && item.ListingDetails.EndTime > _now;
        }

        internal List<ItemType> SellerItems(string userId, string errorCode)
        {
            List<ItemType> items = Items.Where(i => string.Equals(i.Seller.UserID, userId, StringComparison.OrdinalIgnoreCase)).ToList();
            if (items.Count == 0)
                throw new ApiException("The specified user '" + userId + "' does not exist.", errorCode);
            return items;
        }

        /// <summary>The site's categories in file order; top level is 1.</summary>
        internal List<CategoryType> Categories(SiteCodeType site)
        {
            XElement siteElement = _root.Elements("Site").FirstOrDefault(s => string.Equals(A(s, "code"), site.ToString(), StringComparison.OrdinalIgnoreCase));
            if (siteElement == null)
                return new List<CategoryType>();
            return siteElement.Descendants("Category").Select(c => new CategoryType
            {
                CategoryID = A(c, "id"),
                CategoryName = A(c, "name"),
                CategoryLevel = c.Ancestors("Category").Count() + 1,
                LeafCategory = !c.Elements("Category").Any(),
                CategoryParentID = new StringCollection(new[] { A(c.Parent.Name == "Category" ? c.Parent : c, "id") })
            }).ToList();
        }

        /// <summary>The category and the IDs of all its descendants; an unknown ID fails.</summary>
        internal HashSet<string> CategoryTree(SiteCodeType site, string categoryId)
        {
            List<CategoryType> all = Categories(site);
            HashSet<string> tree = new HashSet<string>(all.Where(c => c.CategoryID == categoryId).Select(c => c.CategoryID));
            if (tree.Count == 0)
                throw new ApiException("Category " + categoryId + " is not valid for site " + site + ".", "37");
            foreach (CategoryType c in all)
                if (c.CategoryLevel > 1 && tree.Contains(c.CategoryParentID[0]))
                    tree.Add(c.CategoryID);
            return tree;
        }

        internal static DateTime Utc(DateTime time)
        {
            return time.Kind == DateTimeKind.Utc ? time : time.ToUniversalTime();
        }

        private static string[] Words(string text)
        {
            return Regex.Split((text ?? string.Empty).ToLowerInvariant(), @"[^\p{L}\p{N}]+").Where(w => w.Length > 0).ToArray();
        }

        /// <summary>Query syntax: every word present; "-word" absent; "(a,b)" any of; "-(a,b)" none of.</summary>
        internal static bool Matches(string query, string text)
        {
            HashSet<string> words = new HashSet<string>(Words(text));
            foreach (Match part in Regex.Matches(query ?? string.Empty, @"-?\([^)]*\)?|[^\s(]+"))
            {
                string term = part.Value;
                bool exclude = term.StartsWith("-");
                string[] choices = term.TrimStart('-').StartsWith("(") ? term.TrimStart('-').Trim('(', ')').Split(',') : new[] { term.TrimStart('-') };
                List<string[]> alternatives = choices.Select(Words).Where(w => w.Length > 0).ToList();
                if (alternatives.Count > 0 && alternatives.Any(w => w.All(words.Contains)) == exclude)
                    return false;
            }
            return true;
        }

        internal static List<T> Page<T>(List<T> all, PaginationType pagination, out PaginationResultType result)
        {
            int size = pagination == null || pagination.EntriesPerPage <= 0 ? Math.Max(all.Count, 1) : pagination.EntriesPerPage;
            int page = pagination == null || pagination.PageNumber <= 0 ? 1 : pagination.PageNumber;
            result = new PaginationResultType { TotalNumberOfEntries = all.Count, TotalNumberOfPages = (all.Count + size - 1) / size };
            return all.Skip((page - 1) * size).Take(size).ToList();
        }
    }
}
