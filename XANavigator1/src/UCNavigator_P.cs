/*
 * Holds the state UCNavigator shares across its methods: settings, current data, layout cache,
 * last applied size and the map from tile skin to item.
 */
using System;
using System.Collections.Generic;

using GarviViaCommonLogic1;

using AIPortableService2;

using GalroRio;

using SolneDex;


namespace XANavigator1
{

    public partial class UCNavigator
    {
    
        private ABackgroundSkin mclsBackground;

        private SNavigatorSettings mclsSettings;

        private SNavigatorData mclsData;

        private SNavigatorInstance mclsInstance;

        private Nullable<SSize> mclsSize;

        private ANavigatorSkinManager mclsSkinManager;

        private Dictionary<ANavigatorItemSkin, SNavigatorItem> mdicItems;

    }

}
