/*
 * Computes where a control sits inside a container, and the smallest container extent the control
 * needs. ControlPositionGet reads the four optional offsets and asks the IControlSizeLogic
 * implementation for fixed or minimum sizes. It settles the width first, then the height, which
 * may depend on that width, and then places the control by its horizontal and vertical alignment.
 * The ControlMinWidthGet and ControlMinHeightGet overloads work the other way: they add the
 * offsets to a minimum or fixed size, giving the container extent at which ControlPositionGet
 * needs no clamping.
 */
using System;

using GalroRio;

namespace AIPortableService2
{

/// Класс CControlSizeLogic предоставляет методы расчёта положения и размера элемента управления.
public static class CControlSizeLogic
{
	/// Метод ControlPositionGet() рассчитывает положение элемента управления в контейнере при заданном способе выравнивания.
	///
	///
	/// <param name="iLeft">Координата левого края контейнера, в пределах которого размещён элемент управления.</param>
	///
	/// <param name="iTop">Координата верхнего края контейнера, в пределах которого размещён элемент управления.</param>
	///
	/// <param name="iWidth">Ширина контейнера, в пределах которого размещён элемент управления.</param>
	///
	/// <param name="iHeight">Высота контейнера, в пределах которого размещён элемент управления.</param>
	///
	/// <param name="iControlOffsets">Смещения элемента управления относительно краёв контейнера.</param>
	///
	/// <param name="iControlSizeLogic">Интерфейс получения технических характеристик элемента управления.</param>
	///
	/// <returns>
	/// Расчётное положения элемента управления в контейнере.
	/// </returns>
	///
	public static SRect ControlPositionGet(double iLeft, double iTop, double iWidth, double iHeight,
		SControlOffsets iControlOffsets, IControlSizeLogic iControlSizeLogic)
	{
		IExceptionHandle aobjExceptionHandle = null;
		// Argument name and value pairs, handed to AfterBodyProcess together with any exception
		// captured from the body.
		Object[,] arrInputParameters = new Object[,]{ {"iLeft", iLeft}, {"iTop", iTop}, {"iWidth", iWidth}, {"iHeight", iHeight},
			{"iControlOffsets", iControlOffsets}, {"iControlSizeLogic", iControlSizeLogic} };
		Type objCurrentType = typeof(CControlSizeLogic);
		String strCurrentMethodName = "ControlPositionGet(System.Double, System.Double, System.Double, System.Double, AIPortableService2.SControlOffsets, AIPortableService2.IControlSizeLogic)";
		SRect structReturnValue = new SRect();
		Exception objException = null;
		CException objProcessingException = null;
		CException objLocalException = null;

		try
		{
			// Every method in this document uses the same frame: BeforeBodyProcess runs first, any
			// exception from the body is caught and stored, and AfterBodyProcess in finally
			// receives it with the argument pairs; whether the caller then sees the exception
			// depends on CExceptionService and the handle type passed.
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle,
				objCurrentType, strCurrentMethodName, out objLocalException);
			
			// If the body throws part way and AfterBodyProcess returns normally, the caller gets
			// this SRect with only the fields set before the failure.
			structReturnValue = new SRect();

			double dblOffsetLeft = 0.0;
			// Offsets may be null and each side is nullable, and a missing value counts as 0, so a
			// control with no offsets spans the container edge to edge; a null iControlOffsets
			// throws here and ends in the catch below.
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Left.HasValue)
			{
				dblOffsetLeft = iControlOffsets.Offsets.Left.Value;
			}
			
			double dblOffsetRight = 0.0;
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Right.HasValue)
			{
				dblOffsetRight = iControlOffsets.Offsets.Right.Value;
			}
			
