/*
 * Routes UI operations from shared code to one platform-specific implementation, first converting
 * any AUIElement argument into the native element it wraps. Init stores the platform
 * implementation in a static field and creates the single instance of this class, which the static
 * UI property hands out. Every explicit interface member on that instance unwraps its element
 * arguments through UIElementGet and forwards the call to the stored implementation. Every member
 * runs inside the same frame: a parameter table, a BeforeBodyProcess call, a try/catch that only
 * records the exception, then AfterBodyProcess with that exception. Init must run before any
 * forwarded call, because each member reads the static implementation field.
 */
using System;
using GalroRio;
using CALTARIOClientLibraryDecl1;

namespace AIPortableService2
{
	//*************************************************************************************************
	public class CPlatformSpecificUILogic : IPlatformSpecificUserControlLogic, IExceptionHandleMethod
	{
		//---------------------------------------------------------------------------------------------
		static IPlatformSpecificUserControlLogic mclsUIWrapper;
		/// <summary>
		/// Holds the platform implementation passed to Init, which every interface member of this
		/// class forwards to; the static field above it holds the instance of this class that UI
		/// returns, so callers reach the implementation only through that instance, and both fields
		/// stay null until Init runs.
		/// </summary>
		static IPlatformSpecificUserControlLogic mclsUI;

		//---------------------------------------------------------------------------------------------
		public static void Init(IPlatformSpecificUserControlLogic iPlatformSpecificLogic)
		{
			// The handler is null here because Init is static and has no instance to offer as an
			// IExceptionHandleMethod; instance members pass this instead.
			IExceptionHandle lclsHandler = null;
			// Name/value rows for the argument, built before the try block so AfterBodyProcess
			// receives them even when the body fails.
			object[,] lclsParams = new object[,] { { "iPlatformSpecificLogic", iPlatformSpecificLogic } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				// Runs before the fields are assigned; it receives the mode, the declaring type
				// and the signature text, and can set the body exception through its ref argument.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "Init(AIPortableService2.IPlatformSpecificUserControlLogic)", ref lclsBodyException);
				// The implementation is stored before the wrapper is created, so the new wrapper
				// never exists while the field it forwards to still holds an older value. A null
				// argument is stored as is, and later forwarded calls then fail with a
				// NullReferenceException that their own catch blocks record.
				mclsUI = iPlatformSpecificLogic;
				// Each call to Init builds a new wrapper and replaces both fields, so a wrapper
				// taken earlier from UI still forwards to whatever implementation the static field
				// now holds.
				mclsUIWrapper = new CPlatformSpecificUILogic();
			}
			catch (Exception lclsCaught)
			{
				// The exception is kept rather than rethrown so that AfterBodyProcess always runs
				// and alone decides, under the given mode, what happens to it.
				lclsException = lclsCaught;
			}
			// Receives the captured exception, any body exception set by BeforeBodyProcess, and
			// the parameter table; the result exception passed here stays null throughout this
			// class.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}

		//---------------------------------------------------------------------------------------------
		public static IPlatformSpecificUserControlLogic UI
		{
			get
			{
				// The getter is static as well, so it has no handler to pass either.
				IExceptionHandle lclsHandler = null;
				// No parameter table is needed because a property getter takes no arguments.
				object[,] lclsParams = null;
				IPlatformSpecificUserControlLogic lclsResult = null;
				Exception lclsException = null;
				CException lclsResultException = null;
				CException lclsBodyException = null;
				try
				{
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "get_UI()", ref lclsBodyException);
					// Returns the wrapper instance, not the raw implementation, so callers go
					// through the unwrapping members below; before Init runs this is null.
					lclsResult = mclsUIWrapper;
				}
				catch (Exception lclsCaught)
				{
					lclsException = lclsCaught;
				}
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
				// If the body failed and AfterBodyProcess returned normally, this is still the
				// initial null.
				return lclsResult;
			}
		}

