/*
 * Defines the abstract base for a message skin, which takes either plain text or web content
 * through its two SettingsApply overloads and answers size queries. Concrete skins raise two
 * internal events: one when a content element with a given ID is pressed, one when the content
 * height changes. Each raiser follows the same steps: BeforeBodyProcess first, then the handlers
 * inside CodeInCompositeErrorExecute, with any exception caught and handed along with the
 * arguments to AfterBodyProcess, which runs on both paths.
 */
using System;
using GalroRio;

namespace XAMessageBox2
{
    using System;
    using System.Linq;
    using AIPortableApplicationService1;
    using AIPortableService2;

    public abstract class AMessageSkin : ABaseComponent, IControlSizeLogic
    {
        internal event OnContentElementPressedDelegate OnContentElementPressed;
        internal delegate void OnContentElementPressedDelegate(AMessageSkin iSender, string iElementID);
        protected void OnContentElementPressedInvoke(string iElementID)
        {
            IExceptionHandle lMethodExceptionHandle = this;
            // The argument is recorded as a name and value pair so AfterBodyProcess receives it
            // along with any caught exception.
            object[,] lActualParams = { { "iElementID", iElementID } };

            Type lClassType = typeof(AMessageSkin);
            // This signature string mirrors the method's signature and is only passed as a label,
            // so it does not follow a rename or a parameter change by itself.
            string lMethod = "OnContentElementPressedInvoke(System.String)";
            Exception lOuterException = null;
            CException lInnerException = null;
            CException lResultException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Any, lMethodExceptionHandle,
                    lClassType, lMethod, ref lResultException);
                if (OnContentElementPressed != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() =>
                    {
                        OnContentElementPressed.Invoke(this, iElementID);
                    });
                }
            }
            catch (Exception lException)
            {
                // The exception is caught rather than rethrown here, so AfterBodyProcess below is
                // reached on both the normal and the failing path and receives it.
                lOuterException = lException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Any, lMethodExceptionHandle,
                lOuterException, lResultException, lActualParams, lInnerException);
        }

        internal event OnContentHeightChangedDelegate OnContentHeightChanged;
        internal delegate void OnContentHeightChangedDelegate(AMessageSkin iSender, double iContentHeight);
        protected void OnContentHeightChangedInvoke(double iContentHeight)
        {
            IExceptionHandle lMethodExceptionHandle = this;
            object[,] lActualParams = { { "iContentHeight", iContentHeight } };

            Type lClassType = typeof(AMessageSkin);
            string lMethod = "OnContentHeightChangedInvoke(System.Double)";
            Exception lOuterException = null;
            CException lInnerException = null;
            CException lResultException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Any, lMethodExceptionHandle,
                    lClassType, lMethod, ref lResultException);
                if (OnContentHeightChanged != null)
                {
                    // Handlers run inside the lambda passed to CodeInCompositeErrorExecute and
                    // receive this skin as sender together with the new height.
                    CExceptionService.CodeInCompositeErrorExecute(() =>
                    {
                        OnContentHeightChanged.Invoke(this, iContentHeight);
                    });
                }
            }
            catch (Exception lException)
            {
                lOuterException = lException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Any, lMethodExceptionHandle,
                lOuterException, lResultException, lActualParams, lInnerException);
        }

        public abstract void SettingsApply(SWebContent iContentSettings);
        public abstract void SettingsApply(string iMessage);
        public abstract double? ContentHeightGet();

        public abstract double FixedHeightGet(double iWidth);
        public abstract double FixedWidthGet();
        public abstract bool IsFixedHeight();
        public abstract bool IsFixedWidth();
        public abstract double MinHeightGet(double iWidth);
        public abstract double MinWidthGet();
    }
}
