/*
 * Defines the base for a test view: a container implementing IControlSizeLogic that takes its
 * content through DataRefresh(STestData) and reports fixed and minimum sizes, with heights asked
 * for a given width. VariantHighlight accepts either an answer variant or a letter variant. The
 * protected ...Invoke methods can be reached only from this class and its subclasses, and each
 * raises the matching public event with this skin as the sender, plus the SAnswerVariant or
 * SLetterVariant involved. All eight share one shape: BeforeBodyProcess, a null-guarded handler
 * call run through CodeInCompositeErrorExecute, a catch that keeps the exception, then
 * AfterBodyProcess.
 */
using System;
using AIPortableService2;
using GalroRio;

namespace PGDictionaryPage3
{
    /// <summary>
    /// Everything except event raising is left to subclasses. All eight delegates take the sending
    /// ATestSkin first, so a single handler can serve several skins and still tell them apart.
    /// </summary>
    public abstract class ATestSkin
        : CContainer
        , IControlSizeLogic
    {
        #region events

        //---------------------------------------- NextButtonClick ----------------------------------------

        public event NextButtonClickDelegate? OnNextButtonClick;

        //---------------------------------------- SayClick ----------------------------------------

        public event SayClickDelegate? OnSayClick;

        //---------------------------------------- AnswerButtonClick ----------------------------------------

        public event AnswerButtonClickDelegate? OnAnswerButtonClick;

        //---------------------------------------- AnswerButtonPress ----------------------------------------

        public event AnswerButtonPressDelegate? OnAnswerButtonPress;

        //---------------------------------------- AnswerButtonRelease ----------------------------------------

        public event AnswerButtonReleaseDelegate? OnAnswerButtonRelease;

        //---------------------------------------- LetterButtonClick ----------------------------------------

        public event LetterButtonClickDelegate? OnLetterButtonClick;

        //---------------------------------------- LetterButtonPress ----------------------------------------

        public event LetterButtonPressDelegate? OnLetterButtonPress;

        //---------------------------------------- LetterButtonRelease ----------------------------------------

        public event LetterButtonReleaseDelegate? OnLetterButtonRelease;

        #endregion
        #region delegates

        //---------------------------------------- NextButtonClickDelegate ----------------------------------------

        public delegate void NextButtonClickDelegate(ATestSkin iSender);

        //---------------------------------------- SayClickDelegate ----------------------------------------

        public delegate void SayClickDelegate(ATestSkin iSender);

        //---------------------------------------- AnswerButtonClickDelegate ----------------------------------------

        public delegate void AnswerButtonClickDelegate(ATestSkin iSender, SAnswerVariant iVariant);

        //---------------------------------------- AnswerButtonPressDelegate ----------------------------------------

        public delegate void AnswerButtonPressDelegate(ATestSkin iSender, SAnswerVariant iVariant);

        //---------------------------------------- AnswerButtonReleaseDelegate ----------------------------------------

        public delegate void AnswerButtonReleaseDelegate(ATestSkin iSender, SAnswerVariant iVariant);

        //---------------------------------------- LetterButtonClickDelegate ----------------------------------------

        public delegate void LetterButtonClickDelegate(ATestSkin iSender, SLetterVariant iVariant);

        //---------------------------------------- LetterButtonPressDelegate ----------------------------------------

        public delegate void LetterButtonPressDelegate(ATestSkin iSender, SLetterVariant iVariant);

        //---------------------------------------- LetterButtonReleaseDelegate ----------------------------------------

        public delegate void LetterButtonReleaseDelegate(ATestSkin iSender, SLetterVariant iVariant);

        #endregion
        #region methods
        #region public

        //---------------------------------------- DataRefresh ----------------------------------------

        public abstract void DataRefresh(STestData iData);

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

        //---------------------------------------- VariantHighlight ----------------------------------------

        public abstract void VariantHighlight(SAnswerVariant iVariant);

        //---------------------------------------- VariantHighlight ----------------------------------------

        public abstract void VariantHighlight(SLetterVariant iVariant);
        #endregion
        #region protected

        //---------------------------------------- OnNextButtonClick ----------------------------------------

        protected void OnNextButtonClickInvoke()
        {
            // Starts null and goes by ref into BeforeBodyProcess, which may set it. The same
            // variable is later handed to AfterBodyProcess, and that pairs the two calls.
            CException? operationException = null;
            // Holds anything thrown inside the try block. On a clean run it stays null, and null
            // is what AfterBodyProcess then receives.
            Exception? caughtException = null;
            try
            {
                // The signature string is built with nameof, so it is fixed at compile time and
                // follows renames: here it is "OnNextButtonClickInvoke()". typeof(ATestSkin) names
                // this base class even when a subclass makes the call.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnNextButtonClickInvoke) + "()", ref operationException);

                // The event is null when nobody has subscribed, and the check skips the call
                // instead of throwing NullReferenceException. In that case only the Before and
                // After calls run.
                if (OnNextButtonClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Invoke calls the subscribed handlers in subscription order, passing this as
                    // the sender. If one handler throws, the handlers after it are not reached by
                    // this call.
                    OnNextButtonClick.Invoke(this);
                });
            }
            catch (Exception exception)
            {
                // Catching every Exception keeps the failure from leaving the method at this
                // point. The method has no rethrow of its own; the exception is handed on to
                // AfterBodyProcess.
                caughtException = exception;
            }

            // Runs after the try/catch on both the clean path and the failing path, with the same
            // NoErrors mode as BeforeBodyProcess. The parameter table is null because this event
            // has no argument, and the last argument is null in every invoke method here.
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
                // The signature string evaluates to "OnSayClickInvoke()", matching the no-argument
                // shape.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnSayClickInvoke) + "()", ref operationException);

                // Same guard as the next-button case: with no subscriber, the handler step is
                // skipped.
                if (OnSayClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The say handler gets only the sender, so anything it needs about the current
                    // test must come from elsewhere.
                    OnSayClick.Invoke(this);
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                null, null);
        }

