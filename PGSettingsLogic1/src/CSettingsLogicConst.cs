using System;
using System.Xml.Serialization;
using GalroRio;
using AIPortableService2;
using PGUserDataDecl1;
using PGContentDecl1;
using PGContentDataDecl1;
using ElvaNix;
using PGFileDecl1;
using PGLocalizationConstManager1;
using PGUserDecl1;
using PGRatingDecl1;
using PGSpecialOfferDecl1;
using PGApplicationDecl1;
using PGPurchaseDecl1;
using PGMessageDecl1;
using GarviViaLogicDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using GarviViaLogic1;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Constants shared by the settings logic. The data folder, main file name and lesson file
    /// prefix and extension together form the paths of installed content files, so changing any of
    /// them stops files already on the device from being found. The choice button limit caps the
    /// exam exercise, and the session sync constants bound how often and for which command dates a
    /// session command is synchronized again.
    /// </summary>
    internal static class CSettingsLogicConst
    {
        // folder for the installed contents
        public const string FOLDER_NAME_DATA = "Assets";

        // the name of the file with the content metadata
        public const string FILE_NAME_MAIN = "ContentData.xml";

        //The prefix for the lesson data file name
        public const string FILE_NAME_LESSON_PREFIX = "Content_";

        //The extension of the lesson data file name
        public const string FILE_NAME_LESSON_EXTENSION = ".xml";


        // the maximal count of the choise buttons in the exam exercise
        public const int CHOICE_BUTTON_COUNT_MAX = 12;

        // the maximal count of repeat synchronization of the session command
        public const int SESSION_SYNC_MAX_COUNT = 10;

        // the synchronized command with a date before this will be repeatedly synchronized
        public static DateTime SESSION_REPEAT_SYNC_MIN_DATE = new DateTime(2019, 4, 1);

        // the synchronized command with a date after this will be repeatedly synchronized
        public static DateTime SESSION_REPEAT_SYNC_MAX_DATE = new DateTime(2019, 8, 14);

        // the Debug UserID for development of the session synchronization
        public static Guid? DEBUD_USERID = null;
        public static Guid DIANA_OBVONIX_USERID = Guid.Parse("f4f6f4bf-0d68-4a10-a4f2-d925e4fbea56");
    }
}
