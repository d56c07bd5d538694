using AIPortableApplicationService1;

namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Navigator settings that extend the base component settings with one margin flag.
    /// </summary>
    public class SNavigatorSkinSettings : AComponentSettings
    {
        public bool ExtraBottomMargin;
    }
}
