/*
 * Describes one list-view column: internal name, header text, width and display position. It
 * converts to and from a single comma-separated string so column layouts can be stored as text.
 * Sorting a list of these orders the columns by DisplayIndex.
 */
using System;
using PELNERIX.Common.Constants;
using PELNERIX.Common.Helpers;

namespace PELNERIX.Common.DataObjects
{
    public class ColumnInfo : IComparable
    {
        private string _name;
        private string _displayText;
        private int _width;
        private int _displayIndex;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string DisplayText
        {
            get { return _displayText; }
            set { _displayText = value; }
        }
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set { _displayIndex = value; }
        }

        #region IComparable Members

        /// <summary>
        /// Returns the difference of the display indexes: index 2 against 5 gives -3, so lower
        /// indexes sort first; a non-ColumnInfo argument gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is ColumnInfo))
            {
                return 1;
            }
            ColumnInfo column = (ColumnInfo)obj;
            return this.DisplayIndex - column.DisplayIndex;
        }

        #endregion

        #region Constructors

        public ColumnInfo() { }

        /// <summary>
        /// Builds a ColumnInfo from a comma separated string: name,display text,width,display index
        /// </summary>
        public ColumnInfo(string concatValues)
        {
            string[] values = concatValues.Split(new char[] { ',' });
            // Commas beyond three belong to the display text; fewer than four fields are logged and
            // then fail below.
            if (values.Length < 4)
            {
                ErrorHandler.OnError(new Exception("Error: Method 'Common.DataObjects.ColumnInfo' constructor has failed. The received data string is not of the correct format."), Enums.ErrorLevel.Log);
            }
            this.Name = values[0];
            // Example: "Title,Item, Name,120,2" splits into five parts; the text takes parts 1 and
            // 2 rejoined as "Item, Name", the width is 120 and the index is 2.
            this.DisplayText = String.Join(",", values, 1, values.Length - 3);
            this.Width = int.Parse(values[values.Length - 2]);
            this.DisplayIndex = int.Parse(values[values.Length - 1]);
        }

        #endregion

        public override string ToString()
        {
            // Writes the four fields in the order the string constructor reads them.
            return String.Concat(new string[] { this.Name, ",", this.DisplayText, ",", this.Width.ToString(), ",", this.DisplayIndex.ToString() });
        }
    }
}
