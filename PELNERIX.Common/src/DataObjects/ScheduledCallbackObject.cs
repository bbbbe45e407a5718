/*
 * Holds a parameterless callback and the time it is meant to run. Both can be replaced after
 * construction, and nothing in this class invokes the callback or checks the time.
 */
using System;

namespace PELNERIX.Common.DataObjects
{
    public class ScheduledCallbackObject
    {
        private ScheduledCallBack _callBackDelegate;
        private DateTime _callBackAt;


        public delegate void ScheduledCallBack();

        #region Properties

        public ScheduledCallBack CallBackDelegate
        {
            get { return _callBackDelegate; }
            set { _callBackDelegate = value; }
        }

        public DateTime CallBackAt
        {
            get { return _callBackAt; }
            set { _callBackAt = value; }
        }
        #endregion

        #region Constructors

        public ScheduledCallbackObject(ScheduledCallBack callBackMethod, DateTime callBackAt)
        {
            _callBackDelegate = callBackMethod;
            _callBackAt = callBackAt;
        }
        #endregion

    }
}
