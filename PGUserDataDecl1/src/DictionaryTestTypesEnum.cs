/*
 * Names the kinds of dictionary test as a data contract. Six members carry EnumMember, numbered
 * None 0, WordCard 1, OriginalToTranslation 2, TranslationToOriginal 3,
 * TranslationToOriginalByLetters 4 and RememberNotRemember 5, and they are the only names the
 * contract lists. Each alias is just another name for one of those numbers: Buttons1 and
 * SelectingMeaning are both 2, the same as OriginalToTranslation. A switch therefore cannot have
 * case labels for both an alias and its base member.
 */
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract]
    public enum DictionaryTestTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        WordCard,
        [EnumMember]
        OriginalToTranslation,
        [EnumMember]
        TranslationToOriginal,
        [EnumMember]
        TranslationToOriginalByLetters,
        [EnumMember]
        RememberNotRemember,

        // Names the dictionary pages, skins and statistics use: the word card, the
        // remember/not-remember card, and the three test directions (the buttons with
        // translations, the buttons with words, the letters).
        Card = WordCard,
        /// <summary>
        /// Enum.ToString on a shared number may return any name with that number, so 1 can print as
        /// Card, Learning or WordCard; compare values, not names.
        /// </summary>
        Learning = WordCard,
        Word = WordCard,
        Dictation = WordCard,
        Test_Dictionaries_1 = WordCard,
        Card2 = RememberNotRemember,
        WriteAndButtons = RememberNotRemember,
        Test_Dictionaries_3 = RememberNotRemember,
        Buttons1 = OriginalToTranslation,
        ExplainByWord = OriginalToTranslation,
        MultipleChoiceTranslateToWord = OriginalToTranslation,
        SelectingMeaning = OriginalToTranslation,
        TextTest = OriginalToTranslation,
        AnswerListening = OriginalToTranslation,
        Buttons2 = TranslationToOriginal,
        FillSkippedLetters = TranslationToOriginal,
        MultipleChoiceWord = TranslationToOriginal,
        SelectingWord = TranslationToOriginal,
        PictureTest = TranslationToOriginal,
        AnswerTyping = TranslationToOriginal,
        Write = TranslationToOriginalByLetters,
        FromTheBasicForm = TranslationToOriginalByLetters,
        InputWord = TranslationToOriginalByLetters,
        SoundTest = TranslationToOriginalByLetters,
        WordTyping = TranslationToOriginalByLetters,
        LetterFromMeaning = TranslationToOriginalByLetters,
    }
}
