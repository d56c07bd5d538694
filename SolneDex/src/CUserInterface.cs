/*
 * Holds a process-wide, settable factory delegate for creating Label instances, and offers a
 * helper that reads a BindableProperty value and converts it to a requested type. The factory
 * lives in a private static field that is reached only through the TextBlockCreate property.
 * Whichever code assigns it last decides what every later reader gets, and it stays null until
 * assigned. Each member runs inside the same BeforeBodyProcess and AfterBodyProcess wrapper used
 * by the extension methods, so failures are captured and handed to AfterBodyProcess instead of
 * being thrown from the body.
 */
namespace SolneDex
{
	using GalroRio;
	using AIPortableService2;
	using AIPortableTimer1;
	using System;
	using Xamarin.Forms;
	
	/// <summary>Хелпер к интерфейсу platform spec.</summary>
	public static class CUserInterface
	{
		/// <summary>Обработчик создания TextBlock</summary>
		private static Func<Xamarin.Forms.Label> mclsTextBlockCreateCallback;
		
		/// <summary>Обработчик создания TextBlock</summary>
		public static Func<Xamarin.Forms.Label> TextBlockCreate
		{
			get
			{
				IExceptionHandle nrsExceptionHandle = null;
				// The getter takes no arguments, so a null parameter table is passed to
				// AfterBodyProcess.
				object[,] narrParameters = null;
				System.Type ntypeCurrentType = typeof(CUserInterface);
				string strProcedureName = "get_TextBlockCreate()";
				Func<Xamarin.Forms.Label> nclsResult = null;
				System.Exception nclsException = null;
				GalroRio.CException nclsErrorResult = null;
				GalroRio.CException nclsNewErrorResult = null;
				
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
					// Returns the stored delegate as is, which is null until the setter has run,
					// so callers must check it before invoking.
					nclsResult = mclsTextBlockCreateCallback;
				}
				catch(System.Exception nclsExceptionLocal)
				{
					nclsException = nclsExceptionLocal;
				}
				
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
				
				return(nclsResult);
			}
			set
			{
				IExceptionHandle nrsExceptionHandle = null;
				object[,] narrParameters = new object[,] { {"value", value}, };
				System.Type ntypeCurrentType = typeof(CUserInterface);
				string strProcedureName = "set_TextBlockCreate(System.Func<Xamarin.Forms.Label>)";
				System.Exception nclsException = null;
				GalroRio.CException nclsErrorResult = null;
				GalroRio.CException nclsNewErrorResult = null;
				
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
					// There is no null check, so assigning null clears the factory and a later
					// assignment replaces an earlier one.
					mclsTextBlockCreateCallback = value;
				}
				catch(System.Exception nclsExceptionLocal)
				{
					nclsException = nclsExceptionLocal;
				}
				
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			}
		}
		
		/// <summary>Получить значение свойства BindableProperty</summary>
		/// <param name="iObject">Объект, где находится BindableProperty</param>
		/// <param name="iProperty">Свойство BindableProperty</param>
		/// <returns>Значение свойства</returns>
		internal static T DependencyPropertyValueGet<T>(BindableObject iObject, BindableProperty iProperty)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iObject", iObject}, {"iProperty", iProperty}, };
			System.Type ntypeCurrentType = typeof(CUserInterface);
			string strProcedureName = "DependencyPropertyValueGet(Xamarin.Forms.BindableObject, Xamarin.Forms.BindableProperty)";
			T nclsResult = default(T);
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// Reads the raw stored value with GetValue and converts it with
				// CConverter.ValueConvert<T>. A null iObject or a failing conversion ends in the
				// catch. If AfterBodyProcess then returns normally, the caller receives
				// default(T), such as 0 for int or null for a reference type.
				nclsResult = CConverter.ValueConvert<T>(iObject.GetValue(iProperty));
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nclsResult);
		}
	}
}
