using AIPortableApplicationService1;
using AIPortableService2;

namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Navigator settings that extend the base component settings with one margin flag and the scroll container's skin manager.
    /// </summary>
    public class SNavigatorSkinSettings : AComponentSettings
    {
        public bool ExtraBottomMargin;

        public SDynamicReference ScrollContainerSkinSettings;
    }
}
