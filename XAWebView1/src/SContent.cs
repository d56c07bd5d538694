/*
 * Bundles named byte arrays with a scroll position and a start page string.
 */
using System.Collections.Generic;
using AIPortableService2;

namespace XAWebView1
{
    public class SContent
    {
        public Dictionary<string, byte[]> RelatedFiles;
        public SPoint ScrollPosition;
        public string StartPage;

        public SContent()
        {
            // Starts empty, so entries can be added right after construction.
            RelatedFiles = new Dictionary<string, byte[]>();
        }
    }
}