		//---------------------------------------------------------------------------------------------
		static object UIElementGet(object iControl) 
		{
			// Static helper shared by every forwarding member, so it has no instance to pass as a
			// handler.
			IExceptionHandle lclsHandler = null;
			object[,] lclsParams = new object[,] { { "iControl", iControl } };
			object lclsResult = null;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				// Unlike the other members, which use SYNC_0_THROW_EXCEPTION_UP, this helper uses
				// SYNC_0_NOT_TO_IGNORE for both its before and after calls.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_NOT_TO_IGNORE, lclsHandler, typeof(CPlatformSpecificUILogic), "UIElementGet(System.Object)", ref lclsBodyException);
				// Unwraps exactly one level: an AUIElement a yields a.UIElement, while a native
				// control or any other object comes back unchanged. A null argument fails the type
				// test and comes back as null, and an AUIElement whose UIElement is itself an
				// AUIElement is not unwrapped again.
				if (iControl is AUIElement)
					lclsResult = ((AUIElement)iControl).UIElement;
				else
					lclsResult = iControl;
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_NOT_TO_IGNORE, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			// On a failure that AfterBodyProcess does not rethrow, the caller receives null and
			// forwards that null to the platform implementation.
			return lclsResult;
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.SizeAndPositionSet(object iElement, double? iLeft, double? iTop, double? iWidth, double? iHeight)
		{
			// This instance serves as the handler, so its own
			// IExceptionHandleMethod.ExceptionHandle is available to the exception service for
			// this call.
			IExceptionHandleMethod lclsHandler = this;
			// Nullable coordinates are stored as they arrive, so a missing value appears as null
			// in the parameter table.
			object[,] lclsParams = new object[,] { { "iElement", iElement }, { "iLeft", iLeft }, { "iTop", iTop }, { "iWidth", iWidth }, { "iHeight", iHeight } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.SizeAndPositionSet(System.Object, System.Nullable<System.Double>, System.Nullable<System.Double>, System.Nullable<System.Double>, System.Nullable<System.Double>)", ref lclsBodyException);
				// Only the element is unwrapped; the four nullable values go through unchanged, so
				// the implementation decides what a null left, top, width or height means.
				mclsUI.SizeAndPositionSet(UIElementGet(iElement), iLeft, iTop, iWidth, iHeight);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.SizeAndPositionSet(object iElement, SPoint iPoint, SSize iSize)
		{
			IExceptionHandleMethod lclsHandler = this;
			// The point and size are stored in the table as they are passed in.
			object[,] lclsParams = new object[,] { { "iElement", iElement }, { "iPoint", iPoint }, { "iSize", iSize } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.SizeAndPositionSet(System.Object, AIPortableService2.SPoint, AIPortableService2.SSize)", ref lclsBodyException);
				// Same forwarding as the four-value overload, except that the position and size
				// arrive as an SPoint and an SSize; only the element is unwrapped.
				mclsUI.SizeAndPositionSet(UIElementGet(iElement), iPoint, iSize);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.SizeAndPositionSet(object iElement, SRect iRect)
		{
			IExceptionHandleMethod lclsHandler = this;
			// The rectangle is stored in the table as passed in.
			object[,] lclsParams = new object[,] { { "iElement", iElement }, { "iRect", iRect } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.SizeAndPositionSet(System.Object, AIPortableService2.SRect)", ref lclsBodyException);
				// The rectangle goes through unchanged; only the element is converted by
				// UIElementGet.
				mclsUI.SizeAndPositionSet(UIElementGet(iElement), iRect);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		object IPlatformSpecificUserControlLogic.ControlCreate(object iOwner, params object[] iParams)
		{
			// The params array goes into the table as a single object, not as one row per element.
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iOwner", iOwner }, { "iParams", iParams } };
			object lclsResult = null;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ControlCreate(System.Object, System.Object[])", ref lclsBodyException);
				// Neither the owner nor the extra parameters pass through UIElementGet, so an
				// AUIElement owner reaches the implementation still wrapped. The created control
				// is returned exactly as the implementation produced it.
				lclsResult = mclsUI.ControlCreate(iOwner, iParams);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			// Null when the creation failed and AfterBodyProcess returned normally.
			return lclsResult;
		}

		//---------------------------------------------------------------------------------------------
		object IPlatformSpecificUserControlLogic.ContainerCreate(object iOwner, params object[] iParams)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iOwner", iOwner }, { "iParams", iParams } };
			object lclsResult = null;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ContainerCreate(System.Object, System.Object[])", ref lclsBodyException);
				// Forwarded like ControlCreate: the owner and parameters are not unwrapped and the
				// new container is returned as produced.
				lclsResult = mclsUI.ContainerCreate(iOwner, iParams);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			// Null when the container creation failed and AfterBodyProcess returned normally.
			return lclsResult;
		}

		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.ChildAppend(object iParent, object iChild)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iParent", iParent }, { "iChild", iChild } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ChildAppend(System.Object, System.Object)", ref lclsBodyException);
				// Parent and child are each unwrapped, parent first, so a caller may mix
				// AUIElement wrappers and native elements in one call.
				mclsUI.ChildAppend(UIElementGet(iParent), UIElementGet(iChild));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.ChildRemove(object iParent, object iChild)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iParent", iParent }, { "iChild", iChild } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ChildRemove(System.Object, System.Object)", ref lclsBodyException);
				// Both arguments are unwrapped before removal, matching ChildAppend, so a child
				// added through its wrapper can be removed through the same wrapper.
				mclsUI.ChildRemove(UIElementGet(iParent), UIElementGet(iChild));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.ChildRemove(object iChild)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iChild", iChild } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ChildRemove(System.Object)", ref lclsBodyException);
				// The one-argument overload names only the child, leaving the implementation to
				// find the parent.
				mclsUI.ChildRemove(UIElementGet(iChild));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		bool IPlatformSpecificUserControlLogic.ContentSet(object iContainer, object iContent)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iContainer", iContainer }, { "iContent", iContent } };
			// Starts false, so a failure that AfterBodyProcess does not rethrow reads to the
			// caller the same as a false result from the implementation.
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ContentSet(System.Object, System.Object)", ref lclsBodyException);
				// Both container and content are unwrapped, and the implementation's own boolean
				// is returned unchanged.
				lblnResult = mclsUI.ContentSet(UIElementGet(iContainer), UIElementGet(iContent));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lblnResult;
		}
		//---------------------------------------------------------------------------------------------
		object IPlatformSpecificUserControlLogic.ContentGet(object iContainer)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iContainer", iContainer } };
			object lclsResult = null;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ContentGet(System.Object)", ref lclsBodyException);
				// The content comes back as the native object the implementation holds; it is not
				// wrapped again, so callers that passed in an AUIElement receive the inner element
				// here.
				lclsResult = mclsUI.ContentGet(UIElementGet(iContainer));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lclsResult;
		}
		//---------------------------------------------------------------------------------------------
		object IPlatformSpecificUserControlLogic.ParentGet(object iControl)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iControl", iControl } };
			object lclsResult = null;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ParentGet(System.Object)", ref lclsBodyException);
				// Like ContentGet, the parent is returned in native form, not as an AUIElement.
				lclsResult = mclsUI.ParentGet(UIElementGet(iControl));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lclsResult;
		}
		//---------------------------------------------------------------------------------------------
		bool IPlatformSpecificUserControlLogic.VisibleSet(object iUIElement, bool iNewState)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement }, { "iNewState", iNewState } };
			// Defaults to false, so a failed call cannot be told apart from a false result here.
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.VisibleSet(System.Object, System.Boolean)", ref lclsBodyException);
				// The new state is passed through, and the implementation's return value comes
				// back unchanged.
				lblnResult = mclsUI.VisibleSet(UIElementGet(iUIElement), iNewState);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lblnResult;
		}
		//---------------------------------------------------------------------------------------------
		bool IPlatformSpecificUserControlLogic.VisibleGet(object iUIElement)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement } };
			// A failed query reads as not visible, because the result starts false.
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.VisibleGet(System.Object)", ref lclsBodyException);
				// The element is unwrapped, and the visibility flag is read from the native
				// element.
				lblnResult = mclsUI.VisibleGet(UIElementGet(iUIElement));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lblnResult;
		}
		//---------------------------------------------------------------------------------------------
		bool IPlatformSpecificUserControlLogic.EnabledSet(object iUIElement, bool iNewState)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement }, { "iNewState", iNewState } };
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.EnabledSet(System.Object, System.Boolean)", ref lclsBodyException);
				// Same pattern as VisibleSet, for the enabled flag.
				lblnResult = mclsUI.EnabledSet(UIElementGet(iUIElement), iNewState);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lblnResult;
		}
		//---------------------------------------------------------------------------------------------
		bool IPlatformSpecificUserControlLogic.EnabledGet(object iUIElement)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement } };
			// A failed query reads as disabled, because the result starts false.
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.EnabledGet(System.Object)", ref lclsBodyException);
				// The enabled flag is read from the unwrapped native element.
				lblnResult = mclsUI.EnabledGet(UIElementGet(iUIElement));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lblnResult;
		}
		//---------------------------------------------------------------------------------------------
		bool IPlatformSpecificUserControlLogic.ZIndexSet(object iUIElement, int iNewValue)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement }, { "iNewValue", iNewValue } };
			bool lblnResult = false;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ZIndexSet(System.Object, System.Int32)", ref lclsBodyException);
				// The integer goes through unchecked, so any range limit on z-order belongs to the
				// implementation.
				lblnResult = mclsUI.ZIndexSet(UIElementGet(iUIElement), iNewValue);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lblnResult;
		}
		//---------------------------------------------------------------------------------------------
		int IPlatformSpecificUserControlLogic.ZIndexGet(object iUIElement)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement } };
			// Starts at 0, so a failed read returns 0, which cannot be told apart from a real
			// z-index of 0.
			int lintResult = 0;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.ZIndexGet(System.Object)", ref lclsBodyException);
				// The z-index is read from the unwrapped native element.
				lintResult = mclsUI.ZIndexGet(UIElementGet(iUIElement));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lintResult;
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.Dispose(object iUIElement)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.Dispose(System.Object)", ref lclsBodyException);
				// Releases the native element inside any AUIElement; the AUIElement object itself
				// is not touched here.
				mclsUI.Dispose(UIElementGet(iUIElement));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}

		//---------------------------------------------------------------------------------------------
		void IExceptionHandleMethod.ExceptionHandle(CException iException)
		{
			// This method is itself the handler body, yet it still wraps its own work in the same
			// before/after calls, under a different mode.
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iException", iException } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				// Uses the ASYNCPARTS_2_2_NO_AWAIT_INNER_SYNC_VOID__NO_CATCH_EXCEPTION mode for
				// both calls.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ASYNCPARTS_2_2_NO_AWAIT_INNER_SYNC_VOID__NO_CATCH_EXCEPTION, lclsHandler, typeof(CPlatformSpecificUILogic), "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)", ref lclsBodyException);
				// Throwing the received exception inside the try hands it to the catch below,
				// which turns it into the exception AfterBodyProcess receives. If iException is
				// null, the throw raises a NullReferenceException instead.
				throw iException;
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ASYNCPARTS_2_2_NO_AWAIT_INNER_SYNC_VOID__NO_CATCH_EXCEPTION, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}

		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.BackgroundSet(object iUIElement, object iBackground)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement }, { "iBackground", iBackground } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.BackgroundSet(System.Object, System.Object)", ref lclsBodyException);
				// Only the element is unwrapped; the background value reaches the implementation
				// exactly as given.
				mclsUI.BackgroundSet(UIElementGet(iUIElement), iBackground);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.Clear(object iParent)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iParent", iParent } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.Clear(System.Object)", ref lclsBodyException);
				// The parent is unwrapped, so clearing an AUIElement clears its native element.
				mclsUI.Clear(UIElementGet(iParent));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.OpacitySet(object iElement, double iOpacity)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iElement", iElement }, { "iOpacity", iOpacity } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.OpacitySet(System.Object, System.Double)", ref lclsBodyException);
				// The opacity value is forwarded without range checks, so a value such as 1.5 or
				// -0.2 reaches the implementation as is.
				mclsUI.OpacitySet(UIElementGet(iElement), iOpacity);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		double IPlatformSpecificUserControlLogic.OpacityGet(object iElement)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iElement", iElement } };
			// Starts at 0d, so a failed read returns fully transparent.
			double ldblResult = 0d;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.OpacityGet(System.Object)", ref lclsBodyException);
				// The opacity is read from the unwrapped native element.
				ldblResult = mclsUI.OpacityGet(UIElementGet(iElement));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return ldblResult;
		}
		//---------------------------------------------------------------------------------------------
		SUIElementLayoutInfo IPlatformSpecificUserControlLogic.LayoutUpdate(object iElement, bool iIgnoreVisibility)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iElement", iElement }, { "iIgnoreVisibility", iIgnoreVisibility } };
			// Starts null, so callers must expect a null layout result when the update fails and
			// AfterBodyProcess returns normally.
			SUIElementLayoutInfo lclsResult = null;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.LayoutUpdate(System.Object, System.Boolean)", ref lclsBodyException);
				// The visibility flag is forwarded unchanged along with the unwrapped element, and
				// the layout info is returned as the implementation built it.
				lclsResult = mclsUI.LayoutUpdate(UIElementGet(iElement), iIgnoreVisibility);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lclsResult;
		}
		//---------------------------------------------------------------------------------------------
		void IPlatformSpecificUserControlLogic.InputTransparentSet(object iElement, bool iValue)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iElement", iElement }, { "iValue", iValue } };
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.InputTransparentSet(System.Object, System.Boolean)", ref lclsBodyException);
				// The flag is forwarded unchanged for the unwrapped element.
				mclsUI.InputTransparentSet(UIElementGet(iElement), iValue);
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
		}
		//---------------------------------------------------------------------------------------------
		object IPlatformSpecificUserControlLogic.BackgroundGet(object iUIElement)
		{
			IExceptionHandleMethod lclsHandler = this;
			object[,] lclsParams = new object[,] { { "iUIElement", iUIElement } };
			object lclsResult = null;
			Exception lclsException = null;
			CException lclsResultException = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, typeof(CPlatformSpecificUILogic), "IPlatformSpecificUserControlLogic.BackgroundGet(System.Object)", ref lclsBodyException);
				// The background is returned as the implementation stores it, in whatever form
				// BackgroundSet was given, with null when the read fails.
				lclsResult = mclsUI.BackgroundGet(UIElementGet(iUIElement));
			}
			catch (Exception lclsCaught)
			{
				lclsException = lclsCaught;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYNC_0_THROW_EXCEPTION_UP, lclsHandler, lclsException, lclsBodyException, lclsParams, lclsResultException);
			return lclsResult;
		}

		//---------------------------------------------------------------------------------------------
	}
	//*************************************************************************************************
}
