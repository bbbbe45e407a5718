/*
 * Holds the four eBay API credentials and serialises them as XML under a ROOT element.
 * XmlSerializer skips the plain properties; the Encrypted properties carry the XML elements,
 * Base64-encoding the UTF-8 text on write and decoding it on read into the same backing fields.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace PELNERIX.Common.DataObjects
{
    [XmlRoot("ROOT")]
    public class eBayAPIKeys
    {
        private string _devId;
        private string _appId;
        private string _certId;
        private string _token;
        
        [XmlIgnore()]
        public string DevId {get { return _devId; } set { _devId = value; }}
        [XmlIgnore()]
        public string AppId {get { return _appId; } set { _appId = value; }}
        [XmlIgnore()]
        public string CertId {get { return _certId; } set { _certId = value; }}
        [XmlIgnore()]
        public string Token { get { return _token; } set { _token = value; } }

        /// <summary>
        /// Reading one of these while its backing field is null makes Encode throw, so all four
        /// values must be set before serialising.
        /// </summary>
        [XmlElement("DEV_ID")]
        public string EncryptedDevId { get { return Encode(_devId); } set { _devId = Decode(value); } }
        [XmlElement("APP_ID")]
        public string EncryptedAppId { get { return Encode(_appId); } set { _appId = Decode(value); } }
        [XmlElement("CERT_ID")]
        public string EncryptedCertId { get { return Encode(_certId); } set { _certId = Decode(value); } }
        [XmlElement("TOKEN")]
        public string EncryptedToken { get { return Encode(_token); } set { _token = Decode(value); } }


        private String Encode(String data)
        {
            try
            {
                byte[] encData_byte = new byte[data.Length];

                encData_byte = System.Text.Encoding.UTF8.GetBytes(data);

                // Example: "abc" becomes the bytes 61 62 63 and the Base64 text "YWJj".
                return Convert.ToBase64String(encData_byte);

            }
            catch(Exception ex)
            {
                throw new Exception("Error in base64Encode" + ex.Message);
            }

        }

        private String Decode(String data)
        {
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();

                System.Text.Decoder utf8Decode = encoder.GetDecoder();

                // Text that is not valid Base64 throws here; the catch rethrows it as a general
                // Exception with the original message appended.
                byte[] todecode_byte = Convert.FromBase64String(data);

                // Counts the characters first so the char array matches the decoded text exactly.
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);

                char[] decoded_char = new char[charCount];

                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);

                return new String(decoded_char);

            }
            catch(Exception ex)
            {
                throw new Exception("Error in base64Decode" + ex.Message);
            }

        }
    }
}
