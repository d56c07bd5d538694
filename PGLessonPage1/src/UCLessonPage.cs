using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using PGAuthenticationPage1;
using PGAuthenticationPageDecl1;
using PGCabinetPage1;
using PGContentDataDecl1;
using PGDictionaryPage3;
using PGLocalizationConstManager1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePage1;
using PGPurchasePageDecl1;
using PGQuestionPage1;
using PGSettingsLogic1;
using PGSettingsPage1;
using PGStatisticsPage1;
using PGSynopsisPage1;
using PGUserDataDecl1;
using AIThreadingManager1;
using AIPortableTimer1;

namespace PGLessonPage1
{
	public class UCLessonPage : APageContent, IChildObjectsDisposeMethod
	{
		private const int BACKGROUND_ZINDEX = 0;
		private const int PAGECAPTION_ZINDEX = 1;
		private const int LEFTTOOLBAR_ZINDEX = 2;
		private const int CENTERTOOLBAR_ZINDEX = 2;
		private const int RIGHTTOOLBAR_ZINDEX = 2;
		private const int LESSONDESCRIPTION_ZINDEX = 1;
		private const int STATISTICSINDICATOR_ZINDEX = 1;
		private const int NAVIGATOR_ZINDEX = 1;
		private const int STATISTICS_ZINDEX = 1;
		private const long STATISTICS_DICTIONARY_ANSWER_COUNT_MIN = 20L;
		private const int RELOAD_INTERVAL = 5;

		private SLessonPageSettings mclsSettings;
		private ASkinManager mclsSkinManager;
		private ABackgroundSkin mclsBackground;
		private APageCaptionSkin mclsPageCaption;
		private AToolbarSkin mclsLeftToolbar;
		private AToolbarSkin mclsCenterToolbar;
		private AToolbarSkin mclsRightToolbar;
		private ALessonDescriptionSkin mclsLessonDescription;
		private AStatisticsIndicatorSkin mclsStatisticsIndicator;
		private ANavigatorSkin mclsNavigator;
		private SSize? mclsSize;
		private bool mblnNotFirstNavigate;
		private WithServerSyncStatesEnum? menmWithServerSyncState;
		private Dictionary<SGuid, ATranslationLogic> mdicTranslationLogics;
		private Random mclsRandom;
		private bool mblnIsFullDiskMessageShow;
		private CPortableTimer mclsReloadTimer;

		public override void SettingsApply(object iSettings)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iSettings", iSettings } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "SettingsApply(System.Object)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				mclsSize = null;
				if (iSettings == null)
					CExceptionService.SystemExceptionThrow("Настройки не заданы.");

