/*
 * Settings holder whose Content field, created in the constructor, is what UCPPView.SettingsApply
 * navigates the web view to.
 */
using AIPortableApplicationService1;

namespace XAPPView1
{
    public class SPPViewSettings
    {
        public SWebContent Content;
        public SPPViewSettings()
        {
            Content = new SWebContent();
        }
    }
}
