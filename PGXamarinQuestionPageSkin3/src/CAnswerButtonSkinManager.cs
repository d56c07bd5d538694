/*
 * Supplies the answer-button skin: the override builds a new UCAnswerButtonSkin and returns it
 * through the same guarded frame the other generated methods use. BeforeBodyProcess runs first,
 * any exception from construction is turned into a CException, and the finally block hands that
 * exception, together with any cleanup failure, to AfterFinalizerProcess at LevelOneError. Whether
 * the caller then sees an error or a null result is decided inside CExceptionService.
 */
using AIPortableService2;
using XAButton1;
using GalroRio;
using SolneDex;
using System;


namespace PGXamarinQuestionPageSkin3
{
public class CAnswerButtonSkinManager : AButtonSkinManager
    {
    #region AButtonSkinManager Members

    public override AButtonSkin ButtonSkinGet()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(CAnswerButtonSkinManager);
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
            // Each call builds a fresh skin instance, so callers never share one.
            RetValue = new UCAnswerButtonSkin();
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
                    // If construction failed part way, the half-built skin is disposed so nothing
                    // is leaked; on success RetValue is kept and returned.
                    if (_CException != null)
                        {
                        CExceptionService.ObjectDispose(RetValue);
                        };
                    }
                catch (System.Exception _FinalizerException1)
                    {
                    // A failure while disposing is added to the composite opened above rather than
                    // thrown, so it cannot hide the original exception.
                    CExceptionService.CompositeExceptionElementAdd(_PreviousExceptionComposite, _FinalizerException1);
                    };
                }
            catch (System.Exception _FinalizerException)
                {
                _ExceptionThrow = _FinalizerException;
                };
            // This runs on every path, success or failure, and gets the method error, the
            // composite of cleanup errors and any failure from opening the composite.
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