				mclsSettings = (SLessonPageSettings)iSettings;
				mclsSettings.ApplicationData.CurrentUser.LastWorkContentShortID = mclsSettings.ContentShortID;
				mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].LastWorkExam = false;
				mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].LastWorkLessonID =
					mclsSettings.LessonData.MainData.ID.Value;
				if (mclsSettings.LessonData.Tasks.Count == 0)
					CExceptionService.SystemExceptionThrow("В уроке не заданы задания");

				if (mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null)
					CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");

				if (mclsRandom == null)
					mclsRandom = new Random();

				if (!menmWithServerSyncState.HasValue)
					menmWithServerSyncState = WithServerSyncStatesEnum.NotBegin;

				if (mdicTranslationLogics == null)
					mdicTranslationLogics = new Dictionary<SGuid, ATranslationLogic>();

				CPolyglotCommonLogic.AdModeGet();

				if (mclsSkinManager == null)
				{
					mclsSkinManager = CActivator.ObjectCreate<ASkinManager>(mclsSettings.SkinManager.AssemblyName,
						mclsSettings.SkinManager.ClassName);
					mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsSkinManager.SettingsApply(mclsSettings.SkinManager.Settings);
				}

				if (mclsBackground == null)
				{
					mclsBackground = mclsSkinManager.BackgroundSkinGet();
					ChildAppend(mclsBackground);
					mclsBackground.ZIndex = BACKGROUND_ZINDEX;
					mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				if (mclsPageCaption == null)
				{
					mclsPageCaption = mclsSkinManager.PageCaptionSkinGet();
					if (mclsPageCaption != null)
					{
						ChildAppend(mclsPageCaption);
						mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
						mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
					}
				}

				if (mclsLeftToolbar == null)
				{
					mclsLeftToolbar = mclsSkinManager.ToolbarSkinGet();
					ChildAppend(mclsLeftToolbar);
					mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
					mclsLeftToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsLeftToolbar.OnButtonClick += Toolbar_OnButtonClick;
				}

				if (mclsCenterToolbar == null)
				{
					mclsCenterToolbar = mclsSkinManager.ToolbarSkinGet();
					ChildAppend(mclsCenterToolbar);
					mclsCenterToolbar.ZIndex = CENTERTOOLBAR_ZINDEX;
					mclsCenterToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsCenterToolbar.OnButtonClick += Toolbar_OnButtonClick;
				}

				if (mclsRightToolbar == null)
				{
					mclsRightToolbar = mclsSkinManager.ToolbarSkinGet();
					ChildAppend(mclsRightToolbar);
					mclsRightToolbar.ZIndex = RIGHTTOOLBAR_ZINDEX;
					mclsRightToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsRightToolbar.OnButtonClick += Toolbar_OnButtonClick;
				}

				if (mclsLessonDescription == null)
				{
					mclsLessonDescription = mclsSkinManager.LessonDescriptionSkinGet();
					if (mclsLessonDescription != null)
					{
						ChildAppend(mclsLessonDescription);
						mclsLessonDescription.ZIndex = LESSONDESCRIPTION_ZINDEX;
						mclsLessonDescription.OnErrorOccurred += Handler_OnErrorOccurred;
					}
				}

				if (mclsLessonDescription != null)
					mclsLessonDescription.CaptionSet(mclsSettings.LessonData.MainData.Description);

				if (mclsStatisticsIndicator == null)
				{
					mclsStatisticsIndicator = mclsSkinManager.StatisticsIndicatorSkinGet();
					if (mclsStatisticsIndicator != null)
					{
						ChildAppend(mclsStatisticsIndicator);
						mclsStatisticsIndicator.ZIndex = STATISTICSINDICATOR_ZINDEX;
						mclsStatisticsIndicator.OnErrorOccurred += Handler_OnErrorOccurred;
					}
				}

				if (mclsNavigator == null)
				{
					mclsNavigator = mclsSkinManager.NavigatorSkinGet();
					ChildAppend(mclsNavigator);
					mclsNavigator.ZIndex = NAVIGATOR_ZINDEX;
					mclsNavigator.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsNavigator.OnClick += Navigator_OnClick;
				}

				if (mclsReloadTimer == null)
				{
					mclsReloadTimer = new CPortableTimer(TimeSpan.FromSeconds(RELOAD_INTERVAL), false,
						PortableTimerEventThreadingTypesEnum.DEDICATED_THREAD, true, false, null);
					mclsReloadTimer.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsReloadTimer.OnTimeoutElapsed += ReloadTimer_OnTimeoutElapsed;
				}

				RewardedVideoReload();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void ReloadTimer_OnTimeoutElapsed(CPortableTimer iSender)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iSender", iSender } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "ReloadTimer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				RewardedVideoReload();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		public override void Resize(double iWidth, double iHeight)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[2, 2] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "Resize(System.Double, System.Double)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SSize lclsSize = new SSize(iWidth, iHeight);
				if (!mclsSize.HasValue || mclsSize.Value != lclsSize)
				{
					mclsSize = lclsSize;
					InternalResize(mclsSize.Value.Width, mclsSize.Value.Height);
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void InternalResize(double iWidth, double iHeight)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[2, 2] { { "iWidth", iWidth }, { "iHeight", iHeight } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "InternalResize(System.Double, System.Double)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				double ldblTop = 0;
				var lclsOffsets = mclsSkinManager.OffsetsGet();
				double ldblToolbarLeftOffset = 0;
				double ldblMinWidth = InternalMinWidthGet(lclsOffsets);
				double ldblMinHeight = InternalMinHeightGet(iWidth, lclsOffsets);
				double ldblWidth = Math.Max(iWidth, ldblMinWidth);
				double ldblHeight = Math.Max(iHeight, ldblMinHeight);

				var lclsBackgroundPoint = CPolyglotCommonLogic.ControlPositionGet(0, 0, ldblWidth, ldblHeight - ldblTop, lclsOffsets.BackgroundOffsets,
					mclsBackground);
				mclsBackground.SizeAndPositionSet(lclsBackgroundPoint);
				mclsBackground.Resize(lclsBackgroundPoint.Width, lclsBackgroundPoint.Height);

				double ldblEffectiveWidth = Math.Min(ldblWidth, lclsOffsets.MaxContentWidth ?? ldblWidth);
				double ldblLeftOffset = Math.Floor((ldblWidth - ldblEffectiveWidth) / 2);

				if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.DESKTOP)
				{
					ldblWidth = ldblEffectiveWidth;
					ldblToolbarLeftOffset = ldblLeftOffset;
				}

				var lclsPageCaption = new SRect();
				if (mclsPageCaption != null)
				{
					lclsPageCaption = CPolyglotCommonLogic.ControlPositionGet(ldblToolbarLeftOffset, ldblTop, ldblWidth, ldblHeight - ldblTop, lclsOffsets.PageCaptionOffsets,
						mclsPageCaption);
					mclsPageCaption.SizeAndPositionSet(lclsPageCaption);
					mclsPageCaption.Resize(lclsPageCaption.Width, lclsPageCaption.Height);
				}

				var lclsLeftToolbarPoint = CPolyglotCommonLogic.ControlPositionGet(ldblToolbarLeftOffset, ldblTop, ldblWidth, ldblHeight - ldblTop, lclsOffsets.LeftToolbarOffsets,
					mclsLeftToolbar);
				mclsLeftToolbar.SizeAndPositionSet(lclsLeftToolbarPoint);
				mclsLeftToolbar.Resize(lclsLeftToolbarPoint.Width, lclsLeftToolbarPoint.Height);

				var lclsCenterToolbarPoint = new SRect();
				if (mclsCenterToolbar != null)
				{
					lclsCenterToolbarPoint = CPolyglotCommonLogic.ControlPositionGet(ldblToolbarLeftOffset, ldblTop, ldblWidth, ldblHeight - ldblTop,
						lclsOffsets.CenterToolbarOffsets, mclsCenterToolbar);
					mclsCenterToolbar.SizeAndPositionSet(lclsCenterToolbarPoint);
					mclsCenterToolbar.Resize(lclsCenterToolbarPoint.Width, lclsCenterToolbarPoint.Height);
				}

				var lclsRightToolbarPoint = CPolyglotCommonLogic.ControlPositionGet(ldblToolbarLeftOffset, ldblTop, ldblWidth, ldblHeight - ldblTop, lclsOffsets.RightToolbarOffsets,
					mclsRightToolbar);
				mclsRightToolbar.SizeAndPositionSet(lclsRightToolbarPoint);
				mclsRightToolbar.Resize(lclsRightToolbarPoint.Width, lclsRightToolbarPoint.Height);

				ldblTop = Math.Max(lclsPageCaption.Bottom, Math.Max(lclsLeftToolbarPoint.Bottom, Math.Max(lclsCenterToolbarPoint.Bottom, lclsRightToolbarPoint.Bottom)));
				double ldblEffectiveHeight = Math.Min(ldblHeight - ldblTop, lclsOffsets.MaxContentHeight ?? (ldblHeight - ldblTop));
				double ldblTopOffset = ldblTop + Math.Floor((ldblHeight - ldblTop - ldblEffectiveHeight) / 2);

				ldblTop = ldblTopOffset;
				if (mclsLessonDescription != null)
				{
					var lclsLessonDescriptionPoint = CPolyglotCommonLogic.ControlPositionGet(ldblLeftOffset, ldblTop, ldblEffectiveWidth, ldblEffectiveHeight,
						lclsOffsets.LessonDescriptionOffsets,
						mclsLessonDescription);
					mclsLessonDescription.SizeAndPositionSet(lclsLessonDescriptionPoint);
					mclsLessonDescription.Resize(lclsLessonDescriptionPoint.Width, lclsLessonDescriptionPoint.Height);
					ldblTop = lclsLessonDescriptionPoint.Bottom;
				}

				if (mclsStatisticsIndicator != null)
				{
					var lclsStatisticsIndicatorPoint = CPolyglotCommonLogic.ControlPositionGet(ldblLeftOffset, ldblTop, ldblEffectiveWidth,
						ldblEffectiveHeight - (ldblTop - ldblTopOffset),
						lclsOffsets.StatisticsIndicatorOffsets, mclsStatisticsIndicator);
					mclsStatisticsIndicator.SizeAndPositionSet(lclsStatisticsIndicatorPoint);
					mclsStatisticsIndicator.Resize(lclsStatisticsIndicatorPoint.Width, lclsStatisticsIndicatorPoint.Height);
					ldblTop = lclsStatisticsIndicatorPoint.Bottom;
				}

				var lclsNavigatorPoint = CPolyglotCommonLogic.ControlPositionGet(ldblLeftOffset, ldblTop, ldblEffectiveWidth,
					ldblEffectiveHeight - (ldblTop - ldblTopOffset),
					lclsOffsets.NavigatorOffsets, mclsNavigator);
				mclsNavigator.SizeAndPositionSet(lclsNavigatorPoint);
				mclsNavigator.Resize(lclsNavigatorPoint.Width, lclsNavigatorPoint.Height);
				ldblTop = lclsNavigatorPoint.Bottom;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}
		
		private double InternalMinHeightGet(double iWidth, SOffsets iOffsets)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[2, 2] { { "iWidth", iWidth }, { "iOffsets", iOffsets } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "InternalMinHeightGet(System.Double, PGLessonPage1.SOffsets)";
			double __ExceptionHandleResult = 0;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				double ldblBackgroundMinHeight = mclsBackground.MinHeightGet(iWidth);
				double ldblPageCaptionMinHeight = 0;
				if (mclsPageCaption != null)
					ldblPageCaptionMinHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth),
															   iOffsets.PageCaptionOffsets);

				double ldblLeftToolbarMinHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth),
																		 iOffsets.LeftToolbarOffsets);
				double ldblRightToolbarMinHeigh = CPolyglotCommonLogic.ControlMinHeightGet(mclsRightToolbar.MinHeightGet(iWidth),
																		  iOffsets.RightToolbarOffsets);
				double ldblCenterToolbarMinHeigh = 0;
				if (mclsCenterToolbar != null)
					ldblCenterToolbarMinHeigh = CPolyglotCommonLogic.ControlMinHeightGet(mclsCenterToolbar.MinHeightGet(iWidth),
																	   iOffsets.CenterToolbarOffsets);

				double ldblLessonDescriptionMinHeight = mclsLessonDescription == null ? 0 :
					CPolyglotCommonLogic.ControlMinHeightGet(mclsLessonDescription.MinHeightGet(iWidth), iOffsets.LessonDescriptionOffsets);
				double ldblStatisticsIndicatorMinHeight = mclsStatisticsIndicator == null ? 0 :
					CPolyglotCommonLogic.ControlMinHeightGet(mclsStatisticsIndicator.MinHeightGet(iWidth), iOffsets.StatisticsIndicatorOffsets);
				double ldblNavigatorMinHeight =
					CPolyglotCommonLogic.ControlMinHeightGet(mclsNavigator.MinHeightGet(iWidth), iOffsets.NavigatorOffsets);
				__ExceptionHandleResult = Math.Max(ldblPageCaptionMinHeight, Math.Max(ldblLeftToolbarMinHeight, Math.Max(ldblCenterToolbarMinHeigh, ldblRightToolbarMinHeigh))) + ldblLessonDescriptionMinHeight + ldblStatisticsIndicatorMinHeight + ldblNavigatorMinHeight;
				__ExceptionHandleResult = Math.Max(__ExceptionHandleResult, ldblBackgroundMinHeight);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return ldblResult;
#endif
		}

		private double InternalMinWidthGet(SOffsets iOffsets)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iOffsets", iOffsets } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "InternalMinWidthGet(PGLessonPage1.SOffsets)";
			double __ExceptionHandleResult = 0;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				double ldblBackgroundMinWidth = mclsBackground.MinWidthGet();
				double ldblPageCaptionMinWidth = 0;
				if (mclsPageCaption != null)
					ldblPageCaptionMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsPageCaption.MinWidthGet(),
														 iOffsets.PageCaptionOffsets);

				double ldblLeftToolbarMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsLeftToolbar.MinWidthGet(),
																	   iOffsets.LeftToolbarOffsets);
				double ldblCenterToolbarMinWidth = 0;
				if (mclsCenterToolbar != null)
					ldblCenterToolbarMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsCenterToolbar.MinWidthGet(),
																	  iOffsets.CenterToolbarOffsets);

				double ldblRightToolbarMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsRightToolbar.MinWidthGet(),
																	  iOffsets.RightToolbarOffsets);
				double ldblLessonDescriptionMinWidth = mclsLessonDescription == null ? 0 :
					CPolyglotCommonLogic.ControlMinWidthGet(mclsLessonDescription.MinWidthGet(), iOffsets.LessonDescriptionOffsets);
				double ldblStatisticsIndicatorMinWidth = mclsStatisticsIndicator == null ? 0 :
					CPolyglotCommonLogic.ControlMinWidthGet(mclsStatisticsIndicator.MinWidthGet(), iOffsets.StatisticsIndicatorOffsets);
				double ldblNavigatorMinWidth =
					CPolyglotCommonLogic.ControlMinWidthGet(mclsNavigator.MinWidthGet(), iOffsets.NavigatorOffsets);
				__ExceptionHandleResult = Math.Max(__ExceptionHandleResult, ldblBackgroundMinWidth);
				__ExceptionHandleResult = Math.Max(__ExceptionHandleResult, ldblPageCaptionMinWidth);
				__ExceptionHandleResult = Math.Max(__ExceptionHandleResult, ldblLeftToolbarMinWidth + ldblCenterToolbarMinWidth + ldblRightToolbarMinWidth);
				__ExceptionHandleResult = Math.Max(__ExceptionHandleResult, ldblLessonDescriptionMinWidth);
				__ExceptionHandleResult = Math.Max(__ExceptionHandleResult, ldblStatisticsIndicatorMinWidth);
				__ExceptionHandleResult = Math.Max(__ExceptionHandleResult, ldblNavigatorMinWidth);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return ldblResult;
