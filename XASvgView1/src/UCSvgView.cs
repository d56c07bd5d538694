/*
 * A Xamarin.Forms view that holds one SSvgViewSettings and forwards it to whatever
 * ISvgViewRenderer is attached. SettingsApply stores the settings and pushes them to the renderer
 * if one is present, and SettingsGet hands back a separate copy. A renderer is attached through
 * IRendererClient.RendererAttached with a non-null argument and detached with null, which also
 * wires this view's handler to the renderer's error event. Every method runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, catching exceptions locally and
 * passing them on instead of rethrowing. Dispose only acts once IsInitialized has been set.
 */
using System;

using Xamarin.Forms;

using SolneDex;
using GalroRio;

namespace XASvgView1
{
    public class UCSvgView : View, IRendererClient, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        //===========================================================================
        private bool mblnIsInitialized;
        /// <summary>
        /// This is a plain read/write flag with no checks. In the code here only Dispose reads it,
        /// and nothing here sets it true, so Dispose does anything only after some caller sets it.
        /// </summary>
        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }
        //===========================================================================
        private SSvgViewSettings mclsSettings;
        /// <summary>
        /// Stays null until RendererAttached receives a non-null renderer, and becomes null again
        /// after a call with null. mclsSettings above likewise stays null until the first
        /// SettingsApply.
        /// </summary>
        private ISvgViewRenderer mclsRenderer;

        //===========================================================================
        #region OnErrorOccurred - Event Implementation Block

        public event OnErrorOccurredDelegate OnErrorOccurred;

        /// <summary>
        /// Raises OnErrorOccurred with this view as sender. Like the other members of this region,
        /// it is an explicit implementation and is reachable only through an IExceptionHandle
        /// reference.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Returns the current invocation list, which is null while nothing is subscribed.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // Removing a handler that was never added leaves the event unchanged, as C# delegate
            // removal does.
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        #endregion
        //===========================================================================                
        #region Destructors Block

        /// <summary>
        /// Dispose - Remove Event Handlers from Subscribers
        /// </summary>
        public void Dispose()
        {
            //only for initialized objects
            if (mblnIsInitialized)
            {
                // Unlike the finalizer below, this call is skipped entirely while IsInitialized is
                // false.
                CExceptionService.DisposeProcess(this, null);
            }
        }

        /// <summary>
        /// Destructor - Remove Event Handlers from Subscribers
        /// </summary>
        ~UCSvgView()
        {
            // Called on finalization whether or not IsInitialized was ever set.
            CExceptionService.DestructorProcess(this);
        }

        #endregion
        //===========================================================================
        #region Constructors Block

        public UCSvgView()
            : base()
        {
            // Same scaffold as every method here. A handle, name/value parameter pairs (null when
            // there are none), the type and a signature string are gathered first so
            // AfterBodyProcess can report against them.
            IExceptionHandle lclsHandle = this;
            object[,] larrParameters = null;
            Type ltypClass = typeof(UCSvgView);
            string lstrMethodName = "UCSvgView()";
            Exception lclsException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;
            // The catch keeps any exception instead of rethrowing. AfterBodyProcess then runs with
            // that exception, or with null on success, and what follows is up to it.
            try
            {
                //Standard Code for Exception Service
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorWithoutChildDispose,
                                                    lclsHandle,
                                                    ltypClass,
                                                    lstrMethodName,
                                                    ref lclsCompositeException);

                // InputTransparent lets touches pass through to the views beneath, and the
                // transparent background keeps this view from hiding what lies behind it.
                this.InputTransparent = true;
                this.BackgroundColor = Color.Transparent;
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            //Standard Code for Exception Service
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorWithoutChildDispose,
                                               lclsHandle,
                                               lclsException,
                                               lclsCompositeException,
                                               larrParameters,
                                               lclsParentException);
        }

        #endregion
        //===========================================================================
        public void SettingsApply(SSvgViewSettings iSettings)
        {
            IExceptionHandle lclsHandle = this;
            // Each row pairs a parameter name with its value for AfterBodyProcess.
            object[,] larrParameters = new object[,] { { "iSettings", iSettings } };
            Type ltypClass = typeof(UCSvgView);
            string lstrMethodName = "SettingsApply(XASvgView1.SSvgViewSettings)";
            Exception lclsException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;
            try
            {
                //Standard Code for Exception Service
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method,
                                                    lclsHandle,
                                                    ltypClass,
                                                    lstrMethodName,
                                                    ref lclsCompositeException);
                //----------------------------------------------------
                mclsSettings = iSettings;

                // The caller's object is stored by reference, not copied, so the caller's later
                // changes to it are what this view holds. A null argument is stored and forwarded
                // as is. The renderer is told only if one is attached, and RendererAttached does
                // not resend stored settings.
                if (mclsRenderer != null)
                {
                    mclsRenderer.SettingsChanged(mclsSettings);
                }
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            //Standard Code for Exception Service
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method,
                                               lclsHandle,
                                               lclsException,
                                               lclsCompositeException,
                                               larrParameters,
                                               lclsParentException);

        }

        //===========================================================================        
        public SSvgViewSettings SettingsGet()
        {
            IExceptionHandle lclsHandle = this;
            object[,] larrParameters = null;
            Type ltypClass = typeof(UCSvgView);
            string lstrMethodName = "SettingsGet()";
            // Stays null when no settings were applied, and the caller then receives null.
            SSvgViewSettings lclsResult = null;
            Exception lclsException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;
            try
            {
                //Standard Code for Exception Service
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method,
                                                    lclsHandle,
                                                    ltypClass,
                                                    lstrMethodName,
                                                    ref lclsCompositeException);
                //----------------------------------------------------
                if (mclsSettings != null)
                {
                    // The new instance starts with Center alignments and AspectFit, which the
                    // assignments below overwrite. Any field not assigned here keeps the value a
                    // new instance starts with.
                    lclsResult = new SSvgViewSettings();
                    lclsResult.Aspect = mclsSettings.Aspect;
                    
                    if (mclsSettings.ColorMapping != null)
                    {
                        // The dictionary copy constructor takes every entry, and uint keys and
                        // values are copied by value, so the result shares nothing with the stored
                        // map.
                        lclsResult.ColorMapping = new System.Collections.Generic.Dictionary<uint, uint>(mclsSettings.ColorMapping);
                    }

                    if (mclsSettings.Data != null)
                    {
                        // A new array of the same length is filled element by element. For
                        // example, Data of length 3 copies indices 0, 1 and 2, while a zero-length
                        // array yields an empty copy without entering the loop.
                        lclsResult.Data = new byte[mclsSettings.Data.Length];

                        for (int i = 0; i <= mclsSettings.Data.Length - 1; i++)
                        {
                            lclsResult.Data[i] = mclsSettings.Data[i];
                        }
                    }

                    // Strings are immutable, so sharing Name by reference has the same effect as
                    // copying it.
                    lclsResult.Name = mclsSettings.Name;
                    lclsResult.XAlign = mclsSettings.XAlign;
                    lclsResult.YAlign = mclsSettings.YAlign;
                    lclsResult.Tiled = mclsSettings.Tiled;

                }
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            //Standard Code for Exception Service
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method,
                                               lclsHandle,
                                               lclsException,
                                               lclsCompositeException,
                                               larrParameters,
                                               lclsParentException);
            //----------------------------------------------------
            return lclsResult;

        }

        //===========================================================================
        void IRendererClient.RendererAttached(IExceptionHandle iRenderer)
        {
            // A null iRenderer means detach and anything else means attach. The view's handler is
            // subscribed to or unsubscribed from the renderer's error event to match.
            IExceptionHandle lclsHandle = this;
            object[,] larrParameters = new object[,] { { "iRenderer", iRenderer } };
            Type ltypClass = typeof(UCSvgView);
            string lstrMethodName = "IRendererClient.RendererAttached(GalroRio.IExceptionHandle)";
            Exception lclsException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;
            try
            {
                //Standard Code for Exception Service
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method,
                                                    lclsHandle,
                                                    ltypClass,
                                                    lstrMethodName,
                                                    ref lclsCompositeException);
                //----------------------------------------------------
                //Subscribe to Renderer Event
                if (iRenderer != null)
                {
                    // Unsubscribing reads mclsRenderer before the final assignment replaces it,
                    // which is why that assignment comes last. The assignment casts to
                    // ISvgViewRenderer, so an attached renderer must implement it as well as
                    // IExceptionHandle.
                    iRenderer.OnErrorOccurredSubscribe(this.Handler_OnErrorOccurred);
                }
                //Unsubscribe from Renderer Event
                else
                {
                    ((IExceptionHandle)mclsRenderer).OnErrorOccurredUnSubscribe(this.Handler_OnErrorOccurred);
                }
                //----------------------------------------------------
                mclsRenderer = (ISvgViewRenderer)iRenderer;
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            //Standard Code for Exception Service
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method,
                                               lclsHandle,
                                               lclsException,
                                               lclsCompositeException,
                                               larrParameters,
                                               lclsParentException);

        }

        //===========================================================================
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // Receives errors raised by the attached renderer and runs the scaffold in its
            // EventHandler mode.
            IExceptionHandle lclsHandle = this;
            object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
            Type ltypClass = typeof(UCSvgView);
            string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception lclsException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;
            // Inside the try, the renderer's exception is handed to
            // CExceptionService.OnErrorOccurredNotIsolationHandle with this view, not the
            // renderer, as the first argument.
            try
            {
                //Standard Code for Exception Service
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler,
                                                    lclsHandle,
                                                    ltypClass,
                                                    lstrMethodName,
                                                    ref lclsCompositeException);
                //----------------------------------------------------
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            //Standard Code for Exception Service
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler,
                                               lclsHandle,
                                               lclsException,
                                               lclsCompositeException,
                                               larrParameters,
                                               lclsParentException);

        }

        #region ChildObjectsDispose

        /// <summary>
        /// Runs the scaffold in its ChildObjectsDispose mode and detaches this view from its parent
        /// through CXamarinUserControlLogic.FromParentRemove.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle lclsHandle = this;
            object[,] larrParameters = null;
            Type ltypClass = typeof(UCSvgView);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsException = null;
            CException lclsParentException = null;
            CException lclsCompositeException = null;
            try
            {
                //Standard Code for Exception Service
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose,
                                                    lclsHandle,
                                                    ltypClass,
                                                    lstrMethodName,
                                                    ref lclsCompositeException);
                //----------------------------------------------------
                //Make Child Elements Non Parent
                try
                {
                    // Wrapped in its own try so a failure here is added to the composite exception
                    // instead of jumping to the outer catch. AfterBodyProcess then receives it
                    // through lclsCompositeException while lclsException stays null.
                    CXamarinUserControlLogic.FromParentRemove(this);
                }
                catch (Exception ex)
                {
                    CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, ex);
                }
            }
            catch (Exception ex)
            {
                lclsException = ex;
            }
            //Standard Code for Exception Service
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose,
                                               lclsHandle,
                                               lclsException,
                                               lclsCompositeException,
                                               larrParameters,
                                               lclsParentException);
        }

        #endregion
        //===========================================================================
    }
}
