/*
 * Data classes for a navigator: public input for items and settings, internal per-instance state
 * that tracks each item's control and rectangle, and the offsets a skin manager returns.
 */
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
 
namespace XANavigator1
{
    public class SNavigatorData
    {
        public List<SNavigatorItem> Items;

        public SNavigatorData()
        {
            // The list is created here so that a new instance starts with an empty, non-null list.
            Items = new List<SNavigatorItem>();
        }
    }


    public class SNavigatorItem
    {
        public string ID;
        public long OrderIndex;
        public SDynamicReference ItemSkinSettings;
    }

    public class SNavigatorSettings
    {   
        public long? MaxColumnCount;
        public double? MaxWidth;
        public SDynamicReference SkinManager;
    }

    internal class SNavigatorInstance
    {
        public bool ResizeNeeded;

        /// <summary>
        /// Keyed by string; a Dictionary rejects null keys and throws when Add is given a duplicate
        /// key.
        /// </summary>
        public Dictionary<string, SNavigatorItemInstance> Items;

        public long? ColumnCount;
        public long? RowCount;

        public SSize? NavigatorSize;
        public SSize? ItemSize;

        public SNavigatorInstance()
        {   
            Items = new Dictionary<string, SNavigatorItemInstance>();
        }
    }

    internal class SNavigatorItemInstance
    {
        public SNavigatorItem Settings;
        public ANavigatorItemSkin Control;

        public SRect? ControlRect;
    }

    /// <summary>
    /// Filled by ANavigatorSkinManager.OffsetsGet implementations for a given column count.
    /// </summary>
    public class SNavigatorOffsets
    {
        public SOffset Border;
        public double ButtonToButtonHorizontal;
        public double RowToRowVertical;

        public SSize ItemSize;
    }
}
