/*
 * Pairs a special offer with its begin and end dates, its content short ID and its store products
 * list.
 */
using PGContentDataDecl1;
using PGUserDataDecl1;
using System;

namespace GarviViaCommonLogicDecl1
{
    public class SSpecialOfferInfo
    {
        public DateTime BeginDate;
        public DateTime EndDate;
        public SSpecialOffer SpecialOfferData;

        public string ContentShortID;
        public SClientStoreProductsListData StoreProductsList;
    }
}
