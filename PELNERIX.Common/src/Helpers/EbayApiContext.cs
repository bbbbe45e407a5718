/*
 * Builds one static eBay ApiContext from the loaded keys and hands it to every caller. Keys must
 * be set before Context is first read; CommonModuleInit.LoadApiContext sets them. The first read
 * fills in credentials, fixed service endpoints, the UK site, the configured timeout, the API
 * version and a retry policy. Later reads return the same object.
 */
using System;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using eBay.Service.Core.Sdk;
using eBay.Service.Core.Soap;
using PELNERIX.Common.DataObjects;


namespace PELNERIX.Common.Helpers
{
    /// <summary>
    /// This class returns an object that is required for talking to the eBay SOAP services.
    /// </summary>
    internal class EbayApiContext
    {
        #region Attributes

        private static ApiContext _context;
        /// <summary>
        /// Deserialized from the keys file by FileIO.LoadKeys. The developer, application and
        /// certificate ids and the token all come from here.
        /// </summary>
        private static eBayAPIKeys _keys;
        /// <summary>
        /// True only while Context is building the context object.
        /// </summary>
        private static bool _waiting = false;

        #endregion

        #region Properties

        public static eBayAPIKeys Keys
        {
            get { return _keys; }
            set { _keys = value; }
        }


        public static bool Waiting
        {
            get { return _waiting; }
        }

        #endregion

        #region 

        public static ApiContext Context
        {
            get 
            {
                if (_context == null)
                {
                    // Nothing is cached when this throws, so the next read tries again once keys
                    // are present.
                    if (Keys == null)
                        throw new Exception("Error: No eBay API keys are loaded. Unable to create eBay context object");

                    _waiting = true;
                    
                    _context = new ApiContext();
                    
                    _context.CallRetry = GetCallRetry();
                    _context.ApiCredential = new ApiCredential();
                    _context.ApiCredential.ApiAccount = new ApiAccount(Keys.DevId, Keys.AppId, Keys.CertId);
                    _context.ApiCredential.eBayToken = Keys.Token;
                    _context.EPSServerUrl = "http://msa-e1.ebay.com/ws/eBayISAPI.dll?EpsBasicApp";
                    _context.SignInUrl = "https://signin.ebay.com/ws/eBayISAPI.dll?SignIn";
                    _context.SoapApiServerUrl = "https://api.ebay.com/wsapi";
                    _context.Site = SiteCodeType.UK;
                    // Uses the same setting as the image download timeout in WebQueueService.
                    _context.Timeout = Settings.Default.ConectionTimeOut;
                    _context.Version = "485";

                    _waiting = false;
                }

                return _context;

            }
        }

        /// <summary>
        /// Builds the retry policy: a DelayTime of 1000, at most 2 retries, and retries triggered
        /// only by HTTP 502 or 404 responses.
        /// </summary>
        private static CallRetry GetCallRetry()
        {
            CallRetry myCallRetry = new CallRetry();
            myCallRetry.DelayTime = 1000;
            myCallRetry.MaximumRetries = 2;
            myCallRetry.TriggerHttpStatusCodes = new Int32Collection();
            myCallRetry.TriggerHttpStatusCodes.Add(502);
            myCallRetry.TriggerHttpStatusCodes.Add(404);
            return myCallRetry;
        }

        #endregion
    }
}
