using System.Collections.Generic;

namespace AIPortableService2
{
    /// <summary>
    /// Информация об URL.
    /// </summary>
    public class SURLInfo
    {
        /// <summary>
        /// URL.
        /// </summary>
        public System.Uri URL;
        /// <summary>
        /// Блоки хоста.
        /// </summary>
        public List<string> HostBlocks;
        /// <summary>
        /// Параметры.
        /// </summary>
        public Dictionary<string, List<string>> Parameters;
        /// <summary>
        /// Идентификаторы.
        /// </summary>
        public Dictionary<string, List<string>> Fragments;
        /// <summary>
        /// Виртуальные директории.
        /// </summary>
        public List<string> VirtualDirectory;
        /// <summary>
        /// Имя документа.
        /// </summary>
        public string DocumentName;
        /// <summary>
        /// Абсолютный путь без имени документа.
        /// </summary>
        public string AbsolutePathWithoutDocument;
        /// <summary>
        /// Хост.
        /// </summary>
        public string Host;
        /// <summary>
        /// Расшифрованый URL.
        /// </summary>
        public string UnescapedAbsoluteURL;
        /// <summary>
        /// Схема.
        /// </summary>
        public string Scheme;
        /// <summary>
        /// Путь.
        /// </summary>
        public string Path;

        /// <summary>
        /// конструктор.
        /// </summary>
        public SURLInfo()
        {
            // All collections are created here so the parsing code can add to them without null
            // checks; the string fields stay null until filled.
            HostBlocks = new List<string>();
            Parameters = new Dictionary<string, List<string>>();
            Fragments = new Dictionary<string, List<string>>();
            VirtualDirectory = new List<string>();
        }
    }
}
