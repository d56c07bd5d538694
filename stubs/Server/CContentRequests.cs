// Stands in for the app's own server: courses and application versions - PGContentManager1
// (ContentSync1: a course's main file when the server's version is newer than the client's;
// ContentFilesDownload1: file bodies by name) and PGApplicationManager1 (LastApplicationVersionGet1,
// ApplicationVersionDataGet7), all served from <data>/content (CContentStore). The Get7 result is the
// ApplicationVersion data the folder holds, taken apart the way 061 CApplicationVersionDataGetRequestLogic
// puts it together again.
using System;
using System.Collections.Generic;
using System.Linq;
using PGApplicationDecl1;
using PGContentDataDecl1;
using PGContentDecl1;

namespace Server
{
	internal sealed class CContentRequests
	{
		private readonly CStore mclsStore;

		private CContentRequests(CStore iStore)
		{
			mclsStore = iStore;
		}

		public static void Register(CRequestDispatcher iDispatcher, CStore iStore)
		{
			CContentRequests clsRequests = new CContentRequests(iStore);
			iDispatcher.Register<SContentSync1Params>("PGContentManager1.CContentSync1UniqueRequest", clsRequests.ContentSync1);
			iDispatcher.Register<SContentFileDownload1Params>("PGContentManager1.CContentFilesDownload1UniqueRequest", clsRequests.ContentFilesDownload1);
			iDispatcher.Register<SLastApplicationVersionGet1Params>("PGApplicationManager1.CLastApplicationVersionGet1UniqueRequest", clsRequests.LastApplicationVersionGet1);
			iDispatcher.Register<SApplicationVersionDataGet7Params>("PGApplicationManager1.CApplicationVersionDataGet7UniqueRequest", clsRequests.ApplicationVersionDataGet7);
		}

		/// <summary>
		/// The server's version goes to the client when it is at least the version the client needs
		/// (MinContentVersion) and newer than the one it has (none: it has no such course yet).
		/// </summary>
		public static bool MainFileNeeded(long iServerVersion, long? iClientVersion, long iMinContentVersion)
		{
			return iServerVersion >= iMinContentVersion && (iClientVersion == null || iServerVersion > iClientVersion.Value);
		}

		private object ContentSync1(SContentSync1Params iParams)
		{
			SContentSync1Result clsResult = new SContentSync1Result();
			foreach (SContentSync1ContentInfo clsInfo in iParams.ClientContentVersions)
			{
				SContentMainFile clsMainFile = mclsStore.Content.LatestMainFileGet(clsInfo.ContentShortID);
				if (clsMainFile != null && MainFileNeeded(clsMainFile.Version, clsInfo.ClientContentVersion, clsInfo.MinContentVersion))
				{
					clsResult.ContentMainFiles.Add(new SContentSync1MainFileData
					{
						ContentShortID = clsInfo.ContentShortID,
						ContentVersion = clsMainFile.Version,
						FileName = clsMainFile.Name,
						FileBody = System.IO.File.ReadAllBytes(clsMainFile.Path),
						ContentSize = mclsStore.Content.FilesGroupGet(clsMainFile).Files.Values.Sum(clsFile => clsFile.Size),
					});
				}
			}
			return clsResult;
		}

		/// <summary>The asked files that the server holds; the client asks again for what is missing and stops at an empty answer.</summary>
		private object ContentFilesDownload1(SContentFileDownload1Params iParams)
		{
			SContentFileDownload1Result clsResult = new SContentFileDownload1Result();
			foreach (SContentFileDownload1ParamsContentFiles clsContent in iParams.Contents)
			{
				foreach (string strName in clsContent.Files)
				{
					byte[] arrBody = mclsStore.Content.FileBodyGet(strName);
					if (arrBody != null)
					{
						clsResult.Files.Add(new SContentFileDownload1ResultFileData { ContentShortID = clsContent.ContentShortID, ContentVersion = clsContent.ContentVersion, Name = strName, Body = arrBody });
					}
				}
			}
			return clsResult;
		}

