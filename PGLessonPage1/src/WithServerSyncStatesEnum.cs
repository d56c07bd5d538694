/*
 * Defines a four-member enumeration whose default, zero value is None.
 */
namespace PGLessonPage1
{
  enum WithServerSyncStatesEnum
  {
    None,
    NotBegin,
    Process,
    Error
  }
}
