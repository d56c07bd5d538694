namespace PGRootPage1
{
    /// <summary>
    /// Notice that course content has finished downloading, carrying only which content it was.
    /// </summary>
    internal class SContentDownloadMessage
    {
        /// <summary>
        /// Short ID of the downloaded content.
        /// </summary>
        public string ContentShortID;
    }
}