#endif
		}

		public override bool BackStepForbiddenGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "BackStepForbiddenGet()";
			bool __ExceptionHandleResult = false;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.DESKTOP)
					__ExceptionHandleResult = false;
				else
					__ExceptionHandleResult = true;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lblnResult;
#endif
		}

		private void Navigator_OnClick(SNavigatorSkinItemData iItem)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iItem", iItem } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "Navigator_OnClick(GarviViaCommonLogicDecl1.SNavigatorSkinItemData)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);
				if (iItem.Type == NavigatorItemTypesEnum.Conspect)
				{
					SynopsisPageShow();
				}
				else if (iItem.Type == NavigatorItemTypesEnum.Dictionaries)
				{
					if (mclsSettings.LessonData.DictionaryID == null)
					{
						DictionaryPageShow();
					}
					else
					{
						if (mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID]
							.Dictionaries[mclsSettings.LessonData.DictionaryID.Value].LearnState ==
							LessonStatesEnum.FULL)
						{
							CPolyglotCommonLogic.TwoButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(),
								CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
								CConstManager.LessonPage.MESSAGEBOX_DESCRIPTION_DICTIONARY_BEGIN_NEW_ROUND,
								MessageBoxTypesEnum.TWORETRYBUTTONS, new SDictionaryBeginNewRoundMessage());
						}
						else
						{
							DictionaryPage3Show(DictionaryPage3WorkModesEnum.LEARN);
						}
					}
				}
				else if (iItem.Type == NavigatorItemTypesEnum.Questions)
				{
					QuestionsPageShow();
				}
				else if (iItem.Type == NavigatorItemTypesEnum.Statistics)
				{
					StatisticsPageShow();
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void WithServerSync()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "WithServerSync()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				menmWithServerSyncState = WithServerSyncStatesEnum.Process;
				LeftToolbarRefresh();
				if (mclsSize != null)
				{
					InternalResize(mclsSize.Value.Width, mclsSize.Value.Height);
					this.LayoutUpdate();
				}
				
				CThreadingManager.WorkThreadCodeExecute(this, () =>
				{
					WithServerSyncWorkThreadFunction();
				});
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void WithServerSyncWorkThreadFunction()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "WithServerSyncWorkThreadFunction()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				List<CException> llstExceptions = CSettingsLogic.Current.LocalSettingsWithServerFullSync(mclsSettings.ApplicationData);
				var llstExceptions2 = CPurchaseLogic.Current.SyncPurchasesSync();
				if (llstExceptions.Count + llstExceptions2.Count > 0)
				{
					menmWithServerSyncState = WithServerSyncStatesEnum.Error;
				}
				else
				{
					menmWithServerSyncState = WithServerSyncStatesEnum.NotBegin;
				}

				CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
				{
					if (mblnIsActive)
					{
						CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);
						ControlsDataRefresh();
						InternalResize(mclsSize.Value.Width, mclsSize.Value.Height);
						this.LayoutUpdate();
					}
				});
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void StatisticsPageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "StatisticsPageShow()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				var lstrSettings = StatisticsPageSettingsGet();
				SDynamicReference reference = new SDynamicReference("PGStatisticsPage1", "PGStatisticsPage1.UCStatisticsPage", lstrSettings);
				Callbacks.Navigate(reference, true);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private SStatisticsPageSettings StatisticsPageSettingsGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "StatisticsPageSettingsGet()";
			SStatisticsPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new SStatisticsPageSettings();
				__ExceptionHandleResult.ApplicationData = mclsSettings.ApplicationData;
				__ExceptionHandleResult.ContentShortID = mclsSettings.ContentShortID;
				__ExceptionHandleResult.LessonExamID = mclsSettings.LessonData.MainData.ID;
				__ExceptionHandleResult.StatisticsType = StatisticsTypesEnum.LESSON;
				__ExceptionHandleResult.SkinManager = mclsSkinManager.StatisticsPageSkinGet();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lrecResult;
#endif
		}

		private void SynopsisPageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "SynopsisPageShow()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				if (mclsSettings.LessonData.SynopsisMetadata == null ||
					string.IsNullOrWhiteSpace(mclsSettings.LessonData.SynopsisMetadata.RootDocumentName))
				{
					CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(),
						CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
						CConstManager.LessonPage.MESSAGEBOX_DESCRIPTION_SYNOPSIS_EMPTY);
				}
				else
				{
					var lstrSettings = SynopsisPageSettingsGet();
					SDynamicReference reference = new SDynamicReference("PGSynopsisPage1", "PGSynopsisPage1.UCSynopsisPage", lstrSettings);
					Callbacks.Navigate(reference, true);
					mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.LessonData.MainData.ID]
						.ConspectRead = true;
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void DictionaryPageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "DictionaryPageShow()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				if (mclsSettings.LessonData.DictionaryTasks == null ||
					mclsSettings.LessonData.DictionaryTasks.Count == 0)
				{
					CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(),
						CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
						CConstManager.LessonPage.MESSAGEBOX_DESCRIPTION_DICTIONARY_EMPTY);
				}
				else
				{
					PGDictionaryPage1.SDictionaryPageSettings lclsSettings = DictionaryPageSettingsGet();
					SDynamicReference reference =
						new SDynamicReference("PGDictionaryPage1", "PGDictionaryPage1.UCDictionaryPage", lclsSettings);
					Callbacks.Navigate(reference, true);
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void DictionaryPage3Show(DictionaryPage3WorkModesEnum iDictionaryWorkMode)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iDictionaryWorkMode", iDictionaryWorkMode } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "DictionaryPage3Show(GarviViaCommonLogicDecl1.DictionaryPage3WorkModesEnum)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				SDictionaryPageSettings lclsSettings = DictionaryPage3SettingsGet(iDictionaryWorkMode);
				SDynamicReference reference =
					new SDynamicReference("PGDictionaryPage3", "PGDictionaryPage3.UCDictionaryPage", lclsSettings);
				Callbacks.Navigate(reference, true);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void QuestionsPageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "QuestionsPageShow()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				var lclsSettings = QuestionPageSettingsGet();
				SDynamicReference reference = new SDynamicReference("PGQuestionPage1", "PGQuestionPage1.UCQuestionPage", lclsSettings);
				Callbacks.Navigate(reference, true);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private PGDictionaryPage1.SDictionaryPageSettings DictionaryPageSettingsGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "DictionaryPageSettingsGet()";
			PGDictionaryPage1.SDictionaryPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new PGDictionaryPage1.SDictionaryPageSettings();
				__ExceptionHandleResult.ApplicationData = mclsSettings.ApplicationData;
				__ExceptionHandleResult.ContentShortID = mclsSettings.ContentShortID;
				__ExceptionHandleResult.MainStoreProductList = mclsSettings.MainStoreProductList;
				__ExceptionHandleResult.LessonData = mclsSettings.LessonData;
				__ExceptionHandleResult.SkinManager = mclsSkinManager.DictionaryPageSkinGet();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lclsResult;
#endif
		}

		private SDictionaryPageSettings DictionaryPage3SettingsGet(DictionaryPage3WorkModesEnum iDictionaryWorkMode)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iDictionaryWorkMode", iDictionaryWorkMode } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "DictionaryPage3SettingsGet(GarviViaCommonLogicDecl1.DictionaryPage3WorkModesEnum)";
			SDictionaryPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new SDictionaryPageSettings();
				__ExceptionHandleResult.SkinManager = mclsSkinManager.DictionaryPage3SkinGet();
				__ExceptionHandleResult.ApplicationData = mclsSettings.ApplicationData;
				__ExceptionHandleResult.ContentShortID = mclsSettings.ContentShortID;
				__ExceptionHandleResult.MainStoreProductList = mclsSettings.MainStoreProductList;
				__ExceptionHandleResult.DictionaryLessonData = mclsSettings.LessonData;
				__ExceptionHandleResult.DictionaryData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID]
					.Dictionaries[mclsSettings.LessonData.DictionaryID];
				__ExceptionHandleResult.WorkMode = iDictionaryWorkMode;
				__ExceptionHandleResult.DictionaryWordMeaningIns = null;
				__ExceptionHandleResult.UserDictionaryData = mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID]
					.Dictionaries[mclsSettings.LessonData.DictionaryID.Value];
				__ExceptionHandleResult.DictionaryWordForms = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].DictionaryWordForms;
				__ExceptionHandleResult.DictionaryWordMeanings = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].DictionaryWordMeanings;
				__ExceptionHandleResult.DictionaryWordMeaningByWordFormID = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].DictionaryWordMeaningByWordFormID;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lclsResult;
