using System;
using System.IO;
using System.Reflection;
using System.Xml;
using PELNERIX.Common.Helpers;
using PELNERIX.Common.Services;

namespace PELNERIX.Tests
{
    /// <summary>
    /// What CommonModuleInit loads from the program's folder (the eBay keys and the country list),
    /// taken from beside the tests: under the test runner the program's folder is the runner's.
    /// </summary>
    public static class ProgramFiles
    {
        public static void Load()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            typeof(FileIO).Assembly.GetType("PELNERIX.Common.Helpers.EbayApiContext").GetProperty("Keys")
                .SetValue(null, new FileIO().LoadKeys(Path.Combine(dir, "eBayKeys.xml")));
            XmlDocument countries = new XmlDocument();
            countries.Load(Path.Combine(dir, "Countries.xml"));
            typeof(CountryCodes).GetField("_countriesXmlDoc", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, countries);
        }
    }
}
