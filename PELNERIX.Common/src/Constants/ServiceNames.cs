/*
 * String keys naming shared services, kept as constants so every lookup uses the same text.
 */
namespace PELNERIX.Common.Constants
{
    public class ServiceNames
    {
        public const string PerformSearch   = "PerformSearch";
        public const string Alert           = "Alert";
        public const string FileIO          = "FileIO";
        public const string GetImage        = "GetImage";
    }
}
