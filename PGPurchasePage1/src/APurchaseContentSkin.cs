/*
 * Abstract base for purchase content skins: a container that reports its fixed or minimum size and
 * accepts settings, and raises a purchase event when an option is chosen. Subclasses call
 * OnPurchaseInvoke, which brackets the event raise with the exception service's before and after
 * calls and hands any caught exception to the after call.
 */
using System;
using AIPortableApplicationService1;
using AIPortableService2;
using PGPurchasePageDecl1;
using CException = GalroRio.CException;
using CExceptionService = GalroRio.CExceptionService;
using IExceptionHandle = GalroRio.IExceptionHandle;
using MethodErrorHandleTypesEnum = GalroRio.MethodErrorHandleTypesEnum;
using MethodWithoutParamsDelegate = GalroRio.MethodWithoutParamsDelegate;

namespace PGPurchasePage1
{
    public abstract class APurchaseContentSkin : CContainer, IControlSizeLogic
    {
        public delegate void PurchaseDelegate(APurchaseContentSkin iSender, SPurchaseOption iPurchaseOption);
        public event PurchaseDelegate OnPurchase;

        protected APurchaseContentSkin()
        {
        }

        public abstract void SettingsApply(SContentSkinSettings iSettings);
        public abstract bool IsFixedWidth();
        public abstract bool IsFixedHeight();
        public abstract double FixedWidthGet();
        /// <summary>
        /// Height is asked for a given width, so callers settle the width first.
        /// </summary>
        public abstract double FixedHeightGet(double iWidth);
        public abstract double MinWidthGet();
        public abstract double MinHeightGet(double iWidth);

        protected void OnPurchaseInvoke(SPurchaseOption iProductOption)
        {
            IExceptionHandle lHandle = this;
            // Name/value table of the argument, passed only to AfterBodyProcess.
            object[,] lParameters = { { nameof(iProductOption), iProductOption } };
            Type lType = typeof(APurchaseContentSkin);
            string lName = nameof(OnPurchaseInvoke) + "(PGPurchasePageDecl1.SPurchaseOption)";
            Exception lUnexpectedException = null;
            CException lResultException = null;
            CException lConstantToken = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Error, lHandle, lType, lName, ref lConstantToken);
                // With no subscribers, nothing is invoked and only the before and after calls run.
                if (OnPurchase != null)
                    CExceptionService.CodeInCompositeErrorExecute(
                        delegate
                        {
                            OnPurchase(this, iProductOption);
                        });
            }
            catch (Exception lException)
            {
                // Processing of unexpected exception
                lUnexpectedException = lException;
            }
            // Runs whether or not the try block threw; lResultException is never set here and
            // stays null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Error, lHandle, lUnexpectedException, lConstantToken,
                lParameters, lResultException);
        }
    }
}
