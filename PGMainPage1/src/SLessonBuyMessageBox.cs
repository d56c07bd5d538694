/*
 * Marks a lesson purchase message box, and it carries no data.
 */
namespace PGMainPage1
{
    internal class SLessonBuyMessageBox
    {
    }
}