        //---------------------------------------- OnAnswerButtonClick ----------------------------------------

        protected void OnAnswerButtonClickInvoke(SAnswerVariant iVariant)
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // nameof(PGDictionaryPage3) yields just the namespace name, so the string is
                // "OnAnswerButtonClickInvoke(PGDictionaryPage3.SAnswerVariant)".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnAnswerButtonClickInvoke) + "(" + nameof(PGDictionaryPage3) + "." + nameof(SAnswerVariant) + ")", ref operationException);

                if (OnAnswerButtonClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The anonymous delegate captures iVariant. Since the parameter is never
                    // reassigned, the handler receives exactly the value the subclass passed in.
                    OnAnswerButtonClick.Invoke(this, iVariant);
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            // The two-dimensional object array pairs each parameter name with its value, one row
            // per parameter. Here it has a single row, {"iVariant", iVariant}, so the variant
            // travels to AfterBodyProcess along with any exception.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                new object[,]
                {
                    { nameof(iVariant), iVariant },
                }, null);
        }

        //---------------------------------------- OnAnswerButtonPress ----------------------------------------

        protected void OnAnswerButtonPressInvoke(SAnswerVariant iVariant)
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnAnswerButtonPressInvoke(PGDictionaryPage3.SAnswerVariant)".
                // Nothing in this class ties a press to a later release or click; each of these
                // events fires only when a subclass calls its invoke method.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnAnswerButtonPressInvoke) + "(" + nameof(PGDictionaryPage3) + "." + nameof(SAnswerVariant) + ")", ref operationException);

                if (OnAnswerButtonPress != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The press handler gets the same sender and variant arguments as the click
                    // handler; only the event differs.
                    OnAnswerButtonPress.Invoke(this, iVariant);
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            // One row with the variant's name and value, the same as for the click event.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                new object[,]
                {
                    { nameof(iVariant), iVariant },
                }, null);
        }

        //---------------------------------------- OnAnswerButtonRelease ----------------------------------------

        protected void OnAnswerButtonReleaseInvoke(SAnswerVariant iVariant)
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnAnswerButtonReleaseInvoke(PGDictionaryPage3.SAnswerVariant)".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnAnswerButtonReleaseInvoke) + "(" + nameof(PGDictionaryPage3) + "." + nameof(SAnswerVariant) + ")", ref operationException);

                // Skipped with no subscriber, so a release may go unobserved even when a press
                // handler exists.
                if (OnAnswerButtonRelease != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    OnAnswerButtonRelease.Invoke(this, iVariant);
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                new object[,]
                {
                    { nameof(iVariant), iVariant },
                }, null);
        }

        //---------------------------------------- OnLetterButtonClick ----------------------------------------

        protected void OnLetterButtonClickInvoke(SLetterVariant iVariant)
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The letter events mirror the answer events, with SLetterVariant in place of
                // SAnswerVariant. The string is
                // "OnLetterButtonClickInvoke(PGDictionaryPage3.SLetterVariant)".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnLetterButtonClickInvoke) + "(" + nameof(PGDictionaryPage3) + "." + nameof(SLetterVariant) + ")", ref operationException);

                if (OnLetterButtonClick != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // The captured iVariant is passed unchanged to every subscribed handler,
                    // behind the sender.
                    OnLetterButtonClick.Invoke(this, iVariant);
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            // The row records the letter variant under the name "iVariant".
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                new object[,]
                {
                    { nameof(iVariant), iVariant },
                }, null);
        }

        //---------------------------------------- OnLetterButtonPress ----------------------------------------

        protected void OnLetterButtonPressInvoke(SLetterVariant iVariant)
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnLetterButtonPressInvoke(PGDictionaryPage3.SLetterVariant)".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnLetterButtonPressInvoke) + "(" + nameof(PGDictionaryPage3) + "." + nameof(SLetterVariant) + ")", ref operationException);

                if (OnLetterButtonPress != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    // Raised on its own, with no check that a click or release follows.
                    OnLetterButtonPress.Invoke(this, iVariant);
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                new object[,]
                {
                    { nameof(iVariant), iVariant },
                }, null);
        }

        //---------------------------------------- OnLetterButtonRelease ----------------------------------------

        protected void OnLetterButtonReleaseInvoke(SLetterVariant iVariant)
        {
            CException? operationException = null;
            Exception? caughtException = null;
            try
            {
                // The string is "OnLetterButtonReleaseInvoke(PGDictionaryPage3.SLetterVariant)".
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, typeof(ATestSkin),
                    nameof(OnLetterButtonReleaseInvoke) + "(" + nameof(PGDictionaryPage3) + "." + nameof(SLetterVariant) + ")", ref operationException);

                if (OnLetterButtonRelease != null) CExceptionService.CodeInCompositeErrorExecute(delegate
                {
                    OnLetterButtonRelease.Invoke(this, iVariant);
                });
            }
            catch (Exception exception)
            {
                caughtException = exception;
            }

            // Release reports its variant in the same one-row table as the other letter and answer
            // invoke methods.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoErrors, this, caughtException, operationException,
                new object[,]
                {
                    { nameof(iVariant), iVariant },
                }, null);
        }
        #endregion
        #endregion
    }
}
