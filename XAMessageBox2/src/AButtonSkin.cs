/*
 * Defines the abstract base for a button skin, which answers size queries, takes its settings
 * through SettingsApply and reports a press to internal subscribers. Concrete skins call
 * OnPressedInvoke when pressed, and it passes the skin itself as sender so one handler can tell
 * several button skins apart.
 */
using System;
using GalroRio;

namespace XAMessageBox2
{
    using System;
    using System.Linq;
    using AIPortableApplicationService1;
    using AIPortableService2;
    public abstract class AButtonSkin : ABaseComponent, IControlSizeLogic
    {
        public abstract double FixedHeightGet(double iWidth);
        public abstract double FixedWidthGet();
        public abstract bool IsFixedHeight();
        public abstract bool IsFixedWidth();
        public abstract double MinHeightGet(double iWidth);
        public abstract double MinWidthGet();


        internal event OnPressedDelegate OnPressed;
        internal delegate void OnPressedDelegate(AButtonSkin iSender);
        protected void OnPressedInvoke()
        {
            IExceptionHandle lMethodExceptionHandle = this;
            // Null because this method takes no parameters, while the raisers that do take one
            // fill this with name and value pairs for AfterBodyProcess.
            object[,] lActualParams = null;

            Type lClassType = typeof(AButtonSkin);
            string lMethod = "OnPressedInvoke()";
            Exception lOuterException = null;
            CException lInnerException = null;
            CException lResultException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Any, lMethodExceptionHandle,
                    lClassType, lMethod, ref lResultException);
                // The event field is null while no handler is attached, so the call is skipped
                // rather than throwing.
                if (OnPressed != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() =>
                    {
                        OnPressed.Invoke(this);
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

        public abstract void SettingsApply(SSkinButtonSettings iSettings);
    }
}
