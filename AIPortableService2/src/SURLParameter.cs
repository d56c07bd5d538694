namespace AIPortableService2
{
    /// <summary>
    /// Описатель параметра URL.
    /// </summary>
    public class SURLParameter
    {
        /// <summary>
        /// Имя.
        /// </summary>
        public string Name;
        /// <summary>
        /// Значение.
        /// </summary>
        public string Value;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public SURLParameter()
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="iName"> Имя. </param>
        /// <param name="iValue"> Значение параметра </param>
        public SURLParameter(string iName, string iValue)
        {
            // Both values are stored as given; a null or empty name is later skipped when the
            // query string is built.
            Name = iName;
            Value = iValue;
        }
    }
}