		/// <summary>The newest and the oldest application version the server has data for; no critical versions.</summary>
		private object LastApplicationVersionGet1(SLastApplicationVersionGet1Params iParams)
		{
			List<string> lstVersions = mclsStore.Content.ApplicationVersionsGet().Select(clsData => clsData.Version).Where(strVersion => strVersion != null)
				.OrderBy(strVersion => Version.TryParse(strVersion, out Version clsVersion) ? clsVersion : new Version()).ToList();
			return new SLastApplicationVersionGet1Result { LastVersion = lstVersions.LastOrDefault(), OldestVersion = lstVersions.FirstOrDefault() };
		}

		private object ApplicationVersionDataGet7(SApplicationVersionDataGet7Params iParams)
		{
			SClientApplicationVersionData clsData = mclsStore.Content.ApplicationVersionsGet().FirstOrDefault();
			if (clsData == null)
			{
				throw new InvalidOperationException("The server holds no ApplicationVersion data (content/ApplicationVersion_V_<n>.pbf2).");
			}
			SApplicationVersionDataGet7Result clsResult = new SApplicationVersionDataGet7Result
			{
				ApplicationVersion = clsData.Version,
				InternalCurrencyVersion = clsData.InternalCurrencyVersion,
				AdSettings = new SApplicationVersionDataGet7AdSettings(),
				RewardVideoRules = new SApplicationVersionDataGet7RewardVideoRules(),
			};
			Dictionary<string, SApplicationVersionDataGet7StoreProductData> dicProducts = new Dictionary<string, SApplicationVersionDataGet7StoreProductData>();
			foreach (SClientStoreProductData clsProduct in clsData.StoreProducts.Values)
			{
				SApplicationVersionDataGet7StoreProductData clsResultProduct = new SApplicationVersionDataGet7StoreProductData
				{
					StoreProductID = clsProduct.StoreProductID,
					Caption = clsProduct.Caption,
					StoreProductTitle = clsProduct.StoreProductTitle,
					StoreProductDescription = clsProduct.StoreProductDescription,
					IsConsumable = clsProduct.IsConsumable,
					IsSubscription = clsProduct.IsSubscription,
					FunctionalityType = CEnumMap.Map<ApplicationVersionDataGet7FunctionalityTypesEnum>(clsProduct.FunctionalityType),
					ContentShortID = clsProduct.ContentShortID,
					PricePrefix = clsProduct.PricePrefix,
					PriceSuffix = clsProduct.PriceSuffix,
				};
				dicProducts.Add(clsResultProduct.StoreProductID, clsResultProduct);
				clsResult.StoreProducts.Add(clsResultProduct);
			}
			Dictionary<string, SApplicationVersionDataGet7StoreProductsListData> dicLists = new Dictionary<string, SApplicationVersionDataGet7StoreProductsListData>();
			foreach (SClientStoreProductsListData clsList in clsData.StoreProductsLists.Values)
			{
				SApplicationVersionDataGet7StoreProductsListData clsResultList = new SApplicationVersionDataGet7StoreProductsListData
				{
					Name = clsList.Name,
					Type = CEnumMap.Map<ApplicationVersionDataGet7StoreProductsListTypesEnum>(clsList.Type),
					PurchasePageCaption = clsList.PurchasePageCaption,
					PurchasePageDescription = clsList.PurchasePageDescription,
					PurchasePageBuyButtonCaption = clsList.PurchasePageBuyButtonCaption,
					OtherPageBuyButtonCaption = clsList.OtherPageBuyButtonCaption,
				};
				foreach (SClientStoreProductsListItemData clsItem in clsList.Items)
				{
					clsResultList.Items.Add(new SApplicationVersionDataGet7StoreProductsListItemData { Position = clsItem.Position, ProductData = dicProducts[clsItem.ProductData.StoreProductID] });
				}
				dicLists.Add(clsResultList.Name, clsResultList);
				clsResult.StoreProductsLists.Add(clsResultList);
			}
			if (clsData.NavigationTree != null)
			{
				foreach (SClientNavigationTreeNodeData clsNode in clsData.NavigationTree.Nodes)
				{
					clsResult.NavigationTreeFirstLevelNodes.Add(NodeGet(clsNode, dicLists));
				}
			}
			foreach (SClientApplicationVersionContentData clsContent in clsData.Contents)
			{
				clsResult.Contents.Add(new SApplicationVersionDataGet7ContentData { ContentShortID = clsContent.ContentShortID, MinContentVersion = clsContent.MinContentVersion, ContentSize = clsContent.ContentSize });
			}
			if (clsData.AdSettings != null)
			{
				clsResult.AdSettings.FullScreenBannerTimeInterval = clsData.AdSettings.FullScreenBannerTimeInterval;
				clsResult.AdSettings.FullScreenBannerMinDictionaryTasksCount = clsData.AdSettings.FullScreenBannerMinDictionaryTasksCount;
				clsResult.AdSettings.FullScreenBannerMinQuestionTasksCount = clsData.AdSettings.FullScreenBannerMinQuestionTasksCount;
				clsResult.AdSettings.BuyMessageShowAfterAdsShowCount = clsData.AdSettings.BuyMessageShowAfterAdsShowCount;
			}
			if (clsData.RewardVideoRules != null)
			{
				clsResult.RewardVideoRules.MinErrorsForRewardedVideo = clsData.RewardVideoRules.MinErrorsForRewardedVideo;
				clsResult.RewardVideoRules.MaxErrorsForRewardedVideo = clsData.RewardVideoRules.MaxErrorsForRewardedVideo;
				clsResult.RewardVideoRules.MinQuestionsForRewardedVideo = clsData.RewardVideoRules.MinQuestionsForRewardedVideo;
				clsResult.RewardVideoRules.MaxQuestionsForRewardedVideo = clsData.RewardVideoRules.MaxQuestionsForRewardedVideo;
				foreach (SRewardVideoRule clsRule in clsData.RewardVideoRules.Rules)
				{
					clsResult.RewardVideoRules.Rules.Add(new SApplicationVersionDataGet7RewardVideoRule { MinCount = clsRule.MinCount, MaxCount = clsRule.MaxCount, InternalCurrencyReward = clsRule.InternalCurrencyReward });
				}
			}
			foreach (SClientInternalCurrencyWeightCoefficient clsCoefficient in clsData.InternalCurrencyWeightCoefficients)
			{
				clsResult.InternalCurrencyWeightCoefficients.Add(new SApplicationVersionDataGet7ClientInternalCurrencyWeightCoefficient
				{
					InternalCurrencyVersion = clsCoefficient.InternalCurrencyVersion,
					AnswerInternalCurrencyWeightCoefficient = clsCoefficient.AnswerInternalCurrencyWeightCoefficient,
					RewardVideoInternalCurrencyWeightCoefficient = clsCoefficient.RewardVideoInternalCurrencyWeightCoefficient,
				});
			}
			return clsResult;
		}

		private static SApplicationVersionDataGet7NavigationTreeNodeData NodeGet(SClientNavigationTreeNodeData iNode, Dictionary<string, SApplicationVersionDataGet7StoreProductsListData> iLists)
		{
			SApplicationVersionDataGet7NavigationTreeNodeData clsResult = new SApplicationVersionDataGet7NavigationTreeNodeData
			{
				Type = CEnumMap.Map<ApplicationVersionDataGet7NavigationTreeNodeTypesEnum>(iNode.Type),
				Caption = iNode.Caption,
				Position = iNode.Position,
				ContentShortID = iNode.ContentShortID,
				StoreProductsList = iNode.StoreProductsList == null ? null : iLists[iNode.StoreProductsList.Name],
			};
			foreach (SClientNavigationTreeNodeData clsChild in iNode.Nodes)
			{
				clsResult.Nodes.Add(NodeGet(clsChild, iLists));
			}
			return clsResult;
		}
	}
}
