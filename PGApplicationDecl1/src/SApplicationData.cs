/*
 * Holds one application setting with its per-store settings in Stories; the constructor creates an
 * empty list so store entries can be added right after construction.
 */
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Настройка приложения
    /// </summary>
    public class SApplicationData
    {
        public SLink ID;

        /// <summary>
        /// Наименование настройки
        /// </summary>
        public string Name;

        public string Remark;

        public List<SApplicationStoreData> Stories;

        public SApplicationData()
        {
            Stories = new List<SApplicationStoreData>();
        }
    }
}
