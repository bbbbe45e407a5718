// Stands in for the eBay .NET SDK (eBay.Service.Core.Sdk): the API context, credentials, retry
// settings, errors and the base of the calls, written from the program's callers.
using System;
using System.Collections.Generic;
using eBay.Service.Core.Soap;

namespace eBay.Service.Core.Sdk
{
    public class StringCollection : List<string>
    {
        public StringCollection() { }
        public StringCollection(string[] items) : base(items) { }
    }

    public class ApiAccount
    {
        public ApiAccount() { }
        public ApiAccount(string developer, string application, string certificate)
        {
            Developer = developer;
            Application = application;
            Certificate = certificate;
        }
        public string Developer { get; set; }
        public string Application { get; set; }
        public string Certificate { get; set; }
    }

    public class ApiCredential
    {
        public ApiAccount ApiAccount { get; set; }
        public string eBayToken { get; set; }
    }

    public class CallRetry
    {
        public int DelayTime { get; set; }
        public int MaximumRetries { get; set; }
        public Int32Collection TriggerHttpStatusCodes { get; set; }
    }

    public class ApiContext
    {
        public ApiCredential ApiCredential { get; set; }
        /// <summary>
        /// CallRetry is stored but never read here, so a failed call is never retried. The real SDK
        /// uses these settings to repeat calls.
        /// </summary>
        public CallRetry CallRetry { get; set; }
        public string EPSServerUrl { get; set; }
        public string SignInUrl { get; set; }
        public string SoapApiServerUrl { get; set; }
        public SiteCodeType Site { get; set; }
        /// <summary>Milliseconds a call may take; a slower marketplace (its latency) times out.</summary>
        public int Timeout { get; set; }
        public string Version { get; set; }
    }

    public class ApiException : Exception
    {
        private ErrorTypeCollection _errors = new ErrorTypeCollection();

        public ApiException(string message) : base(message) { }

        public ApiException(string message, string errorCode) : base(message)
        {
            _errors.Add(new ErrorType { ErrorCode = errorCode, ShortMessage = message, LongMessage = message });
        }

        public ErrorTypeCollection Errors
        {
            get { return _errors; }
        }
    }

    /// <summary>
    /// Base of the calls: each one reads the marketplace file afresh and answers from it.
    /// </summary>
    public abstract class ApiCall
    {
        private DetailLevelCodeTypeCollection _detailLevelList = new DetailLevelCodeTypeCollection();

        protected ApiCall(ApiContext apiContext)
        {
            ApiContext = apiContext;
        }

        public ApiContext ApiContext { get; set; }
        /// <summary>
        /// EnableCompression is stored but never read here. The real SDK uses it to ask for
        /// compressed responses.
        /// </summary>
        public bool EnableCompression { get; set; }

        public DetailLevelCodeTypeCollection DetailLevelList
        {
            get { return _detailLevelList; }
            set { _detailLevelList = value ?? new DetailLevelCodeTypeCollection(); }
        }

        internal Marketplace Open()
        {
            return Marketplace.Load(ApiContext);
        }
    }
}
