/*
 * Runs CServer on a loopback port with a fresh temp data folder and calls its request classes
 * through CRequestManager. Each call is routed by an "Assembly.Class" name, and the tests assert
 * both on the returned result and on the server's Store or data folder files. xUnit builds a new
 * instance per test, so the constructor starts a clean server and Dispose removes its folder.
 * Helpers chain: SettingsSync creates a user and device that later requests need, and
 * ContentFileWrite or raw JSON files seed server data before a request reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using AIPortableApplicationService1;
using AIPortableService2;
using CALTARIOClientLibraryDecl1;
using ELDecl1;
using ElvaNix;
using GalroRio;
using Newtonsoft.Json.Linq;
using PGApplicationDecl1;
using PGContentDataDecl1;
using PGContentDecl1;
using PGFileDecl1;
using PGMessageDecl1;
using PGNotificationDecl1;
using PGPromoCodeDecl1;
using PGPurchaseDecl1;
using PGRatingDecl1;
using PGSpecialOfferDecl1;
using PGUserDecl1;
using Server;
using SolneDex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The server stand-in (stubs/Server) on a free loopback port with a temp data folder, driven through
    /// the client's own transport (015 CRequestManager over 020 CXamarinRequestManager, as the app wires them).
    /// </summary>
    public sealed class ServerTests : IDisposable
    {
        /// <summary>
        /// A new GUID in the name gives each test instance its own folder, so stored users, content
        /// and logs never carry over between tests.
        /// </summary>
        private readonly string mstrDataFolder = Path.Combine(Path.GetTempPath(), "server-tests-" + Guid.NewGuid().ToString("N"));
        private readonly CServer mclsServer;
        /// <summary>
        /// Shared ApplicationID for every request this instance sends, so requests that look a user
        /// up by application see the same value.
        /// </summary>
        private readonly Guid mguidApplicationID = Guid.NewGuid();

        public ServerTests()
        {
            // The transport is initialised before the server starts and before any test sends a
            // request through CRequestManager.
            CXamarinRequestManager.Init();
            // The port comes from FreePortGet; the server keeps its data under mstrDataFolder,
            // which later asserts read directly.
            mclsServer = new CServer(FreePortGet(), mstrDataFolder);
            mclsServer.Start();
        }

        /// <summary>
        /// Runs after every test: the server is disposed first, then the whole data folder is
        /// deleted recursively.
        /// </summary>
        public void Dispose()
        {
            mclsServer.Dispose();
            Directory.Delete(mstrDataFolder, true);
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick an unused loopback port; the listener is stopped at
        /// once so CServer can bind that number.
        /// </summary>
        private static int FreePortGet()
        {
            TcpListener clsListener = new TcpListener(IPAddress.Loopback, 0);
            clsListener.Start();
            int intPort = ((IPEndPoint)clsListener.LocalEndpoint).Port;
            clsListener.Stop();
            return intPort;
        }

        /// <summary>
        /// BaseURL is joined directly with "Polyglot/", so every request class is posted under that
        /// path.
        /// </summary>
        private string ServerURL => mclsServer.BaseURL + "Polyglot/";

        /// <summary>
        /// Sends one request and casts its result to T. The assembly name is the text before the
        /// first dot, e.g. "PGUserManager1.CAuthenticate3UniqueRequest" gives "PGUserManager1". The
        /// mode defaults to ProtoBufBinary2, and the timeout is 30 seconds.
        /// </summary>
        private T Send<T>(string iClassName, object iParams, SerializationModesEnum iMode = SerializationModesEnum.ProtoBufBinary2)
        {
            return (T)CRequestManager.UniqueRequestExecute(ServerURL, TimeSpan.FromSeconds(30), iClassName.Split('.')[0], iClassName, null, iParams, iMode, true);
        }

        /// <summary>
        /// Builds an SUniqueRequest for a batch with a fresh RequestID and the same name split as
        /// Send; the batch tests use the returned object as a key for matching responses.
        /// </summary>
        private static SUniqueRequest RequestGet(string iClassName, object iParams)
        {
            return new SUniqueRequest { RequestID = Guid.NewGuid(), ServerUniqueLogicAssemblyName = iClassName.Split('.')[0], ServerUniqueLogicClassName = iClassName, Params = iParams };
        }

        /// <summary>
        /// Sends SettingsSync9 for the given user and device, which the tests use to create both on
        /// the server before other requests need them; any given sessions are reported in the same
        /// call.
        /// </summary>
        private SSettingsSync9Result SettingsSync(Guid iUserID, Guid iDeviceID, params SSettingsSync9SessionInfo[] iSessions)
        {
            // Every SettingsSync9 part is filled in, including an empty LicenseInfo, along with
            // the shared ApplicationID.
            SSettingsSync9Params clsParams = new SSettingsSync9Params
            {
                RequestInfo = new SClientRequestInfo2 { ApplicationID = mguidApplicationID, DeviceID = iDeviceID, UserID = iUserID, ApplicationVersion = "1.0" },
                UserData = new SSettingsSync9ParamsUserInfo { ID = iUserID, CreateDate = new DateTime(2024, 1, 2, 0, 0, 0, DateTimeKind.Utc) },
                DeviceInfo = new SSettingsSync9DeviceInfo { DeviceID = iDeviceID, DeviceModelID = "Pixel" },
                LicenseInfo = new SSettingsSync9LicenseInfo(),
            };
            clsParams.Sessions.AddRange(iSessions);
            return Send<SSettingsSync9Result>("GarviViaServerLogic1.CSettingsSync9UniqueRequest", clsParams);
        }

        /// <summary>
        /// One session's coin totals: answers and reward videos. The begin date is an hour back and
        /// the client date is now.
        /// </summary>
        private static SSettingsSync9SessionInfo SessionGet(Guid iSessionID, long iAnswerCoins, long iVideoCoins)
        {
            return new SSettingsSync9SessionInfo { SessionID = iSessionID, SessionBeginDate = DateTime.UtcNow.AddHours(-1), ClientDate = DateTime.UtcNow, AnswerInternalCurrency = iAnswerCoins, RewardVideoInternalCurrency = iVideoCoins };
        }

        /// <summary>
        /// Requests a lesson bought with coins (InternalCurrencyPrice) on content "P16ru". Each
        /// call uses a new DeviceID, so only the user and lesson IDs tie repeated calls together.
        /// </summary>
        private SPurchaseCreate3Result LessonBuy(Guid iUserID, Guid iLessonID, long iPrice)
        {
            return Send<SPurchaseCreate3Result>("PGPurchaseManager1.CPurchaseCreate3UniqueRequest", new SPurchaseCreate3Params
            {
                RequestInfo = new SClientRequestInfo { ApplicationID = mguidApplicationID, UserID = iUserID, DeviceID = Guid.NewGuid() },
                ContentShortID = "P16ru",
                ContentItemID = iLessonID,
                InternalCurrencyPrice = iPrice,
                FunctionalityType = PurchaseCreate3FunctionalityTypesEnum.PurchasedProductComponentSubscription,
            });
        }

        /// <summary>
        /// Writes a file into the content/P16ru folder; a byte array is written as it is, and any
        /// other object is serialized with ProtoBufBinary2 first.
        /// </summary>
        private void ContentFileWrite(string iName, object iData)
        {
            Directory.CreateDirectory(Path.Combine(mstrDataFolder, "content", "P16ru"));
            File.WriteAllBytes(Path.Combine(mstrDataFolder, "content", "P16ru", iName), iData as byte[] ?? CSerializer.ObjectSerialize(iData, SerializationModesEnum.ProtoBufBinary2));
        }

        /// <summary>
        /// A main-file group whose version is iVersion; every listed file gets the same version and
        /// a size of 3. With one file, the content size sent later is 3.
        /// </summary>
        private static SFilesGroupData FilesGroupGet(long iVersion, params string[] iFiles)
        {
            SFilesGroupData clsGroup = new SFilesGroupData { Version = iVersion };
            foreach (string strName in iFiles)
            {
                clsGroup.Files.Add(strName, new PGContentDataDecl1.SFileData { Name = strName, Version = iVersion, Size = 3 });
            }
            return clsGroup;
        }

        /// <summary>
        /// Runs the same sync in each of the three serialization modes, so the server must read and
        /// answer all three.
        /// </summary>
        [Theory]
        [InlineData(SerializationModesEnum.ProtoBufBinary2)]
        [InlineData(SerializationModesEnum.DataContractBinary)]
        [InlineData(SerializationModesEnum.ProtoBufBinary)]
        public void SettingsSync9CreatesTheUserAndTheDeviceInEveryRequestFile(SerializationModesEnum iMode)
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid();
            SSettingsSync9Params clsParams = new SSettingsSync9Params
            {
                RequestInfo = new SClientRequestInfo2 { ApplicationID = mguidApplicationID, DeviceID = uidDevice, UserID = uidUser },
                UserData = new SSettingsSync9ParamsUserInfo { ID = uidUser, CreateDate = new DateTime(2024, 1, 2, 0, 0, 0, DateTimeKind.Utc) },
                DeviceInfo = new SSettingsSync9DeviceInfo { DeviceID = uidDevice, DeviceModelID = "Pixel" },
            };
            // One linked Google sign-in is sent; the result must return exactly that one with its
            // OtherSystemUserID.
            clsParams.UserData.Authentications.Add(new SSettingsSync9UserAuthenticationInfo { Type = SettingsSync9AuthenticationTypesEnum.Google, OtherSystemUserID = "g-1" });

            SSettingsSync9Result clsResult = Send<SSettingsSync9Result>("GarviViaServerLogic1.CSettingsSync9UniqueRequest", clsParams, iMode);

            Assert.Equal(uidUser, clsResult.UserData.ID);
            // The create date sent is the one stored and returned; the server does not stamp its
            // own.
            Assert.Equal(new DateTime(2024, 1, 2), clsResult.UserData.CreateDate);
            Assert.Equal("g-1", Assert.Single(clsResult.UserData.Authentications).OtherSystemUserID);
            // The user's record lists exactly the syncing device, and the device record keeps its
            // model.
            Assert.Equal(uidDevice, Assert.Single(mclsServer.Store.UserGet(uidUser).DeviceIDs));
            Assert.Equal("Pixel", mclsServer.Store.DeviceGet(uidDevice).DeviceModelID);
            // Users and devices are each kept as "<guid>.json" under the data folder's users and
            // devices subfolders.
            Assert.True(File.Exists(Path.Combine(mstrDataFolder, "users", uidUser + ".json")));
            Assert.True(File.Exists(Path.Combine(mstrDataFolder, "devices", uidDevice + ".json")));
        }

        /// <summary>
        /// Signs in twice with the same Google ID but different default user IDs; both calls must
        /// resolve to the user created by the first.
        /// </summary>
        [Fact]
        public void TheSameSignInFindsTheSameUserFromAnotherDevice()
        {
            SAuthenticate3Params clsParams = new SAuthenticate3Params
            {
                ApplicationID = mguidApplicationID,
                AuthenticationData = new SAuthenticate3UserAuthenticationInfo { Type = Authenticate3AuthenticationTypesEnum.Google, OtherSystemUserID = "g-7", Email = "a@b.c" },
                DefaultUserData = new SAuthenticate3UserInfo { ID = Guid.NewGuid(), CreateDate = DateTime.UtcNow, IsActive = true },
            };
            SAuthenticate3Result clsFirst = Send<SAuthenticate3Result>("PGUserManager1.CAuthenticate3UniqueRequest", clsParams);
            Guid uidFirstDefault = clsParams.DefaultUserData.ID;
            // A new default ID stands for a second device that has no user yet.
            clsParams.DefaultUserData.ID = Guid.NewGuid();
            SAuthenticate3Result clsSecond = Send<SAuthenticate3Result>("PGUserManager1.CAuthenticate3UniqueRequest", clsParams);

            Assert.Equal(Authenticate3AuthenticateResultsEnum.Authenticated, clsFirst.ResultType);
            Assert.Equal(uidFirstDefault, clsFirst.UserData.ID);
            Assert.Equal(Authenticate3AuthenticateResultsEnum.Authenticated, clsSecond.ResultType);
            Assert.Equal(uidFirstDefault, clsSecond.UserData.ID);
            // The second default ID never becomes a user, because the existing sign-in wins.
            Assert.Null(mclsServer.Store.UserGet(clsParams.DefaultUserData.ID));
        }

        /// <summary>
        /// A login created with one password is refused with another: the first call registers the
        /// login and password, and the second changes only the password.
        /// </summary>
        [Fact]
        public void AnOwnAccountRefusesAWrongPassword()
        {
            SAuthenticate3Params clsParams = new SAuthenticate3Params
            {
                ApplicationID = mguidApplicationID,
                AuthenticationData = new SAuthenticate3UserAuthenticationInfo { Type = Authenticate3AuthenticationTypesEnum.PolyglotUser, PolyglotLogin = "ann", PolyglotPassword = "right" },
                DefaultUserData = new SAuthenticate3UserInfo { ID = Guid.NewGuid(), CreateDate = DateTime.UtcNow, IsActive = true },
            };
            // The result is ignored; this call only creates the account.
            Send<SAuthenticate3Result>("PGUserManager1.CAuthenticate3UniqueRequest", clsParams);
            clsParams.AuthenticationData.PolyglotPassword = "wrong";

            Assert.Equal(Authenticate3AuthenticateResultsEnum.AccessDenied, Send<SAuthenticate3Result>("PGUserManager1.CAuthenticate3UniqueRequest", clsParams).ResultType);
        }

        /// <summary>
        /// Links a Google user of another application to a synced user. A repeated link is reported
        /// and not added twice, and both sides of the link are stored.
        /// </summary>
        [Fact]
        public void LinkedUserAdd1LinksTheOtherApplicationsUserOnce()
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid(), uidOtherApplication = Guid.NewGuid();
            // The owner user must exist before the link is added, so it is synced first.
            SettingsSync(uidUser, uidDevice);
            SLinkedUserAdd1Params clsParams = new SLinkedUserAdd1Params
            {
                RequestInfo = new SClientRequestInfo2 { ApplicationID = mguidApplicationID, UserID = uidUser, DeviceID = uidDevice },
                LinkedUserApplicationID = uidOtherApplication,
                AuthenticationType = LinkedUserAdd1AuthenticationTypesEnum.Google,
                OtherSystemUserID = "g-child",
            };

            SLinkedUserAdd1Result clsFirst = Send<SLinkedUserAdd1Result>("PGUserManager1.CLinkedUserAdd1UniqueRequest", clsParams);
            // The same parameters again must give LinkedAlreadyExists.
            SLinkedUserAdd1Result clsSecond = Send<SLinkedUserAdd1Result>("PGUserManager1.CLinkedUserAdd1UniqueRequest", clsParams);
            // A later sync returns exactly one linked user, which shows the second call added
            // nothing.
            SSettingsSync9LinkedUser clsLink = Assert.Single(SettingsSync(uidUser, uidDevice).UserData.LinkedUsers);

            Assert.Equal(LinkedUserAdd1ResultsEnum.Success, clsFirst.ResultType);
            Assert.Equal(LinkedUserAdd1ResultsEnum.LinkedAlreadyExists, clsSecond.ResultType);
            Assert.Equal(clsFirst.LinkedUserID, clsLink.LinkedUserID);
            Assert.Equal(uidOtherApplication, clsLink.LinkedUserApplicationID);
            // The linked user's own record points back to the owner through LinkUserTo.
            Assert.Equal(uidUser, Assert.Single(mclsServer.Store.UserGet(clsFirst.LinkedUserID.Value).LinkUserTo).UserID);
        }

        /// <summary>
        /// The opposite direction to LinkedUserAdd1: the current user is linked under an owner from
        /// another application, seen as LinkUserTo on this user and LinkedUsers on the owner.
        /// </summary>
        [Fact]
        public void LinkUserTo1LinksTheCurrentUserToTheOwner()
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid(), uidOwnerApplication = Guid.NewGuid();
            SettingsSync(uidUser, uidDevice);
            SLinkUserTo1Result clsResult = Send<SLinkUserTo1Result>("PGUserManager1.CLinkUserTo1UniqueRequest", new SLinkUserTo1Params
            {
                RequestInfo = new SClientRequestInfo2 { ApplicationID = mguidApplicationID, UserID = uidUser, DeviceID = uidDevice },
                LinkedUserApplicationID = uidOwnerApplication,
                AuthenticationType = LinkUserTo1AuthenticationTypesEnum.Facebook,
                OtherSystemUserID = "f-parent",
            });

            // The UserTraceSuccess result is expected when the owner is found or created from the
            // Facebook ID.
            Assert.Equal(LinkUserTo1ResultsEnum.UserTraceSuccess, clsResult.ResultType);
            Assert.Equal(clsResult.LinkedUserID, Assert.Single(SettingsSync(uidUser, uidDevice).UserData.LinkUserTo).LinkedUserID);
            // The owner's record lists the current user, so the link is stored on both users.
            Assert.Equal(uidUser, Assert.Single(mclsServer.Store.UserGet(clsResult.LinkedUserID.Value).LinkedUsers).UserID);
        }

        /// <summary>
        /// Versions 9 and 10 of the main file exist; a client with no version must get only version
        /// 10. Of two requested files, only the one present on disk comes back.
        /// </summary>
        [Fact]
        public void ContentSync1SendsTheNewestMainFileAndContentFilesDownload1ItsFiles()
        {
            ContentFileWrite("CLsid_P16ru_Main_V_9.pbf2", FilesGroupGet(9, "CLsid_P16ru_Common_V_9.pbf2"));
            ContentFileWrite("CLsid_P16ru_Main_V_10.pbf2", FilesGroupGet(10, "CLsid_P16ru_Common_V_10.pbf2"));
            // Only the Common file of version 10 is on disk; version 9's listed file is never
            // written.
            ContentFileWrite("CLsid_P16ru_Common_V_10.pbf2", new byte[] { 1, 2, 3 });
            SContentSync1Params clsParams = new SContentSync1Params { RequestInfo = new SClientRequestInfo() };
            // ClientContentVersion null means the client has none of this content yet.
            clsParams.ClientContentVersions.Add(new SContentSync1ContentInfo { ContentShortID = "P16ru", ClientContentVersion = null, MinContentVersion = 1 });

            SContentSync1MainFileData clsMainFile = Assert.Single(Send<SContentSync1Result>("PGContentManager1.CContentSync1UniqueRequest", clsParams).ContentMainFiles);
            SContentFileDownload1Params clsDownloadParams = new SContentFileDownload1Params { RequestInfo = new SClientRequestInfo() };
            // The Lid_Missing file is never written, so the Assert.Single on the next line shows
            // that missing files are skipped, not returned empty.
            clsDownloadParams.Contents.Add(new SContentFileDownload1ParamsContentFiles { ContentShortID = "P16ru", ContentVersion = 10, Files = { "CLsid_P16ru_Common_V_10.pbf2", "CLsid_P16ru_Lid_Missing_V_10.pbf2" } });
            SContentFileDownload1ResultFileData clsFile = Assert.Single(Send<SContentFileDownload1Result>("PGContentManager1.CContentFilesDownload1UniqueRequest", clsDownloadParams).Files);

            Assert.Equal("CLsid_P16ru_Main_V_10.pbf2", clsMainFile.FileName);
            Assert.Equal(10, clsMainFile.ContentVersion);
            // The size is the sum of the group's file sizes: one file of size 3.
            Assert.Equal(3, clsMainFile.ContentSize);
            Assert.Equal(10, CSerializer.SerializedObjectGet<SFilesGroupData>(clsMainFile.FileBody, SerializationModesEnum.ProtoBufBinary2).Version);
            Assert.Equal(new byte[] { 1, 2, 3 }, clsFile.Body);
        }

        /// <summary>
        /// One main file of version 10 is tested against three client entries for the same content.
        /// Only client 9 with minimum 9 qualifies: client 10 is not older, and a minimum of 11 is
        /// above 10. Exactly one main file must come back.
        /// </summary>
        [Fact]
        public void AMainFileGoesOnlyWhenNewerThanTheClientsAndNotBelowItsMinimum()
        {
            ContentFileWrite("CLsid_P16ru_Main_V_10.pbf2", FilesGroupGet(10));
            SContentSync1Params clsParams = new SContentSync1Params { RequestInfo = new SClientRequestInfo() };
            clsParams.ClientContentVersions.Add(new SContentSync1ContentInfo { ContentShortID = "P16ru", ClientContentVersion = 9, MinContentVersion = 9 });
            clsParams.ClientContentVersions.Add(new SContentSync1ContentInfo { ContentShortID = "P16ru", ClientContentVersion = 10, MinContentVersion = 10 });
            // No client version and a minimum of 11: version 10 is too old for this client.
            clsParams.ClientContentVersions.Add(new SContentSync1ContentInfo { ContentShortID = "P16ru", ClientContentVersion = null, MinContentVersion = 11 });

            SContentSync1MainFileData clsMainFile = Assert.Single(Send<SContentSync1Result>("PGContentManager1.CContentSync1UniqueRequest", clsParams).ContentMainFiles);

            // The one file sent is version 10, which answers the first entry.
            Assert.Equal(10, clsMainFile.ContentVersion);
        }

        /// <summary>
        /// Serves application data from the content folder's ApplicationVersion files, mapping
        /// store products, product lists, the navigation tree and content minimums. It also checks
        /// last and oldest version from the two files present.
        /// </summary>
        [Fact]
        public void ApplicationVersionDataGet7ServesTheApplicationVersionDataOfTheContentFolder()
        {
            SClientApplicationVersionData clsData = new SClientApplicationVersionData { Version = "2.5.0", InternalCurrencyVersion = 2 };
            SClientStoreProductData clsProduct = new SClientStoreProductData { StoreProductID = "all_lessons", Caption = "All lessons", FunctionalityType = StoreProductFunctionalityTypesEnum.InApp, ContentShortID = "P16ru" };
            clsData.StoreProducts.Add(clsProduct.StoreProductID, clsProduct);
            SClientStoreProductsListData clsList = new SClientStoreProductsListData { Name = "main", Type = StoreProductsListTypesEnum.OrderedByUsage15Products };
            clsList.Items.Add(new SClientStoreProductsListItemData { ProductData = clsProduct, Position = 1 });
            clsData.StoreProductsLists.Add(clsList.Name, clsList);
            clsData.NavigationTree = new SClientNavigationTreeData();
            SClientNavigationTreeNodeData clsNode = new SClientNavigationTreeNodeData { Type = NavigationTreeNodeTypesEnum.GroupOfFilledNodes, Caption = "Courses" };
            clsNode.Nodes.Add(new SClientNavigationTreeNodeData { Type = NavigationTreeNodeTypesEnum.FilledNode, ContentShortID = "P16ru", StoreProductsList = clsList });
            clsData.NavigationTree.Nodes.Add(clsNode);
            clsData.Contents.Add(new SClientApplicationVersionContentData { ContentShortID = "P16ru", MinContentVersion = 10, ContentSize = 300 });
            // The data object is serialized by ContentFileWrite; its file name carries version 3.
            ContentFileWrite("ApplicationVersion_V_3.pbf2", clsData);
            // An older file with application version 2.4.0; the request below asks with 2.4.0 yet
            // must get the 2.5.0 data of the V_3 file.
            ContentFileWrite("ApplicationVersion_V_1.pbf2", new SClientApplicationVersionData { Version = "2.4.0" });

            SApplicationVersionDataGet7Result clsResult = Send<SApplicationVersionDataGet7Result>("PGApplicationManager1.CApplicationVersionDataGet7UniqueRequest",
                new SApplicationVersionDataGet7Params { RequestInfo = new SClientRequestInfo2(), ApplicationVersion = "2.4.0" });
            // LastApplicationVersionGet1 must see both files: 2.5.0 as last and 2.4.0 as oldest.
            SLastApplicationVersionGet1Result clsVersions = Send<SLastApplicationVersionGet1Result>("PGApplicationManager1.CLastApplicationVersionGet1UniqueRequest",
                new SLastApplicationVersionGet1Params { RequestInfo = new SClientRequestInfo(), ApplicationVersion = "2.4.0" });

            Assert.Equal("2.5.0", clsResult.ApplicationVersion);
            // The store product's InApp type comes back as the request's own enum value.
            Assert.Equal(ApplicationVersionDataGet7FunctionalityTypesEnum.InApp, Assert.Single(clsResult.StoreProducts).FunctionalityType);
            Assert.Equal("all_lessons", Assert.Single(Assert.Single(clsResult.StoreProductsLists).Items).ProductData.StoreProductID);
            SApplicationVersionDataGet7NavigationTreeNodeData clsResultNode = Assert.Single(Assert.Single(clsResult.NavigationTreeFirstLevelNodes).Nodes);
            Assert.Equal(ApplicationVersionDataGet7NavigationTreeNodeTypesEnum.FilledNode, clsResultNode.Type);
            Assert.Equal("main", clsResultNode.StoreProductsList.Name);
            Assert.Equal(10, Assert.Single(clsResult.Contents).MinContentVersion);
            // Neither ad settings nor reward video rules were written, yet both come back
            // non-null.
            Assert.NotNull(clsResult.AdSettings);
            Assert.NotNull(clsResult.RewardVideoRules);
            Assert.Equal("2.5.0", clsVersions.LastVersion);
            // With no critical versions in either file, the list is empty, not null.
            Assert.Equal("2.4.0", clsVersions.OldestVersion);
            Assert.Empty(clsVersions.CriticalVersions);
        }

        /// <summary>
        /// A file uploaded by one device is offered by FilesSync2 to another device of the same
        /// user and downloaded by its ID; an unrelated user is offered nothing.
        /// </summary>
        [Fact]
        public void FilesTransfer2StoresAFileThatFilesSync2HandsToTheUsersOtherDevice()
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid();
            SettingsSync(uidUser, uidDevice);
            // The name carries device, user, data kind and version in the
            // D_<device>_U_<user>_..._V_<n> form; here the version is 4.
            string strName = "D_" + uidDevice + "_U_" + uidUser + "_UserRoamingData_V_4.pbf2";
            SFilesTransfer2Params clsUpload = new SFilesTransfer2Params { UserID = uidUser, DeviceID = uidDevice };
            clsUpload.SendFiles.Add(new SFilesTransfer2FileData { Name = strName, Body = new byte[] { 7, 8 } });

            SFilesTransfer2FileData clsUploaded = Assert.Single(Send<SFilesTransfer2Result>("PGFileManager1.CFilesTransfer2UniqueRequest", clsUpload).UploadedFiles);
            // The syncing device is new and sends no file list, so the server offers every file it
            // holds for the user.
            SFilesSync2FileData clsOffered = Assert.Single(Send<SFilesSync2Result>("PGFileManager1.CFilesSync2UniqueRequest",
                new SFilesSync2Params { RequestInfo = new SClientRequestInfo2 { UserID = uidUser, DeviceID = Guid.NewGuid() } }).DownloadFiles);
            // Downloading is a second FilesTransfer2 call that lists file IDs instead of sending
            // bodies.
            SFilesTransfer2Params clsDownload = new SFilesTransfer2Params { UserID = uidUser, DeviceID = Guid.NewGuid() };
            clsDownload.DownloadFileIDs.Add(clsOffered.ID.Value);
            SFilesTransfer2FileData clsDownloaded = Assert.Single(Send<SFilesTransfer2Result>("PGFileManager1.CFilesTransfer2UniqueRequest", clsDownload).DownloadFiles);

            // The ID given at upload is the ID offered at sync.
            Assert.Equal(clsUploaded.ID, clsOffered.ID);
            Assert.Equal(strName, clsOffered.Name);
            Assert.Equal(2, clsOffered.Size);
            Assert.Equal(new byte[] { 7, 8 }, clsDownloaded.Body);
            // A different user ID sees none of the first user's files.
            Assert.Empty(Send<SFilesSync2Result>("PGFileManager1.CFilesSync2UniqueRequest",
                new SFilesSync2Params { RequestInfo = new SClientRequestInfo2 { UserID = Guid.NewGuid(), DeviceID = Guid.NewGuid() } }).DownloadFiles);
        }

        /// <summary>
        /// The server holds versions 10, 9 and 10 of files A, B and C, and the client reports 9, 10
        /// and 10. Compared as text, "10" sorts below "9", so only numeric comparison gives a
        /// download for A, an upload for B and nothing to move for C.
        /// </summary>
        [Fact]
        public void FilesSync2ComparesVersionsAsNumbers()
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid();
            SettingsSync(uidUser, uidDevice);
            string strPrefix = "D_" + uidDevice + "_U_" + uidUser + "_";
            SFilesTransfer2Params clsUpload = new SFilesTransfer2Params { UserID = uidUser, DeviceID = uidDevice };
            // One upload carries all three files, each with a one-byte body.
            foreach (string strName in new[] { "A_V_10.pbf2", "B_V_9.pbf2", "C_V_10.pbf2" })
            {
                clsUpload.SendFiles.Add(new SFilesTransfer2FileData { Name = strPrefix + strName, Body = new byte[] { 1 } });
            }
            Send<SFilesTransfer2Result>("PGFileManager1.CFilesTransfer2UniqueRequest", clsUpload);
            SFilesSync2Params clsParams = new SFilesSync2Params { RequestInfo = new SClientRequestInfo2 { UserID = uidUser, DeviceID = uidDevice } };
            clsParams.Files.Add(new SFilesSync2FileData { Name = strPrefix + "A_V_9.pbf2", Version = 9 });
            clsParams.Files.Add(new SFilesSync2FileData { Name = strPrefix + "B_V_10.pbf2", Version = 10 });
            clsParams.Files.Add(new SFilesSync2FileData { Name = strPrefix + "C_V_10.pbf2", Version = 10 });

            SFilesSync2Result clsResult = Send<SFilesSync2Result>("PGFileManager1.CFilesSync2UniqueRequest", clsParams);

            // Server 10 is above client 9, so A is downloaded.
            Assert.Equal(strPrefix + "A_V_10.pbf2", Assert.Single(clsResult.DownloadFiles).Name);
            // Client 10 is above server 9, so B is asked to upload.
            Assert.Equal(strPrefix + "B_V_10.pbf2", Assert.Single(clsResult.UploadFiles).Name);
            // Equal versions put C among files whose IDs the client lacks; it gets the server's ID
            // but no transfer.
            Assert.Equal(strPrefix + "C_V_10.pbf2", Assert.Single(clsResult.FileWithoutIDs).Name);
            Assert.All(clsResult.DownloadFiles.Concat(clsResult.UploadFiles).Concat(clsResult.FileWithoutIDs), clsFile => Assert.NotNull(clsFile.ID));
        }

        /// <summary>
        /// A message from messages.json goes to the user on every sync until the client sends back
        /// its ID with a receive date; after that it is not sent again, even with the report left
        /// out.
        /// </summary>
        [Fact]
        public void MessagesSync1DeliversAMessageUntilTheClientReportsItReceived()
        {
            Guid uidUser = Guid.NewGuid(), uidMessage = Guid.NewGuid();
            SettingsSync(uidUser, Guid.NewGuid());
            // The message's begin and end dates enclose the current time so it is active now, and
            // RepeatType "One" is read as the enum's One.
            File.WriteAllText(Path.Combine(mstrDataFolder, "messages.json"),
                "[{\"ID\":\"" + uidMessage + "\",\"BeginDate\":\"2020-01-01T00:00:00Z\",\"EndDate\":\"2999-01-01T00:00:00Z\",\"Caption\":\"Hello\",\"Text\":\"Welcome\",\"RepeatType\":\"One\"}]");
            SMessagesSync1Params clsParams = new SMessagesSync1Params { ApplicationID = mguidApplicationID, UserID = uidUser };

            SMessagesSync1ResultMessageData clsMessage = Assert.Single(Send<SMessagesSync1Result>("PGMessageManager1.CMessagesSync1UniqueRequest", clsParams).Messages);
            // The client reports the message as received.
            clsParams.Messages.Add(new SMessagesSync1ParamsMessageData { MessageID = uidMessage, ReceiveServerDate = DateTime.UtcNow });
            SMessagesSync1Result clsAfter = Send<SMessagesSync1Result>("PGMessageManager1.CMessagesSync1UniqueRequest", clsParams);

            Assert.Equal("Welcome", clsMessage.Text);
            Assert.Equal(MessagesSync1MessageRepeatTypesEnum.One, clsMessage.RepeatType);
            // The receipt is kept by the server: a fresh request with no reported messages still
            // gets none.
            Assert.Empty(clsAfter.Messages);
            Assert.Empty(Send<SMessagesSync1Result>("PGMessageManager1.CMessagesSync1UniqueRequest", new SMessagesSync1Params { ApplicationID = mguidApplicationID, UserID = uidUser }).Messages);
        }

        /// <summary>
        /// Five requests from a sync round go as one batch; each must get its own result, and with
        /// no data on the server the lists are empty.
        /// </summary>
        [Fact]
        public void ABatchOfTheSyncRoundsSmallRequestsGetsEveryAnswerAndEmptyLists()
        {
            SClientRequestInfo2 clsInfo = new SClientRequestInfo2 { ApplicationID = mguidApplicationID, UserID = Guid.NewGuid(), DeviceID = Guid.NewGuid() };
            List<SUniqueRequest> lstRequests = new List<SUniqueRequest>
            {
                RequestGet("GarviViaServerLogic1.CServerDateGet1UniqueRequest", null),
                RequestGet("GarviViaServerLogic1.CDebugParamsGet1UniqueRequest", new SDebugParamsGet1Params()),
                RequestGet("PGSpecialOfferManager1.CSpecialOffersGet4UniqueRequest", new SSpecialOffersGet4Params { RequestInfo = clsInfo }),
                RequestGet("PGNotificationManager1.CNotificationsGet1UniqueRequest", new SNotificationsGet1Params { RequestInfo = clsInfo }),
                RequestGet("PGRatingManager1.CRatingsGet1UniqueRequest", new SRatingsGet1Params { RequestInfo = clsInfo, OnlyActive = true }),
            };

            // Responses are sorted by the index of their request in lstRequests, so index 0 is the
            // date result, 1 the debug params, and so on, matching the casts below.
            List<object> lstResults = CRequestManager.UniqueRequestExecute(ServerURL, TimeSpan.FromSeconds(30), SerializationModesEnum.ProtoBufBinary2, true, lstRequests)
                .OrderBy(clsResponse => lstRequests.IndexOf((SUniqueRequest)clsResponse.Request)).Select(clsResponse => clsResponse.Result).ToList();

            // Five results for five requests: none is dropped from the batch.
            Assert.Equal(5, lstResults.Count);
            Assert.InRange(((SServerDateGet1Result)lstResults[0]).ServerDate, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            Assert.Empty(((SDebugParamsGet1Result)lstResults[1]).DebugParams);
            Assert.Empty(((SSpecialOffersGet4Result)lstResults[2]).SpecialOffers);
            Assert.Empty(((SNotificationsGet1Result)lstResults[3]).SimpleNotifications);
            Assert.Empty(((SRatingsGet1Result)lstResults[4]).Ratings);
        }

        /// <summary>
        /// A batch holding an unknown class, a known class given the wrong params type, and a good
        /// request. The package must not fail as a whole: bad requests go to Faulty, keyed by their
        /// request, and the good one to Successful.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task AFailingRequestComesBackAsTheServersException()
        {
            SUniqueRequest clsRequest = RequestGet("PGNoSuchManager1.CNoSuchUniqueRequest", new SDebugParamsGet1Params());
            // SettingsSync9 is given SDebugParamsGet1Params instead of its own params type, so it
            // must fail.
            SUniqueRequest clsWrongParams = RequestGet("GarviViaServerLogic1.CSettingsSync9UniqueRequest", new SDebugParamsGet1Params());
            SUniqueRequest clsGood = RequestGet("GarviViaServerLogic1.CServerDateGet1UniqueRequest", null);

            // The timeout is null here, and the three requests are passed as separate arguments.
            SUniqueRequestPackageResponse clsResponse = await CRequestManager.AsyncUniqueRequestExecute(ServerURL, null, SerializationModesEnum.ProtoBufBinary2, clsRequest, clsWrongParams, clsGood);

            // No exception for the whole package, since the failures are reported per request.
            Assert.Null(clsResponse.Exception);
            Assert.Contains("PGNoSuchManager1.CNoSuchUniqueRequest", clsResponse.Faulty[clsRequest].Message);
            Assert.True(clsResponse.Faulty.ContainsKey(clsWrongParams));
            Assert.IsType<SServerDateGet1Result>(clsResponse.Successful[clsGood].Result);
        }

        /// <summary>
        /// Install info saved for a device lands in installs/&lt;device&gt;.json with the
        /// advertising ID and a dictionary of params.
        /// </summary>
        [Fact]
        public void InstallInfoSave1KeepsTheInstallInfoOfTheDevice()
        {
            Guid uidDevice = Guid.NewGuid();
            SInstallInfoSave1Params clsParams = new SInstallInfoSave1Params { RequestInfo = new SClientRequestInfo { DeviceID = uidDevice }, InstallInfoAdvertisingID = "ad-1" };
            clsParams.InstallInfoParams.Add(new SInstallInfoSave1ParamsInstallParamData { ParamName = "utm_source", ParamValue = "shop" });

            Assert.Null(Send<object>("GarviViaServerLogic1.CInstallInfoSave1UniqueRequest", clsParams));
            // The test reads the stored record straight from the server's Store by relative path.
            SInstallRecord clsRecord = mclsServer.Store.DataGet<SInstallRecord>(Path.Combine("installs", uidDevice + ".json"));

            Assert.Equal("ad-1", Assert.Single(clsRecord.InstallInfos).AdvertisingID);
            Assert.Equal("shop", clsRecord.InstallInfos[0].Params["utm_source"]);
        }

        /// <summary>
        /// Three users report one rating with values 5, 30 and 12. Each value is split into two
        /// items, (value − 1) and 1, so the server must sum them. For the third user the value is
        /// 12 among 3 users, and 1 user (the one with 5) is below it.
        /// </summary>
        [Fact]
        public void RatingCurrentValueGet1RanksTheUserAmongTheUsersOfTheRating()
        {
            Guid uidRating = Guid.NewGuid();
            Guid[] arrUsers = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            long[] arrValues = { 5, 30, 12 };
            for (int i = 0; i < arrUsers.Length; i++)
            {
                SettingsSync(arrUsers[i], Guid.NewGuid());
                SRatingsSync1Params clsSync = new SRatingsSync1Params { RequestInfo = new SClientRequestInfo2 { UserID = arrUsers[i] } };
                SRatingsSync1RatingData clsRating = new SRatingsSync1RatingData { RatingID = uidRating };
                // E.g. 12 is sent as items 11 and 1; both are saved, as the Equal(2, …) check
                // shows.
                clsRating.RatingItems.Add(new SRatingsSync1RatingItemData { ID = Guid.NewGuid(), Value = arrValues[i] - 1 });
                clsRating.RatingItems.Add(new SRatingsSync1RatingItemData { ID = Guid.NewGuid(), Value = 1 });
                clsSync.Ratings.Add(clsRating);
                Assert.Equal(2, Send<SRatingsSync1Result>("PGRatingManager1.CRatingsSync1UniqueRequest", clsSync).SavedRatingItems.Count);
            }
            SRatingCurrentValueGet1Params clsParams = new SRatingCurrentValueGet1Params { RequestInfo = new SClientRequestInfo2 { UserID = arrUsers[2] } };
            clsParams.Ratings.Add(new SRatingCurrentValueGet1ParamsRatingData { RatingID = uidRating });

            SRatingCurrentValueGet1ResultRatingData clsResult = Assert.Single(Send<SRatingCurrentValueGet1Result>("PGRatingManager1.CRatingCurrentValueGet1UniqueRequest", clsParams).Ratings);

            Assert.Equal(12, clsResult.RatingCurrentValue);
            Assert.Equal(3, clsResult.AllUserRatingsCount);
            // Only the 5 is below 12; 30 is above it.
            Assert.Equal(1, clsResult.UserRatingsLessCurrentValue);
        }

        /// <summary>
        /// A user with no reported sessions has zero coins, so a price of 50 is short by all 50 and
        /// nothing is stored.
        /// </summary>
        [Fact]
        public void PurchaseCreate3RefusesWithoutEarnedCoins()
        {
            Guid uidUser = Guid.NewGuid();
            SettingsSync(uidUser, Guid.NewGuid());

            SPurchaseCreate3Result clsResult = LessonBuy(uidUser, Guid.NewGuid(), 50);

            Assert.Equal(PurchaseCreate3Result.NOT_ENOUGH_INTERNAL_CURRENCY, clsResult.Result);
            // The full price is short because the balance is 0.
            Assert.Equal(50, clsResult.NotEnoughInternalCurrency);
            Assert.Empty(mclsServer.Store.UserGet(uidUser).Purchases);
        }

        /// <summary>
        /// Balance = what sessions earned − what was spent. Session 1 first reports 30+10 and then
        /// 40+10, and only the later total counts; session 2 adds 20. That gives 50 + 20 = 70.
        /// Buying for 45 leaves 25, and a second lesson at 40 is short by 15.
        /// </summary>
        [Fact]
        public void TheCoinBalanceIsWhatTheSessionsEarnedLessWhatTheUserSpent()
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid(), uidSession = Guid.NewGuid(), uidLesson = Guid.NewGuid();
            SettingsSync(uidUser, uidDevice, SessionGet(uidSession, 30, 10), SessionGet(Guid.NewGuid(), 20, 0));
            // The same session reported again with its grown total counts once.
            SettingsSync(uidUser, uidDevice, SessionGet(uidSession, 40, 10));

            // Spends 45 of 70, leaving 25.
            SPurchaseCreate3Result clsFirst = LessonBuy(uidUser, uidLesson, 45);
            SPurchaseCreate3Result clsAgain = LessonBuy(uidUser, uidLesson, 45);
            // 40 − 25 = 15 short, which also shows the ALREADY_CREATED call took no coins.
            SPurchaseCreate3Result clsSecond = LessonBuy(uidUser, Guid.NewGuid(), 40);

            Assert.Equal(PurchaseCreate3Result.SUCCESS, clsFirst.Result);
            Assert.Equal(45, clsFirst.PurchaseData.InternalCurrencySum);
            Assert.Equal(uidLesson, clsFirst.PurchaseData.ContentItemID);
            Assert.Equal(PurchaseCreate3Result.ALREADY_CREATED, clsAgain.Result);
            Assert.Equal(PurchaseCreate3Result.NOT_ENOUGH_INTERNAL_CURRENCY, clsSecond.Result);
            // Exactly one purchase is stored, paid in coins.
            Assert.Equal(15, clsSecond.NotEnoughInternalCurrency);
            Assert.Equal(PurchaseSync8PurchaseSourceTypesEnum.InternalCurrency, Assert.Single(mclsServer.Store.UserGet(uidUser).Purchases.Values).SourceType);
        }

        /// <summary>
        /// A store purchase sent by the client is kept and gets a server update date. A purchase ID
        /// the server never had comes back marked deleted. A session's activity is accounted and
        /// taken from the purchased game time.
        /// </summary>
        [Fact]
        public void PurchaseSync8KeepsTheStorePurchasesAndAccountsTheSessions()
        {
            Guid uidUser = Guid.NewGuid(), uidDevice = Guid.NewGuid(), uidStorePurchase = Guid.NewGuid(), uidUnknown = Guid.NewGuid(), uidSession = Guid.NewGuid();
            SettingsSync(uidUser, uidDevice);
            SPurchaseSync8Params clsParams = new SPurchaseSync8Params { RequestInfo = new SClientRequestInfo { ApplicationID = mguidApplicationID, UserID = uidUser, DeviceID = uidDevice } };
            clsParams.Purchases.Add(new SPurchaseSync8PurchaseData { ID = uidStorePurchase, ClientLastUpdateDate = DateTime.UtcNow, PurchaseDate = DateTime.UtcNow.AddHours(-2), IsActive = true,
                SourceType = PurchaseSync8PurchaseSourceTypesEnum.GoogleStore, StoreProductID = "game_time", StorePurchaseID = "GPA.1", GameTime = TimeSpan.FromHours(3), FunctionalityType = PurchaseSync8FunctionalityTypesEnum.GameTime });
            // Only an ID and a server date: this purchase is unknown to the server.
            clsParams.Purchases.Add(new SPurchaseSync8PurchaseData { ID = uidUnknown, ServerLastUpdateDate = DateTime.UtcNow });
            clsParams.Sessions.Add(new SPurchaseSync8ParamsSessionData { ID = uidSession, BeginDate = DateTime.UtcNow.AddHours(-1), LastUpdateDate = DateTime.UtcNow, ActivityDuration = TimeSpan.FromMinutes(40) });

            SPurchaseSync8Result clsResult = Send<SPurchaseSync8Result>("PGPurchaseManager1.CPurchaseSync8UniqueRequest", clsParams);

            SPurchaseSync8PurchaseData clsKept = Assert.Single(clsResult.Purchases, clsPurchase => clsPurchase.ID == uidStorePurchase);
            Assert.Equal("GPA.1", clsKept.StorePurchaseID);
            Assert.NotNull(clsKept.ServerLastUpdateDate);
            // The unknown purchase is answered as deleted and not dropped.
            Assert.True(Assert.Single(clsResult.Purchases, clsPurchase => clsPurchase.ID == uidUnknown).IsDeleted);
            Assert.Equal(TimeSpan.FromMinutes(40), Assert.Single(clsResult.AccountedSessions).AccountedActivityDuration);
            // 3 hours bought = 180 minutes, less the 40 minutes of the accounted session = 140.
            Assert.Equal(TimeSpan.FromMinutes(140), clsResult.UserGameTime);
            Assert.Equal("game_time", mclsServer.Store.UserGet(uidUser).Purchases[uidStorePurchase].StoreProductID);
        }

        /// <summary>
        /// Promo codes come only from promocodes.json in the data folder. Before the file exists
        /// the code is NotFound. Afterwards a lowercase code with spaces matches, and the
        /// one-consumer limit refuses a second user.
        /// </summary>
        [Fact]
        public void PromoCodeCheck3KnowsOnlyTheCodesOfTheDataFolderAndTheirLimit()
        {
            Guid uidFirst = Guid.NewGuid(), uidSecond = Guid.NewGuid();
            SettingsSync(uidFirst, Guid.NewGuid());
            SettingsSync(uidSecond, Guid.NewGuid());
            // No promocodes.json has been written yet at this point.
            Assert.Equal(PromoCodeCheck3ResultTypesEnum.NotFound, Send<SPromoCodeCheck3Result>("PGPromoCodeManager1.CPromoCodeCheck3UniqueRequest", new SPromoCodeCheck3Params { UserID = uidFirst, PromoCode = "SPRING" }).ResultType);
            File.WriteAllText(Path.Combine(mstrDataFolder, "promocodes.json"),
                "[{\"ID\":\"" + Guid.NewGuid() + "\",\"Code\":\"SPRING\",\"Type\":\"NCustomersAccessStoreProduct\",\"MaxConsumersCount\":1,\"StoreProducts\":[{\"OldStoreProductID\":\"all\",\"NewStoreProductID\":\"all_half\"}]}]");

            // " spring " is lowercase and padded, yet it must match "SPRING".
            SPromoCodeCheck3Result clsFirst = Send<SPromoCodeCheck3Result>("PGPromoCodeManager1.CPromoCodeCheck3UniqueRequest", new SPromoCodeCheck3Params { UserID = uidFirst, PromoCode = " spring " });
            SPromoCodeCheck3Result clsSecond = Send<SPromoCodeCheck3Result>("PGPromoCodeManager1.CPromoCodeCheck3UniqueRequest", new SPromoCodeCheck3Params { UserID = uidSecond, PromoCode = "SPRING" });

            Assert.Equal(PromoCodeCheck3ResultTypesEnum.OK, clsFirst.ResultType);
            Assert.Equal("all_half", Assert.Single(clsFirst.PromoCodeData.StoreProducts).NewStoreProductID);
            // MaxConsumersCount 1 was used up by the first user, so the second user gets
            // ReachConsumersMaxCount.
            Assert.Equal(PromoCodeCheck3ResultTypesEnum.ReachConsumersMaxCount, clsSecond.ResultType);
        }

        /// <summary>
        /// An error report and a file system error are each appended to a log file: errors.log gets
        /// one JSON line with message, parameters and exception, and filesystem.log gets the file
        /// path.
        /// </summary>
        [Fact]
        public void ErrorReportsAndFileSystemErrorsAreAppendedToTheLogs()
        {
            CException clsException = CExceptionService.SystemExceptionCreate("Lesson file broken");
            SError clsError = new SError { Message = "Lesson file broken", Time = DateTime.UtcNow, IsProtoBuf2Serialization = true,
                ExceptionBinary = CSerializer.ObjectSerialize(CExceptionService.ExceptionInfoGet(clsException), SerializationModesEnum.ProtoBuf2, null) };
            clsError.Parameters.Add(ELMetadataDecl1.ELParamTypesEnum.ErrorType, new SErrorParam(ELMetadataDecl1.ELParamTypesEnum.ErrorType, "Crash"));
            SFileSystemExceptionsSendParams clsFileErrors = new SFileSystemExceptionsSendParams { UserID = Guid.NewGuid() };
            clsFileErrors.FileSystemExceptions.Add(new SFileSystemException { Date = DateTime.UtcNow, FilePath = "D_x_U_y_UserRoamingData_V_2.pbf2" });

            // The error is sent straight to "ELManager1.CUniqueLogic" in ProtoBuf2 mode, bypassing
            // Send and its default mode.
            CRequestManager.UniqueRequestExecute(ServerURL, TimeSpan.FromSeconds(30), "ELManager1", "ELManager1.CUniqueLogic", null, clsError, SerializationModesEnum.ProtoBuf2, true);
            Send<object>("GarviViaServerLogic1.CFileSystemExceptionsSendUniqueRequest", clsFileErrors);

            // Single() needs errors.log to hold exactly one line, and that line is parsed as JSON.
            JObject clsLogged = JObject.Parse(File.ReadAllLines(Path.Combine(mstrDataFolder, "logs", "errors.log")).Single());
            Assert.Equal("Lesson file broken", (string)clsLogged["Message"]);
            Assert.Equal("Crash", (string)clsLogged["Parameters"]["ErrorType"]);
            Assert.Equal("Lesson file broken", (string)clsLogged["Exception"]["Message"]);
            Assert.Contains("UserRoamingData_V_2", File.ReadAllText(Path.Combine(mstrDataFolder, "logs", "filesystem.log")));
        }

        /// <summary>
        /// Checks the endpoints that are not request classes: an install referrer post, a debug log
        /// post, and the Apple sign-in page, which redirects back with a token carrying the nonce
        /// and email.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task ThePlainPostsAreKeptAndTheAppleSignInComesBackWithTheNonce()
        {
            using HttpClient clsClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            // The referrer object is serialized, compressed and posted to the base URL, with the
            // request type and install details in the query string.
            SReferrerTrack clsTrack = new SReferrerTrack { AdvertisingID = "ad-9", ReferrerData = "utm_source=shop", AppVersion = new SVersion("1.2.3.4") };
            HttpResponseMessage clsTrackResponse = await clsClient.PostAsync(mclsServer.BaseURL + "?type=androidInstallTrack&package=app&version=1.2.3&id=ad-9&limit=False",
                new ByteArrayContent(CZip.DataCompress(clsTrack.ObjectSerialize(), true)));
            // The log body is compressed plain UTF-8 text; it must show up in logs/debug.log.
            HttpResponseMessage clsLogResponse = await clsClient.PostAsync(mclsServer.BaseURL + "Polyglot/log.vax", new ByteArrayContent(CZip.DataCompress(Encoding.UTF8.GetBytes("stack line"), false)));
            // Without an email the server returns a page whose form has an email field.
            HttpResponseMessage clsPage = await clsClient.GetAsync(ServerURL + "applesignin_auth.vax?state=s1&nonce=n1_app");
            // With an email the server answers with a redirect, which is visible because
            // AllowAutoRedirect is off.
            HttpResponseMessage clsRedirect = await clsClient.GetAsync(ServerURL + "applesignin_auth.vax?state=s1&nonce=n1_app&email=ann%40example.org");

            Assert.Equal(HttpStatusCode.OK, clsTrackResponse.StatusCode);
            Assert.Equal("ad-9", Assert.Single(mclsServer.Store.DataGet<List<SReferrerTrackRecord>>(Path.Combine("installs", "referrers.json"))).AdvertisingID);
            Assert.Equal(HttpStatusCode.OK, clsLogResponse.StatusCode);
            Assert.Contains("stack line", File.ReadAllText(Path.Combine(mstrDataFolder, "logs", "debug.log")));
            Assert.Contains("name=\"email\"", await clsPage.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.Redirect, clsRedirect.StatusCode);
            string strLocation = clsRedirect.Headers.Location.OriginalString;
            Assert.StartsWith("signinwithapple", strLocation);
            // The token follows "id_token=", and its second dot-separated part is the payload. The
            // URL-safe '-' and '_' are turned back into '+' and '/' for Convert.FromBase64String.
            string strPayload = strLocation.Split("id_token=")[1].Split('.')[1].Replace('-', '+').Replace('_', '/');
            // Base64 needs a length that is a multiple of 4: a length of 10 gives 10 % 4 = 2, so
            // (4 − 2) % 4 = 2 '=' are added; a length of 12 gives (4 − 0) % 4 = 0.
            JObject clsPayload = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(strPayload.PadRight(strPayload.Length + (4 - strPayload.Length % 4) % 4, '='))));
            Assert.Equal("n1_app", (string)clsPayload["nonce"]);
            Assert.Equal("ann@example.org", (string)clsPayload["email"]);
            // The subject claim must be present and non-empty.
            Assert.False(string.IsNullOrEmpty((string)clsPayload["sub"]));
        }
    }
}
