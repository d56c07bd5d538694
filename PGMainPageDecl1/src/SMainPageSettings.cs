/*
 * Declares a component settings type that only carries values in public fields, inherited from
 * AComponentSettings, with no methods or logic of its own.
 */
using System;




using AIPortableApplicationService1;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;

namespace PGMainPageDecl1
    {
    public class SMainPageSettings : AComponentSettings
        {
        public SDynamicReference SkinManager;
        public SApplicationData ApplicationData;
        public string ContentShortID;
        public string ContentCaption;
        public SClientStoreProductsListData MainStoreProductList;
        public string AfterStartMessageboxCaption;
        public string AfterStartMessageboxMessage;
        /// <summary>
        /// Both flags default to false unless assigned, since no initializers are declared.
        /// </summary>
        public Boolean OnlyAvailableLessons;
        public Boolean ApplicationPrepare;
        }
    }
