/*
 * Holds the state of one navigation step: the settings for its page content, the page content
 * object once it is assigned, an Object-typed bottom app bar and a Boolean exposed as
 * AfterNavigateToExecuted. Most members follow one pattern. They record their arguments and call
 * CExceptionService.BeforeBodyProcess with a MethodErrorHandleTypesEnum kind and a signature
 * string. They run the body inside try, store any exception instead of letting it leave, and then
 * pass everything to CExceptionService.AfterBodyProcess. The page content is assigned by
 * PageContentSet and released through CExceptionService.ObjectDispose by PageContentDispose,
 * ChildObjectsDispose or InternalDispose, each of which then clears the reference.
 */
using System;
using GalroRio;
using AIPortableService2;


namespace AIPortableApplicationService1
{
    /// <summary>
    /// Implements IExceptionHandle through the OnErrorOccurred region and
    /// IChildObjectsDisposeMethod through ChildObjectsDispose; instance members pass themselves as
    /// this to CExceptionService.
    /// </summary>
    public class CNavigationStep : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {        
        /// <summary>
        /// Gates Dispose: only when true does Dispose reach DisposeProcess. Nothing in this class
        /// sets it, so it stays false until a caller assigns IsInitialized.
        /// </summary>
        private Boolean mblnIsInitialized;
        /// <summary>
        /// Plain property without the BeforeBodyProcess/AfterBodyProcess wrapping that the other
        /// accessors use.
        /// </summary>
        public Boolean IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }

        /// <summary>
        /// Assigned a new Guid in the constructor, so each instance gets its own value; it stays
        /// Guid.Empty if BeforeBodyProcess throws first.
        /// </summary>
        private Guid muidInstanceID;       

        /// <summary>
        /// Starts null, is written only by PageContentSet, and is set back to null after a
        /// successful dispose in PageContentDispose or ChildObjectsDispose.
        /// </summary>
        private APageContent mclsPageContent;
        private SDynamicReference mclsPageContentSettings;

        /// <summary>
        /// Kept as Object and never inspected or disposed by any dispose path in this class.
        /// </summary>
        private Object mclsBottomAppBar;

        /// <summary>
        /// Defaults to false; only the AfterNavigateToExecuted accessors read or write it.
        /// </summary>
        private Boolean mblnAfterNavigateToExecuted;

        public CNavigationStep(SDynamicReference iPageContentSettings)
        {
            // Name/value rows, one per parameter, handed to AfterBodyProcess; here a single row
            // pairing "iPageContentSettings" with the argument.
            object[,] lclsMethodParam = new object[,] { { "iPageContentSettings", iPageContentSettings } };
            // Stays null on success; the catch stores the thrown exception here instead of
            // rethrowing it, so AfterBodyProcess runs on both paths.
            Exception lclsReturnException = null;
            // lclsProcessException is never assigned here and reaches AfterBodyProcess as null;
            // lclsTechnicalInformationException can be filled by BeforeBodyProcess through ref.
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                // Runs before any field is set, so if it throws, mclsPageContentSettings stays
                // null and muidInstanceID stays empty.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Construktor, this, typeof(CNavigationStep), "CNavigationStep(AIPortableService2.SDynamicReference)", ref lclsTechnicalInformationException);

                this.mclsPageContentSettings = iPageContentSettings;

                muidInstanceID = Guid.NewGuid();
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            // Receives the stored exception, or null on success, with the argument table; whatever
            // happens to that exception next is decided inside CExceptionService.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Construktor, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        public SDynamicReference PageContentSettings
        {
            get
            {
                object[,] lclsMethodParam = null;
                Exception lclsReturnException = null;
                CException lclsProcessException = null, lclsTechnicalInformationException = null;
                // Starts null, so if the body throws and AfterBodyProcess returns normally the
                // getter yields null.
                SDynamicReference lclsReturn = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "get_PageContentSettings()", ref lclsTechnicalInformationException);

                    lclsReturn = mclsPageContentSettings;
                }
                catch (Exception lclsThrownException)
                {
                    lclsReturnException = lclsThrownException;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);

                return lclsReturn;
            }
            set
            {
                // Setters record the incoming value under the name "value".
                object[,] lclsMethodParam = new object[,] { { "value", value } };
                Exception lclsReturnException = null;
                CException lclsProcessException = null, lclsTechnicalInformationException = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "set_PageContentSettings(AIPortableService2.SDynamicReference)", ref lclsTechnicalInformationException);

