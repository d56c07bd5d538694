/*
 * Supplies the purchase-page button skin by building a new UCButtonSkin inside the
 * CExceptionService call bracket. BeforeBodyProcess opens the call and the body creates the skin.
 * The finally block opens a composite exception, disposes the skin if the body failed, and
 * collects any dispose error into that composite. AfterFinalizerProcess then receives the body
 * error, the composite and any exception raised by the finalizer itself.
 */
using XAButton1;
using GalroRio;


namespace PGXamarinPurchasePageSkin4
{
    public class CButtonSkinManager : AButtonSkinManager
    {
        public override AButtonSkin ButtonSkinGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CButtonSkinManager);
            string vObjectMethodName="ButtonSkinGet()";
            AButtonSkin vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                vResult=new UCButtonSkin();
            }
            catch(System.Exception vException) 
            {
                vMethodErrorHandleResult=CExceptionService.MethodExceptionCreate(vSender,vException);
            }
            finally
            {
                try
                {
                    vFinalizerErrorHandleResult=CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // The skin is disposed only when the body recorded an error; on success it
                        // is left alive and returned to the caller.
                        if(vMethodErrorHandleResult!=null)
                        {
                            CExceptionService.ObjectDispose(vResult,true);
                        }
                    }
                    catch(System.Exception vDisposeException)
                    {
                        CExceptionService.CompositeExceptionElementAdd(vFinalizerErrorHandleResult,vDisposeException);
                    }
                }
                catch(System.Exception vFinalizerException)
                {
                    // An exception escaping the composite setup or the dispose guard is kept here,
                    // so AfterFinalizerProcess still runs and receives it.
                    vBodySystemException=vFinalizerException;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vMethodErrorHandleResult,vFinalizerErrorHandleResult,vBodySystemException,vMethodParams);
            }
            return vResult;
        }
    }
}
