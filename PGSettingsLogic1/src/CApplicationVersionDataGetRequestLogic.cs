/*
 * Builds the request that asks the server for application version data, then converts the server's
 * result into an SClientApplicationVersionData and passes it to CNewSettingsLogic for saving.
 * RequestGet fills the parameters from the device, the user and the current application version.
 * The caller sends that request and later passes the response result to ResponseResultApply. The
 * conversion order matters: products come first so that product lists can look them up by
 * StoreProductID, and lists come before the navigation tree so that ClientNodeGet can look them up
 * by name. Each method runs its body in a try and hands any caught exception, along with the
 * argument names and values, to CExceptionService.AfterBodyProcess.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using CALTARIOClientLibraryDecl1;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGApplicationDecl1;
using PGContentDataDecl1;

namespace PGSettingsLogic1
{
	internal static class CApplicationVersionDataGetRequestLogic
	{
		public static SUniqueRequest RequestGet(SApplicationData iApplicationData, SUserData iUserData)
		{
			// _localizedCallStack pairs each argument name with its value so that AfterBodyProcess
			// receives them along with any exception caught below; result stays null if the body
			// throws before the request object is created.
			object[,] _localizedCallStack = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iUserData), iUserData } }; System.Type _callerType = typeof(CApplicationVersionDataGetRequestLogic); string _callerMember = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)"; SUniqueRequest result = null; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, _callerType, _callerMember, out exception); 
			SApplicationVersionDataGet7Params requestParams = new SApplicationVersionDataGet7Params();
			// iApplicationData and iUserData must be non-null here, otherwise the
			// NullReferenceException lands in the catch below and no request is returned.
			requestParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID);
			// ApplicationVersionData must also be non-null; the server receives the client's
			// current version and answers with data for that version.
			requestParams.ApplicationVersion = iApplicationData.ApplicationVersionData.Version;
			// Inactive content versions are requested only in Debug runtime mode; every other
			// RuntimeModesEnum value gets false.
			if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
			{
				requestParams.WithInactiveContentVersions = true;
			}
			else
			{
				requestParams.WithInactiveContentVersions = false;
			}

			// The server selects its handler from the assembly name and class name strings, and
			// each call gets its own fresh RequestID.
			result = new SUniqueRequest();
			result.Params = requestParams;
			result.RequestName = null;
			result.ServerUniqueLogicAssemblyName = "PGApplicationManager1";
			result.ServerUniqueLogicClassName = "PGApplicationManager1.CApplicationVersionDataGet7UniqueRequest";
			result.RequestID = Guid.NewGuid();
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, innerException, exception, _localizedCallStack, localizedException); return result;
		}

		/// <summary>
		/// Converts the raw response result section by section and saves it through
		/// iNewSettingsLogic with the device ID and the local file map. iResponseResult must be an
		/// SApplicationVersionDataGet7Result; any other type makes the cast throw, and because
		/// saving is the last step, nothing is saved when any step fails.
		/// </summary>
		public static void ResponseResultApply(object iResponseResult, SApplicationData iApplicationData, CNewSettingsLogic iNewSettingsLogic, Dictionary<string, SFileInfo> iLocalFiles)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iResponseResult), iResponseResult }, { nameof(iApplicationData), iApplicationData }, { nameof(iNewSettingsLogic), iNewSettingsLogic }, { nameof(iLocalFiles), iLocalFiles } }; System.Type _callerType = typeof(CApplicationVersionDataGetRequestLogic); string _callerMember = "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData, PGSettingsLogic1.CNewSettingsLogic, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)"; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, _callerType, _callerMember, out localizedException); 
			SApplicationVersionDataGet7Result result = (SApplicationVersionDataGet7Result)iResponseResult;

			//Загрузка данных
			SClientApplicationVersionData applicationVersionData = new SClientApplicationVersionData();
			applicationVersionData.InternalCurrencyVersion = result.InternalCurrencyVersion;
			applicationVersionData.Version = result.ApplicationVersion;

			//Товары
			foreach (SApplicationVersionDataGet7StoreProductData portableStoreProductData in result.StoreProducts)
			{
				SClientStoreProductData storeProductData = new SClientStoreProductData();
				storeProductData.Caption = portableStoreProductData.Caption;
				storeProductData.StoreProductTitle = portableStoreProductData.StoreProductTitle;
				storeProductData.StoreProductDescription = portableStoreProductData.StoreProductDescription;
				storeProductData.ContentShortID = portableStoreProductData.ContentShortID;
				storeProductData.FunctionalityType = CEnumConvert.FunctionalityTypeConvert(portableStoreProductData.FunctionalityType);
				storeProductData.IsConsumable = portableStoreProductData.IsConsumable;
				storeProductData.IsSubscription = portableStoreProductData.IsSubscription;
				storeProductData.StoreProductID = portableStoreProductData.StoreProductID;
				storeProductData.PricePrefix = portableStoreProductData.PricePrefix;
				storeProductData.PriceSuffix = portableStoreProductData.PriceSuffix;

				// Products are keyed by StoreProductID, so a duplicate ID in the result makes Add
				// throw and aborts the whole apply.
				applicationVersionData.StoreProducts.Add(storeProductData.StoreProductID, storeProductData);
			}

			//Списки товаров
			foreach (SApplicationVersionDataGet7StoreProductsListData portableStoreProductsListData in result.StoreProductsLists)
			{
				SClientStoreProductsListData storeProductsListData = new SClientStoreProductsListData();
				storeProductsListData.Name = portableStoreProductsListData.Name;
				storeProductsListData.Type = CEnumConvert.StoreProductsListTypeConvert(portableStoreProductsListData.Type);
				storeProductsListData.PurchasePageCaption = portableStoreProductsListData.PurchasePageCaption;
				storeProductsListData.PurchasePageDescription = portableStoreProductsListData.PurchasePageDescription;
				storeProductsListData.PurchasePageBuyButtonCaption = portableStoreProductsListData.PurchasePageBuyButtonCaption;
				storeProductsListData.OtherPageBuyButtonCaption = portableStoreProductsListData.OtherPageBuyButtonCaption;
				// Lists are keyed by Name, so a duplicate list name throws the same way; the
				// navigation tree later finds lists through this key.
				applicationVersionData.StoreProductsLists.Add(storeProductsListData.Name, storeProductsListData);

				foreach (SApplicationVersionDataGet7StoreProductsListItemData portableStoreProductsListItemData in portableStoreProductsListData.Items)
				{
					SClientStoreProductsListItemData storeProductsListItemData = new SClientStoreProductsListItemData();
					storeProductsListItemData.Position = portableStoreProductsListItemData.Position;
					// Each item reuses the product entry built in the product loop, looked up by
					// StoreProductID; an item whose product is absent from result.StoreProducts
					// throws KeyNotFoundException.
					storeProductsListItemData.ProductData = applicationVersionData.StoreProducts[portableStoreProductsListItemData.ProductData.StoreProductID];
					storeProductsListData.Items.Add(storeProductsListItemData);
				}
			}

			//Версии содержимого приложения
			foreach (SApplicationVersionDataGet7ContentData portableApplicationVersionContentData in result.Contents)
			{
				SClientApplicationVersionContentData applicationVersionContentData = new SClientApplicationVersionContentData();
				applicationVersionContentData.ContentShortID = portableApplicationVersionContentData.ContentShortID;
				applicationVersionContentData.MinContentVersion = portableApplicationVersionContentData.MinContentVersion;
				applicationVersionContentData.ContentSize = portableApplicationVersionContentData.ContentSize;

				// Content entries are kept as a list in server order, with no check for repeated
				// ContentShortID values.
				applicationVersionData.Contents.Add(applicationVersionContentData);
			}

			//Дерево навигации
			applicationVersionData.NavigationTree = new SClientNavigationTreeData();
			// Only first-level nodes are walked here; ClientNodeGet recurses into children and
			// resolves product lists by name against the dictionary filled above, so this step
			// must come after the list loop.
			foreach (SApplicationVersionDataGet7NavigationTreeNodeData portableNavigationNodeData in result.NavigationTreeFirstLevelNodes)
			{
				SClientNavigationTreeNodeData clientNavigationNodeData = ClientNodeGet(portableNavigationNodeData, applicationVersionData.StoreProductsLists);
				applicationVersionData.NavigationTree.Nodes.Add(clientNavigationNodeData);
			}

			//Настройки рекламы
			applicationVersionData.AdSettings = new SClientAdSettings();
			// result.AdSettings must be non-null; its four values are copied unchanged.
			applicationVersionData.AdSettings.FullScreenBannerTimeInterval = result.AdSettings.FullScreenBannerTimeInterval;
			applicationVersionData.AdSettings.FullScreenBannerMinDictionaryTasksCount = result.AdSettings.FullScreenBannerMinDictionaryTasksCount;
			applicationVersionData.AdSettings.FullScreenBannerMinQuestionTasksCount = result.AdSettings.FullScreenBannerMinQuestionTasksCount;
			applicationVersionData.AdSettings.BuyMessageShowAfterAdsShowCount = result.AdSettings.BuyMessageShowAfterAdsShowCount;

			//Правила вознаграждения
			applicationVersionData.RewardVideoRules = new SRewardVideoRules();
			// result.RewardVideoRules must be non-null; its bounds are copied as they are and are
			// not checked against each other.
			applicationVersionData.RewardVideoRules.MinErrorsForRewardedVideo = result.RewardVideoRules.MinErrorsForRewardedVideo;
			applicationVersionData.RewardVideoRules.MaxErrorsForRewardedVideo = result.RewardVideoRules.MaxErrorsForRewardedVideo;
			applicationVersionData.RewardVideoRules.MinQuestionsForRewardedVideo = result.RewardVideoRules.MinQuestionsForRewardedVideo;
			applicationVersionData.RewardVideoRules.MaxQuestionsForRewardedVideo = result.RewardVideoRules.MaxQuestionsForRewardedVideo;
			// Each server rule is appended in server order; a null MaxCount is passed through as
			// null.
			foreach (SApplicationVersionDataGet7RewardVideoRule portableRewardVideoRule in result.RewardVideoRules.Rules)
			{
				RewardRuleAdd(applicationVersionData, portableRewardVideoRule.MinCount, portableRewardVideoRule.MaxCount, portableRewardVideoRule.InternalCurrencyReward);
			}

			//Коэффициенты начислений внутренней валюты
			foreach (SApplicationVersionDataGet7ClientInternalCurrencyWeightCoefficient portableCoefficients in result.InternalCurrencyWeightCoefficients)
			{
				SClientInternalCurrencyWeightCoefficient coefficients = new SClientInternalCurrencyWeightCoefficient();
				coefficients.InternalCurrencyVersion = portableCoefficients.InternalCurrencyVersion;
				coefficients.AnswerInternalCurrencyWeightCoefficient = portableCoefficients.AnswerInternalCurrencyWeightCoefficient;
				coefficients.RewardVideoInternalCurrencyWeightCoefficient = portableCoefficients.RewardVideoInternalCurrencyWeightCoefficient;
				// Coefficient sets are appended in server order and are not deduplicated by
				// InternalCurrencyVersion.
				applicationVersionData.InternalCurrencyWeightCoefficients.Add(coefficients);
			}
			// This line is reached only if every section above converted without an exception.
			iNewSettingsLogic.ApplicationVersionDataSave(applicationVersionData, iApplicationData.DeviceID, iLocalFiles);
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, innerException, localizedException, _localizedCallStack, exception); 
		}

		/// <summary>
		/// Appends one reward rule to iApplicationVersionData.RewardVideoRules.Rules, which must
		/// already exist; like the other private helpers it uses ExceptionSuppressed handling,
		/// whereas the public methods use ExceptionSaved.
		/// </summary>
		private static void RewardRuleAdd(SClientApplicationVersionData iApplicationVersionData, long iMinCount, Nullable<long> iMaxCount, long iReward)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iApplicationVersionData), iApplicationVersionData }, { nameof(iMinCount), iMinCount }, { nameof(iMaxCount), iMaxCount }, { nameof(iReward), iReward } }; System.Type _callerType = typeof(CApplicationVersionDataGetRequestLogic); string _callerMember = "RewardRuleAdd(PGContentDataDecl1.SClientApplicationVersionData, System.Int64, System.Nullable<System.Int64>, System.Int64)"; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, _callerType, _callerMember, out exception); 
			SRewardVideoRule rewardRule = new SRewardVideoRule();
			rewardRule.MinCount = iMinCount;
			rewardRule.MaxCount = iMaxCount;
			rewardRule.InternalCurrencyReward = iReward;
			iApplicationVersionData.RewardVideoRules.Rules.Add(rewardRule);
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, innerException, exception, _localizedCallStack, localizedException); 
		}

		/// <summary>
		/// Converts a navigation node and its whole subtree depth-first, keeping children in server
		/// order. For example, a first-level node with two children, the second of which has one
		/// child, gives four conversions: parent, first child, second child, grandchild. A node
		/// that names a store product list receives the existing list object from
		/// iStoreProductLists; a name missing from the dictionary throws KeyNotFoundException.
		/// </summary>
		private static SClientNavigationTreeNodeData ClientNodeGet(SApplicationVersionDataGet7NavigationTreeNodeData iNode, Dictionary<string, SClientStoreProductsListData> iStoreProductLists)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iNode), iNode }, { nameof(iStoreProductLists), iStoreProductLists } }; System.Type _callerType = typeof(CApplicationVersionDataGetRequestLogic); string _callerMember = "ClientNodeGet(PGApplicationDecl1.SApplicationVersionDataGet7NavigationTreeNodeData, System.Collections.Generic.Dictionary<System.String, PGContentDataDecl1.SClientStoreProductsListData>)"; SClientNavigationTreeNodeData result = null; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, _callerType, _callerMember, out exception); 
			result = new SClientNavigationTreeNodeData();
			result.ContentShortID = iNode.ContentShortID;
			result.Caption = iNode.Caption;
			result.Position = iNode.Position;
			result.Type = CEnumConvert.NodeTypeConvert(iNode.Type);
			// A null list means the node has no product list, so result.StoreProductsList keeps
			// its default.
			if (iNode.StoreProductsList != null)
			{
				result.StoreProductsList = iStoreProductLists[iNode.StoreProductsList.Name];
			}
			// Recursion depth equals tree depth; iNode.Nodes must be non-null even for leaf nodes.
			foreach (SApplicationVersionDataGet7NavigationTreeNodeData portableChildNodeData in iNode.Nodes)
			{
				SClientNavigationTreeNodeData clientNavigationNodeData = ClientNodeGet(portableChildNodeData, iStoreProductLists);
				result.Nodes.Add(clientNavigationNodeData);
			}
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSuppressed, null, innerException, exception, _localizedCallStack, localizedException); return result;
		}
	}
}
