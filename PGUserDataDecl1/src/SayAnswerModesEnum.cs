using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name. None is zero and is distinct from No.
    /// </summary>
    [DataContract]
    public enum SayAnswerModesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        No,
        [EnumMember]
        Once,
        [EnumMember]
        Twice,

        // Names the pages use; 1 and 2 passed to their speak methods are Once and Twice.
        DoNotSay = No,
        NoSayAnswer = No,
        Text = No,
        Disable = No,
        TypeAnswer = No,
        OnlyCorrectOneTime = Once,
        WayToRight = Once,
        OnlyAutotasksSayAnswer = Once,
        WordAndPartialTranslationsBeforeAnswer = Once,
        ChoiceWordsOnePress = Once,
        OnlyCorrectTwoTimes = Twice,
        WayToLeft = Twice,
        AllTasksSayAnswer = Twice,
        WordAndPartialTranslationsAfterAnswer = Twice,

        // The default of the dictionaries applications; no page speaks in this mode.
        [EnumMember]
        ChoiceBeforeCorrectWordsOnePress = 4,
    }
}
