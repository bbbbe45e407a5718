/*
 * Wraps a version string. WebQueueService treats a queued instance as a request to run a version
 * check against this value.
 */
using System;

namespace PELNERIX.Common.DataObjects
{
    public class VersionCheck
    {
        #region Attributes

        private string _version;

        #endregion

        #region Properties

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        #endregion

        #region Constructors

        public VersionCheck(string version)
        {
            _version = version;
        }
        #endregion
    }
}
