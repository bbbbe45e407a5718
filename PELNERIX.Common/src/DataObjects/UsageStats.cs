/*
 * Records usage counters for each session and adds them up across sessions. Each UsageStats is
 * stamped with its creation time as SessionDate and starts at one session; its counters are plain
 * longs that other code increments. UsageStatsCollection is a list of these records and treats its
 * last entry as the current session. It gives two summaries: a lifetime total that counts entries
 * as sessions, and a date-range total that adds up each entry's own Sessions value. Both return a
 * new UsageStats whose SessionDate is the moment the summary was built.
 */
using System;
using System.Collections.Generic;

namespace PELNERIX.Common.DataObjects
{
    [Serializable()]
    public class UsageStatsCollection : List<UsageStats>
    {
        /// <summary>
        /// Sums every counter over all entries and counts each entry as one session, ignoring the
        /// entries' own Sessions values.
        /// </summary>
        public UsageStats GetTotalStats()
        {
            UsageStats stats = new UsageStats();

            foreach (UsageStats item in this)
            {
                stats.GetCategories += item.GetCategories;
                stats.GetEbayOfficialTime += item.GetEbayOfficialTime;
                stats.GetItem += item.GetItem;
                stats.GetSearchResults += item.GetSearchResults;
                stats.Sessions++;
                stats.GetSellerList += item.GetSellerList;
                stats.GetSellerEvents += item.GetSellerEvents;
                stats.EmailsSent += item.EmailsSent;
            }

            // The result already started at one session from the constructor, so one is taken
            // back. With three entries the count runs 1+3-1 = 3, and an empty collection yields 0.
            stats.Sessions--;

            return stats;
        }

        /// <summary>
        /// Sums the entries whose SessionDate is at or after startDate and strictly before endDate.
        /// Unlike GetTotalStats it adds each entry's Sessions value, so an entry holding 2 sessions
        /// counts as 2.
        /// </summary>
        public UsageStats GetDateRangeStats(DateTime startDate, DateTime endDate)
        {
            UsageStats stats = new UsageStats();
            // Undoes the constructor's starting value of one, so a range with no matching entries
            // reports zero sessions.
            stats.Sessions = 0;

            foreach (UsageStats item in this)
            {
                if (item.SessionDate.CompareTo(startDate) >= 0)
                {
                    if (item.SessionDate.CompareTo(endDate) < 0)
                    {
                        stats.GetCategories += item.GetCategories;
                        stats.GetEbayOfficialTime += item.GetEbayOfficialTime;
                        stats.GetItem += item.GetItem;
                        stats.GetSearchResults += item.GetSearchResults;
                        stats.Sessions += item.Sessions;
                        stats.GetSellerList += item.GetSellerList;
                        stats.GetSellerEvents += item.GetSellerEvents;
                        stats.EmailsSent += item.EmailsSent;
                    }
                }
            }

            return stats;
        }

        public UsageStats CurrentSessionStats
        {
            // Indexes Count - 1, so on an empty collection List throws ArgumentOutOfRangeException
            // instead of returning null.
            get { return this[this.Count - 1]; }
        }
    }

    /// <summary>
    /// Holds the counters for one session. Both this class and its collection are marked
    /// serializable, so the formatter-based .NET serializers accept them.
    /// </summary>
    [Serializable()]
    public class UsageStats
    {
        #region Members
        private long _sessions;
        private long _getSearchResults;
        private DateTime _sessionDate;
        private long _getItem;
        private long _getEbayOfficialTime;
        private long _getCategories;
        private long _getSellerList;
        private long _getSellerEvents;
        private long _emailsSent;
        #endregion

        #region Properties

        public long EmailsSent
        {
            get { return this._emailsSent; }
            set { this._emailsSent = value; }
        }
        public long GetSellerEvents
        {
            get { return this._getSellerEvents; }
            set { this._getSellerEvents = value; }
        }
        public long GetSellerList
        {
            get { return this._getSellerList; }
            set { this._getSellerList = value; }
        }
        /// <summary>
        /// Every new instance is dated with the local time of construction and counts as one
        /// session; the collection's summary methods adjust for that starting value.
        /// </summary>
        public UsageStats()
        {
            this._sessionDate = DateTime.Now;
            this._sessions = 1;
        }
        /// <summary>
        /// Has no setter, so the date fixed at construction cannot be changed through this
        /// property.
        /// </summary>
        public DateTime SessionDate
        {
            get { return this._sessionDate; }
        }
        public long GetCategories
        {
            get { return this._getCategories; }
            set { this._getCategories = value; }
        }
        public long GetEbayOfficialTime
        {
            get { return this._getEbayOfficialTime; }
            set { this._getEbayOfficialTime = value; }
        }
        public long GetItem
        {
            get { return this._getItem; }
            set { this._getItem = value; }
        }
        public long GetSearchResults
        {
            get { return this._getSearchResults; }
            set { this._getSearchResults = value; }
        }
        public long Sessions
        {
            get { return this._sessions; }
            set { this._sessions = value; }
        }
        #endregion
    }
}
