/*
 * Carries lesson data for an internal-currency lesson purchase message box.
 */
using PGContentDataDecl1;

namespace PGMainPage1
{
    internal class SLessonBuyByInternalCurrencyMessageBox
    {
        public SLessonMainPageData LessonData;
    }
}
