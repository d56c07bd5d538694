/*
 * UCActivityIndicator is a Xamarin.Forms ActivityIndicator that takes part in the
 * CExceptionService error handling. It exposes an OnErrorOccurred event through IExceptionHandle,
 * and when a renderer is attached through IRendererClient it subscribes to that renderer's errors
 * and routes them into its own error path via Handler_OnErrorOccurred. Disposal goes through
 * CExceptionService, and the child-disposal step removes the control from its parent. Dispose does
 * nothing until IsInitialized has been set to true from outside, because nothing in this class
 * sets it.
 */
using System;
using GalroRio;
using AIPortableService2;
using SolneDex;
using Xamarin.Forms;

namespace PGXamarinActivityIndicatorSkin1
{
	public class UCActivityIndicator : ActivityIndicator, 
		IRendererClient,
		IExceptionHandle,
		IDisposable,
		IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Gate for Dispose; it stays false until outside code sets IsInitialized.
		/// </summary>
		private bool mblnIsInitialized;
		/// <summary>
		/// The renderer last passed to RendererAttached, kept so that a later detach with null can
		/// unsubscribe from it.
		/// </summary>
		private IExceptionHandle mclsRenderer;
		
		public bool IsInitialized { get => mblnIsInitialized; set => mblnIsInitialized = value; }

		public event OnErrorOccurredDelegate OnErrorOccurred;

		#region IExceptionHandle

		void IExceptionHandle.OnErrorOccuredInvoke(
			CException iException)
		{
			OnErrorOccurred(this, iException);
		}

		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return OnErrorOccurred;
		}

		void IExceptionHandle.OnErrorOccurredSubscribe(
			OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(
			OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred -= iOnErrorOccurredHandler;
		}

		#endregion

		#region IDisposable
		
		public void Dispose()
		{
			// While the flag is false, calling Dispose has no effect at all.
			if (mblnIsInitialized == true)
			{
				CExceptionService.DisposeProcess(this, null);
			}
		}

		#endregion

		#region Destructors

		~UCActivityIndicator()
		{
			// The finalizer hands the object to DestructorProcess instead of releasing anything
			// itself.
			CExceptionService.DestructorProcess(this);
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="UCActivityIndicator" /> class.
		/// </summary>
		public UCActivityIndicator()
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				// The body is empty, so construction only runs the Constructor-kind before and
				// after hooks.
				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.Constructor,
					this,
					typeof(UCActivityIndicator),
					"UCActivityIndicator()",
					ref lclsCompositeException);

				#endregion

				#region Body

				// Empty

				#endregion
			}
			catch (Exception e)
			{
				lclsException = e;
			}

			#region Finalization

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.Constructor,
				this,
				lclsException,
				lclsCompositeException,
				null,
				null);

			#endregion
		}

		#region IChildObjectsDisposeMethod

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIChildObjectsDisposeDispose,
					this,
					typeof(UCActivityIndicator),
					"IChildObjectsDisposeMethod.ChildObjectsDispose()",
					ref lclsCompositeException);

				#endregion

				#region Body

				try
				{
					// Detaches this control from its parent layout so the disposed control does
					// not stay in the visual tree.
					CXamarinUserControlLogic.FromParentRemove(this);
				}
				catch (Exception e)
				{
					// A removal failure is added to the composite exception rather than aborting
					// the method, so it is still reported through AfterBodyProcess.
					CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, e);
				}

				#endregion
			}
			catch (Exception e)
			{
				lclsException = e;
			}

			#region Finalization

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.MethodWithIChildObjectsDisposeDispose,
				this,
				lclsException,
				lclsCompositeException,
				null,
				null);

			#endregion
		}

		#endregion

		/// <summary>
		/// Subscribed to the attached renderer's error event; a renderer error is treated as this
		/// control's own error.
		/// </summary>
		private void Handler_OnErrorOccurred(
			IExceptionHandle iSender,
			CException iException)
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandleAndIsolationExceptionHandle,
					this,
					typeof(UCActivityIndicator),
					"Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)",
					ref lclsCompositeException);

				#endregion

				#region Body

				#pragma warning disable 168

				// Passes the renderer's exception on as raised by this control, so subscribers of
				// OnErrorOccurred see it with this control as the source.
				CExceptionService.OnErrorOccurredNotIsolationHandle(
					this,
					iException);

				#pragma warning restore 168

				#endregion
			}
			catch (Exception e)
			{
				lclsException = e;
			}

			#region Finalization

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.MethodWithIExceptionHandleAndIsolationExceptionHandle,
				this,
				lclsException,
				lclsCompositeException,
				new object[,]
				{
					{"iSender", iSender}, 
					{"iException", iException},
				},
				null);

			#endregion
		}

		#region IRendererClient

		void IRendererClient.RendererAttached(
			IExceptionHandle iRenderer)
		{
			Exception lclsException = null;
			CException lclsCompositeException = null;

			try
			{
				#region Activation

				CExceptionService.BeforeBodyProcess(
					MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
					this,
					typeof(UCActivityIndicator),
					"IRendererClient.RendererAttached(GalroRio.IExceptionHandle)",
					ref lclsCompositeException);

				#endregion

				#region Body

				// Example: attaching renderer R subscribes to R and stores it; a later call with
				// null unsubscribes from R and clears the stored renderer.
				if (iRenderer != null)
				{
					iRenderer.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
				}
				else if (mclsRenderer != null)
				{
					mclsRenderer.OnErrorOccurredUnSubscribe(Handler_OnErrorOccurred);
				}

				// Stored after the subscription step so that a following null call can find the
				// renderer to unsubscribe from.
				mclsRenderer = iRenderer;

				#endregion
			}
			catch (Exception e)
			{
				lclsException = e;
			}

			#region Finalization

			CExceptionService.AfterBodyProcess(
				MethodErrorHandleTypesEnum.MethodWithIExceptionHandle,
				this,
				lclsException,
				lclsCompositeException,
				new object[,]
				{
					{"iRenderer", iRenderer},
				},
				null);

			#endregion
		}
		#endregion
	}
}
