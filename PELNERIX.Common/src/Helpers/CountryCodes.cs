/*
 * Converts between country names and CountryCodeType values using Countries.xml in the startup
 * folder. The file is loaded once, on first use, into a static document that every lookup shares.
 * If the file is missing, the document stays empty, so NameToCode returns Other and CodeToName
 * returns an empty string.
 */
using System;
using System.IO;
using System.Xml;
using eBay.Service.Core.Soap;

namespace PELNERIX.Common.Helpers
{
    public class CountryCodes
    {
        private static XmlDocument _countriesXmlDoc;
        private static XmlDocument CountriesXmlDoc
        {
            get
            {
                if (_countriesXmlDoc == null)
                {
                    string xmlFile = System.Windows.Forms.Application.StartupPath + "\\Countries.xml";
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, loading the file fetches no external DTDs or entities.
                    doc.XmlResolver = null;
                    if (File.Exists(xmlFile))
                    {
                        doc.Load(xmlFile);
                    }
                    // Set only once loaded: queue threads read it at the same time.
                    _countriesXmlDoc = doc;
                }
                return _countriesXmlDoc;
            }
        }

        /// <summary>
        /// Scans every Country element in the document in order and returns the first one whose
        /// attribute exactly matches the value, case included. Returns null when none matches.
        /// </summary>
        private static XmlNode FindCountryNode(string attributeName, string value)
        {
            XmlNodeList countryNodes = CountriesXmlDoc.SelectNodes("//Country");
            if (countryNodes == null)
            {
                return null;
            }
            foreach (XmlNode node in countryNodes)
            {
                if (node.Attributes == null)
                {
                    continue;
                }
                XmlAttribute attribute = node.Attributes[attributeName];
                if (attribute != null && attribute.Value == value)
                {
                    return node;
                }
            }
            return null;
        }

        public static CountryCodeType NameToCode(string country)
        {
            XmlNode foundNode = FindCountryNode("name", country);
            if (foundNode == null)
            {
                return CountryCodeType.Other;
            }
            // Throws if the matched node has no code attribute, or if its value is not a
            // CountryCodeType member name.
            return (CountryCodeType)Enum.Parse(typeof(CountryCodeType), foundNode.Attributes["code"].Value);
        }

        public static string CodeToName(CountryCodeType code)
        {
            // Matches on the enum's name. For example, CountryCodeType.GB selects a Country
            // element whose code attribute is "GB".
            XmlNode foundNode = CountriesXmlDoc.SelectSingleNode("//Country[@code='" + code.ToString() + "']");
            if (foundNode == null)
            {
                return string.Empty;
            }
            return foundNode.Attributes["name"].Value;

        }

    }
}
