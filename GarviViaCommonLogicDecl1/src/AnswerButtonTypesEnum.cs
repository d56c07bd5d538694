/*
 * Classifies an answer button as correct, a word error, a grammatical error or unknown, with None
 * as zero. The remaining names are aliases that share those four values.
 */
namespace GarviViaCommonLogicDecl1
{
    public enum AnswerButtonTypesEnum
    {
        None,

        Correct,

        WordError,

        GrammaticError,

        Unknown,

        // Names the parts use for the members above.
        CurrentCorrect = Correct,
        /// <summary>
        /// An alias is equal to its target, so a switch cannot have case labels for both. ToString
        /// or Enum.GetName on such a value may return any one of its names.
        /// </summary>
        Answer = Correct,
        Normal = Correct,
        TestEvveVo = Correct,
        ChoiceVariantWordError = WordError,
        CurrentDifferentLexical = WordError,
        LexicError = WordError,
        TestLexicError = WordError,
        Wrong = WordError,
        Incorrect = WordError,
        Undefined = WordError,
        ChoiceVariantGrammaticError = GrammaticError,
        CurrentDifferentGrammar = GrammaticError,
        GrammarError = GrammaticError,
        TestGrammarError = GrammaticError,
        Glag = GrammaticError,
        Nabor = GrammaticError,
        DontKnow = GrammaticError,
        ToCorrect = GrammaticError,
        ChoiceVariant = Unknown,
        UnknownForExam = Unknown,
        SimpleChoice = Unknown,
        Postpone = Unknown,
        Echo = Unknown,
        OnGoing = Unknown,
    }
}