#endif
		}

		private SSynopsisPageSettings SynopsisPageSettingsGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "SynopsisPageSettingsGet()";
			SSynopsisPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new SSynopsisPageSettings();
				__ExceptionHandleResult.SkinManager = mclsSkinManager.SynopsisPageSkinGet();
				__ExceptionHandleResult.StartPage = mclsSettings.LessonData.SynopsisMetadata.RootDocumentName;
				__ExceptionHandleResult.PageCaption = CPolyglotCommonLogic.LessonPageCaptionGet(mclsSettings.LessonData.MainData.Number.Value);
				foreach (var lstrFile in mclsSettings.LessonData.SynopsisMetadata.Files)
				{
					__ExceptionHandleResult.RelatedFiles.Add(lstrFile,
						mclsSettings.ApplicationData.ContentBinaries[lstrFile]);
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lclsResult;
#endif
		}

		private SQuestionPageSettings QuestionPageSettingsGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "QuestionPageSettingsGet()";
			SQuestionPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new SQuestionPageSettings();
				__ExceptionHandleResult.ApplicationData = mclsSettings.ApplicationData;
				__ExceptionHandleResult.ContentShortID = mclsSettings.ContentShortID;
				__ExceptionHandleResult.MainStoreProductList = mclsSettings.MainStoreProductList;
				__ExceptionHandleResult.ContentData = mclsSettings.LessonData;
				__ExceptionHandleResult.IsExam = false;
				__ExceptionHandleResult.SkinManager = mclsSkinManager.QuestionPageSkinGet();
				__ExceptionHandleResult.RepeatTaskAfterError = true;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lclsResult;
