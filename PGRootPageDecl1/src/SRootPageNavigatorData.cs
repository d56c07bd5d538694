/*
 * Holds the root page navigator's entries, each carrying an ID, an order index and a caption.
 */
using System.Collections.Generic;

using AIPortableService2;

namespace PGRootPageDecl1
    {
    public class SRootPageNavigatorData
        {
        public List<SRootPageNavigatorItem> Items;

        /// <summary>
        /// Items starts as an empty list rather than null.
        /// </summary>
        public SRootPageNavigatorData()
            {
            Items = new List<SRootPageNavigatorItem>();
            }
        }

    public class SRootPageNavigatorItem
        {
        public string ID;
        public long OrderIndex;
        public string Caption;
        }
    }