			double dblOffsetTop = 0.0;
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Top.HasValue)
			{
				dblOffsetTop = iControlOffsets.Offsets.Top.Value;
			}
			
			double dblOffsetBottom = 0.0;
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Bottom.HasValue)
			{
				dblOffsetBottom = iControlOffsets.Offsets.Bottom.Value;
			}
			
			//  Ширина

			if (iControlSizeLogic.IsFixedWidth())
			{
				// A fixed width ignores both the container width and the left and right offsets,
				// so the control can be wider than the container.
				structReturnValue.Width = iControlSizeLogic.FixedWidthGet();
			}
			else
			{
				double dblControlMinWidth = iControlSizeLogic.MinWidthGet();

				// The available width is the container width less both offsets, but never below
				// the minimum. Example: iWidth 200, offsets 5 and 15, minimum 100 gives max(180,
				// 100) = 180; with iWidth 110 it gives max(90, 100) = 100, wider than the space
				// between the offsets.
				structReturnValue.Width = Math.Max(iWidth - dblOffsetLeft - dblOffsetRight, dblControlMinWidth);
			}

			//  Высота

			if (iControlSizeLogic.IsFixedHeight())
			{
				// Height comes after width because both the fixed and the minimum height are
				// requested for the width already chosen; moving this block above the width block
				// would pass a width not yet computed.
				structReturnValue.Height = iControlSizeLogic.FixedHeightGet(structReturnValue.Width);
			}
			else
			{
				double dblControlMinHeight = iControlSizeLogic.MinHeightGet(structReturnValue.Width);

				// Same clamp as for width: iHeight 50, top and bottom offsets 10 each and minimum
				// 40 give max(30, 40) = 40.
				structReturnValue.Height = Math.Max(iHeight - dblOffsetTop - dblOffsetBottom, dblControlMinHeight);
			}

			//  Позиционирование

			if (iControlOffsets.HorizontalAlignment == HorizontalAlignmentTypesEnum.Left)
			{
				// Left alignment keeps the control at the left offset from the container edge; a
				// HorizontalAlignment other than Left, Right or Center leaves Left as it was at
				// the start of the method.
				structReturnValue.Left = iLeft + dblOffsetLeft;
			}
			else if (iControlOffsets.HorizontalAlignment == HorizontalAlignmentTypesEnum.Right)
			{
				// Right alignment measures from the right edge and ignores the left offset: iLeft
				// 10, iWidth 200, fixed width 101 and right offset 15 give 10 + (200 - 101 - 15) =
				// 94.
				structReturnValue.Left = iLeft + (iWidth - structReturnValue.Width - dblOffsetRight);
			}
			else if (iControlOffsets.HorizontalAlignment == HorizontalAlignmentTypesEnum.Center)
			{
				// Center splits the space left between the two offsets and rounds the half down.
				// Example: iLeft 10, iWidth 200, width 101, offsets 5 and 15 give 10 + 5 +
				// floor(0.5 * 79) = 54; when the control is wider than that space the half is
				// negative and floor moves it further left, for example floor(-0.5) = -1.
				structReturnValue.Left = iLeft + dblOffsetLeft + Math.Floor(0.5* (iWidth - structReturnValue.Width
					- dblOffsetRight - dblOffsetLeft));
			}
			
			// Vertical placement mirrors the horizontal one: Top uses the top offset, Bottom uses
			// only the bottom offset, and any other value leaves Top as set at the start.
			if (iControlOffsets.VerticalAlignment == VerticalAlignmentTypesEnum.Top)
			{
				structReturnValue.Top = iTop + dblOffsetTop;
			}
			else if (iControlOffsets.VerticalAlignment == VerticalAlignmentTypesEnum.Bottom)
			{
				structReturnValue.Top = iTop + (iHeight - structReturnValue.Height - dblOffsetBottom);
			}
			else if (iControlOffsets.VerticalAlignment == VerticalAlignmentTypesEnum.Center)
			{
				// Example: iTop 0, iHeight 100, height 40, offsets 10 and 20 give 0 + 10 +
				// floor(0.5 * 30) = 25, leaving 25 above and 35 below the control inside the
				// container.
				structReturnValue.Top = iTop + dblOffsetTop + Math.Floor(0.5 * (iHeight - structReturnValue.Height
					- dblOffsetBottom - dblOffsetTop));
			}
		}
		catch(Exception exc)
		{
			objException = exc;
		}
		finally
		{
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle, objException,
				objLocalException, arrInputParameters, objProcessingException);
		}

		return structReturnValue;
	}

	/// Метод ControlMinHeightGet() вычисляет минимально допустимое значение высоты элемента управления.
	///
	///
	/// <param name="iControlMinHeight">Минимально допустимое значение высоты элемента управления.</param>
	///
	/// <param name="iControlOffsets">Смещения элемента управления относительно краёв контейнера.</param>
	///
	/// <returns>
	/// Расчётное минимально допустимое значение высоты элемента управления.
	/// </returns>
	///
	public static double ControlMinHeightGet(double iControlMinHeight, SControlOffsets iControlOffsets)
	{
		IExceptionHandle aobjExceptionHandle = null;
		Object[,] arrInputParameters = new Object[,]{ {"iControlMinHeight", iControlMinHeight}, {"iControlOffsets", iControlOffsets} };
		Type objCurrentType = typeof(CControlSizeLogic);
		String strCurrentMethodName = "ControlMinHeightGet(System.Double, AIPortableService2.SControlOffsets)";
		double dblReturnValue = 0.0;
		Exception objException = null;
		CException objProcessingException = null;
		CException objLocalException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle,
				objCurrentType, strCurrentMethodName, out objLocalException);
		
			// Minimum height plus both vertical offsets, for example 40 + 10 + 20 = 70; a
			// container that tall makes the clamp in ControlPositionGet give exactly 70 - 10 - 20
			// = 40.
			dblReturnValue = iControlMinHeight;

			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Top.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Top.Value;
			}
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Bottom.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Bottom.Value;
			}
		}
		catch(Exception exc)
		{
			objException = exc;
		}
		finally
		{
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle, objException,
				objLocalException, arrInputParameters, objProcessingException);
		}

		return dblReturnValue;
	}

	/// Метод ControlMinHeightGet() вычисляет минимально допустимое значение высоты элемента управления.
	///
	///
	/// <param name="iWidth">Расчётное значение ширины элемента управления.</param>
	///
	/// <param name="iControl">Интерфейс предоставления ЭУ расчётных размеров.</param>
	///
	/// <param name="iControlOffsets">Смещения элемента управления относительно краёв контейнера.</param>
	///
	/// <returns>
	/// Расчётное минимально допустимое значение высоты элемента управления.
	/// </returns>
	///
	public static double ControlMinHeightGet(double iWidth, IControlSizeLogic iControl, SControlOffsets iControlOffsets)
	{
		IExceptionHandle aobjExceptionHandle = null;
		Object[,] arrInputParameters = new Object[,]{ {"iWidth", iWidth}, {"iControl", iControl}, {"iControlOffsets", iControlOffsets} };
		Type objCurrentType = typeof(CControlSizeLogic);
		String strCurrentMethodName = "ControlMinHeightGet(System.Double, AIPortableService2.IControlSizeLogic, AIPortableService2.SControlOffsets)";
		double dblReturnValue = 0.0;
		Exception objException = null;
		CException objProcessingException = null;
		CException objLocalException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle,
				objCurrentType, strCurrentMethodName, out objLocalException);
		
			// A fixed height takes the place of the minimum, as in ControlPositionGet, where a
			// fixed height is used whatever the container; both values are requested for the given
			// width.
			if (iControl.IsFixedHeight())
			{
				dblReturnValue = iControl.FixedHeightGet(iWidth);
			}
			else
			{
				dblReturnValue = iControl.MinHeightGet(iWidth);
			}

			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Top.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Top.Value;
			}
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Bottom.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Bottom.Value;
			}
		}
		catch(Exception exc)
		{
			objException = exc;
		}
		finally
		{
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle, objException,
				objLocalException, arrInputParameters, objProcessingException);
		}

		return dblReturnValue;
	}

	/// Метод ControlMinWidthGet() вычисляет минимально допустимое значение ширины элемента управления.
	///
	///
	/// <param name="iControlMinWidth">Минимально допустимое значение ширины элемента управления.</param>
	///
	/// <param name="iControlOffsets">Смещения элемента управления относительно краёв контейнера.</param>
	///
	/// <returns>
	/// Расчётное минимально допустимое значение ширины элемента управления.
	/// </returns>
	///
	public static double ControlMinWidthGet(double iControlMinWidth, SControlOffsets iControlOffsets)
	{
		IExceptionHandle aobjExceptionHandle = null;
		Object[,] arrInputParameters = new Object[,]{ {"iControlMinWidth", iControlMinWidth}, {"iControlOffsets", iControlOffsets} };
		Type objCurrentType = typeof(CControlSizeLogic);
		String strCurrentMethodName = "ControlMinWidthGet(System.Double, AIPortableService2.SControlOffsets)";
		double dblReturnValue = 0.0;
		Exception objException = null;
		CException objProcessingException = null;
		CException objLocalException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle, objCurrentType,
				strCurrentMethodName, out objLocalException);
		
			// The width counterpart of the height overload: for example, a minimum of 100 with
			// offsets 5 and 15 gives 120.
			dblReturnValue = iControlMinWidth;

			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Left.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Left.Value;
			}
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Right.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Right.Value;
			}
		}
		catch(Exception exc)
		{
			objException = exc;
		}
		finally
		{
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle, objException,
				objLocalException, arrInputParameters, objProcessingException);
		}

		return dblReturnValue;
	}

	/// Метод ControlMinWidthGet() вычисляет минимально допустимое значение ширины элемента управления.
	///
	///
	/// <param name="iControl">Интерфейс предоставления ЭУ расчётных размеров.</param>
	///
	/// <param name="iControlOffsets">Смещения элемента управления относительно краёв контейнера.</param>
	///
	/// <returns>
	/// Расчётное минимально допустимое значение ширины элемента управления.
	/// </returns>
	///
	public static double ControlMinWidthGet(IControlSizeLogic iControl, SControlOffsets iControlOffsets)
	{
		IExceptionHandle aobjExceptionHandle = null;
		Object[,] arrInputParameters = new Object[,]{ {"iControl", iControl}, {"iControlOffsets", iControlOffsets} };
		Type objCurrentType = typeof(CControlSizeLogic);
		String strCurrentMethodName = "ControlMinWidthGet(AIPortableService2.IControlSizeLogic, AIPortableService2.SControlOffsets)";
		double dblReturnValue = 0.0;
		Exception objException = null;
		CException objProcessingException = null;
		CException objLocalException = null;

		try
		{
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle, objCurrentType,
				strCurrentMethodName, out objLocalException);
		
			// A fixed width takes the place of the minimum, matching ControlPositionGet; the width
			// calls take no argument, so none is passed.
			if (iControl.IsFixedWidth())
			{
				dblReturnValue = iControl.FixedWidthGet();
			}
			else
			{
				dblReturnValue = iControl.MinWidthGet();
			}

			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Left.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Left.Value;
			}
			if (iControlOffsets.Offsets != null && iControlOffsets.Offsets.Right.HasValue)
			{
				dblReturnValue += iControlOffsets.Offsets.Right.Value;
			}
		}
		catch(Exception exc)
		{
			objException = exc;
		}
		finally
		{
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FullInterception, aobjExceptionHandle, objException,
				objLocalException, arrInputParameters, objProcessingException);
		}

		return dblReturnValue;
	}
}


/// <summary>
/// Класс SControlOffsets содержит параметры доукладки и способa выравнивания элемента управления.
/// </summary>
public class SControlOffsets
{
	/// <summary>
	/// ControlPositionGet acts only on Left, Right and Center.
	/// </summary>
	public HorizontalAlignmentTypesEnum HorizontalAlignment;
	/// <summary>
	/// ControlPositionGet acts only on Top, Bottom and Center.
	/// </summary>
	public VerticalAlignmentTypesEnum VerticalAlignment;
	/// <summary>
	/// May be null, and each side inside it is nullable; every method of CControlSizeLogic treats a
	/// null Offsets or a missing side as 0.
	/// </summary>
	public SOffset Offsets;
}
}
