/*
 * Holds one seller's name, a list of auction items, watch spaces, a page number and a total
 * auction count, along with an error message. HasError is true when ErrorMsg is non-empty.
 */
using System;
using System.Collections.Generic;

namespace PELNERIX.Common.DataObjects
{
    public class FullSellerDetail
    {
        private string _name;

        private List<AuctionItem> _auctions;

        private int _watchSpaces;

        /// <summary>
        /// Starts at 1, not 0.
        /// </summary>
        private int _pageNumber = 1;

        private int _totalAuctions;

        private string _errorMsg;

        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        }

        public bool HasError
        {
            // Both null and "" count as no error, so an empty message gives false.
            get { return !String.IsNullOrEmpty(ErrorMsg); }
        }


        public int TotalAuctions
        {
            get { return _totalAuctions; }
            set { _totalAuctions = value; }
        }

     

        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        public int WatchSpaces
        {
            get { return _watchSpaces; }
            set { _watchSpaces = value; }
        }

        public List<AuctionItem> Auctions
        {
            get { return _auctions; }
            set { _auctions = value; }
        }


        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public FullSellerDetail(string name, int watchSpaces)
        {
            _name = name;
            
            // The constructor starts Auctions as an empty list, so it is null only if a caller
            // assigns null.
            _auctions = new List<AuctionItem>();
            _watchSpaces = watchSpaces;

        }
    }
}
