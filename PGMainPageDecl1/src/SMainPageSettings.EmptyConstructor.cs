/*
 * Declares SMainPageSettings, an AComponentSettings subclass whose empty constructor only runs the
 * base constructor.
 */
using AIPortableApplicationService1;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;

namespace PGMainPageDecl1
{
    public class SMainPageSettings : AComponentSettings
    {
        public SMainPageSettings()
        {

        }
    }
}