                    mclsPageContentSettings = value;
                }
                catch (Exception lclsThrownException)
                {
                    lclsReturnException = lclsThrownException;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
            }
        }

        /// <summary>
        /// Has no setter; the field is written through PageContentSet.
        /// </summary>
        internal APageContent PageContent
        {
            get
            {
                object[,] lclsMethodParam = null;
                Exception lclsReturnException = null;
                CException lclsProcessException = null, lclsTechnicalInformationException = null;
                APageContent lclsReturn = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "get_PageContent()", ref lclsTechnicalInformationException);

                    lclsReturn = mclsPageContent;
                }
                catch (Exception lclsThrownException)
                {
                    lclsReturnException = lclsThrownException;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);

                return lclsReturn;
            }
        }

        /// <summary>
        /// Replaces the reference without disposing the previous page content; call
        /// PageContentDispose first if the old object must be released.
        /// </summary>
        internal void PageContentSet(APageContent iValue)
        {
            object[,] lclsMethodParam = new object[,] { { "iValue", iValue } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {                
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "PageContentSet(AIPortableApplicationService1.APageContent)", ref lclsTechnicalInformationException);

                mclsPageContent = iValue;
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        internal void PageContentDispose()
        {
            object[,] lclsMethodParam = null;
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;
            
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "PageContentDispose()", ref lclsTechnicalInformationException);

                // Dispose and clearing run as one lambda inside CodeInCompositeErrorExecute; if
                // ObjectDispose throws, the assignment to null in that lambda is skipped and the
                // field keeps its old reference.
                CExceptionService.CodeInCompositeErrorExecute(() =>
                {
                    CExceptionService.ObjectDispose(mclsPageContent, true);
                    // Once cleared, PageContent returns null, and a repeated PageContentDispose
                    // passes null to ObjectDispose.
                    mclsPageContent = null;
                });
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        internal Boolean AfterNavigateToExecuted
        {
            get
            {
                object[,] lclsMethodParam = null;
                Exception lclsReturnException = null;
                CException lclsProcessException = null, lclsTechnicalInformationException = null;
                // Defaults to false, which is also what the getter returns if the body throws and
                // AfterBodyProcess returns normally.
                Boolean lblnReturn = false;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "get_AfterNavigateToExecuted()", ref lclsTechnicalInformationException);

                    lblnReturn = mblnAfterNavigateToExecuted;
                }
                catch (Exception lclsThrownException)
                {
                    lclsReturnException = lclsThrownException;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);

                return lblnReturn;
            }
            set
            {
                object[,] lclsMethodParam = new object[,] { { "value", value } };
                Exception lclsReturnException = null;
                CException lclsProcessException = null, lclsTechnicalInformationException = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "set_AfterNavigateToExecuted(System.Boolean)", ref lclsTechnicalInformationException);

                    mblnAfterNavigateToExecuted = value;
                }
                catch (Exception lclsThrownException)
                {
                    lclsReturnException = lclsThrownException;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
            }
        }

        internal Object BottomAppBar
        {
            get
            {
                object[,] lclsMethodParam = null;
                Exception lclsReturnException = null;
                CException lclsProcessException = null, lclsTechnicalInformationException = null;
                // Returns whatever object was last stored, or null if the setter was never called.
                Object lclsReturn = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "get_BottomAppBar()", ref lclsTechnicalInformationException);

                    lclsReturn = mclsBottomAppBar;
                }
                catch (Exception lclsThrownException)
                {
                    lclsReturnException = lclsThrownException;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);

                return lclsReturn;
            }
            set
            {
                object[,] lclsMethodParam = new object[,] { { "value", value } };
                Exception lclsReturnException = null;
                CException lclsProcessException = null, lclsTechnicalInformationException = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, typeof(CNavigationStep), "set_BottomAppBar(System.Object)", ref lclsTechnicalInformationException);

                    mclsBottomAppBar = value;
                }
                catch (Exception lclsThrownException)
                {
                    lclsReturnException = lclsThrownException;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CodigoSimple, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
            }
        }

        #region OnErrorOccurred
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// Raises OnErrorOccurred with this instance as sender. The event is invoked without a null
        /// check, so with no handler subscribed the call throws NullReferenceException.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            this.OnErrorOccurred(this, iException);
        }
        /// <summary>
        /// Returns the current multicast delegate, which is null when no handler is subscribed.
        /// </summary>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return this.OnErrorOccurred;
        }
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // Standard multicast add: subscribing the same handler twice makes it run twice per
            // error.
            this.OnErrorOccurred += iOnErrorOccurredHandler;
        }
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // Removes one occurrence of the handler; removing one that was never added leaves the
            // event unchanged.
            this.OnErrorOccurred -= iOnErrorOccurredHandler;
        }
        #endregion

        /// <summary>
        /// Does nothing unless IsInitialized is true; otherwise passes the instance to
        /// DisposeProcess, the cast giving the null argument the BaseDisposeDelegate type.
        /// </summary>
        public void Dispose()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, (BaseDisposeDelegate)null);
            }
        }

        /// <summary>
        /// Runs on collection whatever IsInitialized holds, and hands the instance to
        /// DestructorProcess.
        /// </summary>
        ~CNavigationStep()
        {
            CExceptionService.DestructorProcess(this);
        }

        /// <summary>
        /// Runs once per type before first use; null is passed as the instance because none exists
        /// yet, and there are no parameters to record.
        /// </summary>
        static CNavigationStep()
        {
            object[,] lclsMethodParam = null;
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Construktor, null, typeof(CNavigationStep), "CNavigationStep()", ref lclsTechnicalInformationException);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Construktor, null, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Releases a message box control and a page content passed by reference, clearing the
        /// caller's variables on success. The argument table is built first, so it records the
        /// values as they were on entry.
        /// </summary>
        private void InternalDispose(Guid iInstanceID, ref SMessageBoxInstance ioMessageBoxInstance, ref APageContent ioPageContent)
        {
            object[,] lclsMethodParam = new object[,] { { "iInstanceID", iInstanceID }, { "ioMessageBoxInstance", ioMessageBoxInstance }, { "ioPageContent", ioPageContent } };
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DestructorConsciousness, this, typeof(CNavigationStep), "InternalDispose(System.Guid, AIPortableApplicationService1.SMessageBoxInstance, AIPortableApplicationService1.APageContent)", ref lclsTechnicalInformationException);

                // Replaces whatever BeforeBodyProcess put into lclsTechnicalInformationException
                // with a composite that collects each disposal failure instead of stopping at the
                // first.
                lclsTechnicalInformationException = CExceptionService.CompositeExceptionOpen();
                try
                {
                    // Each disposal has its own try: if disposing the message box control throws,
                    // the composite gets one element and ioPageContent is still disposed and
                    // cleared.
                    try
                    {
                        // A null message box is skipped, whereas ioPageContent has no such check
                        // and reaches ObjectDispose even when null.
                        if (ioMessageBoxInstance != null)
                        {
                            CExceptionService.ObjectDispose(ioMessageBoxInstance.Control, true);
                            // Cleared only when disposing Control succeeded; after a throw the
                            // caller's variable keeps its value.
                            ioMessageBoxInstance = null;
                        }
                    }
                    catch (Exception lclsThrownException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsTechnicalInformationException, lclsThrownException);
                    }
                    try
                    {
                        CExceptionService.ObjectDispose(ioPageContent, true);
                        ioPageContent = null;
                    }
                    catch (Exception lclsThrownException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsTechnicalInformationException, lclsThrownException);
                    }
                }
                catch (Exception lclsThrownException)
                {
                    // An exception escaping both inner blocks is wrapped by
                    // InvalidCompositeHandleExceptionCreate before being added to the same
                    // composite.
                    CExceptionService.CompositeExceptionElementAdd(lclsTechnicalInformationException, CExceptionService.InvalidCompositeHandleExceptionCreate(lclsThrownException));
                }
                // Closes the composite by ref; the resulting value is what AfterBodyProcess
                // receives as the technical information exception.
                CExceptionService.CompositeExceptionClose(ref lclsTechnicalInformationException);
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DestructorConsciousness, this, lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }

        /// <summary>
        /// Releases only the page content under the DestructorForced kind, calling ObjectDispose
        /// directly in the outer try rather than through CodeInCompositeErrorExecute as
        /// PageContentDispose does.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            object[,] lclsMethodParam = null;
            Exception lclsReturnException = null;
            CException lclsProcessException = null, lclsTechnicalInformationException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DestructorForced, this , typeof(CNavigationStep), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lclsTechnicalInformationException);
                            
                CExceptionService.ObjectDispose(mclsPageContent, true);
                // Skipped if ObjectDispose throws, leaving the field set while the exception goes
                // to AfterBodyProcess.
                mclsPageContent = null;
            }
            catch (Exception lclsThrownException)
            {
                lclsReturnException = lclsThrownException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DestructorForced, this , lclsReturnException, lclsTechnicalInformationException, lclsMethodParam, lclsProcessException);
        }
    }
}
