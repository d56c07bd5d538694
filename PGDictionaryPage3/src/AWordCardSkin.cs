/*
 * Defines the base for a word card view: a container implementing IControlSizeLogic that takes its
 * content through DataRefresh(SWordCardData) and reports fixed and minimum sizes, with heights
 * depending on a given width. Its protected ...Invoke methods raise five events (remember, not
 * remember, next, say and word form change) using the same BeforeBodyProcess, guarded handler
 * call, catch, then AfterBodyProcess shape as the test skin. Unlike the test skin's delegates,
 * these carry no sender, so a handler cannot tell from its arguments which card raised the event.
 * Only the word form change passes data: the previous and the next SWordCardWordFormData.
 */
using System;
using GalroRio;
using AIPortableService2;

namespace PGDictionaryPage3
{
    /// <summary>
    /// Only event raising is implemented here. Subclasses supply the sizing answers and
    /// DataRefresh, and call the invoke methods.
    /// </summary>
    public abstract class AWordCardSkin
        : CContainer
        , IControlSizeLogic
    {
        #region events

        //---------------------------------------- RememberClick ----------------------------------------

        public event RememberClickDelegate? OnRememberButtonClick;

        //---------------------------------------- NotRememberClick ----------------------------------------

        public event NotRememberClickDelegate? OnNotRememberButtonClick;

        //---------------------------------------- NextButtonClick ----------------------------------------

        public event NextButtonClickDelegate? OnNextButtonClick;

        //---------------------------------------- WordFormChange ----------------------------------------

        public event WordFormChangeDelegate? OnWordFormChange;

        //---------------------------------------- SayClick ----------------------------------------

        public event SayClickDelegate? OnSayClick;

        #endregion
        #region delegates

        //---------------------------------------- RememberClickDelegate ----------------------------------------

        public delegate void RememberClickDelegate();

        //---------------------------------------- NotRememberClickDelegate ----------------------------------------

        public delegate void NotRememberClickDelegate();

        //---------------------------------------- NextButtonClickDelegate ----------------------------------------

        public delegate void NextButtonClickDelegate();

        //---------------------------------------- WordFormChangeDelegate ----------------------------------------

        public delegate void WordFormChangeDelegate(SWordCardWordFormData iPreviousWordForm, SWordCardWordFormData iNextWordForm);

        //---------------------------------------- SayClickDelegate ----------------------------------------

        public delegate void SayClickDelegate();

        #endregion
        #region methods
        #region public

        //---------------------------------------- DataRefresh ----------------------------------------

        public abstract void DataRefresh(SWordCardData iData);

        //---------------------------------------- IsFixedWidth ----------------------------------------

        public abstract bool IsFixedWidth();

        //---------------------------------------- IsFixedHeight ----------------------------------------

        public abstract bool IsFixedHeight();

        //---------------------------------------- FixedWidthGet ----------------------------------------

        public abstract double FixedWidthGet();

        //---------------------------------------- FixedHeightGet ----------------------------------------

        public abstract double FixedHeightGet(double iWidth);

        //---------------------------------------- MinWidthGet ----------------------------------------

        public abstract double MinWidthGet();

        //---------------------------------------- MinHeightGet ----------------------------------------

        public abstract double MinHeightGet(double iWidth);
        #endregion
        #region protected

        //---------------------------------------- OnWordFormChange ----------------------------------------

        protected void OnWordFormChangeInvoke(SWordCardWordFormData iPreviousWordForm, SWordCardWordFormData iNextWordForm)
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string lists both parameter types in declaration order:
                // "OnWordFormChangeInvoke(PGDictionaryPage3.SWordCardWordFormData,
                // PGDictionaryPage3.SWordCardWordFormData)".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(AWordCardSkin),
                    nameof(OnWordFormChangeInvoke) + "(" + nameof(PGDictionaryPage3) + "." + nameof(SWordCardWordFormData) + ", " + nameof(PGDictionaryPage3) + "." + nameof(SWordCardWordFormData) + ")", ref operationException);

                // The event is null without subscribers, and the check then skips straight to
                // AfterBodyProcess instead of throwing.
                if (OnWordFormChange != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Arguments keep their order, previous first and next second, and nothing here
                    // compares them. A change to the same form would still be raised if a subclass
                    // called this method.
                    OnWordFormChange.Invoke(iPreviousWordForm, iNextWordForm);
                });
            }
            catch (Exception exception)
            {
                // Any exception from the handler chain is kept for AfterBodyProcess rather than
                // rethrown here.
                caughtException = exception;
            }

            // Two rows, one per parameter and in parameter order, so both forms reach
            // AfterBodyProcess under their names.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                new object[,]
                {
                    { nameof(iPreviousWordForm), iPreviousWordForm },
                    { nameof(iNextWordForm), iNextWordForm },
                }, null);
        }

        //---------------------------------------- OnNotRememberButtonClick ----------------------------------------

        protected void OnNotRememberButtonClickInvoke()
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnNotRememberButtonClickInvoke()".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(AWordCardSkin),
                    nameof(OnNotRememberButtonClickInvoke) + "()", ref operationException);

                if (OnNotRememberButtonClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The handler takes no arguments: neither the card nor the word is passed.
                    OnNotRememberButtonClick.Invoke();
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            // Null parameter table, as there is nothing to record.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                null, null);
        }

        //---------------------------------------- OnRememberButtonClick ----------------------------------------

        protected void OnRememberButtonClickInvoke()
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnRememberButtonClickInvoke()". typeof(AWordCardSkin) names this
                // base class whichever subclass calls.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(AWordCardSkin),
                    nameof(OnRememberButtonClickInvoke) + "()", ref operationException);

                if (OnRememberButtonClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Like not-remember, the handler receives nothing. Which word was remembered
                    // has to be known by the subscriber.
                    OnRememberButtonClick.Invoke();
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                null, null);
        }

        //---------------------------------------- OnNextButtonClick ----------------------------------------

        protected void OnNextButtonClickInvoke()
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnNextButtonClickInvoke()". The same name in ATestSkin is kept
                // apart by the typeof argument.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(AWordCardSkin),
                    nameof(OnNextButtonClickInvoke) + "()", ref operationException);

                if (OnNextButtonClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Calls the subscribed handlers in subscription order. A throw stops the rest
                    // and lands in the catch below.
                    OnNextButtonClick.Invoke();
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                null, null);
        }

        //---------------------------------------- OnSayClick ----------------------------------------

        protected void OnSayClickInvoke()
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnSayClickInvoke()".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(AWordCardSkin),
                    nameof(OnSayClickInvoke) + "()", ref operationException);

                if (OnSayClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The parameterless say handler cannot tell which word form is showing from
                    // its arguments alone.
                    OnSayClick.Invoke();
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            // Runs on both paths, with the NoErrors mode used throughout these invoke methods.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                null, null);
        }
        #endregion
        #endregion
    }
}
