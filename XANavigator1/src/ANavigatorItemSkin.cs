/*
 * Base class for a navigator item's visual skin. Subclasses raise OnItemClick through
 * OnItemClickInvoke, which calls the subscribed handlers inside the exception service's
 * BeforeBodyProcess and AfterBodyProcess bracket. Subclasses must also implement SettingsApply to
 * accept their settings object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GalroRio;
using AIPortableService2;
using SolneDex;
 

namespace XANavigator1
{
    public abstract class ANavigatorItemSkin : AXamarinBaseControl
    {  
        #region Events and Delegates

        /// <summary>
        /// The handler receives the skin that raised the click, so one handler can serve many
        /// items.
        /// </summary>
        public delegate void OnItemClickDelegate(ANavigatorItemSkin iSender);
        public event OnItemClickDelegate OnItemClick;

        #endregion

        #region Events and Delegates Invocation

        protected void OnItemClickInvoke()
        {
            var mexThis = (IExceptionHandle)this;
            object[,] marrParameters = null;
            var mtypDataType = typeof(ANavigatorItemSkin);
            var mstrMethodName = "OnItemClickInvoke()";

            Exception mprcInnerException = null;
            CException mexInnerException = null;
            CException mexCurrentException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultErrorHandle, mexThis, mtypDataType, mstrMethodName, ref mexCurrentException);

                // Handlers run only when at least one is subscribed, and they are wrapped in an
                // anonymous delegate for CodeInCompositeErrorExecute.
                if (OnItemClick != null)
                    CExceptionService.CodeInCompositeErrorExecute(new MethodWithoutParamsDelegate(delegate { OnItemClick(this); }));
            }
            catch (Exception prcException)
            {
                mprcInnerException = prcException;
            }

            // This runs after the try block whether or not it failed, and receives the caught
            // exception or null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultErrorHandle, mexThis, mprcInnerException, mexCurrentException, marrParameters, mexInnerException);
        } 

        #endregion
         

        #region Methods

        public abstract void SettingsApply(object iSettings);

        #endregion
    }
}
