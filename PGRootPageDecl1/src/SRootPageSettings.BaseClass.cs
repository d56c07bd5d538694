using AIPortableApplicationService1;

namespace PGRootPageDecl1
{
    /// <summary>
    /// Declares no settings of its own; the fields are in SRootPageSettings.cs, the rest come from AComponentSettings.
    /// </summary>
    public partial class SRootPageSettings : AComponentSettings
    {
    }
}
