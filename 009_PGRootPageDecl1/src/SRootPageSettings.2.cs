using AIPortableApplicationService1;

namespace PGRootPageDecl1
{
    /// <summary>
    /// Declares no settings of its own; all members come from AComponentSettings.
    /// </summary>
    public class SRootPageSettings : AComponentSettings
    {
        public SRootPageSettings()
        {
        }
    }
}
