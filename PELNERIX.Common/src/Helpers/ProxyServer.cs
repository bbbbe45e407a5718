/*
 * Applies the proxy choice in Settings to WebRequest.DefaultWebProxy, which any later WebRequest
 * created without its own proxy uses. The first call stores whatever DefaultWebProxy holds at that
 * moment in a static field. When Settings later says to use the default, that stored proxy is put
 * back after a custom one was set. Failures are reported through ErrorHandler at Display level
 * instead of being thrown.
 */
using System;
using System.Net;

namespace PELNERIX.Common.Helpers
{
    public class ProxyServer
    {
        private static IWebProxy _defaultProxy;
        private static IWebProxy DefaultProxy
        {
            get { return _defaultProxy; }
            set { _defaultProxy = value; }
        }

        public static void ApplyProxyServerSettings()
        {
            try
            {
                // The ?? assigns only while the field is null, so the proxy from the first call is
                // kept and later custom proxies never replace it.
                DefaultProxy = DefaultProxy ?? WebRequest.DefaultWebProxy;

                if (!Settings.Default.Proxy_UseDefault)
                {
                    NetworkCredential netCredentials = null;

                    // The domain is passed only when one is configured; otherwise credentials
                    // carry just user name and password.
                    if (string.IsNullOrEmpty(Settings.Default.Proxy_Domain))
                        netCredentials = new NetworkCredential(Settings.Default.Proxy_UserName,
                        Settings.Default.Proxy_Password);
                    else
                        netCredentials = new NetworkCredential(Settings.Default.Proxy_UserName,
                            Settings.Default.Proxy_Password, Settings.Default.Proxy_Domain);

                    WebRequest.DefaultWebProxy = new WebProxy(Settings.Default.Proxy_Server);
                    WebRequest.DefaultWebProxy.Credentials = netCredentials;
                }
                else
                    WebRequest.DefaultWebProxy = DefaultProxy;

            }
            catch (Exception ex)
            {
                ErrorHandler.OnError(
                 new Exception("Error: Method 'Common.Helpers.ProxyServer.ApplyProxyServerSettings' has failed.", ex),
                 Constants.Enums.ErrorLevel.Display);
            }

        }
    }
}