#endif
		}

		private void AdManager_OnFullScreenAdClosed(string iAdUnitID)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iAdUnitID", iAdUnitID } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "AdManager_OnFullScreenAdClosed(System.String)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif

				ControlsDataRefresh();
				InternalResize(mclsSize.Value.Width, mclsSize.Value.Height);
				this.LayoutUpdate();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void AdManager_OnAdVideoRewardedEvent(string iAdUnitID, int iAmount, string iType)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[3, 2] { { "iAdUnitID", iAdUnitID }, { "iAmount", iAmount }, { "iType", iType } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "AdManager_OnAdVideoRewardedEvent(System.String, System.Int32, System.String)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				// The reward is already in the current session: 023 CAdManagerCommonLogic credits it
				// when the video opens, for every page; the closed ad refreshes the page.
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void AdManager_OnFullScreenAdLoadedEvent(string iAdUnitID)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iAdUnitID", iAdUnitID } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "AdManager_OnFullScreenAdLoadedEvent(System.String)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				if (mclsCenterToolbar != null && iAdUnitID == CPolyglotConst.REWARD_VIDEO_ADUNITID)
				{
					ControlsDataRefresh();
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void AdManager_OnFullScreenAdFailedToLoadEvent(string iAdUnitID, int iErrorCode)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[2, 2] { { "iAdUnitID", iAdUnitID }, { "iErrorCode", iErrorCode } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "AdManager_OnFullScreenAdFailedToLoadEvent(System.String, System.Int32)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				mclsReloadTimer.Stop();
				mclsReloadTimer.Start();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		public override void AfterNavigatedTo(object iUserData)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iUserData", iUserData } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "AfterNavigatedTo(System.Object)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif

				if (mblnNotFirstNavigate)
				{    
					var lclsUserData = iUserData as SPurchasePageResult;
					if (lclsUserData != null && lclsUserData.Purchase == true)
					{
						CPurchaseLogic.Current.PurchaseExecute(lclsUserData.PurchaseOption.ProductID,
							lclsUserData.PromoCodeID);
					}
					else if (!UpdateMessageShow() && !EnforcedMessageShow())
					{
						if (CSettingsLogic.Current.IsFullDisk && !mblnIsFullDiskMessageShow)
						{
							CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
								CConstManager.Common.MESSAGEBOX_DESCRIPTION_DISK_FULL, MessageBoxTypesEnum.TWORETRYBUTTONS);
							CSettingsLogic.Current.IsFullDisk = false;
							mblnIsFullDiskMessageShow = true;
						}
						else
						{
							CSettingsLogic.Current.LocalSettingsWithServerSync(mclsSettings.ApplicationData, true);
						}
					}
				}
				else
				{
					CApplicationStartLogic.ApplicationStartPrepare(mclsSettings.ApplicationData, this);
					if (!UpdateMessageShow() && !EnforcedMessageShow() && CSettingsLogic.Current.IsFullDisk)
					{
						CPolyglotCommonLogic.OneButtonMessageBoxShow(mclsSkinManager.MessageBoxSkinGet(), CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
							CConstManager.Common.MESSAGEBOX_DESCRIPTION_DISK_FULL, MessageBoxTypesEnum.TWORETRYBUTTONS);
						CSettingsLogic.Current.IsFullDisk = false;
						mblnIsFullDiskMessageShow = true;
					}

					mblnNotFirstNavigate = true;
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private bool UpdateMessageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "UpdateMessageShow()";
			bool __ExceptionHandleResult = false;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				if (!mclsSettings.ApplicationData.CriticalApplicationVersionMessageShow)
				{
					foreach (var lclsCriticalApplicationVersion in mclsSettings.ApplicationData.CriticalApplicationVersions)
					{
						if (lclsCriticalApplicationVersion.Major == CApplication.Version.Major &&
							lclsCriticalApplicationVersion.Minor == CApplication.Version.Minor &&
							lclsCriticalApplicationVersion.Build == CApplication.Version.Build)
						{
							CPolyglotCommonLogic.CriticalVersionUpdateMessagePageShow(
								mclsSkinManager.MessageBoxSkinGet(), mclsSettings.ApplicationData);
							__ExceptionHandleResult = true;
							break;
						}
					}
				}

				if (!__ExceptionHandleResult &&
					!mclsSettings.ApplicationData.CriticalApplicationVersionMessageShow &&
					mclsSettings.ApplicationData.OldestApplicationVersion != null &&
					CApplication.Version <= mclsSettings.ApplicationData.OldestApplicationVersion)
				{
					CPolyglotCommonLogic.OldestVersionUpdateMessagePageShow(mclsSkinManager.MessageBoxSkinGet(),
						mclsSettings.ApplicationData);
					__ExceptionHandleResult = true;
				}

				if (!__ExceptionHandleResult &&
					mclsSettings.ApplicationData.CurrentUser.Authentications.Count == 0 &&
					mclsSettings.ApplicationData.LastApplicationVersion != null &&
					mclsSettings.ApplicationData.LastApplicationVersion > CApplication.Version &&
					mclsSettings.ApplicationData.CurrentUser.LastApplicationVersionAskMe !=
					mclsSettings.ApplicationData.LastApplicationVersion)
				{
					CPolyglotCommonLogic.UpdateMessagePageShow(mclsSkinManager.MessageBoxSkinGet(),
						mclsSettings.ApplicationData);
					__ExceptionHandleResult = true;
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lblnResult;
#endif
		}

		private bool EnforcedMessageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "EnforcedMessageShow()";
			bool __ExceptionHandleResult = false;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				DateTime ldtmNow = DateTime.Now;
				SUserMessageData lclsMessageData = null;
				lock (mclsSettings.ApplicationData.CurrentUser.Messages)
				{
					foreach (var lclsMessage in mclsSettings.ApplicationData.CurrentUser.Messages.Values)
					{
						if (lclsMessage.EnforcedShow && lclsMessage.DoNotAskMe == false &&
							lclsMessage.Shows.Count == 0 && lclsMessage.BeginDate <= ldtmNow && lclsMessage.EndDate >= ldtmNow)
						{
							lclsMessageData = lclsMessage;
							break;
						}
					}
				}

				if (lclsMessageData != null)
				{
					CPolyglotCommonLogic.MessagePageShow(mclsSkinManager.MessageBoxSkinGet(), lclsMessageData);
					__ExceptionHandleResult = true;
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lblnResult;
#endif
		}

		private void ControlsDataRefresh()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "ControlsDataRefresh()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				if (mclsPageCaption != null)
				{
					string lstrCaption = CPolyglotCommonLogic.LessonPageCaptionGet(mclsSettings.LessonData.MainData.Number.Value);
					mclsPageCaption.CaptionSet(lstrCaption);

					var lclsCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
						PurchaseFunctionalityTypesEnum.Lesson,
						mclsSettings.ContentShortID,
						mclsSettings.LessonData.MainData.ID.Value, false
					);
					if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.DESKTOP &&
						(lclsCheckResult.Available == false || lclsCheckResult.OnlyViewAdAvailable))
					{
						mclsPageCaption.Visible = false;
					}
					else
					{
						mclsPageCaption.Visible = true;
					}
				}

				LeftToolbarRefresh();
				if (mclsCenterToolbar != null)
				{
					CenterToolbarRefresh();
				}
				RightToolbarRefresh();

				if (mclsStatisticsIndicator != null)
					StatisticsIndicatorRefresh();

				NavigatorRefresh();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void StatisticsIndicatorRefresh()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "StatisticsIndicatorRefresh()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				var lstrounds =
					new List<SUserLessonRoundData>(mclsSettings.ApplicationData.CurrentUser.ContentLessons[
						mclsSettings.ContentShortID].Lessons[mclsSettings.LessonData.MainData.ID].DetailsData
						.LessonRounds.Values);
				lstrounds.Sort(
					delegate (SUserLessonRoundData iFirstValue, SUserLessonRoundData iSecondValue)
					{
						return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime());
					}
				);
				SStatisticsIndicatorSkinData lsData = new SStatisticsIndicatorSkinData();
				SUserLessonRoundData ruUserStatisticsRound = null;
				foreach (var ruRound in lstrounds)
				{
					if (ruRound.Statistics.TasksCount > 0)
					{
						ruUserStatisticsRound = ruRound;
						break;
					}
				}

				if (ruUserStatisticsRound != null)
				{
					lsData.TasksCount = ruUserStatisticsRound.Statistics.TasksCount;
					lsData.WordErrorsCount = ruUserStatisticsRound.Statistics.WordErrorsCount;
					lsData.GrammaticErrorsCount = ruUserStatisticsRound.Statistics.GrammaticErrorsCount;
				}

				mclsStatisticsIndicator.DataRefresh(lsData);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void CenterToolbarRefresh()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "CenterToolbarRefresh()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SPageCaptionToolbarSkinSettings lstrSettings = new SPageCaptionToolbarSkinSettings();
				var lclsCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
					PurchaseFunctionalityTypesEnum.Lesson,
					mclsSettings.ContentShortID,
					mclsSettings.LessonData.MainData.ID.Value, false
				);
				if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.DESKTOP &&
					(lclsCheckResult.Available == false || lclsCheckResult.OnlyViewAdAvailable))
				{
					long ldblTotalCurrency = CPolyglotCommonLogic.TotalCurrencyGet(mclsSettings.ApplicationData);
					var lstrButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrButton.Position = lstrSettings.Buttons.Count;
					lstrButton.Type = PageCaptionToolbarButtonTypesEnum.TOTAL_CURRENCY;
					lstrButton.IsDisabled = CPolyglotCommonLogic.LockOpenedIsDisabledGet(mclsSettings.ApplicationData, mclsSettings.ContentShortID, ldblTotalCurrency);
					lstrSettings.Buttons.Add(lstrButton);

					var lstrRewardVideoButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrRewardVideoButton.Position = lstrSettings.Buttons.Count;
					lstrRewardVideoButton.Type = PageCaptionToolbarButtonTypesEnum.REWARD_VIDEO;
					lstrRewardVideoButton.IsDisabled = CPolyglotCommonLogic.RewardVideoIsDisabledGet(
						mclsSettings.ApplicationData, mclsSettings.ContentShortID, ldblTotalCurrency);
					lstrRewardVideoButton.HasText = true;
					lstrRewardVideoButton.Text = CPolyglotCommonLogic.KiloFormat(CPolyglotCommonLogic.RewardVideoPriceGet(
						mclsSettings.ApplicationData));
					lstrSettings.Buttons.Add(lstrRewardVideoButton);

					var lstrUnlockButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrUnlockButton.Position = lstrSettings.Buttons.Count;
					lstrUnlockButton.Type = PageCaptionToolbarButtonTypesEnum.TOTAL_BUY_OPENED_CURRENCY;
					lstrUnlockButton.HasText = true;
					lstrUnlockButton.Text = CPolyglotCommonLogic.KiloFormat(ldblTotalCurrency);
					lstrSettings.Buttons.Add(lstrUnlockButton);

					var lstrGooglePlayButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrGooglePlayButton.Position = lstrSettings.Buttons.Count;
					lstrGooglePlayButton.Type = PageCaptionToolbarButtonTypesEnum.GOOGLE_PLAY;
					lstrGooglePlayButton.IsDisabled = true;
					lstrSettings.Buttons.Add(lstrGooglePlayButton);

					mclsCenterToolbar.Visible = true;
				}
				else
				{
					mclsCenterToolbar.Visible = false;
				}

				mclsCenterToolbar.SettingsApply(lstrSettings);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void RightToolbarRefresh()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "RightToolbarRefresh()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SPageCaptionToolbarSkinSettings lstrSettings = new SPageCaptionToolbarSkinSettings();
				if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.DESKTOP)
				{
					var lstrButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrButton.Position = lstrSettings.Buttons.Count;
					lstrButton.Type = PageCaptionToolbarButtonTypesEnum.SETTINGS;
					lstrSettings.Buttons.Add(lstrButton);
				}
				else if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.INTERNET_BROWSER)
				{
					var lstrButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrButton.Position = lstrSettings.Buttons.Count;
					lstrButton.Type = PageCaptionToolbarButtonTypesEnum.CABINET;
					lstrSettings.Buttons.Add(lstrButton);
				}
				else
				{
					var lstrButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrButton.Position = lstrSettings.Buttons.Count;
					if (mclsSettings.ApplicationData.CurrentUser.LastAuthentication == null)
						lstrButton.Type = PageCaptionToolbarButtonTypesEnum.CABINET_IN;
					else if (CPolyglotCommonLogic.UnreadMessagesCheck(mclsSettings.ApplicationData))
						lstrButton.Type = PageCaptionToolbarButtonTypesEnum.CABINET_UNREAD_MESSAGES_NOT_EXIST;
					else
						lstrButton.Type = PageCaptionToolbarButtonTypesEnum.CABINET_UNREAD_MESSAGES_EXIST;

					lstrSettings.Buttons.Add(lstrButton);

					lstrButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrButton.Position = lstrSettings.Buttons.Count;
					lstrButton.Type = PageCaptionToolbarButtonTypesEnum.SETTINGS;
					lstrSettings.Buttons.Add(lstrButton);
				}

				mclsRightToolbar.SettingsApply(lstrSettings);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void LeftToolbarRefresh()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "LeftToolbarRefresh()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SPageCaptionToolbarSkinSettings lstrSettings = new SPageCaptionToolbarSkinSettings();
				if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.DESKTOP)
				{
					var lstrButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrButton.Position = lstrSettings.Buttons.Count;
					lstrButton.Type = PageCaptionToolbarButtonTypesEnum.BACK;
					lstrSettings.Buttons.Add(lstrButton);
				}
				else
				{
					var lstrButton = new SPageCaptionToolbarButtonSkinSettings();
					lstrButton.Position = lstrSettings.Buttons.Count;
					lstrButton.Type = PageCaptionToolbarButtonTypesEnum.CABINET;
					lstrSettings.Buttons.Add(lstrButton);

					if (mclsSettings.ApplicationData.CurrentUser.LastAuthentication != null)
					{
						lstrButton = new SPageCaptionToolbarButtonSkinSettings();
						lstrButton.Position = lstrSettings.Buttons.Count;

						if (menmWithServerSyncState == WithServerSyncStatesEnum.NotBegin)
						{
							lstrButton.Type = PageCaptionToolbarButtonTypesEnum.SYNC_WITH_SERVER;
							lstrButton.IsDisabled = false;
						}
						else if (menmWithServerSyncState == WithServerSyncStatesEnum.Process)
						{
							lstrButton.Type = PageCaptionToolbarButtonTypesEnum.SYNC_WITH_SERVER_PROCESS;
							lstrButton.IsDisabled = true;
						}
						else if (menmWithServerSyncState == WithServerSyncStatesEnum.Error)
						{
							lstrButton.Type = PageCaptionToolbarButtonTypesEnum.SYNC_WITH_SERVER_ERROR;
							lstrButton.IsDisabled = true;
						}

						lstrSettings.Buttons.Add(lstrButton);
					}
				}

				mclsLeftToolbar.SettingsApply(lstrSettings);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void NavigatorRefresh()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "NavigatorRefresh()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				var lclsLesson = mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[
					mclsSettings.LessonData.MainData.ID];
				NavigatorItemStatesEnum lenmLessonState;
				SNavigatorSkinData lclsNavigatorData;
				SNavigatorSkinItemButtonData lclsButtonData;

				if (lclsLesson.LessonState == LessonStatesEnum.FULL)
				{
					lenmLessonState = NavigatorItemStatesEnum.DONE;
				}
				else
				{
					lenmLessonState = NavigatorItemStatesEnum.NONE;
					foreach (var lclsRound in lclsLesson.DetailsData.LessonRounds.Values)
					{
						if (lenmLessonState == NavigatorItemStatesEnum.NONE)
							if (lclsRound.Answers.Count > 0 || lclsRound.Statistics.TasksCount > 0)
								lenmLessonState = NavigatorItemStatesEnum.START;
						if (lclsRound.EndDate != null)
						{
							lenmLessonState = NavigatorItemStatesEnum.DONE;
							break;
						}
					}
				}

				var lclsConspectData = new SNavigatorSkinItemData();
				lclsNavigatorData = new SNavigatorSkinData();
				lclsConspectData.Position = lclsNavigatorData.Items.Count;
				lclsConspectData.Type = NavigatorItemTypesEnum.Conspect;
				lclsButtonData = new SNavigatorSkinItemButtonData();
				lclsConspectData.CustomSkinItemData = lclsButtonData;
				if (lclsLesson.ConspectRead)
				{
					lclsButtonData.State = NavigatorItemStatesEnum.DONE;
				}
				else
				{
					lclsButtonData.State = NavigatorItemStatesEnum.NONE;
				}

				lclsNavigatorData.Items.Add(lclsConspectData);

				if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.ANDROID_APP ||
					CApplicationInfo.ApplicationType == ApplicationTypesEnum.IOS_APP ||
					CApplicationInfo.ApplicationType == ApplicationTypesEnum.WINDOWS_8_1_APP ||
					CApplicationInfo.ApplicationType == ApplicationTypesEnum.CHROME_MARKET_APP ||
					CApplicationInfo.ApplicationType == ApplicationTypesEnum.WINDOWS_8_APP ||
					CApplicationInfo.ApplicationType == ApplicationTypesEnum.INTERNET_BROWSER)
				{
					var lclsDictionaryData = new SNavigatorSkinItemData();
					lclsDictionaryData.Position = lclsNavigatorData.Items.Count;
					lclsDictionaryData.Type = NavigatorItemTypesEnum.Dictionaries;
					lclsButtonData = new SNavigatorSkinItemButtonData();
					lclsDictionaryData.CustomSkinItemData = lclsButtonData;
					if (mclsSettings.LessonData.DictionaryID == null)
					{
						if (lclsLesson.DictionaryFinish || lenmLessonState == NavigatorItemStatesEnum.DONE)
						{
							lclsButtonData.State = NavigatorItemStatesEnum.DONE;
						}
						else if (lclsLesson.DictionaryStatistics.TasksCount > 0)
						{
							lclsButtonData.State = NavigatorItemStatesEnum.START;
						}
						else
						{
							lclsButtonData.State = NavigatorItemStatesEnum.NONE;
						}

						lclsButtonData.Percent = CPolyglotCommonLogic.DictionaryPage1ProgressValueCalculate(lclsLesson);
						lclsButtonData.IndicatorCaption = DictionaryPage1GradeGet(lclsLesson);
					}
					else
					{
						var lclsCURLData = mclsSettings.ApplicationData.CurrentUser
							.ContentLessons[mclsSettings.ContentShortID]
							.Dictionaries[mclsSettings.LessonData.DictionaryID.Value];
						if (lclsCURLData.LearnState == LessonStatesEnum.FULL || lenmLessonState == NavigatorItemStatesEnum.DONE)
						{
							lclsButtonData.State = NavigatorItemStatesEnum.DONE;
						}
						else if (lclsCURLData.LearnState == LessonStatesEnum.PARTIAL)
						{
							lclsButtonData.State = NavigatorItemStatesEnum.START;
						}
						else
						{
							lclsButtonData.State = NavigatorItemStatesEnum.NONE;
						}

						lclsButtonData.Percent = DictionaryPage3ProgressGet();
						lclsButtonData.IndicatorCaption = DictionaryPage3GradeGet();
					}

					lclsNavigatorData.Items.Add(lclsDictionaryData);
				}

				var lstrounds = new List<SUserLessonRoundData>(lclsLesson.DetailsData.LessonRounds.Values);
				var lclsQuestionsData = new SNavigatorSkinItemData();
				lclsQuestionsData.Position = lclsNavigatorData.Items.Count;
				lclsQuestionsData.Type = NavigatorItemTypesEnum.Questions;
				lclsButtonData = new SNavigatorSkinItemButtonData();
				var mclsStatistics = CPolyglotCommonLogic.LessonStatisticsAggregate(lclsLesson);
				var ruStatisticsRound = CPolyglotCommonLogic.GradeEffectiveStatisticsRoundGet(mclsStatistics, false);
				if (ruStatisticsRound != null)
				{
					lclsButtonData.IndicatorCaption = CPolyglotCommonLogic.LessonGradeGet2(ruStatisticsRound.TasksCount,
						ruStatisticsRound.GrammaticErrorsCount, ruStatisticsRound.WordErrorsCount);
					lclsButtonData.Grade = CPolyglotCommonLogic.LessonGradeGet(ruStatisticsRound.TasksCount,
						ruStatisticsRound.GrammaticErrorsCount, ruStatisticsRound.WordErrorsCount);
				}

				else
				{
					if (lenmLessonState == NavigatorItemStatesEnum.START)
						lenmLessonState = NavigatorItemStatesEnum.NONE;
				}

				if (mclsStatistics != null)
				{
					if (mclsStatistics.LastNotFinishedRound != null)
					{
						if (mclsStatistics.LastNotFinishedRound.CurrentRate != null)
							lclsButtonData.Percent = mclsStatistics.LastNotFinishedRound.CurrentRate.Value;
					}
					else if (mclsStatistics.LastFinishedRound != null)
					{
						lclsButtonData.Percent = 1;
					}
				}

				lclsQuestionsData.CustomSkinItemData = lclsButtonData;

				lclsButtonData.State = lenmLessonState;
				lclsNavigatorData.Items.Add(lclsQuestionsData);

				if (CPolyglotCommonLogic.AdModeGet() != AdModesEnum.DESKTOP)
				{
					var statisticsData = new SNavigatorSkinItemData();
					statisticsData.Position = lclsNavigatorData.Items.Count;
					statisticsData.Type = NavigatorItemTypesEnum.Statistics;
					lclsButtonData = new SNavigatorSkinItemButtonData();
					statisticsData.CustomSkinItemData = lclsButtonData;
					lclsButtonData.State = NavigatorItemStatesEnum.DONE;

					lclsNavigatorData.Items.Add(statisticsData);
				}

				lclsNavigatorData.HasFillerBorder = false;
				mclsNavigator.DataRefresh(lclsNavigatorData);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private double DictionaryPage3ProgressGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "DictionaryPage3ProgressGet()";
			double __ExceptionHandleResult = 0;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				SUserDictionaryData lclsDictionaryData;
				if (mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Dictionaries
					.TryGetValue(mclsSettings.LessonData.DictionaryID.Value, out lclsDictionaryData))
				{
					if (lclsDictionaryData.DetailsData.LearnRounds.Count > 0)
					{
						var llstrounds = new List<SUserDictionaryLearnRoundData>(lclsDictionaryData.DetailsData.LearnRounds.Values);
						llstrounds.Sort(
							delegate (SUserDictionaryLearnRoundData iFirstValue, SUserDictionaryLearnRoundData iSecondValue)
							{
								return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime());
							}
						);

						SUserDictionaryLearnRoundData ruRound = null;
						foreach (var lclsRound in llstrounds)
						{
							if (lclsRound.EndDate == null)
							{
								ruRound = lclsRound;
								break;
							}
						}

						if (ruRound == null)
						{
							__ExceptionHandleResult = 1;
						}
						else
						{
							__ExceptionHandleResult = CPolyglotCommonLogic.DictionaryPage3ProgressValueCalculate(mclsSettings.ApplicationData, mclsSettings.ContentShortID,
								mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].Dictionaries[
									mclsSettings.LessonData.DictionaryID], DictionaryPage3WorkModesEnum.LEARN,
								ruRound.Answers, ruRound.WordMeaningStatistics);
						}
					}
					else if (lclsDictionaryData.DetailsData.Answers != null && lclsDictionaryData.DetailsData.WordMeaningStatistics != null)
					{
						__ExceptionHandleResult = CPolyglotCommonLogic.DictionaryPage3ProgressValueCalculate(mclsSettings.ApplicationData, mclsSettings.ContentShortID,
							mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].Dictionaries[
								mclsSettings.LessonData.DictionaryID], DictionaryPage3WorkModesEnum.LEARN,
							lclsDictionaryData.DetailsData.Answers, lclsDictionaryData.DetailsData.WordMeaningStatistics);
					}
					else
					{
						__ExceptionHandleResult = 0;
					}
				}
				else
				{
					__ExceptionHandleResult = 0;
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return ldblResult;
#endif
		}
		
		private string DictionaryPage1GradeGet(SUserLessonData iUserLessonData)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "DictionaryPage1GradeGet()";
			string __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				Int64 llngTasksCount = 0;
				Int64 llngWordErrorsCount = 0;
				foreach (SUserAnswerData lclsAnswer in iUserLessonData.DetailsData.DictionaryAnswers.Values)
				{
					llngTasksCount += 1;
					if (lclsAnswer.GrammaticError || lclsAnswer.WordError)
						llngWordErrorsCount += 1;
				}

				__ExceptionHandleResult = CPolyglotCommonLogic.LessonGradeGet2(llngTasksCount, 0, llngWordErrorsCount);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lstrResult;
