/*
 * Settings that UCHelpPage.SettingsApply takes: which skin manager to create, the caption text,
 * and the lesson, content and task data that select its hint logic.
 */
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;

namespace PGHelpPage1
{
    public class SHelpPageSettings
    {
        public SDynamicReference SkinManager;
        public string PageCaption;
        public SLesson Lesson;
        public SApplicationData ApplicationData;
        public string ContentShortID;
        public STask TaskSettings;
        public SUserAnswerData UserAnswer;
    }
}
