/*
 * Two Android WebView callback classes serve local web content under a custom URI scheme and pass
 * script messages back to managed code. CWebViewClient intercepts requests whose scheme equals
 * CDecl.SCHEME and answers them from the byte dictionaries of an SWebContent given earlier through
 * ContentSet. It also raises OnPageLoaded for every finished page except about:blank.
 * CWebChromeClient turns log-level console messages from pages under that scheme into OnJSCallback
 * events, and hands anchor links that ask for a new window to an external viewer. Both classes run
 * their overrides through CExceptionService, and both base equality on a private per-instance
 * token object.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;
using Android.Net;
using Android.OS;
using System.IO;

using XAWebView1;
using GalroRio;

using AIPortableApplicationService1;



namespace BraneTraRenderers1
{
	internal class CDecl
	{
		/// <summary>
		/// The shared scheme is used for exact matching of request URIs in
		/// CWebViewClient.ShouldInterceptRequest and as a prefix test on console source ids in
		/// CWebChromeClient.OnConsoleMessage, so changing it affects both paths.
		/// </summary>
		public const string SCHEME = "myscheme";

		public CDecl() { }
	}



	internal class CWebChromeClient : WebChromeClient, IExceptionHandle, IDisposable, IExceptionParametersProvider
	{
		private bool mblnIsInitialized;
		/// <summary>
		/// Dispose, Dispose(bool) and the finalizer run their base disposal only while this flag is
		/// true, so it has to be set before disposal is expected to release the Java peer.
		/// </summary>
		public bool IsInitialized
		{
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value;
			}
		}




		public event OnErrorOccurredDelegate OnErrorOccurred;

		void IExceptionHandle.OnErrorOccuredInvoke( CException iException)
		{
			OnErrorOccurred.Invoke( this, iException);
		}

		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return OnErrorOccurred;
		}

		void IExceptionHandle.OnErrorOccurredSubscribe( OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe( OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred -= iOnErrorOccurredHandler;
		}



		public new void Dispose()
		{
			if( mblnIsInitialized)
			{
				CExceptionService.DisposeProcess( this, BaseDispose);
			}
		}

		private void BaseDispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// The base disposal runs only when IsInitialized is true, but
		/// CExceptionService.DestructorProcess runs on every finalization.
		/// </summary>
		~CWebChromeClient()
		{
			if( mblnIsInitialized)
			{
				CExceptionService.DisposeProcess( this, () => { base.Dispose(false);
				});
			}

			CExceptionService.DestructorProcess( this);
		}

		protected override void Dispose( bool iDisposing)
		{
			if( mblnIsInitialized)
			{
				CExceptionService.DisposeProcess( this, () => { base.Dispose( iDisposing);
				});
			}
		}



		public event OnJSCallbackDelegate OnJSCallback;



		/// <summary>
		/// Serves as an identity token: each instance gets its own object, so GetHashCode, the
		/// Equals overloads and == amount to reference identity of the client.
		/// </summary>
		private object mclsObject = new object();



		public CWebChromeClient() : base()
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.Objects, this, typeof(  CWebChromeClient), "CWebChromeClient()", () =>
			{



			}, out Exception exception, null);
		}



		/// <summary>
		/// The runtime uses this (handle, ownership) constructor when it needs a managed wrapper
		/// for an existing Java object, so it stays even though nothing in this file calls it.
		/// </summary>
		public CWebChromeClient( IntPtr iJavaReference, JniHandleOwnership iTransfer) : base( iJavaReference, iTransfer)
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.Objects, this, typeof(  CWebChromeClient), "CWebChromeClient(System.IntPtr, Android.Runtime.JniHandleOwnership)", () =>
			{



			}, out Exception exception, new object[,]
			{ { "iJavaReference", iJavaReference }, { "iTransfer", iTransfer } 
			});
		}



		public override bool OnConsoleMessage( ConsoleMessage iConsoleMessage)
		{
			CExceptionService.MethodErrorHandleWithCommon(out bool blnMetodResult, MethodErrorHandleTypesEnum.DoWithCommon, this, typeof(  CWebChromeClient), "OnConsoleMessage(Android.Webkit.ConsoleMessage)", ()=>
			{
				int intLineNumber = iConsoleMessage.LineNumber();
				string strMessage = iConsoleMessage.Message();
				ConsoleMessage.MessageLevel messageLevel = iConsoleMessage.InvokeMessageLevel();
				string strSourceId = iConsoleMessage.SourceId();
				// Both conditions are needed: the level filter leaves warnings and errors out, and
				// the prefix test ignores logging from pages that were not loaded under the custom
				// scheme.
				if( messageLevel == ConsoleMessage.MessageLevel.Log && strSourceId.StartsWith( CDecl.SCHEME))
				{
					OnJSCallbackInvoke( strMessage);
				}

				// The lambda returns true whether or not the message was forwarded.
				return true;
			}, out Exception exception, out CException compositeException, new object[,]
			{ { "iConsoleMessage", iConsoleMessage }
			});
			return blnMetodResult;
		}

		/// <summary>
		/// When the hit test reports an anchor with a src, the link target in Extra is opened
		/// through an ACTION_VIEW intent in another app. The lambda then returns false in every
		/// case, which tells WebView that no new window was created.
		/// </summary>
		public override bool OnCreateWindow( WebView iView, bool isDialog, bool isUserGesture, Message iResultMsg)
		{
			CExceptionService.MethodErrorHandleWithCommon(out bool blnMetodResult, MethodErrorHandleTypesEnum.DoWithCommon, this, typeof(  CWebChromeClient), "OnCreateWindow(Android.Webkit.WebView, System.Boolean, System.Boolean, Android.OS.Message)", ()=>
			{
				WebView.HitTestResult inpathHitTestResult1 = iView.GetHitTestResult();
				if( inpathHitTestResult1.Type == HitTestResult.SrcAnchorType)
				{
					Intent inintent1 = new Intent( Intent.ActionView, Android.Net.Uri.Parse( inpathHitTestResult1.Extra));
					iView.Context.StartActivity( inintent1);
				}
				return false;
			}, out Exception exception, out CException compositeException, new object[,]
			{ { "iView", iView }, { "isDialog", isDialog }, { "isUserGesture", isUserGesture }, { "iResultMsg", iResultMsg } 
			});
			return blnMetodResult;
		}



		/// <summary>
		/// The payload is passed through as received; this class does not parse it. Handlers run
		/// inside CodeInCompositeErrorExecute, and nothing is raised when no handler is attached.
		/// </summary>
		private void OnJSCallbackInvoke( string iJSONParameters)
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.RunRaiseEvent, this, typeof(  CWebChromeClient), "OnJSCallbackInvoke(System.String)", () =>
			{
				if( OnJSCallback != null)
				{
					CExceptionService.CodeInCompositeErrorExecute( () =>
					{
						OnJSCallback.Invoke( this, iJSONParameters);
					});
				}
			}, out Exception exception, out CException compositeException,
			new object[,]
			{ { "iJSONParameters", iJSONParameters }
			});
		}




		/// <summary>
		/// Hash and equality both use mclsObject, which keeps them consistent for dictionaries and
		/// sets.
		/// </summary>
		public override int GetHashCode()
		{
			return mclsObject.GetHashCode();
		}

		public override bool Equals( Java.Lang.Object iObject)
		{
			if( iObject == null)
			{
				return false;
			}

			CWebChromeClient l_iObject = iObject as CWebChromeClient;
			if( l_iObject == null)
			{
				return false;
			}
			return mclsObject.Equals( l_iObject.mclsObject);
		}

		public override bool Equals( object iObject)
		{
			if( iObject == null)
			{
				return false;
			}

			CWebChromeClient l_iObject = iObject as CWebChromeClient;
			if( l_iObject == null)
			{
				return false;
			}
			return mclsObject.Equals( l_iObject.mclsObject);
		}

		public bool Equals( CWebChromeClient iObject)
		{
			if( iObject == null)
			{
				return false;
			}
			return mclsObject.Equals( iObject.mclsObject);
		}

		/// <summary>
		/// The casts to object stop these comparisons from calling this operator again, which would
		/// recurse without end. Two distinct non-null instances are never equal because their
		/// tokens differ.
		/// </summary>
		public static bool operator == ( CWebChromeClient iObject1, CWebChromeClient iObject2)
		{
			if( (object)iObject1 == (object)iObject2)
			{
				return true;
			}
			else if( (object)iObject1 == null || (object)iObject2 == null)
			{
				return false;
			}
			else
			{
				return iObject1.mclsObject == iObject2.mclsObject;
			}
		}

		public static bool operator != ( CWebChromeClient iObject1, CWebChromeClient iObject2)
		{
			return !( iObject1 == iObject2);
		}

		/// <summary>
		/// Returns the fixed qualified type name, the same for every instance.
		/// </summary>
		public override string ToString()
		{
			return nameof( BraneTraRenderers1) + '.' + nameof( CWebChromeClient);
		}

		/// <summary>
		/// Contributes no extra parameters to exception reports.
		/// </summary>
		List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
		{
			return new List<SExceptionParameter>();
		}


	}



	internal class CWebViewClient : WebViewClient, IExceptionHandle, IDisposable, IExceptionParametersProvider
	{
		private bool mblnIsInitialized;
		public bool IsInitialized
		{
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value;
			}
		}




		public event OnErrorOccurredDelegate OnErrorOccurred;

		void IExceptionHandle.OnErrorOccuredInvoke( CException iException)
		{
			OnErrorOccurred.Invoke( this, iException);
		}

		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return OnErrorOccurred;
		}

		void IExceptionHandle.OnErrorOccurredSubscribe( OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe( OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			OnErrorOccurred -= iOnErrorOccurredHandler;
		}



		public new void Dispose()
		{
			if( mblnIsInitialized)
			{
				CExceptionService.DisposeProcess( this, BaseDispose);
			}
		}

		private void BaseDispose()
		{
			base.Dispose();
		}

		~CWebViewClient()
		{
			if( mblnIsInitialized)
			{
				CExceptionService.DisposeProcess( this, () => { base.Dispose(false);
				});
			}

			CExceptionService.DestructorProcess( this);
		}

		protected override void Dispose( bool iDisposing)
		{
			if( mblnIsInitialized)
			{
				CExceptionService.DisposeProcess( this, () => { base.Dispose( iDisposing);
				});
			}
		}



		public event OnPageLoadedDelegate OnPageLoaded;



		private object mclsObject = new object();
		/// <summary>
		/// Holds the content that intercepted requests are answered from. ContentSet must have
		/// provided it before the first request under the custom scheme arrives.
		/// </summary>
		private SWebContent mclsContent;



		public CWebViewClient() : base()
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.Objects, this, typeof(  CWebViewClient), "CWebViewClient()", () =>
			{



			}, out Exception exception, null);
		}



		public CWebViewClient( IntPtr iJavaReference, JniHandleOwnership iTransfer) : base( iJavaReference, iTransfer)
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.Objects, this, typeof(  CWebViewClient), "CWebViewClient(System.IntPtr, Android.Runtime.JniHandleOwnership)", () =>
			{



			}, out Exception exception, new object[,]
			{ { "iJavaReference", iJavaReference }, { "iTransfer", iTransfer } 
			});
		}



		[Obsolete]
		public override void OnReceivedError( WebView iView, [GeneratedEnum] ClientError iErrorCode, string iDescription, string iFailingUrl)
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.DoWithCommon, this, typeof(  CWebViewClient), "OnReceivedError(Android.Webkit.WebView, Android.Webkit.ClientError, System.String, System.String)", () =>
			{



			}, out Exception exception, out CException compositeException, new object[,]
			{ { "iView", iView }, { "iErrorCode", iErrorCode }, { "iDescription", iDescription }, { "iFailingUrl", iFailingUrl } 
			});
		}

		/// <summary>
		/// about:blank is skipped so that OnPageLoaded reports only real content loads.
		/// </summary>
		public override void OnPageFinished( WebView iView, string iUrl)
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.DoWithCommon, this, typeof(  CWebViewClient), "OnPageFinished(Android.Webkit.WebView, System.String)", () =>
			{
				base.OnPageFinished( iView, iUrl);
				if( iUrl != "about:blank")
				{
					OnPageLoadedInvoke( iUrl);
				}
			}, out Exception exception, out CException compositeException, new object[,]
			{ { "iView", iView }, { "iUrl", iUrl } 
			});
		}

		[Obsolete]
		public override WebResourceResponse ShouldInterceptRequest( WebView iView, string iUrl)
		{
			CExceptionService.MethodErrorHandleWithCommon(out WebResourceResponse objMetodResult, MethodErrorHandleTypesEnum.DoWithCommon, this, typeof(  CWebViewClient), "ShouldInterceptRequest(Android.Webkit.WebView, System.String)", ()=>
			{
				WebResourceResponse l_objMetodResult;

				Android.Net.Uri uri1 = Android.Net.Uri.Parse( iUrl);
				if( uri1.Scheme == CDecl.SCHEME)
				{
					string strMIMEType = null;

					// The extension test is case-insensitive and uses only the last path segment.
					// An extension outside the six listed here raises a system exception instead
					// of producing a response with no MIME type.
					if( uri1.LastPathSegment.ToLowerInvariant().EndsWith( ".html"))
					{
						strMIMEType = "text/html";
					}
					else if( uri1.LastPathSegment.ToLowerInvariant().EndsWith( ".css"))
					{
						strMIMEType = "text/css";
					}
					else if( uri1.LastPathSegment.ToLowerInvariant().EndsWith( ".js"))
					{
						strMIMEType = "text/javascript";
					}
					else if( uri1.LastPathSegment.ToLowerInvariant().EndsWith( ".svg"))
					{
						strMIMEType = "image/svg+xml";
					}
					else if( uri1.LastPathSegment.ToLowerInvariant().EndsWith( ".ttf"))
					{
						strMIMEType = "application/x-font-ttf";
					}
					else if( uri1.LastPathSegment.ToLowerInvariant().EndsWith( ".png"))
					{
						strMIMEType = "image/png";
					}
					else
					{
						CExceptionService.SystemExceptionThrow( "Нераспознанный тип загружаемого ресурса.");
					}

					String strURIPath = uri1.Path;
					// Dictionary keys are expected without a leading slash and in lowercase, so
					// both sides of the lookup have to be normalised the same way.
					strURIPath = strURIPath.TrimStart( new[] { '/' }).ToLowerInvariant();
					byte[] content;
					// The static files are looked up first, so if both dictionaries hold the same
					// key, the static entry is served. A path found in neither dictionary raises
					// an exception that includes the path and both dictionaries.
					if( !mclsContent.StaticRelatedFiles.TryGetValue( strURIPath, out content) &&
						!mclsContent.DynamicRelatedFiles.TryGetValue( strURIPath, out content))
					{
						CExceptionService.SystemExceptionThrow( "Неизвестный Uri ресурса.",
							new SExceptionParameter( "strURIPath", strURIPath),
							new SExceptionParameter( "mclsContent.StaticRelatedFiles", mclsContent.StaticRelatedFiles),
							new SExceptionParameter( "mclsContent.DynamicRelatedFiles", mclsContent.DynamicRelatedFiles));
					}

					// Every response declares utf-8, including binary types such as png and ttf,
					// and the stream wraps the stored byte array directly.
					return new WebResourceResponse( strMIMEType, "utf-8", new MemoryStream( content));
				}

				l_objMetodResult = base.ShouldInterceptRequest( iView, iUrl);
				return l_objMetodResult;
			}, out Exception exception, out CException compositeException, new object[,]
			{ { "iView", iView }, { "iUrl", iUrl } 
			});
			return objMetodResult;
		}






		/// <summary>
		/// Replaces the whole content set at once. Later intercepted requests are looked up only in
		/// the new dictionaries.
		/// </summary>
		internal void ContentSet( SWebContent iContent)
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.Execute, this, typeof(  CWebViewClient), "ContentSet(AIPortableApplicationService1.SWebContent)", () =>
			{
				mclsContent = iContent;
			}, out Exception exception, new object[,]
			{ { "iContent", iContent } 
			});
		}



		/// <summary>
		/// Handlers receive the URL of the finished page. As with the script callback, they run
		/// inside CodeInCompositeErrorExecute, and nothing happens when no handler is attached.
		/// </summary>
		private void OnPageLoadedInvoke( string iUrl)
		{
			CExceptionService.MethodErrorHandle( MethodErrorHandleTypesEnum.RunRaiseEvent, this, typeof(  CWebViewClient), "OnPageLoadedInvoke(System.String)", () =>
			{
				if( OnPageLoaded != null)
				{
					CExceptionService.CodeInCompositeErrorExecute( () =>
					{
						OnPageLoaded.Invoke( this, iUrl);
					});
				}
			}, out Exception exception, out CException compositeException,
			new object[,]
			{ { "iUrl", iUrl }
			});
		}




		public override int GetHashCode()
		{
			return mclsObject.GetHashCode();
		}

		public override bool Equals( Java.Lang.Object iObject)
		{
			if( iObject == null)
			{
				return false;
			}

			CWebViewClient l_iObject = iObject as CWebViewClient;
			if( l_iObject == null)
			{
				return false;
			}
			return mclsObject.Equals( l_iObject.mclsObject);
		}

		public override bool Equals( object iObject)
		{
			if( iObject == null)
			{
				return false;
			}

			CWebViewClient l_iObject = iObject as CWebViewClient;
			if( l_iObject == null)
			{
				return false;
			}
			return mclsObject.Equals( l_iObject.mclsObject);
		}

		public bool Equals( CWebViewClient iObject)
		{
			if( iObject == null)
			{
				return false;
			}
			return mclsObject.Equals( iObject.mclsObject);
		}

		/// <summary>
		/// Reference checks are done through object casts, so null operands never reach the token
		/// comparison.
		/// </summary>
		public static bool operator == ( CWebViewClient iObject1, CWebViewClient iObject2)
		{
			if( (object)iObject1 == (object)iObject2)
			{
				return true;
			}
			else if( (object)iObject1 == null || (object)iObject2 == null)
			{
				return false;
			}
			else
			{
				return iObject1.mclsObject == iObject2.mclsObject;
			}
		}

		public static bool operator != ( CWebViewClient iObject1, CWebViewClient iObject2)
		{
			return !( iObject1 == iObject2);
		}

		public override string ToString()
		{
			return nameof( BraneTraRenderers1) + '.' + nameof( CWebViewClient);
		}

		List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
		{
			return new List<SExceptionParameter>();
		}


	}
}
