/*
 * Holds navigator items of the second item form. Items starts as an empty list, not null.
 */
using System.Collections.Generic;

namespace GarviViaCommonLogicDecl1
{
    public class SNavigatorSkinData2
    {
        public List<SNavigatorSkinItemData2> Items;

        public SNavigatorSkinData2()
        {
            Items = new List<SNavigatorSkinItemData2>();
        }
    }
}
