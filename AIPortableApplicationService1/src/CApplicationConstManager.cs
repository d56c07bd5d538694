/*
 * Builds one application-wide SApplicationServiceConst for a chosen language and keeps it in a
 * static field. Init does this inside the same before/after exception-processing wrapper that the
 * other methods use.
 */
using System;
using GalroRio;
using AIPortableService2;

namespace AIPortableApplicationService1 {
  public static class CApplicationConstManager {
    /// <summary>
    /// Each call to Init replaces this with a new instance built for the given language.
    /// </summary>
    public static SApplicationServiceConst ApplicationService;

    public static void Init(LocalizationLanguagesEnum iLanguage) {
      // The sender is null because a static method has no instance to pass as the IExceptionHandle
      // sender.
      IExceptionHandle lSender = null;
      Object[,] lMethodParams = { { nameof(iLanguage), iLanguage } };
      Type lType = typeof(CApplicationConstManager);
      String lMethodName = "Init(AIPortableService2.LocalizationLanguagesEnum)";
      Exception lMethodException = null;
      CException lMethodHandledException = null;
      CException lMethodOriginatedException = null;

      // An exception thrown while constructing the constants is caught here and passed to
      // AfterBodyProcess, not thrown straight out of the try block.
      try {
        //BeforeBodyProcess                            
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SYSTEM, lSender, lType, lMethodName, ref lMethodOriginatedException);  //static method

        //MethodBody
        ApplicationService = new SApplicationServiceConst(iLanguage);
      } catch (Exception e) {
        //AttachExceptionProcessing
        lMethodException = e;
      }
      //AfterBodyProcess
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SYSTEM, lSender, lMethodException, lMethodOriginatedException, lMethodParams, lMethodHandledException);  //static method
    }
  }
}
