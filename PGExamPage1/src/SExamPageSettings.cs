/*
 * Holds the inputs for an exam page: the skin manager reference, application data, a short content
 * ID and the main store product list.
 */
using System;
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using PGSettingsPage1;

namespace PGExamPage1
{
    public class SExamPageSettings
    {
        public SDynamicReference    SkinManager;
        public SApplicationData     ApplicationData;
        public String               ContentShortID;
        public SClientStoreProductsListData MainStoreProductList;
    }
}
