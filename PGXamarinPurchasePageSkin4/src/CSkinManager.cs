/*
 * Supplies the purchase page with new instances of its background, content, page caption, promo
 * caption and toolbar skins, a by-name reference to its message box skin, and layout offsets
 * copied from the shared size provider. Each override runs the same frame from CExceptionService:
 * BeforeBodyProcess opens a scope named by the type and a signature string, the body builds the
 * result, and a closing call receives whatever error was caught. The getters that construct a
 * control wrap a caught error as a method exception. In a finally block they then open a composite
 * exception, dispose the result on failure and pass everything to AfterFinalizerProcess.
 * SettingsApply, MessageBoxSkinGet and OffsetsGet instead pass the raw exception to
 * AfterBodyProcess, and since the class has no fields, calls may come in any order.
 */
using GarviViaCommonLogic1;
using PGPurchasePage1;
using PGPortableUISettingsProvider2;
using PGXamarinCommonSkin1;
using SolneDex;
using Xamarin.Forms;
using GalroRio;


namespace PGXamarinPurchasePageSkin4
{
    /// <summary>
    /// Gives the purchase page each of its skins and its layout offsets. Every getter builds a new
    /// object on each call.
    /// </summary>
    public class CSkinManager : ASkinManager
    {
        /// <summary>
        /// Accepts any settings object and ignores it; this skin keeps no state taken from
        /// settings.
        /// </summary>
        public override void SettingsApply(object iSettings)
        {
            // The manager is its own error sender; this implicit assignment compiles only because
            // CSkinManager, directly or through ASkinManager, implements IExceptionHandle.
            IExceptionHandle vSender=this;
            // Each parameter is one row of name and value, so with one argument the array is 1 by
            // 2; the parameterless getters pass null in its place.
            object[,] vMethodParams=new object[,]{{"iSettings",iSettings}};
            System.Type vObjectType=typeof(CSkinManager);
            // The signature string names the parameter type, here System.Object, and is not tied
            // to the real signature, so a rename or a new parameter needs a matching edit here.
            string vObjectMethodName="SettingsApply(System.Object)";
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                // The same FunctionNotIsolationHandle mode is given to the opening and closing
                // calls, and the out value written here is handed to AfterBodyProcess unchanged.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
            }
            catch(System.Exception vException) 
            {
                // Only a failure inside the scope opening itself can reach this catch, since the
                // body holds nothing else.
                vBodySystemException=vException;
            }
            // AfterBodyProcess sits outside any try, so an exception it raises leaves the method;
            // vMethodErrorHandleResult is still null at this point, since this path never calls
            // MethodExceptionCreate.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
        }
        public override ABackgroundSkin BackgroundSkinGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CSkinManager);
            string vObjectMethodName="BackgroundSkinGet()";
            // Any throw in the body happens before or during the assignment below, so after a
            // caught error vResult is still null.
            ABackgroundSkin vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // A new UCBackgroundSkin is made on each call, and the manager holds no reference
                // to it afterwards.
                vResult=new UCBackgroundSkin();
            }
            catch(System.Exception vException) 
            {
                // The caught exception is wrapped by MethodExceptionCreate rather than kept raw,
                // and it is this wrapped value, not vBodySystemException, that the finally block
                // tests.
                vMethodErrorHandleResult=CExceptionService.MethodExceptionCreate(vSender,vException);
            }
            finally
            {
                try
                {
                    // Opening the composite overwrites the value BeforeBodyProcess wrote through
                    // its out parameter, so the closing call gets the composite made here.
                    vFinalizerErrorHandleResult=CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // A skin whose construction failed is disposed here rather than returned,
                        // so the caller sees null together with the reported error.
                        if(vMethodErrorHandleResult!=null)
                        {
                            CExceptionService.ObjectDispose(vResult,true);
                        }
                    }
                    catch(System.Exception vDisposeException)
                    {
                        // A failure while disposing is added to the composite instead of thrown,
                        // so it cannot replace the body error held in vMethodErrorHandleResult.
                        CExceptionService.CompositeExceptionElementAdd(vFinalizerErrorHandleResult,vDisposeException);
                    }
                }
                catch(System.Exception vFinalizerException)
                {
                    // An error raised while building the composite result or adding to it is
                    // passed to AfterFinalizerProcess as the body exception.
                    vBodySystemException=vFinalizerException;
                }
                // For example, if the constructor throws and disposal succeeds, this call gets a
                // wrapped method error, a composite with no added element and a null body
                // exception; on success the method error is null as well.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vMethodErrorHandleResult,vFinalizerErrorHandleResult,vBodySystemException,vMethodParams);
            }
            // On success the new skin is returned; after a caught error the value returned is
            // null.
            return vResult;
        }
        public override PGPurchasePage1.AContentSkin ContentSkinGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CSkinManager);
            string vObjectMethodName="ContentSkinGet()";
            // Declared with the qualified PGPurchasePage1.AContentSkin, the same type the override
            // returns, so UCContentSkin has to be assignable to it.
            PGPurchasePage1.AContentSkin vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                vResult=new UCContentSkin();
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
                        // Whether to dispose is decided by the method error alone; if
                        // CompositeExceptionOpen throws, this check is skipped and control goes to
                        // the outer catch.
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
                    vBodySystemException=vFinalizerException;
                }
                // This closing call lies inside finally, so it runs whether the body succeeded,
                // the body failed, or a finalizer step failed.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vMethodErrorHandleResult,vFinalizerErrorHandleResult,vBodySystemException,vMethodParams);
            }
            return vResult;
        }
        public override APageCaptionSkin PageCaptionSkinGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CSkinManager);
            string vObjectMethodName="PageCaptionSkinGet()";
            // Typed as the caption base APageCaptionSkin, the same type
            // PageCaptionPromoActionSkinGet returns, so either caption class can be handed out
            // through it.
            APageCaptionSkin vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // The page caption uses UCPageCaptionSkin2, while the promo caption below uses its
                // own UCPageCaptionPromoActionSkin class.
                vResult=new UCPageCaptionSkin2();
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
                    vBodySystemException=vFinalizerException;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vMethodErrorHandleResult,vFinalizerErrorHandleResult,vBodySystemException,vMethodParams);
            }
            return vResult;
        }
        public override AToolbarSkin ToolbarSkinGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CSkinManager);
            string vObjectMethodName="ToolbarSkinGet()";
            // AToolbarSkin is the declared type, so the class from PGXamarinToolbarSkin4 must
            // derive from it or the assignment below would not compile.
            AToolbarSkin vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // The toolbar skin is named with its full namespace and comes from the
                // PGXamarinToolbarSkin4 assembly.
                vResult=new PGXamarinToolbarSkin4.UCToolbarSkin();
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
                    vBodySystemException=vFinalizerException;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vMethodErrorHandleResult,vFinalizerErrorHandleResult,vBodySystemException,vMethodParams);
            }
            return vResult;
        }
        /// <summary>
        /// The message box skin is returned as a reference by assembly and type name, not as an
        /// instance, so its assembly is found only at run time.
        /// </summary>
        public override AIPortableService2.SDynamicReference MessageBoxSkinGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CSkinManager);
            string vObjectMethodName="MessageBoxSkinGet()";
            AIPortableService2.SDynamicReference vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // Both names must match the assembly and the full type name exactly; a misspelling
                // shows up only when the reference is resolved.
                vResult=new AIPortableService2.SDynamicReference("PGXamarinMessageBoxSkin3","PGXamarinMessageBoxSkin3.CMessageBoxSkinManager",null);
            }
            catch(System.Exception vException) 
            {
                // Unlike the instance getters, this method and OffsetsGet have no dispose step,
                // because neither builds a disposable object.
                vBodySystemException=vException;
            }
            // A caught error reaches AfterBodyProcess as the raw body exception with a null method
            // error, the opposite of how the instance getters report failures.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
            // The reference is null only if BeforeBodyProcess or the SDynamicReference constructor
            // threw.
            return vResult;
        }
        /// <summary>
        /// Copies the sizes for this skin from the shared size provider into a fresh offsets
        /// object.
        /// </summary>
        public override SOffsets OffsetsGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CSkinManager);
            string vObjectMethodName="OffsetsGet()";
            SOffsets vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // If the size provider throws, the error is reported and the caller still receives
                // this partly filled offsets object, not null.
                vResult=new SOffsets();
                // The 4 in PurchasePageSkinSizesGet4 selects this skin's sizes; UCButtonSkin reads
                // the same set for its border width.
                SPurchasePageSizes2 vSizes=CSizeProvider.PurchasePageSkinSizesGet4();
                // For example, if PurchasePageSkinSizesGet4 throws, none of the six fields below
                // is set, and each keeps whatever value a new SOffsets holds.
                vResult.MaxContentWidth=vSizes.MaxWidth;
                vResult.MaxContentHeight=vSizes.MaxHeight;
                // The four offset values are assigned just as the size set returns them, in the
                // order background, page caption, left toolbar and content; no value is computed
                // or adjusted here.
                vResult.BackgroundOffsets=vSizes.BackgroundOffsets;
                vResult.PageCaptionOffsets=vSizes.PageCaptionOffsets;
                vResult.LeftToolbarOffsets=vSizes.LeftToolbarOffsets;
                vResult.ContentOffsets=vSizes.ContentOffsets;
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
            return vResult;
        }
        /// <summary>
        /// Returns the caption skin for the promo action, kept apart from the ordinary page
        /// caption.
        /// </summary>
        public override APageCaptionSkin PageCaptionPromoActionSkinGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(CSkinManager);
            string vObjectMethodName="PageCaptionPromoActionSkinGet()";
            APageCaptionSkin vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // UCPageCaptionPromoActionSkin is built fresh on each call, like the other caption
                // skin, so the promo and page captions are never the same object.
                vResult=new UCPageCaptionPromoActionSkin();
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
                        if(vMethodErrorHandleResult!=null)
                        {
                            // Reached only when the scope opening or the constructor failed, in
                            // which case vResult was never assigned.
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
                    vBodySystemException=vFinalizerException;
                }
                // As in the other instance getters, this runs in finally, so an exception it
                // raises leaves the method before the return below is reached.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vMethodErrorHandleResult,vFinalizerErrorHandleResult,vBodySystemException,vMethodParams);
            }
            return vResult;
        }
    }
}