#endif
		}
		
		private string DictionaryPage3GradeGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "DictionaryPage3GradeGet()";
			string __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				SUserDictionaryData lclsDictionaryData;
				if (mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Dictionaries
					.TryGetValue(mclsSettings.LessonData.DictionaryID.Value, out lclsDictionaryData))
				{
					if (lclsDictionaryData.DetailsData.LearnRounds.Count > 0)
					{
						var llstrounds = new List<SUserDictionaryLearnRoundData>(lclsDictionaryData.DetailsData.LearnRounds.Values);
						llstrounds.Sort(
							delegate (SUserDictionaryLearnRoundData iFirstValue, SUserDictionaryLearnRoundData iSecondValue)
							{
								return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime());
							}
						);

						SUserDictionaryLearnRoundData ruRound = null;
						foreach (var lclsRound in llstrounds)
						{
							if (lclsRound.Answers.Count >= STATISTICS_DICTIONARY_ANSWER_COUNT_MIN)
							{
								ruRound = lclsRound;
								break;
							}
						}

						if (ruRound == null)
						{
							__ExceptionHandleResult = null;
						}
						else
						{
							Int64 llngTasksCount = 0;
							Int64 llngWordErrorsCount = 0;
							foreach (SUserDictionaryAnswerData lclsAnswer in ruRound.Answers.Values)
							{
								if (lclsAnswer.TestType != DictionaryTestTypesEnum.Test_Dictionaries_3 &&
									lclsAnswer.TestType != DictionaryTestTypesEnum.Test_Dictionaries_1)
								{
									llngTasksCount += 1;
									if (!lclsAnswer.IsAnswerCorrect)
										llngWordErrorsCount += 1;
								}
							}

							__ExceptionHandleResult = CPolyglotCommonLogic.LessonGradeGet2(llngTasksCount, 0, llngWordErrorsCount);
						}
					}
					else if (lclsDictionaryData.DetailsData.Answers != null && lclsDictionaryData.DetailsData.Answers.Count >= STATISTICS_DICTIONARY_ANSWER_COUNT_MIN)
					{
						Int64 llngTasksCount = 0;
						Int64 llngWordErrorsCount = 0;
						foreach (SUserDictionaryAnswerData lclsAnswer in lclsDictionaryData.DetailsData.Answers.Values)
						{
							if (lclsAnswer.TestType != DictionaryTestTypesEnum.Test_Dictionaries_3 &&
								lclsAnswer.TestType != DictionaryTestTypesEnum.Test_Dictionaries_1)
							{
								llngTasksCount += 1;
								if (!lclsAnswer.IsAnswerCorrect)
									llngWordErrorsCount += 1;
							}
						}

						__ExceptionHandleResult = CPolyglotCommonLogic.LessonGradeGet2(llngTasksCount, 0, llngWordErrorsCount);
					}
					else
					{
						__ExceptionHandleResult = null;
					}
				}
				else
				{
					__ExceptionHandleResult = null;
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lstrResult;
#endif
		}

		public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, object iUserData)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[2, 2] { { "iButton", iButton }, { "iUserData", iUserData } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "OnMessageBoxClosed(AIPortableService2.SMessageBoxButtonSettings, System.Object)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				bool lblnRefresh = false;
				if (iUserData is SMessageShowMessageBoxInfo)
				{
					var lstrInfo = (SMessageShowMessageBoxInfo)iUserData;
					if (iButton.ButtonType == MessageBoxButtonsEnum.NO)
					{
						lstrInfo.MessageData.DoNotAskMe = true;
						lstrInfo.MessageData.IsSendToServer = false;
					}

					lblnRefresh = true;
				}
				else if (iUserData is SUpdateMessageShowMessageBoxInfo)
				{
					if (iButton.ButtonType == MessageBoxButtonsEnum.YES)
					{
						CApplicationService.Current.Store.StorePageShow(
							CApplicationService.Current.Application.StoreAppIDGet(), StorePageModesEnum.REVIEW_APP);
					}
				}
				else if (iUserData is SDictionaryBeginNewRoundMessage)
				{
					if (iButton.ButtonType == MessageBoxButtonsEnum.YES)
					{
						DictionaryPage3Show(DictionaryPage3WorkModesEnum.LEARN);
					}
				}

				if (lblnRefresh)
				{
					ControlsDataRefresh();
					if (mclsSize != null)
					{
						InternalResize(mclsSize.Value.Width, mclsSize.Value.Height);
						this.LayoutUpdate();
					}
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		public override void OnNavigatedFrom(object iUserData)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iUserData", iUserData } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "OnNavigatedFrom(System.Object)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif

				CAdManager.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;
				CAdManager.OnFullScreenAdClosed -= AdManager_OnFullScreenAdClosed;
				CAdManager.OnFullScreenAdLoadedEvent -= AdManager_OnFullScreenAdLoadedEvent;
				CAdManager.OnFullScreenAdFailedToLoadEvent -= AdManager_OnFullScreenAdFailedToLoadEvent;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		public override void OnNavigatedTo(object iUserData)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iUserData", iUserData } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "OnNavigatedTo(System.Object)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				CAdManager.OnAdVideoRewardedEvent += AdManager_OnAdVideoRewardedEvent;
				CAdManager.OnFullScreenAdClosed += AdManager_OnFullScreenAdClosed;
				CAdManager.OnFullScreenAdLoadedEvent += AdManager_OnFullScreenAdLoadedEvent;
				CAdManager.OnFullScreenAdFailedToLoadEvent += AdManager_OnFullScreenAdFailedToLoadEvent;

				SLessonMainPageData lclsOpenLesson = null;
				if (mclsSettings.LessonData.MainData.Position > CPolyglotConst.TRIALVERSION_LESSONSCOUNT)
				{
					var lclsCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.CHOICE_SKIN, mclsSettings.ContentShortID, mclsSettings.LessonData.MainData.ID.Value, false);
					if (CApplication.RuntimeMode == RuntimeModesEnum.RUNTIME && !lclsCheckResult.Available && lclsCheckResult.StoreInformationReceived)
					{
						foreach (var lclsLesson in mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.LessonMainPageData.Values)
						{
							if (lclsOpenLesson == null || lclsOpenLesson.Position > lclsLesson.Position)
							{
								lclsOpenLesson = lclsLesson;
							}
						}
					}
				}

				SGuid lgudOpenLessonID = mclsSettings.LessonData.MainData.ID;
				if (lclsOpenLesson != null)
				{
					lgudOpenLessonID = lclsOpenLesson.ID;
				}
				CSettingsLogic.Current.LessonDataPrepare(mclsSettings.ApplicationData, mclsSettings.ContentShortID, lgudOpenLessonID.Value);

				if (lclsOpenLesson != null)
				{
					mclsSettings.LessonData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].Lessons[lclsOpenLesson.ID];
				}

				ControlsDataRefresh();
				mclsSize = null;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iButton", iButton } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "Toolbar_OnButtonClick(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);
				if (iButton == PageCaptionToolbarButtonTypesEnum.BACK)
				{
					Callbacks.Back(null);
				}
				else if (iButton == PageCaptionToolbarButtonTypesEnum.SETTINGS)
				{
					SettingsPageShow();
				}
				else if (iButton == PageCaptionToolbarButtonTypesEnum.CABINET)
				{
					LessonListPageShow(false);
				}
				else if (iButton == PageCaptionToolbarButtonTypesEnum.TOTAL_CURRENCY)
				{
					LessonListPageShow(true);
				}
				else if (iButton == PageCaptionToolbarButtonTypesEnum.CABINET_UNREAD_MESSAGES_EXIST ||
						 iButton == PageCaptionToolbarButtonTypesEnum.CABINET_UNREAD_MESSAGES_NOT_EXIST)
				{
					CabinetPageShow();
				}
				else if (iButton == PageCaptionToolbarButtonTypesEnum.CABINET_IN)
				{
					AuthenticationPageShow();
				}
				else if (iButton == PageCaptionToolbarButtonTypesEnum.SYNC_WITH_SERVER ||
						 iButton == PageCaptionToolbarButtonTypesEnum.SYNC_WITH_SERVER_ERROR)
				{
					WithServerSync();
				}
				else if (iButton == PageCaptionToolbarButtonTypesEnum.REWARD_VIDEO)
				{
					CPolyglotCommonLogic.RewardedVideoShow(mclsSettings.ApplicationData, CPolyglotConst.REWARD_VIDEO_ADUNITID);
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void RewardedVideoReload()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "RewardedVideoReload()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				mclsReloadTimer.Stop();
				var lclsCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
					PurchaseFunctionalityTypesEnum.REWARDENED_VIDEO,
					mclsSettings.ContentShortID,
					null,
					false
				);
				var lenmAdMode = CPolyglotCommonLogic.AdModeGet();
				if (CAdManager.IsInitialized())
				{
					if (lclsCheckResult.Available == false || lclsCheckResult.OnlyViewAdAvailable)
					{
						if (lenmAdMode == AdModesEnum.DESKTOP &&
							!CAdManager.FullScreenAdExist(CPolyglotConst.REWARD_VIDEO_ADUNITID))
						{
							CAdManager.FullScreenAdAdd(CPolyglotConst.REWARD_VIDEO_ADUNITID, true);
						}
					}
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void AuthenticationPageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "AuthenticationPageShow()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SAuthenticationPageSettings lstrAuthenticationPageSettings = AuthentcationPageSettingsGet();
				SDynamicReference reference =
					new SDynamicReference("PGAuthenticationPage1", "PGAuthenticationPage1.UCAuthenticationPage", lstrAuthenticationPageSettings);
				Callbacks.Navigate(reference, true);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private SAuthenticationPageSettings AuthentcationPageSettingsGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "AuthentcationPageSettingsGet()";
			SAuthenticationPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new SAuthenticationPageSettings();
				__ExceptionHandleResult.ApplicationData = mclsSettings.ApplicationData;
				__ExceptionHandleResult.SkinManager = mclsSkinManager.AuthenticationPageSkinGet();
				__ExceptionHandleResult.WorkingMode = AuthenticationPageWorkingModesEnum.Authenticate;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lclsResult;
#endif
		}

		private void LessonListPageShow(bool iOnlyAvailableLessons)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iOnlyAvailableLessons", iOnlyAvailableLessons } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "LessonListPageShow(System.Boolean)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SMainPageSettings lclsSettings = LessonListPageSettingsGet(iOnlyAvailableLessons);
				var lstrUserData = new SDynamicReference("PGMainPage1", "PGMainPage1.UCMainPage", lclsSettings);
				if (iOnlyAvailableLessons)
					Callbacks.Navigate(lstrUserData, Guid.NewGuid());
				else Callbacks.Navigate(lstrUserData, false);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private SMainPageSettings LessonListPageSettingsGet(bool iOnlyAvailableLessons)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[1, 2] { { "iOnlyAvailableLessons", iOnlyAvailableLessons } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "LessonListPageSettingsGet(System.Boolean)";
			SMainPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new SMainPageSettings();
				__ExceptionHandleResult.ApplicationData = mclsSettings.ApplicationData;
				__ExceptionHandleResult.ContentShortID = mclsSettings.ContentShortID;
				__ExceptionHandleResult.MainStoreProductList = mclsSettings.MainStoreProductList;
				__ExceptionHandleResult.SkinManager = mclsSkinManager.LessonListPageSkinGet();
				__ExceptionHandleResult.OnlyAvailableLessons = iOnlyAvailableLessons;
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lclsResult;
#endif
		}

		private void CabinetPageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "CabinetPageShow()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SCabinetPageSettings lclsCabinetPageSettings = CabinetPageSettingsGet();
				SDynamicReference reference =
					new SDynamicReference("PGCabinetPage1", "PGCabinetPage1.UCCabinetPage", lclsCabinetPageSettings);
				Callbacks.Navigate(reference, true);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private SCabinetPageSettings CabinetPageSettingsGet()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "CabinetPageSettingsGet()";
			SCabinetPageSettings __ExceptionHandleResult = null;
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				__ExceptionHandleResult = new SCabinetPageSettings();
				__ExceptionHandleResult.ApplicationData = mclsSettings.ApplicationData;
				__ExceptionHandleResult.SkinManager = mclsSkinManager.CabinetPageSkinGet();
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
			return __ExceptionHandleResult;
