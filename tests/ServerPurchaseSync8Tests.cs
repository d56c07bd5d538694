using System;
using CALTARIOClientLibraryDecl1;
using ElvaNix;
using PGPurchaseDecl1;
using Xunit;

namespace Tests
{
    public sealed partial class ServerTests
    {
        [Fact]
        public void PurchaseSync8KeepsTheStorePurchasesAndAccountsTheSessions()
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid(), uidStorePurchase = Guid.NewGuid(), uidUnknown = Guid.NewGuid(), uidSession = Guid.NewGuid();
            SettingsSync(uidUser, uidDevice);
            SPurchaseSync8Params clsParams = new SPurchaseSync8Params { RequestInfo = new SClientRequestInfo { ApplicationID = mguidApplicationID, UserID = uidUser, DeviceID = uidDevice } };
            clsParams.Purchases.Add(new SPurchaseSync8PurchaseData { ID = uidStorePurchase, ClientLastUpdateDate = DateTime.UtcNow, PurchaseDate = DateTime.UtcNow.AddHours(-2), IsActive = true,
                SourceType = PurchaseSync8PurchaseSourceTypesEnum.GoogleStore, StoreProductID = "game_time", StorePurchaseID = "GPA.1", GameTime = TimeSpan.FromHours(3), FunctionalityType = PurchaseSync8FunctionalityTypesEnum.GameTime });
            clsParams.Purchases.Add(new SPurchaseSync8PurchaseData { ID = uidUnknown, ServerLastUpdateDate = DateTime.UtcNow });
            clsParams.Sessions.Add(new SPurchaseSync8ParamsSessionData { ID = uidSession, BeginDate = DateTime.UtcNow.AddHours(-1), LastUpdateDate = DateTime.UtcNow, ActivityDuration = TimeSpan.FromMinutes(40) });

            SPurchaseSync8Result clsResult = Send<SPurchaseSync8Result>("PGPurchaseManager1.CPurchaseSync8UniqueRequest", clsParams);

            SPurchaseSync8PurchaseData clsKept = Assert.Single(clsResult.Purchases, clsPurchase => clsPurchase.ID == uidStorePurchase);
            Assert.Equal("GPA.1", clsKept.StorePurchaseID);
            Assert.NotNull(clsKept.ServerLastUpdateDate);
            Assert.True(Assert.Single(clsResult.Purchases, clsPurchase => clsPurchase.ID == uidUnknown).IsDeleted);
            Assert.Equal(TimeSpan.FromMinutes(40), Assert.Single(clsResult.AccountedSessions).AccountedActivityDuration);
            Assert.Equal(TimeSpan.FromMinutes(140), clsResult.UserGameTime);
            Assert.Equal("game_time", mclsServer.Store.UserGet(uidUser).Purchases[uidStorePurchase].StoreProductID);
        }
    }
}
