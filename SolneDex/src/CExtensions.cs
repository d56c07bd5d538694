/*
 * Provides extension methods that connect Xamarin.Forms elements and value types to the program's
 * own SRect, SSize and SPoint structures, to platform-specific layout through
 * CPlatformSpecificUILogic.UI, to text measurement with CUnitConverter, and to the font and color
 * managers. Most methods share one wrapper. Locals describe the call, and
 * CExceptionService.BeforeBodyProcess runs inside the try. Any exception from the body is stored
 * rather than rethrown here, and AfterBodyProcess receives it with the parameter table before the
 * default or computed result is returned. InputTransparentSet is the one entry point that walks
 * down a visual tree, through a private recursive helper. The last three methods forward directly,
 * with no wrapper of their own.
 */
namespace SolneDex
{
	using GalroRio;
	using AIPortableService2;
	using Xamarin.Forms;
	
	/// <summary>Внутренные функции и перегрузка внешних классов</summary>
	public static class CExtensions
	{
		/// <summary>Возвращает родительский видимый элемент</summary>
		/// <param name="iElement">XForms элемент</param>
		/// <returns>Родительский видимый элемент</returns>
		public static VisualElement VisualParentGet(this Xamarin.Forms.Element iElement)
		{
			IExceptionHandle nrsExceptionHandle = null;
			// Pairs each parameter name with its value so AfterBodyProcess receives the call's
			// arguments by name; every wrapped method below builds the same table for its own
			// parameters.
			object[,] narrParameters = new object[,] { {"iElement", iElement}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "VisualParentGet(Xamarin.Forms.Element)";
			VisualElement nclsResult = null;
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				// BeforeBodyProcess is called inside the try, so a failure there is captured like
				// one from the body and still reaches AfterBodyProcess.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				Xamarin.Forms.Element nclsCurrentControl = iElement;
				
				// The step to Parent happens before the type test, so iElement itself is never
				// returned, only an ancestor. For a Label inside a StackLayout inside a
				// ContentPage, the StackLayout is returned. A null iElement, or a chain with no
				// VisualElement, ends the loop with a null result.
				while (nclsCurrentControl != null)
				{
					nclsCurrentControl = nclsCurrentControl.Parent;
					
					if (nclsCurrentControl is VisualElement)
					{
						nclsResult = ((VisualElement) nclsCurrentControl);
						break;
					}
				}
			}
			catch(System.Exception nclsExceptionLocal)
			{
				// The exception is only stored here and AfterBodyProcess deals with it. If control
				// comes back, the caller gets whatever nclsResult held when the failure happened.
				nclsException = nclsExceptionLocal;
			}
			
			// Sits outside the try, so it runs after both the normal and the failing path.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nclsResult);
		}
		
