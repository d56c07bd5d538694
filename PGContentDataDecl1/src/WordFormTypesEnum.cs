/*
 * Names word forms as a serializable enum with explicit values 0 to 17, covering verb forms, noun
 * number, adjective degrees and other parts of speech. The aliases below add names without adding
 * values, so several names can stand for one form.
 */
namespace PGContentDataDecl1
{
    /// <summary>
    /// Формат словоформы
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum WordFormTypesEnum
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        VerbForm1 = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        VerbForm2 = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        VerbForm3 = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        VerbThirdPersonSingularForm = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NounSingle = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NounPlural = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Adjective = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComparativeAdjective = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuperlativeAdjective = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegularVerbForm3 = 10,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Conjunction = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Preposition = 12,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pronoun = 13,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Adverb = 14,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Particle = 15,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Interjection = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        VerbFormIng = 17,

        // Names that the pages, skins and the hint logic use for these forms.
        Form1 = VerbForm1,
        /// <summary>
        /// Infinitive and Form1 equal VerbForm1 (1), and Past and PastSimple equal VerbForm2 (2).
        /// ToString on such a value may give any of its names, so text built from it should not
        /// depend on which one.
        /// </summary>
        Infinitive = VerbForm1,
        Form2 = VerbForm2,
        PastSimple = VerbForm2,
        Past = VerbForm2,
        Form3_Negative = VerbForm3,
        PastParticiple = VerbForm3,
        Participle3 = VerbForm3,
        /// <summary>
        /// Form3PresentSingular, AlternativePastForm, Participle1 and Coupling all equal
        /// RegularVerbForm3 (10), not VerbForm3 (3). Only Form3, Form3_Negative, PastParticiple and
        /// Participle3 give 3.
        /// </summary>
        Form3PresentSingular = RegularVerbForm3,
        AlternativePastForm = RegularVerbForm3,
        Participle1 = RegularVerbForm3,
        Form3_Third_Person = VerbThirdPersonSingularForm,
        Form_Ing = VerbFormIng,
        Positive = Adjective,
        Comparative = ComparativeAdjective,
        Superlative = SuperlativeAdjective,
        Single = NounSingle,
        Singled = NounSingle,
        Plural = NounPlural,
        // Names of the simple tenses hint logic (039); Coupling is the form it takes beside Form3,
        // as the who/what hint logic takes Form3PresentSingular.
        Form3 = VerbForm3,
        /// <summary>
        /// Names that look alike differ here: Form3 is 3, Form3RdPerson and Form3_Third_Person are
        /// 4, and Coupling is 10. The pair Form3 and Coupling therefore means VerbForm3 and
        /// RegularVerbForm3.
        /// </summary>
        Coupling = RegularVerbForm3,
        Form3RdPerson = VerbThirdPersonSingularForm,
        FormING = VerbFormIng,
    }
}
