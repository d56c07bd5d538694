namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Whether the user remembered a word's meaning.
    /// </summary>
    public enum DictionaryWordMeaningWorkModesEnum
    {
        None,

        Remember,

        NotRemember,

        // Names used by the statistics logic and the dictionary page: a remembered meaning is not
        // trained, a forgotten one is.
        DontTrain = Remember,
        KnowWordEndings = Remember,
        AdditionSimple = Remember,
        QuestionToAnswer_3DaysRepeat = Remember,
        Train = NotRemember,
        KnowPartOfWordEndings = NotRemember,
        Test = NotRemember,
        FromTheBasicForm = NotRemember,
    }
}
