namespace PGLocalizationConstManager1
{
    // языки интерфейса
    public enum LanguagesEnum
    {
        None = 0,
        Russian = 1,
        Italian = 2,
        /// <summary>
        /// Turkish has no branch in the text groups shown, so choosing it makes their constructors
        /// throw.
        /// </summary>
        Turkish = 3,
        Ukrainian = 4,
        Spanish = 5,
        // Interface languages the callers name that have no member above (no texts exist for them).
        English = 6,
        JaJp = 7,
        ThTh = 8,
        // Names the callers use for the languages above.
        EnUs = English,
        Ru = Russian,
        RuRu = Russian
    }
}
