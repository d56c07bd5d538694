/*
 * Hands out a new UCBuyControlButtonSkin each time ButtonSkinGet is called. Construction runs
 * between CExceptionService.BeforeBodyProcess and AfterFinalizerProcess. If the constructor
 * throws, the failure is wrapped, the result is passed for disposal, and every collected exception
 * is handed to AfterFinalizerProcess. The method then returns the skin, or null when construction
 * failed.
 */
namespace PGXamarinCommonSkin1

{

    using System;

    using XAButton1;

    using GalroRio;



    public class CBuyControlButtonSkinManager : AButtonSkinManager

    {

        public override AButtonSkin ButtonSkinGet()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(CBuyControlButtonSkinManager);

            String methodName = "ButtonSkinGet()";

            AButtonSkin result = default(AButtonSkin);

            Exception exception = null;

            CException methodException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                // *** #Ты - создание элемента управления либо его особенностей

                result = new UCBuyControlButtonSkin();

            }

            catch (Exception exc)

            {

                // A constructor failure is wrapped here rather than kept raw, so the finally block
                // can see that the body failed and release the result.
                methodException = CExceptionService.MethodExceptionCreate(iSender, exc);

            }

            finally

            {

                try

                {

                    disposeException = CExceptionService.CompositeExceptionOpen();



                    try

                    {

                        // Disposal happens only when the body failed; on success the caller
                        // receives the skin as built.
                        if (methodException != null)

                            CExceptionService.ObjectDispose(result, true);

                    }

                    catch (Exception exc)

                    {

                        // A failure while disposing is added to the composite exception instead of
                        // escaping the finally block.
                        CExceptionService.CompositeExceptionElementAdd(disposeException, exc);

                    }

                }

                catch (Exception exc)

                {

                    exception = exc;

                }



                // All three exception slots reach AfterFinalizerProcess, even when they are null.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, methodException, disposeException, exception, args);

            }



            return result;

        }

    }

}
