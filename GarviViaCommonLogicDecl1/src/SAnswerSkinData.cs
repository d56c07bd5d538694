/*
 * Carries an answer's text, its check state and a long-text flag.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SAnswerSkinData
    {
        public bool IsLongText;
        public AnswerStatesEnum AnswerCheck;
        public string AnswerText;
    }
}
