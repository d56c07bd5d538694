/*
 * Android renderer for a Xamarin.Forms Label that links its element, which must implement
 * IRendererClient, to the renderer, and turns the element's FontFamily into a Typeface on the
 * native control. When a new element arrives, OnElementChanged stores it as the client, calls
 * RendererAttached(this) and replays a FontFamily change; a null new element releases the client
 * through InternalDispose instead. Most bodies run between CExceptionService.BeforeBodyProcess and
 * AfterBodyProcess, and any exception caught in the body goes to AfterBodyProcess instead of being
 * rethrown in place. The Dispose overloads and the finalizer's dispose step act only while
 * IsInitialized is true.
 */
using GalroRio;
using SolneDex;

using Android.Content;
using Android.Graphics;
using Android.Runtime;

using System;
using System.Collections.Generic;
using System.ComponentModel;

using Xamarin.Forms.Platform.Android;

using CLabel = Xamarin.Forms.Label;
using ILabelRenderer = XALabel1.ILabelRenderer;

namespace BraneTraLabelRenderer1
{
    public class CLabelRenderer : LabelRenderer, ILabelRenderer, IExceptionHandle, IDisposable, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        /// <summary>
        /// Stores the context so that OnElementPropertyChanged can later reach the app's assets
        /// through it.
        /// </summary>
        public CLabelRenderer(Context iContext) : base(iContext)
        {
            IExceptionHandle lclsThis = this;
            object[,] lclsMethodParameters = new object[,] { { "iContext", iContext } };
            Type lclsThisClassType = typeof(CLabelRenderer);
            string lstrCurrentMethodName = "CLabelRenderer(Android.Content.Context)";
            Exception lclsException = null;
            CException lclsFirstException = null, lclsReturnException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CheckDisposeParameters, lclsThis, lclsThisClassType,
                                                    lstrCurrentMethodName, ref lclsFirstException);

