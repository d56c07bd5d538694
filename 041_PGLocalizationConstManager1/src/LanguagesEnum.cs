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
        Spanish = 5
    }
}
