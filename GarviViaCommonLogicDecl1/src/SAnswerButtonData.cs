/*
 * Describes one answer button: its type, caption, required and enabled flags, and its Position.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SAnswerButtonData
    {
        public AnswerButtonTypesEnum ButtonType;
        public bool IsRequired;
        public string Caption;
        public long Position;
        public bool Enabled;
    }
}
