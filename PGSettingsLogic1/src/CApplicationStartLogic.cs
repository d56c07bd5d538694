/*
 * Runs the startup preparation for the application. Serializer preparation for three user-data and
 * lesson types is handed to a work thread. Then session data is saved, local settings are synced
 * with the server and the purchase sync is started. Finally, a second work-thread task fetches and
 * stores the current user's rating. The body runs between CExceptionService.BeforeBodyProcess and
 * AfterBodyProcess, and both are given the Throw handling mode.
 */
using System;

using AIPortableService2;
using AIThreadingManager1;

using GalroRio;
using GarviViaCommonLogicDecl1;
using GarviViaLogicDecl1;
using PGContentDataDecl1;
using PGUserDataDecl1;

using CALTARIOClientLibraryDecl1;

namespace PGSettingsLogic1
  {
  public static class CApplicationStartLogic
    {
    public static void ApplicationStartPrepare(SApplicationData iApplicationData, object iAsyncOwner)
      {

      IExceptionHandle
        lExceptionHandle = null;

      // Name and value pairs of the arguments, handed to AfterBodyProcess together with any caught
      // exception so its messages can show the call's inputs.
      object[,] lExceptionUserMessagesParameters =
        {
        { "iApplicationData", iApplicationData },
        { "iAsyncOwner", iAsyncOwner }
        };

      Type lExceptionUserMessagesOwner = typeof(CApplicationStartLogic);
      string lExceptionUserMessagesOperationName = "ApplicationStartPrepare(GarviViaCommonLogicDecl1.SApplicationData, System.Object)";
      Exception lExceptionSource = null;
      CException lPossibleException = null;
      CException lException = null;




      try
        {

        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Throw, lExceptionHandle, lExceptionUserMessagesOwner,
                                            lExceptionUserMessagesOperationName, ref lException);



        CThreadingManager.WorkThreadCodeExecute(iAsyncOwner,
          () =>
          {

          // Подготовка Protobuf, чтобы во время синхронизации не ждать пока это сделает основной поток
          CSerializer.Protobuf2SerializerPrepare(typeof(SLessonTaskRoamingUserData));
          CSerializer.Protobuf2SerializerPrepare(typeof(SDictionaryRoamingUserData));
          CSerializer.Protobuf2SerializerPrepare(typeof(SLesson));


          }
        );


        CSettingsLogic.Current.SessionDataSave(iApplicationData);

        CSettingsLogic.Current.LocalSettingsWithServerSync(iApplicationData, true);


        CPurchaseLogic.Current.AsyncPurchasesSync();


        CThreadingManager.WorkThreadCodeExecute(iAsyncOwner,
          () =>
          {
          // Обновление рейтинга пользователя и сохранение в ApplicationData          
          SUserData lUserData = iApplicationData.CurrentUser;
          SUniqueRequest lRequest = CRatingCurrentValueGetRequestLogic.RequestGet(iApplicationData, lUserData);
          // A null request means no rating query is made and the application data is left as it
          // is.
          if (lRequest != null)
            {
            bool lHaveError = false;
            SUniqueResponse lApplicationDataUpdateUniqueResponse = CCommon.UniqueRequestExecute(lRequest, null, null, ref lHaveError);
            // Without a response the rating is not applied and nothing is saved.
            if (lApplicationDataUpdateUniqueResponse != null)
              {
              CRatingCurrentValueGetRequestLogic.ResponseResultApply(lApplicationDataUpdateUniqueResponse.Result, iApplicationData, lUserData);
              // Saving comes after applying the result, so the stored application data holds the
              // updated rating.
              CSettingsLogic.Current.ApplicationDataSave(iApplicationData);
              }
            }
          }
        );


        }
      catch (Exception e)
        {
        // Any exception from the body, including one from the settings and purchase calls, is kept
        // here rather than rethrown and is passed on to AfterBodyProcess.
        lExceptionSource = e;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Throw, lExceptionHandle, lExceptionSource, lException,
                                         lExceptionUserMessagesParameters, lPossibleException);
      return;
      }




    }

  }
