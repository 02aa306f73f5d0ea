namespace CommunicationCommonLibrary.Util
{
    /// <summary>
    /// Settings shared by the whole library.
    /// </summary>
    public static class LibrayGlobals
    {
        /// <summary>
        /// Link mode; "USB" selects the two-byte frame length.
        /// </summary>
        public static string MODE = "USB";

        /// <summary>
        /// Time allowed for one download step, set by the application.
        /// </summary>
        public static int DownloadTimeInMilliSeconds = 0;
    }
}
