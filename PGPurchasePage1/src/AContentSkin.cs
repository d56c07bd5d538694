/*
 * Abstract base for a content control that reports three user actions through events: a purchase
 * choice, a discount code to check, and the end of a promotion. Subclasses raise these events by
 * calling the protected invoke methods. They receive their data in SettingsApply and answer layout
 * questions through the IControlSizeLogic members. Each invoke method has the same shape: it calls
 * BeforeBodyProcess with the method's signature text, runs the handler call inside
 * CodeInCompositeErrorExecute, and then calls AfterBodyProcess with whatever was caught. Handler
 * exceptions therefore go to CExceptionService rather than being rethrown by the method itself.
 */
using System;
using GarviViaCommonLogic1;
using PGLocalizationConstManager1;
using AIPortableService2;
using GalroRio;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;

namespace PGPurchasePage1
{
    public abstract class AContentSkin : CContainer, IControlSizeLogic
    {
        #region Delegates

        /// <summary>
        /// Handlers receive the skin that raised the event and the code the user entered.
        /// </summary>
        public delegate void DiscountCodeCheckDelegate(AContentSkin iSender, String iDiscountCode);

        public delegate void PromoActionEndedDelegate(AContentSkin iSender);

        public delegate void PurchaseDelegate(AContentSkin iSender, SPurchaseOption iPurchaseOption);

        #endregion

        #region Events

        public event DiscountCodeCheckDelegate OnDiscountCodeCheck;

        public event PurchaseDelegate OnPurchase;

        public event PromoActionEndedDelegate OnPromoActionEnded;

        #endregion

        #region Methods

        protected void OnPurchaseInvoke(SPurchaseOption iProductOption)
        {
            // Name/value pairs of the arguments, handed to AfterBodyProcess along with the
            // outcome.
            Object[,] arrParameters = new Object[,] { { "iProductOption", iProductOption } };
            Exception excCaught = null;
            CException excBefore = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(AContentSkin),
                    "OnPurchaseInvoke(PGPurchasePage1.SPurchaseOption)", ref excBefore);

                // An event with no subscribers is null, so raising it without this check would
                // throw. With no handlers, the method only runs the before and after processing.
                if (this.OnPurchase != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(
                        new MethodWithoutParamsDelegate(() =>
                        {
                            this.OnPurchase(this, iProductOption);
                        }));
                }
            }
            catch (Exception exc)
            {
                // The exception is caught rather than rethrown so that AfterBodyProcess always
                // runs. It decides what happens next, together with any exception from
                // BeforeBodyProcess.
                excCaught = exc;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, excCaught, excBefore,
                arrParameters, null);
        }

        protected void OnDiscountCodeCheckInvoke(String iDiscountCode)
        {
            Object[,] arrParameters = new Object[,] { { "iDiscountCode", iDiscountCode } };
            Exception excCaught = null;
            CException excBefore = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(AContentSkin),
                    "OnDiscountCodeCheckInvoke(System.String)", ref excBefore);

                if (this.OnDiscountCodeCheck != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(
                        new MethodWithoutParamsDelegate(() =>
                        {
                            this.OnDiscountCodeCheck(this, iDiscountCode);
                        }));
                }
            }
            catch (Exception exc)
            {
                excCaught = exc;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, excCaught, excBefore,
                arrParameters, null);
        }

        protected void OnPromoActionEndedInvoke()
        {
            // There is no parameter array here because the method takes no arguments, so null is
            // passed to AfterBodyProcess.
            Exception excCaught = null;
            CException excBefore = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(AContentSkin),
                    "OnPromoActionEndedInvoke()", ref excBefore);

                if (this.OnPromoActionEnded != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(
                        new MethodWithoutParamsDelegate(() =>
                        {
                            this.OnPromoActionEnded(this);
                        }));
                }
            }
            catch (Exception exc)
            {
                excCaught = exc;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, excCaught, excBefore,
                null, null);
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// Subclasses build or refresh their content from these settings, such as the products and
        /// promotion data.
        /// </summary>
        public abstract void SettingsApply(SContentSkinSettings iSettings);

        #region IControlSizeLogic interface methods

        public abstract bool IsFixedWidth();

        public abstract bool IsFixedHeight();

        public abstract double FixedWidthGet();

        /// <summary>
        /// The height getters take a width because the height may depend on it, for example when
        /// text wraps in a narrower column.
        /// </summary>
        public abstract double FixedHeightGet(double iWidth);

        public abstract double MinWidthGet();

        public abstract double MinHeightGet(double iWidth);

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Protected, so only subclasses can be constructed.
        /// </summary>
        protected AContentSkin() : base() { }
        
        #endregion
    }
}
