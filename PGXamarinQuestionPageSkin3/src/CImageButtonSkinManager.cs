/*
 * Supplies the image-button skin: the override builds a new UCImageButtonSkin and returns it
 * inside the guarded frame used throughout this code. UCAnswerResultSkin names this class by
 * assembly and type string in an SDynamicReference for its speaker and next buttons, so a rename
 * of the class or namespace is not caught by the compiler. Errors during construction become a
 * CException, the half-built skin is disposed, and AfterFinalizerProcess receives the error at
 * LevelOneError.
 */
using PGXamarinCommonSkin1;
using AIPortableService2;
using XAButton1;
using GalroRio;
using SolneDex;
using System;


namespace PGXamarinQuestionPageSkin3
{
public class CImageButtonSkinManager : AButtonSkinManager
    {
    #region AButtonSkinManager Members

    public override AButtonSkin ButtonSkinGet()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(CImageButtonSkinManager);
        System.String _Method = "ButtonSkinGet()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        AButtonSkin RetValue = null;
        System.Exception _ExceptionThrow = null;
        CException _CPreviousException = null;
        CException _PreviousExceptionComposite = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            // A new instance per call; the settings that travel with the SDynamicReference are not
            // read here.
            RetValue = new UCImageButtonSkin();
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _CException = CExceptionService.MethodExceptionCreate(_IExceptionMethodHandleHost, e);
            }
        finally
            {
            #region After Method Body Process Call
            try
                {
                _PreviousExceptionComposite = CExceptionService.CompositeExceptionOpen();
                try
                    {
                    // Only a failed call disposes RetValue; a successful one hands ownership of
                    // the skin to the caller.
                    if (_CException != null)
                        {
                        CExceptionService.ObjectDispose(RetValue);
                        };
                    }
                catch (System.Exception _FinalizerException1)
                    {
                    // Cleanup failures are collected in the composite instead of escaping the
                    // finally block.
                    CExceptionService.CompositeExceptionElementAdd(_PreviousExceptionComposite, _FinalizerException1);
                    };
                }
            catch (System.Exception _FinalizerException)
                {
                _ExceptionThrow = _FinalizerException;
                };
            // Called on every path with the method error, the cleanup composite and any failure
            // from opening it.
            CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _CException, _PreviousExceptionComposite, _ExceptionThrow, _ExceptionDumpParams);
            #endregion
            };
        // End method body
        return RetValue;
        }
    #endregion

    }
}