#else
			return lclsResult;
#endif
		}

		private void SettingsPageShow()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "SettingsPageShow()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleMethodClass, __ExceptionHandleMethodSignature,
					ref __ExceptionHandleCompositeException);
#endif
				SSettingsPageSettings lstrSettings = new SSettingsPageSettings();
				lstrSettings.UserData = mclsSettings.ApplicationData.CurrentUser;
				lstrSettings.SkinManager = mclsSkinManager.SettingsPageSkinGet();
				lstrSettings.ApplicationData = mclsSettings.ApplicationData;
				lstrSettings.StoreProductList = mclsSettings.MainStoreProductList;
				SDynamicReference reference =
					new SDynamicReference("PGSettingsPage1", "PGSettingsPage1.UCSettingsPage", lstrSettings);
				Callbacks.Navigate(reference, true);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE_METHOD, __ExceptionHandle,
					__ExceptionHandleUnhandledException, __ExceptionHandleCompositeException,
					__ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = new object[2, 2] { { "iSender", iSender }, { "iException", iException } };
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HANDLE_EVENT, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
#if !NON_COMMON_EXCEPTION_HANDLE
			IExceptionHandle __ExceptionHandle = this;
			object[,] __ExceptionHandleInfo = null;
			Type __ExceptionHandleMethodClass = typeof(UCLessonPage);
			string __ExceptionHandleMethodSignature = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception __ExceptionHandleUnhandledException = null;
			CException __ExceptionHandleException = null;
			CException __ExceptionHandleCompositeException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DISPOSE_METHOD, __ExceptionHandle, __ExceptionHandleMethodClass, __ExceptionHandleMethodSignature, ref __ExceptionHandleCompositeException);
