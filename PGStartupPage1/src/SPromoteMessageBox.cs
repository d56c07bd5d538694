using PGExamPage1;
using PGLocalizationConstManager1;
using PGSettingsLogic1;

namespace PGStartupPage1
{
    /// <summary>
    /// Promote messagebox
    /// </summary>
    internal class SPromoteMessageBox
    {
       
    }
}
