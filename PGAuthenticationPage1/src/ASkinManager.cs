/*
 * Declares an abstract skin manager whose subclasses supply a navigator skin, activity indicator
 * settings and layout offsets, plus the data class that holds those offsets.
 */
using System.Xml.Serialization;

using GalroRio;

using AIPortableApplicationService1;

using AIPortableService2;

using AIThreadingManager1;

using PGSettingsLogic1;

using PGCabinetPage1;
using PGAuthenticationPageDecl1;

using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;

using PGUserDecl1;
using PGUserDataDecl1;

namespace PGAuthenticationPage1
{
    public abstract class ASkinManager
        : ABaseSkinManager
    {
        public abstract ANavigatorSkin2
            NavigatorSkinGet();

        /// <summary>
        /// Returns object, so callers must cast it to whatever settings type the subclass produces.
        /// </summary>
        public abstract object
            ActivityIndicatorSkinSettingsGet();

        public abstract SOffsets
            OffsetsGet();
    }

    public class SOffsets
    {
        /// <summary>
        /// These limits are nullable, so a skin can leave them unset with null.
        /// </summary>
        public double? MaxContentWidth;
        public double? MaxContentHeight;
        public SControlOffsets BackgroundOffsets;
        public SControlOffsets PageCaptionOffsets;
        public SControlOffsets LeftToolbarOffsets;
        public SControlOffsets CenterToolbarOffsets;
        public SControlOffsets RightToolbarOffsets;
        public SControlOffsets NavigatorOffsets;
    }
}
