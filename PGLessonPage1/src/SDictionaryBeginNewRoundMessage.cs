/*
 * Internal message type with no fields, marking the start of a new dictionary round.
 */
namespace PGLessonPage1
{
    internal class SDictionaryBeginNewRoundMessage
    {
        public SDictionaryBeginNewRoundMessage()
        {
        }
    }
}