#endif
				CExceptionService.ObjectDispose(mclsReloadTimer, true);
				mclsReloadTimer = null;
				CExceptionService.ObjectDispose(mdicTranslationLogics, true);
				mdicTranslationLogics = null;
				CExceptionService.ObjectDispose(mclsBackground, true);
				mclsBackground = null;
				CExceptionService.ObjectDispose(mclsPageCaption, true);
				mclsPageCaption = null;
				CExceptionService.ObjectDispose(mclsLeftToolbar, true);
				mclsLeftToolbar = null;
				CExceptionService.ObjectDispose(mclsCenterToolbar, true);
				mclsCenterToolbar = null;
				CExceptionService.ObjectDispose(mclsRightToolbar, true);
				mclsRightToolbar = null;
				CExceptionService.ObjectDispose(mclsLessonDescription, true);
				mclsLessonDescription = null;
				CExceptionService.ObjectDispose(mclsStatisticsIndicator, true);
				mclsStatisticsIndicator = null;
				CExceptionService.ObjectDispose(mclsNavigator, true);
				mclsNavigator = null;
				CExceptionService.ObjectDispose(mclsSkinManager, true);
				mclsSkinManager = null;
				try
				{
					CAdManager.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;
					CAdManager.OnFullScreenAdClosed -= AdManager_OnFullScreenAdClosed;
					CAdManager.OnFullScreenAdLoadedEvent -= AdManager_OnFullScreenAdLoadedEvent;
					CAdManager.OnFullScreenAdFailedToLoadEvent -= AdManager_OnFullScreenAdFailedToLoadEvent;
				}
				catch (Exception lclsException)
				{
					CExceptionService.CompositeExceptionElementAdd(__ExceptionHandleCompositeException, lclsException);
				}
#if !NON_COMMON_EXCEPTION_HANDLE
			}
			catch (Exception __ExceptionHandleFirstChanceException)
			{
				__ExceptionHandleUnhandledException = __ExceptionHandleFirstChanceException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DISPOSE_METHOD, __ExceptionHandle, __ExceptionHandleUnhandledException, __ExceptionHandleCompositeException, __ExceptionHandleInfo, __ExceptionHandleException);
			}
#endif
		}
	}
}
