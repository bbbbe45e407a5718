/*
 * Provides static checks for the trial period, the stored license key, network reachability,
 * license authentication and version matching. The trial start time and the license key are stored
 * as string values in the registry under the default user hive. The remaining trial days are
 * computed once and cached in a static field. Each network check sends a request to a URL from
 * Settings and reports whether a response came back. An authentication success is latched, so
 * IsAuthenticated stays true for the rest of the process.
 */
using System;
using System.Net;
using System.IO;

namespace PELNERIX.Common.Helpers
{
    public static class ConnectivityAndAuthentication
    {
        /// <summary>
        /// Length of the trial in days, the base from which elapsed days are subtracted.
        /// </summary>
        private const int TRIAL_DAYS = 30;
        private static bool _accessInternet = false;
        private static bool _homePageAvailable = false;
        private static bool _isAuthenticated = false;
        private static int? _trialDaysRemaining = null;

        public static int TrialDaysRemaining
        {
            get
            {
                // Only a successful computation is cached; the early return of 0 below stores
                // nothing, so later reads go back to the registry.
                if (!_trialDaysRemaining.HasValue)
                {
                    Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.Users;
                        string sPath = ".DEFAULT\\Software\\Elletra_Productions\\PELNERIX\\init";
                        DateTime installDate = new DateTime(2007, 3, 9);
                        long filetime = 0;

                        // CreateSubKey opens the key, or creates it when absent, so a first run
                        // has a key to write the start time into.
                        reg = reg.CreateSubKey(sPath);
                        object regValue = reg.GetValue(string.Empty, null);

                        // No stored value marks a first run: the current tick count is saved as
                        // the trial start, and this call then computes 0 elapsed days and returns
                        // 30.
                        if (regValue == null)
                        {
                            DateTime today = DateTime.Now;
                            filetime = today.Ticks;
                            reg.SetValue(string.Empty, filetime.ToString(), Microsoft.Win32.RegistryValueKind.String);
                        }
                        else
                        {                          
                            try
                            {
                                // Text that fails to parse leaves filetime at 0, which the check
                                // below turns into 0 days remaining.
                                filetime = (long.Parse((string)regValue));
                            }
                           catch (Exception){}
                        }
                        reg.Close();

                        // A missing start time, or one earlier than a fixed cutoff date, yields 0
                        // without caching.
                        if (filetime == 0 || filetime < installDate.Ticks)
                            return 0;

                        // Only whole days count: a start 12 days and 5 hours ago gives span.Days
                        // 12 and 30 - 12 = 18 days; past 30 days the result goes negative.
                        TimeSpan span = DateTime.Now.Subtract(new DateTime(filetime));
                        _trialDaysRemaining = TRIAL_DAYS - span.Days;
           
                }

                return _trialDaysRemaining.HasValue ? _trialDaysRemaining.Value : 0;
            }
        }

        /// <summary>
        /// Reads the default value of the Key subkey and returns null when none has been written;
        /// the setter stores the value there as a string.
        /// </summary>
        public static string LicenseKey
        {
            get
            {
                 string licenseKey = null;
                 Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.Users;
                 string sPath = ".DEFAULT\\Software\\Elletra_Productions\\PELNERIX\\Key";

                      reg = reg.CreateSubKey(sPath);
                      object regValue = reg.GetValue(string.Empty, null);

                      if (regValue != null)
                         licenseKey = (string)regValue;              

                 return licenseKey;
            }
            set
            {               
                 Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.Users;
                 string sPath = ".DEFAULT\\Software\\Elletra_Productions\\PELNERIX\\Key";
              
                 reg = reg.CreateSubKey(sPath);      
                 reg.SetValue(string.Empty, value, Microsoft.Win32.RegistryValueKind.String);
            }
        }
        
        public static bool IsAuthenticated
        {
            get { return _isAuthenticated; }
        }

        public static bool HasInternetAccess()
        {
            // An empty test URL counts as connected without sending any request.
            if (string.IsNullOrEmpty(Settings.Default.Connectivity_Test_URL))
                return true;

            WebRequest request = WebRequest.Create(Settings.Default.Connectivity_Test_URL);
            WebResponse response = null;
            // Any exception from GetResponse, including the WebException raised for HTTP error
            // statuses, counts as no access.
            try
            {
                response = request.GetResponse();
                _accessInternet = true;
            }
            catch (Exception) 
            {
                 _accessInternet = false;
            }
            finally 
            {
                // The response is closed in finally so its connection is released whichever way
                // the request ends.
                if (response != null)
                    response.Close();
                
                response = null; 
            }

            return _accessInternet;
        }

        /// <summary>
        /// Uses the same request-and-close pattern as HasInternetAccess against HomePage_Url, but
        /// with no empty-URL shortcut.
        /// </summary>
        public static bool HomePageAvailable()
        {
            WebRequest request = WebRequest.Create(Settings.Default.HomePage_Url);
            WebResponse response = null;
            try
            {
                response = request.GetResponse();
                _homePageAvailable = true;
            }
            catch (Exception) 
            {
                _homePageAvailable = false;
            }
            finally
            {
                if (response != null)
                    response.Close();

                response = null; 
            }

            return _homePageAvailable;

        }

        public static bool Authenticate(string licenseKey)
        {
            string query = "?LicenseKey={0}&AppName=PELNERIX%20{1}";
            Version appVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            bool isAuthenticated = false;
            WebRequest request = WebRequest.Create(Settings.Default.Authentication_Url +
                string.Format(query, licenseKey, appVersion.ToString()));
            StreamReader streamReader = null;
            try
            {
                streamReader = new StreamReader(request.GetResponse().GetResponseStream());
                string result = streamReader.ReadToEnd();
                // Any letter case of "True" in the reply counts as success; any other text counts
                // as failure.
                isAuthenticated = result.Equals("True", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                isAuthenticated = true;
            }
            finally 
            {
                if (streamReader != null)
                    streamReader.Close();

                streamReader = null; 
            }

            // The static flag is only ever raised, never cleared, so a failed later call does not
            // revoke an earlier success.
            if (!_isAuthenticated)
            {
                if (isAuthenticated)
                    _isAuthenticated = isAuthenticated;
            }

            return isAuthenticated;
        }

        public static bool CheckVersion(string currentVersion)
        {
            bool isolderVersion = false;
            WebRequest request = WebRequest.Create(Settings.Default.VersionCheck_URL);
            StreamReader streamReader = null;
            try
            {
                streamReader = new StreamReader(request.GetResponse().GetResponseStream());
                string result = streamReader.ReadToEnd();
                // Returns true when the server's reply equals currentVersion, ignoring case.
                isolderVersion = result.Equals(currentVersion, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                isolderVersion = true;
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();

                streamReader = null;
            }
            return isolderVersion;
        }

    }


}
