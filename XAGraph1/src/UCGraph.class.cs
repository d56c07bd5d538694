/*
 * Graph control that loads a skin manager named in its settings, takes the skin from that manager,
 * and hosts the skin as a child. SettingsApply must run once before anything else, because it
 * alone sets the settings and the skin that Resize, DataRefresh and the size queries read.
 * DataRefresh orders the items by Position and passes their series, together with the legend
 * settings, on to the skin. Errors raised by the manager or the skin go through this control's
 * handler, and ChildObjectsDispose releases the skin and then its manager. Each method except the
 * constructor runs its body between the exception service's before and after hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AIPortableService2;
using GalroRio;

namespace XAGraph1
{
	///<summary>
	///График
	///</summary>
	public class UCGraph: CContainer, IChildObjectsDisposeMethod
	{
		#region + Public Methods
		
		/// <summary>
		/// Настройка параметров приложения
		/// </summary>	
		/// <param name = "iSettings">Настройки</param>
		public void SettingsApply(SGraphSettings iSettings)
		{
			// The try block catches every exception, so AfterBodyProcess always runs and receives
			// any caught exception together with this parameter table and the signature string.
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				new object[,] {
					{"iSettings", iSettings}
				};
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"SettingsApply(XAGraph1.SGraphSettings)";
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.PUBLIC,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				if (mclsSettings != null)
				{
					// mclsSettings doubles as the applied flag, so a second call is refused
					// instead of creating another manager and appending a second skin.
					throw CExceptionService.SystemExceptionCreate(
						"Повторное применение настроек.");
				}
				// The settings are stored before the checks and the loading below, so this call
				// counts as applied even if a later step fails.
				mclsSettings = iSettings;
				
				// The manager is loaded by assembly and class name, so both names must be present;
				// a null in either one is reported as a system exception.
				if (iSettings.SkinManager.AssemblyName == null 
					|| iSettings.SkinManager.ClassName == null)
				{
					CExceptionService.SystemExceptionThrow(
						"Менеджер скинов не задан.");
				}
				// The manager type is resolved from names in the settings, so any
				// AGraphSkinManager subclass can be used without a compile-time reference to it.
				mclsSkinManager = CActivator.ObjectCreate<AGraphSkinManager>(
					iSettings.SkinManager.AssemblyName, 
					iSettings.SkinManager.ClassName);
				
				// Subscribing before the manager's SettingsApply lets errors the manager raises
				// while it applies its settings reach this control.
				mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
				mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);
				
				// The skin is requested only after the manager has received its settings.
				mclsSkin = mclsSkinManager.GraphSkinGet();
				
				mclsSkin.OnErrorOccurred += Handler_OnErrorOccurred;
				
				// Appending makes the skin a child of this container; ChildObjectsDispose later
				// disposes it and clears the field.
				ChildAppend(mclsSkin);
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.PUBLIC,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
		} //SettingsApply

		/// <summary>
		/// Объекту визуального компонента или модели данных установлены новый размер и позиция.
		/// </summary>	
		/// <param name = "iWidth">Ширина</param>
		/// <param name = "iHeight">Высота</param>
		/// <seealso cref="OnResized" />
		public override void Resize(Double iWidth, Double iHeight)
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				new object[,] {
					{"iWidth", iWidth}, 
					{"iHeight", iHeight}
				};
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"Resize(System.Double, System.Double)";
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.PUBLIC,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				double wdt = Math.Max(iWidth, MinWidthGet());
				// Width is clamped first, and the minimum height is then taken for the clamped
				// width. For example, iWidth 100 with MinWidthGet 150 gives wdt 150, and if
				// MinHeightGet(150) returns 80, an iHeight of 60 becomes 80.
				double hgt = Math.Max(iHeight, MinHeightGet(wdt));
				
				// The skin sits at this control's origin with the clamped size, so it can be
				// larger than the requested area when the request is below the minimum.
				mclsSkin.SizeAndPositionSet(0, 0, wdt, hgt);
				
				mclsSkin.Resize(wdt, hgt);
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.PUBLIC,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
		} //Resize

		/// <summary>
		/// Hands the items to InternalDataRefresh inside this method's own hooks; SettingsApply
		/// must have run first, because both the skin and the settings are read there.
		/// </summary>
		public void DataRefresh(List<SGraphItem> iItemData)
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				new object[,] {
					{"iItemData", iItemData}
				};
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"DataRefresh(System.Collections.Generic.List<XAGraph1.SGraphItem>)";
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.PUBLIC,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				InternalDataRefresh(iItemData);
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.PUBLIC,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
		} //DataRefresh

		
		/// <summary>
		/// The minimum height comes from the skin for the given width; result keeps its default of
		/// 0 unless the skin call returns.
		/// </summary>
		public Double MinHeightGet(Double iWidth)
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				new object[,] {
					{"iWidth", iWidth}
				};
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"MinHeightGet(System.Double)";
			Double result = default(Double);;
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.PUBLIC,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				result = mclsSkin.MinHeightGet(iWidth);
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.PUBLIC,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
			
			return result;
		} //MinHeightGet

		/// <summary>
		/// The fixed height for a width is taken from the skin in the same way as MinHeightGet.
		/// </summary>
		public Double FixedHeightGet(Double iWidth)
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				new object[,] {
					{"iWidth", iWidth}
				};
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"FixedHeightGet(System.Double)";
			Double result = default(Double);;
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.PUBLIC,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				result = mclsSkin.FixedHeightGet(iWidth);
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.PUBLIC,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
			
			return result;
		} //FixedHeightGet

		/// <summary>
		/// Resize uses this value from the skin as the lower bound for the width.
		/// </summary>
		public Double MinWidthGet()
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				null;
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"MinWidthGet()";
			Double result = default(Double);;
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.PUBLIC,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				result = mclsSkin.MinWidthGet();
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.PUBLIC,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
			
			return result;
		} //MinWidthGet

		#endregion - Public Methods

		#region + Private Methods
		
		private void InternalDataRefresh(List<SGraphItem> iItemData)
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				new object[,] {
					{"iItemData", iItemData}
				};
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"InternalDataRefresh(System.Collections.Generic.List<XAGraph1.SGraphItem>)";
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.PRIVATE,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				List<List<Double>> values = new List<List<double>>();
				
				// The sort works in place on the caller's list, so the caller sees its items
				// reordered; List.Sort is not stable, so items with equal Position may end up in
				// any order. For example, positions 3, 1, 2 yield the series of the items at 1, 2
				// and 3, in that order.
				iItemData.Sort((iItem1, iItem2) => iItem1.Position.CompareTo(iItem2.Position));
				foreach (SGraphItem item in iItemData)
				{
					// Only references to each item's Values list are collected, so the skin
					// receives the same lists the items hold.
					values.Add(item.Values);
				}
				
				// ShowLegend and Legend come from the stored settings, so the skin receives them
				// again on every refresh along with the new series.
				mclsSkin.SettingsApply(mclsSettings.ShowLegend, mclsSettings.Legend, values);
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.PRIVATE,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
		} //InternalDataRefresh

		#endregion - Private Methods
		
		#region + Control Events Handler
		
		/// <summary>
		/// Errors from the manager and the skin arrive here. They are passed on with this control
		/// as the source rather than iSender, and iSender appears only in the parameter table.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				new object[,] {
					{"iSender", iSender}, 
					{"iException", iException}
				};
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.EVENTHANDLER,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);
				
				//region + tryBody
				CExceptionService.OnErrorOccurredNotIsolationHandle(
					this,
					iException);
				//endregion - tryBody
				
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch
			
			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.EVENTHANDLER,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
		} //Handler_OnErrorOccurred
		
		#endregion - Control Events Handler
		
		#region + Fields
		/// <summary>
		/// Менеджер скинов
		/// </summary>
		private AGraphSkinManager mclsSkinManager;

		/// <summary>
		/// Скин
		/// </summary>
		private AGraphSkin mclsSkin;

		/// <summary>
		/// Holds the settings from the single successful SettingsApply call; null means no settings
		/// have been applied yet.
		/// </summary>
		private SGraphSettings mclsSettings;

		#endregion - Fields

		#region + Constructors
		/// <summary>
		/// Nothing is set up here; the manager, the skin and the settings all come from
		/// SettingsApply.
		/// </summary>
		public UCGraph()
		{
		} //~ UCGraph_1
		#endregion - Constructors

		#region + IChildObjectsDispose Members

		/// <summary>
		/// The skin is disposed before the manager that produced it, each with its own flag. Both
		/// fields are then cleared, so later calls find no skin.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			IExceptionHandle _clsExceptionHandle = this;
			Object[,] _arrMethodParameters =
				null;
			Type _objType = typeof(UCGraph);
			String _strMethodName = @"IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception _objException = null;
			CException _clsException = null;
			CException _clsExceptionStack = null;

			try
			{
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.CHILDOBJECTSDISPOSE,
					_clsExceptionHandle,
					_objType,
					_strMethodName,
					ref _clsExceptionStack);

				//region + tryBody
				CExceptionService.ObjectDispose(mclsSkin, false);
				mclsSkin = null;

				CExceptionService.ObjectDispose(mclsSkinManager, true);
				mclsSkinManager = null;

				//endregion - tryBody
			} //~try
			catch (Exception objException)
			{
				 _objException = objException;
			} //~catch

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.CHILDOBJECTSDISPOSE,
				_clsExceptionHandle,
				_objException,
				_clsExceptionStack,
				_arrMethodParameters,
				_clsException);
		} //ChildObjectsDispose
		#endregion - IChildObjectsDispose Members
	} //~class UCGraph
} //~namespace XAGraph1
