using System;




using AIPortableService2;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;

namespace PGMainPageDecl1
    {
    /// <summary>
    /// Plain field holder with no constructor; unset references stay null and OnlyAvailableLessons
    /// defaults to false.
    /// </summary>
    public class SMainPageSettings
        {
        public SDynamicReference SkinManager;
        public SApplicationData ApplicationData;
        public string ContentShortID;
        public SClientStoreProductsListData MainStoreProductList;
        public string AfterStartMessageboxCaption;
        public string AfterStartMessageboxMessage;
        public Boolean OnlyAvailableLessons;
        }
    }
