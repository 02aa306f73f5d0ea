using System.Collections.Generic;

namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// List of 
    ///     TimeZoneOffsetCollection
    ///     TimeZoneOffsetSignCollection
    /// </summary>
    public static class CommonList
    {

        public static List<KeyValuePair<string, string>> TimeZoneOffsetCollection = new List<KeyValuePair<string, string>>();
        
        public static List<KeyValuePair<BitSetting, string>> TimeZoneOffsetSignCollection = new List<KeyValuePair<BitSetting, string>>();

        public static List<KeyValuePair<string, string>> ReturnTimeZone()
        {

            TimeZoneOffsetCollection.Clear();
            TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("04:00:00", "04:00"));
            TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("05:00:00", "05:00"));
            TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("06:00:00", "06:00"));
            TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("08:00:00", "08:00"));
            TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("00:00:00", "00:00"));
            TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("01:00:00", "01:00"));
            TimeZoneOffsetCollection.Add(new KeyValuePair<string, string>("05:30:00", "05:30"));

            return TimeZoneOffsetCollection;
        }

        public static List<KeyValuePair<BitSetting, string>> ReturnTimeZoneSign()
        {

            TimeZoneOffsetSignCollection.Clear();
            TimeZoneOffsetSignCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)((byte)0), "+"));
            TimeZoneOffsetSignCollection.Add(new KeyValuePair<BitSetting, string>((BitSetting)((byte)255), "-"));

            return TimeZoneOffsetSignCollection;
        }
    }

}
