/*
 * Holds one alert: its type, title, message, an arbitrary source object, and the time the instance
 * was created. Dispose releases no resources itself; it only clears the title, message and source
 * references.
 */
using System;
using static PELNERIX.Common.Constants.Enums;

namespace PELNERIX.Common.DataObjects
{
    public class Alert : IDisposable
    {
        #region Attributes

        private string _title;
        private object _source;
        private string _message;
        private AlertTypes _alertType;
        /// <summary>
        /// Stamped when the object is constructed. It has no setter, so it keeps that value
        /// afterwards.
        /// </summary>
        private DateTime _created = DateTime.Now;

        #endregion

        #region Properties

        public DateTime Created
        {
            get { return _created; }
        }

        public AlertTypes AlertType
        {
            get { return _alertType; }
            set { _alertType = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public object Source
        {
            get { return _source; }
            set { _source = value; }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Constructs an Alert Object
        /// </summary>
        public Alert()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, then sets each value through its property.
        /// </summary>
        public Alert(AlertTypes alertType, string title, string message, Object source)
            : this()
        {
            this.AlertType = alertType;
            this.Title = title;
            this.Message = message;
            this.Source = source;
        }

        public void Dispose()
        {
            Title = null;
            Message = null;
            Source = null;
        }

        #endregion
    }
}