                mclsContext = iContext;
            }
            catch (Exception lclsTryBodyException)
            {
                lclsException = lclsTryBodyException;
            }

            // The exception caught from the body, or null when it finished, is handed here
            // together with the recorded parameters.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CheckDisposeParameters, lclsThis, lclsException,
                                               lclsFirstException, lclsMethodParameters, lclsReturnException);
        }

        /// <summary>
        /// Chains to the context constructor first, so the context is already stored when this body
        /// runs. iJavaReference and iTransfer are only recorded in the parameter array and are not
        /// passed on to the base class.
        /// </summary>
        public CLabelRenderer(IntPtr iJavaReference,
                               JniHandleOwnership iTransfer,
                                Context iContext) : this(iContext)
        {
            IExceptionHandle lclsThis = this;
            object[,] lclsMethodParameters = new object[,] { { "iJavaReference", iJavaReference },
                                                                { "iTransfer", iTransfer },
                                                                  { "iContext", iContext } };
            Type lclsThisClassType = typeof(CLabelRenderer);
            string lstrCurrentMethodName = "CLabelRenderer(System.IntPtr, Android.Runtime.JniHandleOwnership, Android.Content.Context)";
            Exception lclsException = null;
            CException lclsFirstException = null, lclsReturnException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CheckDisposeParameters, lclsThis, lclsThisClassType, lstrCurrentMethodName,
                                                       ref lclsFirstException);
            }
            catch (Exception lclsTryBodyException)
            {
                lclsException = lclsTryBodyException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CheckDisposeParameters, lclsThis, lclsException,
                                               lclsFirstException, lclsMethodParameters, lclsReturnException);
        }

        /// <summary>
        /// Private per-instance object that is never reassigned, so every equality check and the
        /// hash code built on it reduce to instance identity.
        /// </summary>
        private object mclsObject = new object();

        /// <summary>
        /// The setter only runs the Before/After pair with the CanNotHappen kind and records value
        /// in the parameter array. It stores nothing on the renderer and does not touch the native
        /// control.
        /// </summary>
        bool ILabelRenderer.SingleLine { set { IExceptionHandle lclsThis = this;

                                                 object[,] lclsMethodParameters = new object[,] { { "value", value } };

                                                  Type lclsThisClassType = typeof(CLabelRenderer);
                                                   string lstrCurrentMethodName = "ILabelRenderer.set_SingleLine(System.Boolean)";
                                                    Exception lclsException = null;
                                                     CException lclsFirstException = null, lclsReturnException = null;
            
                                                      try
                                                       {
                                                            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CanNotHappen, lclsThis, lclsThisClassType, lstrCurrentMethodName,
                                                                                                   ref lclsFirstException);
                                                       }
                                                        catch (Exception lclsTryBodyException)
                                                         {
                                                            lclsException = lclsTryBodyException;
                                                         }

                                                          CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CanNotHappen, lclsThis, lclsException,
                                                                                             lclsFirstException, lclsMethodParameters, lclsReturnException);
                                                   } }

        /// <summary>
        /// Consistent with Equals: two renderers are equal only when they are the same instance,
        /// and then they share this hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return mclsObject.GetHashCode();
        }

        /// <summary>
        /// A null argument or one that is not a CLabelRenderer gives false. Otherwise the private
        /// objects are compared with their default reference equality.
        /// </summary>
        public override bool Equals(Java.Lang.Object iObject)
        {
            if (iObject == null)
            {
                return false;
            }

            CLabelRenderer lclsObject = iObject as CLabelRenderer;

            if (lclsObject == null)
            {
                return false;
            }

            return mclsObject.Equals(lclsObject.mclsObject);
        }

        /// <summary>
        /// Same rule as the Java.Lang.Object overload, applied to .NET objects.
        /// </summary>
        public override bool Equals(object iObject)
        {
            if (iObject == null)
            {
                return false;
            }

            CLabelRenderer lclsObject = iObject as CLabelRenderer;

            if (lclsObject == null)
            {
                return false;
            }

            return mclsObject.Equals(lclsObject.mclsObject);
        }

        /// <summary>
        /// Typed overload; a null argument gives false without any cast.
        /// </summary>
        public bool Equals(CLabelRenderer iObject)
        {
            if (iObject == null)
            {
                return false;
            }

            return mclsObject.Equals(iObject.mclsObject);
        }

        /// <summary>
        /// ReferenceEquals returns true for the same instance and also when both sides are null.
        /// </summary>
        public static bool operator == (CLabelRenderer iObject1, CLabelRenderer iObject2)
        {
            if (object.ReferenceEquals(iObject1, iObject2))
            {
                return true;
            }

            // The casts to object make the null tests use reference comparison instead of calling
            // this operator again recursively.
            if ((object)iObject1 == null || (object)iObject2 == null)
            {
                return false;
            }

            return iObject1.mclsObject == iObject2.mclsObject;
        }

        /// <summary>
        /// Defined as the negation of ==, so the null rules of == apply here too.
        /// </summary>
        public static bool operator != (CLabelRenderer iObject1, CLabelRenderer iObject2)
        {
            return !(iObject1 == iObject2);
        }

        public override string ToString()
        {
            return "BraneTraLabelRenderer1.CLabelRenderer";
        }

        /// <summary>
        /// Child-dispose entry used with the ClassChildDispose kind. The actual work is delegated
        /// to InternalDispose, which also runs when OnElementChanged receives a null new element.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle lclsThis = this;

            object[,] lclsMethodParameters = null;

            Type lclsThisClassType = typeof(CLabelRenderer);
            string lstrCurrentMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsException = null;
            CException lclsFirstException = null, lclsReturnException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassChildDispose, lclsThis, lclsThisClassType,
                                                       lstrCurrentMethodName, ref lclsFirstException);

                InternalDispose();
            }
            catch (Exception lclsTryBodyException)
            {
                lclsException = lclsTryBodyException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassChildDispose, lclsThis, lclsException,
                                               lclsFirstException, lclsMethodParameters, lclsReturnException);
        }

        /// <summary>
        /// Detaches the client by calling RendererAttached(null), then drops the reference. Errors
        /// are collected into a composite exception instead of stopping the method midway.
        /// </summary>
        private void InternalDispose()
        {
            IExceptionHandle lclsThis = this;
            object[,] lclsMethodParameters = null;
            Type lclsThisClassType = typeof(CLabelRenderer);
            string lstrCurrentMethodName = "InternalDispose()";
            Exception lclsException = null;
            CException lclsFirstException = null, lclsReturnException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.GeneralTryBody, lclsThis, lclsThisClassType,
                                                       lstrCurrentMethodName, ref lclsFirstException);

                // The composite handle is kept in lclsFirstException, so whatever
                // CompositeExceptionClose leaves in that variable is what AfterBodyProcess
                // receives.
                lclsFirstException = CExceptionService.CompositeExceptionOpen();

                try
                {
                    try
                    {
                        // The client is told about the detachment only when it exists and reports
                        // IsInitialized. Its IsInitialized is read through the IExceptionHandle
                        // cast.
                        if (mclsClient != null && ((IExceptionHandle)mclsClient).IsInitialized)
                        {
                            mclsClient.RendererAttached(null);
                        }
                    }
                    catch (Exception lclsAttachedError)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsFirstException, lclsAttachedError);
                    }

                    // Runs even when RendererAttached(null) threw, because that error is caught
                    // just above, so the reference is dropped in both cases.
                    mclsClient = null;
                }
                catch (Exception lclsCompositeError)
                {
                    // An error thrown while handling the inner step is wrapped by
                    // InvalidCompositeHandleExceptionCreate before it is added to the composite.
                    CExceptionService.CompositeExceptionElementAdd(lclsFirstException, CExceptionService.InvalidCompositeHandleExceptionCreate(lclsCompositeError));
                }

                CExceptionService.CompositeExceptionClose(ref lclsFirstException);
            }
            catch (Exception lclsTryBodyException)
            {
                lclsException = lclsTryBodyException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.GeneralTryBody, lclsThis, lclsException,
                                               lclsFirstException, lclsMethodParameters, lclsReturnException);
        }

        /// <summary>
        /// Returns a new, empty list on every call, so this renderer adds no parameters of its own
        /// to exception reports.
        /// </summary>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            return new List<SExceptionParameter>();
        }

        /// <summary>
        /// Starts false and is changed only through this setter. Until someone sets it true,
        /// Dispose, Dispose(bool) and the finalizer's dispose step do nothing.
        /// </summary>
        public bool IsInitialized

                                            { get { return mblnIsInitialized; }

                                          set { mblnIsInitialized = value; } }

        private bool mblnIsInitialized = false;

        /// <summary>
        /// Element currently linked to this renderer. It is set in OnElementChanged and cleared in
        /// InternalDispose.
        /// </summary>
        private IRendererClient mclsClient;

        private Context mclsContext;

        public event OnErrorOccurredDelegate OnErrorOccurred;

        /// <summary>
        /// Raises OnErrorOccurred with this renderer as the sender.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Returns the combined handler list as it is now, which is null while nobody is
        /// subscribed.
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
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        /// <summary>
        /// Hands BaseDispose to DisposeProcess, which calls base.Dispose(), and only while
        /// IsInitialized is true.
        /// </summary>
        public void Dispose()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, BaseDispose);
            }
        }

        /// <summary>
        /// Named wrapper so that base.Dispose() can be passed as a delegate to DisposeProcess.
        /// </summary>
        private void BaseDispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// When initialized, base.Dispose(false) goes through DisposeProcess first.
        /// DestructorProcess runs in every case, initialized or not.
        /// </summary>
        ~CLabelRenderer()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, delegate () { base.Dispose(false); });
            }

            CExceptionService.DestructorProcess(this);
        }

        /// <summary>
        /// Routes the base dispose, with the same iDisposing flag, through DisposeProcess, but only
        /// while IsInitialized is true.
        /// </summary>
        protected override void Dispose(bool iDisposing)
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, delegate () { base.Dispose(iDisposing); });
            }
        }

        /// <summary>
        /// Links a new element to this renderer or unlinks it, after the base class has processed
        /// the change.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<CLabel> iArgs)
        {
            IExceptionHandle lclsThis = this;

            object[,] lclsMethodParameters = new object[,] { { "iArgs", iArgs } };

            Type lclsThisClassType = typeof(CLabelRenderer);
            string lstrCurrentMethodName = "OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Label>)";
            Exception lclsException = null;
            CException lclsFirstException = null, lclsReturnException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.GeneralTryBody, lclsThis, lclsThisClassType, lstrCurrentMethodName,
                                                       ref lclsFirstException);

                // Called first, so the base class has updated Element and the native control
                // before the client is linked or the font is applied.
                base.OnElementChanged(iArgs);

                // A null new element means the renderer is being detached, so the client is
                // released through InternalDispose.
                if (iArgs.NewElement == null)
                {
                    InternalDispose();
                }
                else if (iArgs.NewElement is IRendererClient)
                {
                    mclsClient = (IRendererClient)iArgs.NewElement;

                    // Gives the element a reference to this renderer. InternalDispose later undoes
                    // this with RendererAttached(null).
                    mclsClient.RendererAttached(this);

                    // A font family set before this renderer existed raised no property change,
                    // so it is applied here as a change would apply it.
                    if (iArgs.NewElement.FontFamily != null)
                    {
                        OnElementPropertyChanged(iArgs.NewElement, new PropertyChangedEventArgs(CLabel.FontFamilyProperty.PropertyName));
                    }
                }
                else
                {
                    // Raised inside the try block, so this error also ends up in AfterBodyProcess
                    // with the element attached as its argument.
                    CExceptionService.SystemExceptionThrow("Класс не реализует интерфейс IRendererClient.", "iArgs.NewElement", iArgs.NewElement);
                }
            }
            catch (Exception lclsTryBodyException)
            {
                lclsException = lclsTryBodyException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.GeneralTryBody, lclsThis, lclsException,
                                               lclsFirstException, lclsMethodParameters, lclsReturnException);
        }

        /// <summary>
        /// Keeps the base class's handling of every property and adds custom handling only for
        /// FontFamily.
        /// </summary>
        protected override void OnElementPropertyChanged(object iSender, PropertyChangedEventArgs iArgs)
        {
            IExceptionHandle lclsThis = this;
            object[,] lclsMethodParameters = new object[,] { { "iSender", iSender }, { "iArgs", iArgs } };
            Type lclsThisClassType = typeof(CLabelRenderer);
            string lstrCurrentMethodName = "OnElementPropertyChanged(System.Object, System.ComponentModel.PropertyChangedEventArgs)";
            Exception lclsException = null;
            CException lclsFirstException = null, lclsReturnException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.GeneralTryBody, lclsThis, lclsThisClassType,
                                                        lstrCurrentMethodName, ref lclsFirstException);

                // Runs before the custom typeface code for every property.
                base.OnElementPropertyChanged(iSender, iArgs);

                if (iArgs.PropertyName == CLabel.FontFamilyProperty.PropertyName)
                {
                    // Maps the element's FontAttributes onto an Android style. For example, Bold
                    // together with Italic gives Bold | Italic, and neither gives Normal.
                    TypefaceStyle lenmStyle = TypefaceStyle.Normal;

                    if (Element.FontAttributes.HasFlag(Xamarin.Forms.FontAttributes.Bold))
                    {
                        lenmStyle |= TypefaceStyle.Bold;
                    }

                    if (Element.FontAttributes.HasFlag(Xamarin.Forms.FontAttributes.Italic))
                    {
                        lenmStyle |= TypefaceStyle.Italic;
                    }

                    mclsContext.Assets.List("");

                    // Element.FontFamily is first loaded as an asset path from the app's assets (of
                    // the form "file#Name", only the part before '#'); when no such asset exists,
                    // Typeface.Create resolves it as a system family name.
                    Typeface lclsTypefaceNew;
                    // For example, "Fonts/Sample.ttf#Sample" is cut to "Fonts/Sample.ttf". A value
                    // without '#' is used whole as the asset path.
                    string lstrAssetPath = Element.FontFamily;
                    if (lstrAssetPath != null && lstrAssetPath.Contains("#"))
                    {
                        lstrAssetPath = lstrAssetPath.Substring(0, lstrAssetPath.IndexOf("#"));
                    }

                    try
                    {
                        lclsTypefaceNew = Typeface.CreateFromAsset(mclsContext.Assets, lstrAssetPath);
                    }
                    catch (Java.Lang.Exception)
                    {
                        // Only a Java exception from the asset load leads here. This call gets the
                        // full FontFamily, including any '#' part, together with the computed
                        // style.
                        lclsTypefaceNew = Typeface.Create(Element.FontFamily, lenmStyle);
                    }

                    // Passing the style as well lets the TextView synthesize bold or italic when
                    // the typeface it was given lacks them.
                    Control.SetTypeface(lclsTypefaceNew, lenmStyle);
                }
            }
            catch (Exception lclsTryBodyException)
            {
                lclsException = lclsTryBodyException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.GeneralTryBody, lclsThis, lclsException,
                                               lclsFirstException, lclsMethodParameters, lclsReturnException);
        }
    }
}