		/// <summary>Конвертирование прямоугольника</summary>
		/// <param name="iRect">Прямоугольник</param>
		/// <returns>Прямоугольник</returns>
		public static SRect Convert(this Xamarin.Forms.Rectangle iRect)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iRect", iRect}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "Convert(Xamarin.Forms.Rectangle)";
			SRect nclsResult = default(SRect);
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// Copies Left, Top, Width and Height into SRect in that order with no unit
				// conversion. Rectangle(10, 20, 30, 40) becomes an SRect built from 10, 20, 30 and
				// 40.
				nclsResult = new SRect(iRect.Left, iRect.Top, iRect.Width, iRect.Height);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nclsResult);
		}
		
		/// <summary>Конвертирование размера</summary>
		/// <param name="iSize">Размер из XForms</param>
		/// <returns>Размер</returns>
		public static SSize Convert(this Xamarin.Forms.Size iSize)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iSize", iSize}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "Convert(Xamarin.Forms.Size)";
			SSize nclsResult = default(SSize);
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// Width and height are copied as they are; no pixel conversion is applied here,
				// unlike in TextHeightGet and TextWidthGet.
				nclsResult = new SSize(iSize.Width, iSize.Height);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nclsResult);
		}
		
		/// <summary>Конвертирование точки</summary>
		/// <param name="iPoint">Точка из XForms</param>
		/// <returns>Точка</returns>
		public static SPoint Convert(this Xamarin.Forms.Point iPoint)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iPoint", iPoint}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "Convert(Xamarin.Forms.Point)";
			SPoint nclsResult = default(SPoint);
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// X and Y are copied unchanged, with no pixel conversion.
				nclsResult = new SPoint(iPoint.X, iPoint.Y);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nclsResult);
		}
		
		/// <summary>Устанавливает размеры и координаты</summary>
		/// <param name="iElement">Элемент</param>
		/// <param name="iLeft">Левая координата</param>
		/// <param name="iTop">Верхняя координата</param>
		/// <param name="iWidth">Ширина</param>
		/// <param name="iHeight">Высота</param>
		public static void SizeAndPositionSet(this Xamarin.Forms.VisualElement iElement, double? iLeft = null, double? iTop = null, double? iWidth = null, double? iHeight = null)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iElement", iElement}, {"iLeft", iLeft}, {"iTop", iTop}, {"iWidth", iWidth}, {"iHeight", iHeight}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "SizeAndPositionSet(Xamarin.Forms.VisualElement, System.Nullable<System.Double>, System.Nullable<System.Double>, System.Nullable<System.Double>, System.Nullable<System.Double>)";
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// Delegates to the platform-specific implementation and passes every nullable
				// value through as is; how a null coordinate or size is treated is decided there,
				// not here.
				CPlatformSpecificUILogic.UI.SizeAndPositionSet(iElement, iLeft, iTop, iWidth, iHeight);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
		}
		
		/// <summary>Устанавливает UI элемент прозрачным для ввода</summary>
		/// <param name="iElement">Элемент</param>
		/// <param name="iValue">Прозрачность</param>
		public static void InputTransparentSet(this Xamarin.Forms.VisualElement iElement, bool iValue)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iElement", iElement}, {"iValue", iValue}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "InputTransparentSet(Xamarin.Forms.VisualElement, System.Boolean)";
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// The public method only wraps the recursive helper, so one call from the caller's
				// side covers the element and its whole subtree.
				InternalInputTransparentSet(iElement, iValue);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
		}
		
		/// <summary>Внутренний метод для прозрачности ввода элемента и дочерних компонентов</summary>
		/// <param name="iElement">Элемент</param>
		/// <param name="iValue">Значение</param>
		private static void InternalInputTransparentSet(Xamarin.Forms.VisualElement iElement, bool iValue)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iElement", iElement}, {"iValue", iValue}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "InternalInputTransparentSet(Xamarin.Forms.VisualElement, System.Boolean)";
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				// This helper uses MethodErrorHandleTypesEnum.MethodBody, while every other
				// wrapped method in the class uses DefaultSet. Each recursive call has its own
				// try, so a failure on one child is stored for that child only. If
				// AfterBodyProcess returns normally, the loop carries on with the remaining
				// siblings.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// The element is set before its children, so a parent is already changed even if
				// descending into one of its children fails.
				iElement.InputTransparent = iValue;
				// The empty list is the default for elements that are neither a Layout<View> nor a
				// ContentView with content. For those, the loop below runs zero times and the
				// recursion stops at that element.
				System.Collections.Generic.IList<Xamarin.Forms.View> narrChildren = new System.Collections.Generic.List<Xamarin.Forms.View>();
				if (iElement is Layout<View>)
				{
					// Takes the layout's own Children collection by reference rather than a copy,
					// so the loop iterates the live list of children.
					narrChildren = ((Layout<View>) iElement).Children;
				}
				else
				if (iElement is ContentView && ((ContentView) iElement).Content != null)
				{
					// A ContentView contributes at most one child, and a null Content is skipped
					// by the condition, so no null reaches the recursive call.
					narrChildren.Add(((ContentView) iElement).Content);
				}
				foreach(Xamarin.Forms.View nclsChild in narrChildren)
				{
					// Recurses depth first with the same value. A StackLayout holding a
					// ContentView that holds a Label is set in that order: StackLayout,
					// ContentView, then Label.
					InternalInputTransparentSet(nclsChild, iValue);
				}
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
		}
		
		/// <summary>Устанавливает размеры и позицию элемента</summary>
		/// <param name="iElement">Элемент</param>
		/// <param name="iRect">Данные</param>
		public static void SizeAndPositionSet(this Xamarin.Forms.VisualElement iElement, SRect iRect)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iElement", iElement}, {"iRect", iRect}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "SizeAndPositionSet(Xamarin.Forms.VisualElement, AIPortableService2.SRect)";
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// Forwards the whole rectangle to the platform-specific implementation without
				// splitting it into nullable parts.
				CPlatformSpecificUILogic.UI.SizeAndPositionSet(iElement, iRect);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
		}
		
		/// <summary>Устанавливает размеры и позицию элемента</summary>
		/// <param name="iElement">Элемент</param>
		/// <param name="iPoint">Позиция</param>
		/// <param name="iSize">Размеры</param>
		public static void SizeAndPositionSet(this Xamarin.Forms.VisualElement iElement, SPoint iPoint, SSize iSize)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iElement", iElement}, {"iPoint", iPoint}, {"iSize", iSize}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "SizeAndPositionSet(Xamarin.Forms.VisualElement, AIPortableService2.SPoint, AIPortableService2.SSize)";
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// Forwards position and size as separate values to the platform-specific
				// implementation, unchanged.
				CPlatformSpecificUILogic.UI.SizeAndPositionSet(iElement, iPoint, iSize);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
		}
		
		/// <summary>Возвращает высоту текста элемента</summary>
		/// <param name="iElement">Текстовый элемент</param>
		/// <param name="iWidth">Ширина</param>
		/// <returns>Высота</returns>
		public static double TextHeightGet(this Xamarin.Forms.Label iElement, double? iWidth)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iElement", iElement}, {"iWidth", iWidth}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "TextHeightGet(Xamarin.Forms.Label, System.Nullable<System.Double>)";
			double nflResult = (double) 0;
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				
				// A null label leaves the result at 0 instead of measuring.
				if (iElement != null)
				{
					SizeRequest nclsRequest;
					
					// Elements that implement ILabel are measured through OptimizedMeasure and all
					// others through the standard Measure. In both cases a null width becomes
					// positive infinity, meaning no width limit. The width is converted from
					// physical to logical pixels before measuring, and the height is left
					// unbounded so the measured height is not capped.
					if (iElement is ILabel)
					{
						nclsRequest = ((ILabel) iElement as ILabel).OptimizedMeasure(CUnitConverter.WidthPhysicalToLogPixelsConvert(iWidth ?? double.PositiveInfinity), double.PositiveInfinity);
					}
					else
					{
						nclsRequest = iElement.Measure(CUnitConverter.WidthPhysicalToLogPixelsConvert(iWidth ?? double.PositiveInfinity), double.PositiveInfinity);
					}
					
					// The requested height comes back in logical pixels and is converted to
					// physical pixels, the same unit as the iWidth argument.
					nflResult = CUnitConverter.HeightLogToPhysicalPixelsConvert(nclsRequest.Request.Height);
				}
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nflResult);
		}
		
		/// <summary>Возвращает ширину текста элемента</summary>
		/// <param name="iElement">Текстовый элемент</param>
		/// <returns>Ширина</returns>
		public static double TextWidthGet(this Xamarin.Forms.Label iElement)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iElement", iElement}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "TextWidthGet(Xamarin.Forms.Label)";
			double nflResult = (double) 0;
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				
				if (iElement != null)
				{
					SizeRequest nclsRequest;
					
					// Both dimensions are unbounded, so the measured width is that of the text
					// laid out with no width limit.
					if (iElement is ILabel)
					{
						nclsRequest = ((ILabel) iElement as ILabel).OptimizedMeasure(double.PositiveInfinity, double.PositiveInfinity);
					}
					else
					{
						nclsRequest = iElement.Measure(double.PositiveInfinity, double.PositiveInfinity);
					}
					
					// Converted from logical to physical pixels, the same unit that TextHeightGet
					// returns.
					nflResult = CUnitConverter.WidthLogToPhysicalPixelsConvert(nclsRequest.Request.Width);
				}
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nflResult);
		}
		
		/// <summary>Возвращает цвет в формате uint (ARGB)</summary>
		/// <param name="iColor">Цвет</param>
		/// <returns>Цвет</returns>
		public static uint ToUint(this Xamarin.Forms.Color iColor)
		{
			IExceptionHandle nrsExceptionHandle = null;
			object[,] narrParameters = new object[,] { {"iColor", iColor}, };
			System.Type ntypeCurrentType = typeof(CExtensions);
			string strProcedureName = "ToUint(Xamarin.Forms.Color)";
			uint nuiResult = (uint) 0;
			System.Exception nclsException = null;
			GalroRio.CException nclsErrorResult = null;
			GalroRio.CException nclsNewErrorResult = null;
			
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, ntypeCurrentType, strProcedureName, ref nclsNewErrorResult);
				// Each channel, ranging from 0 to 1, is scaled by 255, truncated by the cast,
				// masked to 8 bits and shifted into place as A, R, G and B from the high byte
				// down. Opaque red (A 1, R 1, G 0, B 0) gives 0xFFFF0000. A channel of 0.5 gives
				// 127.5, which truncates to 127 (0x7F).
				nuiResult = (uint) (((uint) (iColor.A * 255) & 255) << 24 | ((uint) (iColor.R * 255) & 255) << 16 | ((uint) (iColor.G * 255) & 255) << 8 | (uint) (iColor.B * 255) & 255);
			}
			catch(System.Exception nclsExceptionLocal)
			{
				nclsException = nclsExceptionLocal;
			}
			
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultSet, nrsExceptionHandle, nclsException, nclsNewErrorResult, narrParameters, nclsErrorResult);
			
			return(nuiResult);
		}

		/// <summary>Возвращает высоту текста элемента без ограничения ширины</summary>
		/// <param name="iElement">Текстовый элемент</param>
		/// <returns>Высота</returns>
		public static double TextHeightGet(this Xamarin.Forms.Label iElement)
		{
			// Passes a null width, which TextHeightGet turns into an unlimited width. This
			// overload has no wrapper of its own and relies on the one in the called method.
			return TextHeightGet(iElement, null);
		}

		/// <summary>Применяет к элементу настройки шрифта (CFontManager.FontSettingsApply)</summary>
		/// <param name="iControl">Текстовый элемент</param>
		/// <param name="iFontSettings">Настройки шрифта</param>
		public static void FontSettingsApply(this Xamarin.Forms.Label iControl, SFontSettings iFontSettings)
		{
			// Forwarded without the BeforeBodyProcess and AfterBodyProcess wrapper, so any
			// exception from CFontManager reaches the caller directly.
			CFontManager.FontSettingsApply(iControl, iFontSettings);
		}

		/// <summary>Применяет к элементу настройки цвета (CColorManager.ColorSettingsApply)</summary>
		/// <param name="iControl">Текстовый элемент</param>
		/// <param name="iColorSettings">Настройки цвета</param>
		public static void ColorSettingsApply(this Xamarin.Forms.Label iControl, SColorSettings iColorSettings)
		{
			// Also forwarded without the wrapper, so any exception from CColorManager propagates
			// to the caller.
			CColorManager.ColorSettingsApply(iControl, iColorSettings);
		}
	}
}
