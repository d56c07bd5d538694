/*
 * Returns a fresh UCCommonButtonSkin from ButtonSkinGet. Construction runs inside the try block,
 * and cleanup and exception hand-off run in finally through CExceptionService. The skin is
 * returned after AfterFinalizerProcess, or null if the constructor threw.
 */
namespace PGXamarinCommonSkin1

{

    using System;

    using XAButton1;

    using GalroRio;



    public class CCommonButtonSkinManager : AButtonSkinManager

    {

        public override AButtonSkin ButtonSkinGet()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(CCommonButtonSkinManager);

            String methodName = "ButtonSkinGet()";

            AButtonSkin result = default(AButtonSkin);

            Exception exception = null;

            CException methodException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                // *** #Ты - создание элемента управления либо его особенностей

                result = new UCCommonButtonSkin();

            }

            catch (Exception exc)

            {

                // Wrapping the constructor failure marks the call as failed for the disposal check
                // in finally.
                methodException = CExceptionService.MethodExceptionCreate(iSender, exc);

            }

            finally

            {

                try

                {

                    disposeException = CExceptionService.CompositeExceptionOpen();



                    try

                    {

                        // Only a failed body leads to disposing result; a successful skin goes
                        // back to the caller untouched.
                        if (methodException != null)

                            CExceptionService.ObjectDispose(result, true);

                    }

                    catch (Exception exc)

                    {

                        // Dispose errors are gathered into the composite opened just above rather
                        // than thrown.
                        CExceptionService.CompositeExceptionElementAdd(disposeException, exc);

                    }

                }

                catch (Exception exc)

                {

                    // An exception from opening the composite or adding to it is kept here and
                    // passed on with the others.
                    exception = exc;

                }



                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, methodException, disposeException, exception, args);

            }



            return result;

        }

    }

}
