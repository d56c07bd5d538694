/*
 * SOffsets holds layout distances for the page caption, the left toolbar and the statistics area,
 * plus optional maximum width and height that stay null unless set. SStatisticsPageSettings
 * bundles the inputs a statistics page works from: a skin manager reference, a lesson or exam ID,
 * the statistics type, user and application data, a content short ID and the settings logic.
 */
using System;

using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using PGUserDataDecl1;
using AIPortableService2;
using PGSettingsLogic1;

namespace PGStatisticsPage1
{
    // Offsets.
    public class SOffsets
    {
        // Width and height.
        public Double? MaxWidth, MaxHeight; 

        // Page caption.
        public Double PageCaptionTopOffset;
        public Double PageCaptionLeftOffset;
        public Double PageCaptionRightOffset; 

        // Left toolbar.
        public Double LeftToolbarTopOffset;
        public Double LeftToolbarLeftOffset;

        // Statistics.
        public Double StatisticsLeftOffset;
        public Double StatisticsRightOffset;
        /// <summary>
        /// Distance of the statistics area below the page caption, not from the page top.
        /// </summary>
        public Double StatisticsFromPageCaptionOffset;
        public Double StatisticsFromBottomOffset; 

        // Constructor.
        public SOffsets()
        {
            // Do nothing.
        }
    }

    // Statistics page settings.
    public class SStatisticsPageSettings
    {
        /// <summary>
        /// Held as a dynamic reference, not as an ASkinManager instance.
        /// </summary>
        public SDynamicReference SkinManager;
        public SGuid LessonExamID;
        public StatisticsTypesEnum StatisticsType;
        public SUserData UserData;
        public SApplicationData ApplicationData;
        public String ContentShortID;
        public CSettingsLogic SettingsLogic;
    }
}
