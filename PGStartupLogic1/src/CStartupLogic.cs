/*
 * Sets up and runs the application's startup frame: the constructor opens a new statistics
 * session, FrameCreated prepares serializers on a worker thread and navigates to the startup page,
 * and the remaining overrides feed, save or send state through the settings logic singleton. The
 * single mclsStartupLogicData object is shared with the startup page, so whatever that page stores
 * in it is what the save and send methods later use. Navigation and custom statistics are updated
 * under a lock on the statistics object. Disposal tears down three static singletons and clears
 * them.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using PGSettingsLogic1;
using PGStartupLogicDecl1;
using PGStartupPage1;
using PGUserDataDecl1;
using System;

namespace PGStartupLogic1
{
	/// <summary>Class for the application startup logic</summary>
	public class CStartupLogic : AFrameContentManager, IChildObjectsDisposeMethod, IExceptionParametersProvider
	{
		/// <summary>
		/// Created in the constructor and never replaced; ApplicationData is not assigned here, so
		/// the save and send methods read whatever value it holds when they run.
		/// </summary>
		SStartupLogicData mclsStartupLogicData;

		public CStartupLogic() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.Constructor, this, new object[,] {}) )
			{
				this.mclsStartupLogicData = new SStartupLogicData();
				this.mclsStartupLogicData.Statistics = new SApplicationStatistics();
				// Each instance gets a fresh GUID, so every construction starts a distinct
				// statistics session.
				this.mclsStartupLogicData.Statistics.SessionID = Guid.NewGuid();
				this.mclsStartupLogicData.Statistics.StartDate = DateTime.Now;
			}
		}

		void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException) 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.EventHandler, this, new object[,] {{"iSender", iSender}, {"iException", iException}}) )
			{
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
		}

		#region IChildObjectsDispose Members

		void IChildObjectsDisposeMethod.ChildObjectsDispose() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.ChildObjectsDispose, this, null) )
			{
				// Each singleton is disposed and then set to null, so later Current checks in
				// SettingsSave, ApplicationSuspensionPrepare and StatisticsToServerSend skip the
				// work instead of using a disposed object.
				if (CSettingsLogic.Current != null)
				{
					CExceptionService.ObjectDispose(CSettingsLogic.Current, true);
					CSettingsLogic.Current = null;
				}
				if (CPurchaseLogic.Current != null)
				{
					CExceptionService.ObjectDispose(CPurchaseLogic.Current, true);
					CPurchaseLogic.Current = null;
				}
				if (CPolyglotAdManager.Current != null)
				{
					CExceptionService.ObjectDispose(CPolyglotAdManager.Current, true);
					CPolyglotAdManager.Current = null;
				}
			}
		}

		#endregion

		#region AFrameContentManager Members

		public override void ApplicationLaunchPrepare() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
			}
		}

		public override void CustomStatisticsSubmit(string iKey, string iValue) 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, new object[,] {{"iKey", iKey}, {"iValue", iValue}}) )
			{
				// This locks the same object as NavigationDurationSubmit, so concurrent statistics
				// updates are serialised; the indexer overwrites an existing key instead of
				// throwing on a duplicate.
				lock (this.mclsStartupLogicData.Statistics)
				{
					this.mclsStartupLogicData.Statistics.CustomStatistics[iKey] = iValue;
				}
			}
		}

		public override void ApplicationSuspensionPrepare() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
				// Unlike SettingsSave, this also skips the save when ApplicationData is still
				// null.
				if ((CSettingsLogic.Current != null) && (this.mclsStartupLogicData.ApplicationData != null))
				{
					CSettingsLogic.Current.ApplicationDataSave(this.mclsStartupLogicData.ApplicationData);
				}
			}
		}

		public override void FrameCreated() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
				// The serializer preparation runs on a work thread, and the navigation below does
				// not wait for it to finish.
				CThreadingManager.WorkThreadCodeExecute(this, ()=>
					{
						CSerializer.Protobuf2SerializerPrepare(typeof(SApplicationStatistics));
						CSerializer.Protobuf2SerializerPrepare(typeof(SFilesGroupData));
						CSerializer.Protobuf2SerializerPrepare(typeof(SContentLessonsData));
						CSerializer.Protobuf2SerializerPrepare(typeof(SClientApplicationVersionData));
						CSerializer.Protobuf2SerializerPrepare(typeof(SLocalApplicationData));
						CSerializer.Protobuf2SerializerPrepare(typeof(SRoamingApplicationData));
					});

				SStartupPageSettings clsStartupPageSettings = new SStartupPageSettings();
				// The page receives the same reference rather than a new object, so data it writes
				// there is visible to this class.
				clsStartupPageSettings.StartupLogicData = this.mclsStartupLogicData;
				clsStartupPageSettings.SkinManager = new SDynamicReference("PGXamarinStartupPageSkin2", "PGXamarinStartupPageSkin2.CSkinManager", null);

				SDynamicReference clsTarget = new SDynamicReference("PGStartupPage1", "PGStartupPage1.UCStartupPage", clsStartupPageSettings);

				Callbacks.Navigate(clsTarget, false);
			}
		}

		public override int FrameNavigationCacheSizeGet() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
				// A fixed value of 10 is returned regardless of state.
				return 10;
			}
		}

		public override void SettingsSave() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
				if (CSettingsLogic.Current != null)
				{
					CSettingsLogic.Current.ApplicationDataSave(this.mclsStartupLogicData.ApplicationData);
				}
			}
		}

		#endregion

		#region IExceptionParametersProvider Members

		System.Collections.Generic.List<SExceptionParameter> IExceptionParametersProvider.ParametersGet() 
		{
			System.Collections.Generic.List<SExceptionParameter> clsReturnValue = null;

			clsReturnValue = new System.Collections.Generic.List<SExceptionParameter>();

			// When the data exists, the session statistics are attached under the name
			// "mclsStatistics", so an error report carries them.
			if (this.mclsStartupLogicData != null)
			{
				clsReturnValue.Add(new SExceptionParameter("mclsStatistics", this.mclsStartupLogicData.Statistics));
			}

			return clsReturnValue;
		}

		#endregion

		#region AFrameContentManager Members

		public override object StatisticsGet() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
				return this.mclsStartupLogicData.Statistics;
			}
		}

		public override void NavigationDurationSubmit(SDynamicReference iTarget, TimeSpan iDuration) 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, new object[,] {{"iTarget", iTarget}, {"iDuration", iDuration}}) )
			{
				lock (this.mclsStartupLogicData.Statistics)
				{
					this.mclsStartupLogicData.Statistics.NavigationCount++;
					SNavigationStatistics clsNavigationItem;
					// The key is rebuilt from the assembly and class names only, leaving out the
					// target's settings object.
					SDynamicReference clsPage = new SDynamicReference(iTarget.AssemblyName, iTarget.ClassName, null);
					if (!this.mclsStartupLogicData.Statistics.NavigationStatistics.TryGetValue(clsPage, out clsNavigationItem))
					{
						clsNavigationItem = new SNavigationStatistics();
						clsNavigationItem.Page = clsPage;
						this.mclsStartupLogicData.Statistics.NavigationStatistics.Add(clsNavigationItem.Page, clsNavigationItem);
					}
					clsNavigationItem.NavigationCount++;
					clsNavigationItem.LastNavigationDate = DateTime.Now;
					clsNavigationItem.NavigationDurationTotal += iDuration;
					// The average is recomputed from the running total, for example 100 ms then
					// 300 ms gives a total of 400 ms over 2 navigations, so 200 ms.
					clsNavigationItem.NavigationDurationAverage = TimeSpan.FromMilliseconds(clsNavigationItem.NavigationDurationTotal.TotalMilliseconds / clsNavigationItem.NavigationCount);
					// The comparison is strict, so an equal duration keeps the earlier index; the
					// index is the per-page count at that moment, so it starts at 1.
					if (clsNavigationItem.NavigationDurationMax < iDuration)
					{
						clsNavigationItem.NavigationDurationMax = iDuration;
						clsNavigationItem.MaxDurationNavigationIndex = clsNavigationItem.NavigationCount;
					}
				}
			}
		}

		public override void StatisticsToServerSend() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
				if (CSettingsLogic.Current != null)
				{
					// Unlike ApplicationSuspensionPrepare, ApplicationData is passed here without
					// a null check; the call is skipped only when no settings logic exists.
					CSettingsLogic.Current.LocalSettingsWithServerSync(this.mclsStartupLogicData.ApplicationData, true);
				}
			}
		}

		public override SDynamicReference MessageBoxSkinManagerGet() 
		{
			using (new CMethodProfiler((int)MethodErrorHandleTypesEnum.NotDefined, this, null) )
			{
				// A new reference is built on each call, naming the message box skin manager by
				// assembly and class name rather than by type.
				return new SDynamicReference("PGXamarinMessageBoxSkin2", "PGXamarinMessageBoxSkin2.CMessageBoxSkinManager", null);
			}
		}

		#endregion

	}
}
