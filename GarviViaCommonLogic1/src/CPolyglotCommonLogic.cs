using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using PGContentDataDecl1;
using AIPortableService2;
using AIPortableApplicationService1;
using AIPortableTextToSpeech1;
using GarviViaMetadataDecl2;
using PGPurchasePageDecl1;
using PGUserDataDecl1;
using GarviViaCommonLogicDecl1;
using PGLocalizationConstManager1;
using GalroRio;

namespace GarviViaCommonLogic1
{
  /// <summary>
  /// Статический класс, предоставляющий общие методы логики работы клиентских приложений.
  /// </summary>
  public static class CPolyglotCommonLogic
  {
    #region Methods
    
    /// <summary>
    /// Возвращает количество правильных ответов подряд для урока, находя ошибку с конца и не включая её.
    /// </summary>
    /// <param name="iUserLesson">Информация по уроку.</param>
    /// <param name="iUserLessonCurrentRound">Текущий раунд.</param>
    public static long EvveVosCountGet(SUserLessonData iUserLesson, SUserLessonRoundData iUserLessonCurrentRound)
    {
      // The full signature text is given to BeforeBodyProcess, and the name and value pairs below
      // are given to AfterBodyProcess, so a failure is reported together with the method and its
      // arguments. The same layout repeats in every wrapped method of the class.
      const string THIS_METHOD_NAME = "EvveVosCountGet(GarviViaCommonLogicDecl1.SUserLessonData, GarviViaCommonLogicDecl1.SUserLessonRoundData)";

      object[,] methodParameters = { { nameof(iUserLesson), iUserLesson }, { nameof(iUserLessonCurrentRound), iUserLessonCurrentRound } };

      // exceptionHandle is never assigned; it is passed unchanged to both exception service calls.
      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        // Runs before any work. integralException is passed by reference so the service can set
        // it, and that same object is handed to AfterBodyProcess in finally.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        bool isError = false;

        // Rounds come out of the lesson's dictionary values, so their order is unknown until the
        // sort below. If DetailsData or LessonRounds is null, this line throws, the catch stores
        // the exception, and the count stays 0.
        List<SUserLessonRoundData> lessonRounds = iUserLesson.DetailsData.LessonRounds.Values.ToList();
        lessonRounds.Sort(delegate(SUserLessonRoundData iFirstValue, SUserLessonRoundData iSecondValue)
        {
          // Ordering: the current round goes ahead when it is the first argument. Next come rounds
          // without an end date, newest begin first, then finished rounds, newest end first.
          // Unfinished rounds sort before finished ones because 1 is returned when only the first
          // round has an end date.
          if (iFirstValue == iUserLessonCurrentRound)
            return -1;
          else if (iFirstValue.EndDate != null && iSecondValue.EndDate != null)
            return -1 * iFirstValue.EndDate.Value.ToUniversalTime().CompareTo(iSecondValue.EndDate.Value.ToUniversalTime());
          else if (iFirstValue.EndDate != null)
            return 1;
          else if (iSecondValue.EndDate != null)
            return -1;
          else
            return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime());
        });

        // Rounds are walked from newest, and answers within each round from last to first. The
        // count is therefore the run of correct answers ending at the latest answer, and it
        // carries into older rounds until an error stops it. Example: the current round has two
        // correct answers; the older round, in begin order, has an error then two correct answers.
        // The result is 4.
        foreach (SUserLessonRoundData lessonRound in lessonRounds)
        {
          // Answers are ordered by begin date in UTC, so the reverse loop starts from the most
          // recent one.
          List<SUserAnswerData> answers = lessonRound.Answers.Values.OrderBy(iAnswer => iAnswer.BeginDate.ToUniversalTime()).ToList();

          for (int answerIndex = answers.Count - 1; answerIndex >= 0; answerIndex--)
          {
            SUserAnswerData answer = answers[answerIndex];
            // An answer with either a grammar error or a word error ends the streak and is not
            // itself counted.
            if (answer.GrammaticError || answer.WordError)
            {
              isError = true;
              break;
            }
            else
              retValue++;
          }
          // isError carries the inner break out of the round loop; without this check, older
          // rounds would keep adding to the count after an error.
          if (isError)
            break;
        }
      }
      catch (Exception iException)
      {
        // The exception is only stored here. AfterBodyProcess receives it in finally, and if that
        // call returns normally the count reached so far is returned.
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает признак необходимости показа какого-либо сообщения в случае появления новой версии на странице юзера, ссылки "Кабинет".
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    public static SPageCaptionToolbarButtonSkinSettings CabinetToolSettingsGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "CabinetToolSettingsGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      SPageCaptionToolbarButtonSkinSettings retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Position 0 puts the cabinet button first; only the type and the overlay fields change in
        // the branches below.
        retValue = new SPageCaptionToolbarButtonSkinSettings();
        retValue.Position = 0;

        // A user who has never authenticated gets the manual button with a question mark overlay,
        // and the message checks are not run at all.
        if (iApplicationData.CurrentUser.LastAuthentication == null)
        {
          retValue.Type = PageCaptionToolbarButtonTypesEnum.PolyglotManual;
          retValue.HasOverlay = true;
          retValue.OverlayText = "?";
        }
        else if (UnreadMessagesCheck(iApplicationData))
        {
          retValue.Type = PageCaptionToolbarButtonTypesEnum.PolyglotCabinetHaveUnreadMessages;
          retValue.HasOverlay = true;

          // UnreadMessagesCheck and UnreadMessagesCountGet test the same version and message
          // conditions, so the count reached here is at least 1 unless the data changes between
          // the two calls.
          int unreadMessagesCount = UnreadMessagesCountGet(iApplicationData);
          // The overlay caps the number at nine: 9 unread shows as 9, while 12 shows as 9+.
          if (unreadMessagesCount <= 9)
            retValue.OverlayText = unreadMessagesCount.ToString();
          else
            retValue.OverlayText = "9+";
        }
        else
          retValue.Type = PageCaptionToolbarButtonTypesEnum.PolyglotCabinet;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает объект настроек верхней панели приложения для главной страницы.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    /// <param name="iContentShortID">ИД контента.</param>
    /// <param name="iLastButtonType">Тип последней кнопки.</param>
    public static SPageCaptionToolbarSkinSettings CentralToolbarSettingsGet(SApplicationData iApplicationData, string iContentShortID, SFunctionalityTypeCheckResult iAllLessonsFunctionalityTypeCheckResult,
      PageCaptionToolbarButtonTypesEnum iLastButtonType)
    {
      const string THIS_METHOD_NAME = "CentralToolbarSettingsGet(GarviViaCommonLogicDecl1.SApplicationData, System.String, GarviViaCommonLogicDecl1.SFunctionalityTypeCheckResult, GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID }, { nameof(iAllLessonsFunctionalityTypeCheckResult), iAllLessonsFunctionalityTypeCheckResult }, { nameof(iLastButtonType), iLastButtonType } };

      IExceptionHandle exceptionHandle = null;
      SPageCaptionToolbarSkinSettings retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Buttons are appended in a fixed order, and each Position is read from the button count
        // before its Add. The four buttons therefore get positions 0, 1, 2 and 3 in the order they
        // are built.
        retValue = new SPageCaptionToolbarSkinSettings();

        // The answer sum is taken for this content only, while the reward balance covers the whole
        // user. Each is computed once and reused: the reward balance also decides which paid
        // lessons count as affordable.
        long userTotalAnswerCurrency = TotalAnswerCurrencyGet(iApplicationData, iContentShortID);
        long userTotalRewardVideoCurrency = InternalTotalRewardVideoCurrencyGet(iApplicationData);

        SPageCaptionToolbarButtonSkinSettings lessonsAvailableToOpenButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
        lessonsAvailableToOpenButtonSettings.Position = retValue.Buttons.Count;
        lessonsAvailableToOpenButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.PolyglotLessonAvailableToOpen;

        // When every lesson is available without relying on ads only, the open-lesson button is
        // disabled and shows no overlay, whatever the balance.
        if (iAllLessonsFunctionalityTypeCheckResult.Available && !iAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable)
        {
          lessonsAvailableToOpenButtonSettings.IsDisabled = true;
          lessonsAvailableToOpenButtonSettings.HasOverlay = false;
          lessonsAvailableToOpenButtonSettings.OverlayText = null;
        }
        else
        {
          {
            // Otherwise the button is disabled only when no paid lesson that the reward balance
            // covers is left unbought. The overlay is shown exactly when the button is enabled.
            lessonsAvailableToOpenButtonSettings.IsDisabled = CPolyglotCommonLogic.LockOpenedIsDisabledGet(iApplicationData, iContentShortID, userTotalRewardVideoCurrency);
            lessonsAvailableToOpenButtonSettings.HasOverlay = !lessonsAvailableToOpenButtonSettings.IsDisabled;
            // The overlay text is set even when it is hidden. Example: with a balance of 30 and
            // unbought lessons priced 20, 30 and 40 after conversion, the text is 2, because each
            // lesson is compared with the full balance on its own.
            lessonsAvailableToOpenButtonSettings.OverlayText = CPolyglotCommonLogic.AvailableLessonsCountGet(iApplicationData, iContentShortID, userTotalRewardVideoCurrency).ToString();
          }
        }
        retValue.Buttons.Add(lessonsAvailableToOpenButtonSettings);

        SPageCaptionToolbarButtonSkinSettings rewardVideoCurrencyButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
        rewardVideoCurrencyButtonSettings.Position = retValue.Buttons.Count;
        rewardVideoCurrencyButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.PolyglotRewardVideoCurrency;
        // The reward video button follows the same all-available condition. Otherwise it is
        // enabled only when a rewarded ad is loaded and the user is allowed reward videos.
        if (iAllLessonsFunctionalityTypeCheckResult.Available && !iAllLessonsFunctionalityTypeCheckResult.OnlyViewAdAvailable)
        {
          rewardVideoCurrencyButtonSettings.IsDisabled = true;
        }
        else
        {
          rewardVideoCurrencyButtonSettings.IsDisabled = CPolyglotCommonLogic.InternalRewardVideoIsDisabledGet(iApplicationData);
        }
        rewardVideoCurrencyButtonSettings.HasText = true;
        // The reward balance is printed in full with invariant formatting. The answer sum below is
        // shortened by KiloFormat instead.
        rewardVideoCurrencyButtonSettings.Text = userTotalRewardVideoCurrency.ToString(CultureInfo.InvariantCulture);
        retValue.Buttons.Add(rewardVideoCurrencyButtonSettings);

        SPageCaptionToolbarButtonSkinSettings answerCurrencyButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
        answerCurrencyButtonSettings.Position = retValue.Buttons.Count;
        answerCurrencyButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.PolyglotAnswerCurrency;
        // The answer currency button is always disabled; it only displays the sum.
        answerCurrencyButtonSettings.IsDisabled = true;
        answerCurrencyButtonSettings.HasText = true;
        // Example: a sum of 12345 is displayed as 12.3K.
        answerCurrencyButtonSettings.Text = CPolyglotCommonLogic.KiloFormat(userTotalAnswerCurrency);
        retValue.Buttons.Add(answerCurrencyButtonSettings);

        SPageCaptionToolbarButtonSkinSettings lastButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
        lastButtonSettings.Position = retValue.Buttons.Count;
        lastButtonSettings.Type = iLastButtonType;
        // An Exit button is disabled in every application type except the four listed, which leave
        // it enabled. Any other last button type keeps the default IsDisabled of a new settings
        // object.
        if (iLastButtonType == PageCaptionToolbarButtonTypesEnum.Exit && CApplicationInfo.ApplicationType != ApplicationTypesEnum.PolyglotSpanishExTasty && CApplicationInfo.ApplicationType != ApplicationTypesEnum.PolyglotFrenchExTasty && CApplicationInfo.ApplicationType != ApplicationTypesEnum.PolyglotGrammar && CApplicationInfo.ApplicationType != ApplicationTypesEnum.PolyglotGermanExTasty)
          lastButtonSettings.IsDisabled = true;
        retValue.Buttons.Add(lastButtonSettings);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }
    
    /// <summary>
    /// Конвертирует сумму внутренней валюты для ответа урока из одной версии в другую версию.
    /// </summary>
    /// <param name="iInternalCurrencyWeightCoefficients">Коэффициенты конвертации внутренней валюты.</param>
    /// <param name="iInternalCurrencySum">Сумма внутренней валюты.</param>
    /// <param name="iFromInternalCurrencyVersion">Из какой версии конвертируем.</param>
    /// <param name="iToInternalCurrencyVersion">В какую версию конвертируем.</param>
    public static long AnswerInternalCurrencyConvert(List<SClientInternalCurrencyWeightCoefficient> iInternalCurrencyWeightCoefficients, long? iInternalCurrencySum, long? iFromInternalCurrencyVersion, long iToInternalCurrencyVersion)
    {
      const string THIS_METHOD_NAME = "AnswerInternalCurrencyConvert(System.Collections.Generic.List<PGContentDataDecl1.SClientInternalCurrencyWeightCoefficient>, System.Nullable<System.Int64>, System.Nullable<System.Int64>, System.Int64)";

      object[,] methodParameters = { { nameof(iInternalCurrencyWeightCoefficients), iInternalCurrencyWeightCoefficients }, { nameof(iInternalCurrencySum), iInternalCurrencySum }, { nameof(iFromInternalCurrencyVersion), iFromInternalCurrencyVersion }, { nameof(iToInternalCurrencyVersion), iToInternalCurrencyVersion } };

      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);
        
        // A null sum returns 0 without any lookup.
        if (iInternalCurrencySum != null)
        {
          // A null source version is looked up as version 0. If several coefficients share a
          // version, FirstOrDefault takes the first one in the list.
          SClientInternalCurrencyWeightCoefficient sourceCoefficient = iInternalCurrencyWeightCoefficients.FirstOrDefault(clsCoefficient => clsCoefficient.InternalCurrencyVersion == (iFromInternalCurrencyVersion ?? 0));
          SClientInternalCurrencyWeightCoefficient destinationCoefficient = iInternalCurrencyWeightCoefficients.FirstOrDefault(clsCoefficient => clsCoefficient.InternalCurrencyVersion == iToInternalCurrencyVersion);

          // With no coefficient for the source version, the result stays 0, the same as for a null
          // sum.
          if (sourceCoefficient != null)
          {
            // The sum is scaled by the source weight over the destination weight and rounded up
            // with Math.Ceiling, so any fractional part of the quotient counts as a whole unit.
            // Equal weights return the sum unchanged.
            retValue = Convert.ToInt64(Math.Ceiling(iInternalCurrencySum.Value * sourceCoefficient.AnswerInternalCurrencyWeightCoefficient / destinationCoefficient.AnswerInternalCurrencyWeightCoefficient));
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Конвертирует сумму внутренней валюты RewardVideo из одной версии в другую версию.
    /// </summary>
    /// <param name="iInternalCurrencyWeightCoefficients">Коэффициенты конвертации внутренней валюты.</param>
    /// <param name="iInternalCurrencySum">Сумма внутренней валюты.</param>
    /// <param name="iFromInternalCurrencyVersion">Из какой версии конвертируем.</param>
    /// <param name="iToInternalCurrencyVersion">В какую версию конвертируем.</param>
    public static long RewardVideoInternalCurrencyConvert(List<SClientInternalCurrencyWeightCoefficient> iInternalCurrencyWeightCoefficients, long? iInternalCurrencySum, long? iFromInternalCurrencyVersion, long iToInternalCurrencyVersion)
    {
      const string THIS_METHOD_NAME = "RewardVideoInternalCurrencyConvert(System.Collections.Generic.List<PGContentDataDecl1.SClientInternalCurrencyWeightCoefficient>, System.Nullable<System.Int64>, System.Nullable<System.Int64>, System.Int64)";

      object[,] methodParameters = { { nameof(iInternalCurrencyWeightCoefficients), iInternalCurrencyWeightCoefficients }, { nameof(iInternalCurrencySum), iInternalCurrencySum }, { nameof(iFromInternalCurrencyVersion), iFromInternalCurrencyVersion }, { nameof(iToInternalCurrencyVersion), iToInternalCurrencyVersion } };

      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Same steps as AnswerInternalCurrencyConvert, but with the reward video weights, so the
        // two currencies can convert at different rates between the same pair of versions.
        if (iInternalCurrencySum != null)
        {
          SClientInternalCurrencyWeightCoefficient sourceCoefficient = iInternalCurrencyWeightCoefficients.FirstOrDefault(clsCoefficient => clsCoefficient.InternalCurrencyVersion == (iFromInternalCurrencyVersion ?? 0));
          SClientInternalCurrencyWeightCoefficient destinationCoefficient = iInternalCurrencyWeightCoefficients.FirstOrDefault(clsCoefficient => clsCoefficient.InternalCurrencyVersion == iToInternalCurrencyVersion);

          if (sourceCoefficient != null)
          {
            // Lesson prices, purchase sums and session rewards in the balance and lesson checks of
            // this class are all converted through this call before they are added or compared.
            retValue = Convert.ToInt64(Math.Ceiling(iInternalCurrencySum.Value * sourceCoefficient.RewardVideoInternalCurrencyWeightCoefficient / destinationCoefficient.RewardVideoInternalCurrencyWeightCoefficient));
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Подсчитывает процентное значение прогресса для урока.
    /// </summary>
    /// <param name="iUserLessonRound">Раунд урока.</param>
    public static double LessonProgressValueGet(SUserLessonRoundData iUserLessonRound)
    {
      const string THIS_METHOD_NAME = "LessonProgressValueGet(GarviViaCommonLogicDecl1.SUserLessonRoundData)";

      object[,] methodParameters = { { nameof(iUserLessonRound), iUserLessonRound } };

      IExceptionHandle exceptionHandle = null;
      double retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // No round means no progress.
        if (iUserLessonRound == null)
        {
          retValue = 0;
        }
        else
        {
          // A finished round counts as 1 whatever its rate. An unfinished round is its rate over
          // the finish rate: a rate of 15 against a finish rate of 20 gives 0.75.
          if (iUserLessonRound.EndDate != null)
            retValue = 1;
          else
            retValue = Convert.ToDouble(iUserLessonRound.CurrentRate) / Convert.ToDouble(CPolyglotConst.LESSONROUND_FINISH_RATE);
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает последний раунд урока.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    /// <param name="iContentShortID">ИД контента урока.</param>
    /// <param name="iLessonID">ИД урока.</param>
    public static SUserLessonRoundData LastRoundGet(SApplicationData iApplicationData, string iContentShortID, SGuid iLessonID)
    {
      const string THIS_METHOD_NAME = "LastRoundGet(GarviViaCommonLogicDecl1.SApplicationData, System.String, AIPortableService2.SGuid)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID }, { nameof(iLessonID), iLessonID } };

      IExceptionHandle exceptionHandle = null;
      SUserLessonRoundData retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Each step is an indexer lookup. If the user has no data for the content or the lesson,
        // this line throws and the method yields null.
        List<SUserLessonRoundData> lessonRounds = iApplicationData.CurrentUser.ContentLessons[iContentShortID].Lessons[iLessonID].DetailsData.LessonRounds.Values.ToList();
        // Same ordering as in EvveVosCountGet, without the current round rule. Unfinished rounds
        // come first, newest begin first, then finished rounds by newest end, so any unfinished
        // round is chosen over every finished one.
        lessonRounds.Sort(delegate (SUserLessonRoundData iFirstValue, SUserLessonRoundData iSecondValue)
        {
          if (iFirstValue.EndDate != null && iSecondValue.EndDate != null)
            return -1 * iFirstValue.EndDate.Value.ToUniversalTime().CompareTo(iSecondValue.EndDate.Value.ToUniversalTime());
          else if (iFirstValue.EndDate != null)
            return 1;
          else if (iSecondValue.EndDate != null)
            return -1;
          else
            return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime());
        });

        // A lesson with no rounds returns null.
        if (lessonRounds.Count > 0)
          retValue = lessonRounds[0];
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает объект настроек страницы покупки.
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    /// <param name="iStoreProductsListData">Список продуктов, которые необходимо показать на странице.</param>
    public static SPurchasePageSettings PurchasePageSettingsGet(SApplicationData iApplicationData, string iContentShortID, SClientStoreProductsListData iStoreProductsListData)
    {
      const string THIS_METHOD_NAME = "PurchasePageSettingsGet(GarviViaCommonLogicDecl1.SApplicationData, System.String, PGContentDataDecl1.SClientStoreProductsListData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID }, { nameof(iStoreProductsListData), iStoreProductsListData } };

      IExceptionHandle exceptionHandle = null;
      SPurchasePageSettings retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        retValue = new SPurchasePageSettings();
        retValue.ApplicationData = iApplicationData;
        retValue.ContentShortID = iContentShortID;
        // The licence comes from the running store service, not from the application data that was
        // passed in.
        retValue.LicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
        
        // Only the active offer bound to this content is used. An offer without a content ID
        // matches only when iContentShortID is itself null.
        SSpecialOfferInfo specialOffer = InternalSpecialOfferGet(iApplicationData.ApplicationVersionData, iApplicationData.SpecialOffers, iApplicationData.InstallDate, iApplicationData.CurrentUser).FirstOrDefault(clsOffer => clsOffer.ContentShortID == iContentShortID);
        // Becomes true once any listed product is swapped for its offer product; it then selects
        // the offer's page texts below.
        bool specialOfferNotFound = false;

        // A null product list leaves the page with only the application data, the content ID and
        // the licence: no options and no captions.
        if (iStoreProductsListData != null)
        {
          foreach (SClientStoreProductsListItemData productData in iStoreProductsListData.Items)
          {
            SClientStoreProductData mainProductData = null;
            SClientStoreProductData offerProductData = null;

            // Each listed product ends one of two ways. If there is no offer, the offer does not
            // cover this product, or the replacement is missing from the version's store products,
            // the product is shown as it is. Only a replacement that is found shows the offer
            // product, with the listed one kept as the undiscounted product.
            if (specialOffer == null)
            {
              mainProductData = null;
              offerProductData = productData.ProductData;
            }
            else
            {
              // Offer entries are matched by their old store product ID against the ID of the
              // listed product.
              SSpecialOfferStoreProduct specialOfferStoreProductInfo = specialOffer.SpecialOfferData.StoreProducts.FirstOrDefault(clsStoreProduct => clsStoreProduct.OldStoreProductID == productData.ProductData.StoreProductID);

              if (specialOfferStoreProductInfo == null)
              {
                mainProductData = null;
                offerProductData = productData.ProductData;
              }
              else
              {
                SClientStoreProductData specialOfferStoreProductData = null;
                // The new product must exist in the application version's store products;
                // otherwise the offer is ignored for this product.
                if (iApplicationData.ApplicationVersionData.StoreProducts.TryGetValue(specialOfferStoreProductInfo.NewStoreProductID, out specialOfferStoreProductData))
                {
                  offerProductData = specialOfferStoreProductData;
                  mainProductData = productData.ProductData;
                  specialOfferNotFound = true;
                }
                else
                {
                  mainProductData = null;
                  offerProductData = productData.ProductData;
                }
              }
            }

            // Texts, prices and the ID come from the offered product, but the order index comes
            // from the listed item, so a replacement takes the slot of the product it replaces.
            SPurchaseOption option = new SPurchaseOption();
            option.ShortCaption = offerProductData.Caption;
            option.Title = offerProductData.StoreProductTitle;
            option.Description = offerProductData.StoreProductDescription;
            option.OrderIndex = productData.Position;
            option.PricePrefix = offerProductData.PricePrefix;
            option.PriceSuffix = offerProductData.PriceSuffix;
            option.ProductID = offerProductData.StoreProductID;

            // WithoutDiscountProduct carries the original product so its price can be shown next
            // to the discounted one; it gets no OrderIndex.
            if (mainProductData != null)
            {
              option.WithoutDiscountProduct = new SPurchaseOption();
              option.WithoutDiscountProduct.ShortCaption = mainProductData.Caption;
              option.WithoutDiscountProduct.Title = mainProductData.StoreProductTitle;
              option.WithoutDiscountProduct.Description = mainProductData.StoreProductDescription;
              option.WithoutDiscountProduct.PricePrefix = mainProductData.PricePrefix;
              option.WithoutDiscountProduct.PriceSuffix = mainProductData.PriceSuffix;
              option.WithoutDiscountProduct.ProductID = mainProductData.StoreProductID;
            }

            retValue.ProductsToPurchase.Add(option);
          }

          // The page texts come from the offer when at least one product was replaced, and from
          // the product list otherwise.
          if (specialOfferNotFound)
          {
            retValue.BuyButtonCaption = specialOffer.SpecialOfferData.PurchasePageBuyButtonCaption;
            retValue.PageCaption = specialOffer.SpecialOfferData.PurchasePageCaption;
            retValue.ProductListDescription = specialOffer.SpecialOfferData.PurchasePageDescription;
          }
          else
          {
            retValue.BuyButtonCaption = iStoreProductsListData.PurchasePageBuyButtonCaption;
            retValue.PageCaption = iStoreProductsListData.PurchasePageCaption;
            retValue.ProductListDescription = iStoreProductsListData.PurchasePageDescription;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает активную акцию.
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    public static SSpecialOfferInfo SpecialOfferGet(SApplicationData iApplicationData, string iContentShortID)
    {
      const string THIS_METHOD_NAME = "SpecialOfferGet(GarviViaCommonLogicDecl1.SApplicationData, System.String)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID } };

      IExceptionHandle exceptionHandle = null;
      SSpecialOfferInfo retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // The list holds at most one offer without a content and at most one offer per content, so
        // the first match found is the only one.
        List<SSpecialOfferInfo> activeSpecialOffers = InternalSpecialOfferGet(iApplicationData.ApplicationVersionData, iApplicationData.SpecialOffers, iApplicationData.InstallDate, iApplicationData.CurrentUser);

        foreach (SSpecialOfferInfo offer in activeSpecialOffers)
        {
          if (offer.ContentShortID == iContentShortID)
          {
            retValue = offer;
            break;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает активные акции.
    /// </summary>
    /// <param name="iApplicationVersionData">Информация по версии приложения.</param>
    /// <param name="iSpecialOffers">Акции.</param>
    /// <param name="iInstallDate">Дата инсталляции.</param>
    /// <param name="iUserData">Данные по юзеру.</param>
    public static List<SSpecialOfferInfo> SpecialOfferGet(SClientApplicationVersionData iApplicationVersionData, List<SSpecialOffer> iSpecialOffers, DateTime? iInstallDate, SUserData iUserData)
    {
      const string THIS_METHOD_NAME = "SpecialOfferGet(PGContentDataDecl1.SClientApplicationVersionData, System.Collections.Generic.List<PGUserDataDecl1.SSpecialOffer>, System.Nullable<System.DateTime>, GarviViaCommonLogicDecl1.SUserData)";

      object[,] methodParameters = { { nameof(iApplicationVersionData), iApplicationVersionData }, { nameof(iSpecialOffers), iSpecialOffers }, { nameof(iInstallDate), iInstallDate }, { nameof(iUserData), iUserData } };

      IExceptionHandle exceptionHandle = null;
      List<SSpecialOfferInfo> retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Public entry to InternalSpecialOfferGet; the other methods of the class call the private
        // one directly.
        retValue = InternalSpecialOfferGet(iApplicationVersionData, iSpecialOffers, iInstallDate, iUserData);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }


    /// <summary>
    /// Наполняет словарь продуктов, которые размещены "на витрине" построчно, по ключу контента.
    /// </summary>
    /// <param name="iNodes">Список вершин.</param>
    /// <param name="iContentMainProducts">Словарь "главных" продуктов.</param>
    private static void ContentMainProductsFill(List<SClientNavigationTreeNodeData> iNodes, Dictionary<string, SClientStoreProductsListData> iContentMainProducts)
    {
      const string THIS_METHOD_NAME = "ContentMainProductsFill(System.Collections.Generic.List<PGContentDataDecl1.SClientNavigationTreeNodeData>, System.Collections.Generic.Dictionary<System.String, PGContentDataDecl1.SClientStoreProductsListData>)";

      object[,] methodParameters = { { nameof(iNodes), iNodes }, { nameof(iContentMainProducts), iContentMainProducts } };

      IExceptionHandle exceptionHandle = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        // This private helper and the other private helpers pass BLNotSave, while the public
        // methods pass BL.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Depth-first walk: a node's own list is added before its children are visited. For each
        // content, the first node met in that order supplies the products, and later nodes for the
        // same content are skipped.
        foreach (SClientNavigationTreeNodeData node in iNodes)
        {
          // A node without a content ID or without a product list adds nothing, but its children
          // are still visited.
          if (node.ContentShortID != null && node.StoreProductsList != null && !iContentMainProducts.ContainsKey(node.ContentShortID))
          {
            iContentMainProducts.Add(node.ContentShortID, node.StoreProductsList);
          }
          // Each recursive call has its own exception wrapper, so a failure in one subtree is
          // caught at that level. If AfterBodyProcess returns normally, the parent loop goes on
          // with the next sibling.
          ContentMainProductsFill(node.Nodes, iContentMainProducts);
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, bodyException, integralException, methodParameters, null);
      }
    }

    /// <summary>
    /// Возвращает список активных акций.
    /// </summary>
    /// <param name="iApplicationVersionData">Информация по версии приложения.</param>
    /// <param name="iSpecialOffers">Акции.</param>
    /// <param name="iInstallDate">Дата инсталляции.</param>
    /// <param name="iUserData">Данные по юзеру.</param>
    private static List<SSpecialOfferInfo> InternalSpecialOfferGet(SClientApplicationVersionData iApplicationVersionData, List<SSpecialOffer> iSpecialOffers, DateTime? iInstallDate, SUserData iUserData)
    {
      const string THIS_METHOD_NAME = "InternalSpecialOfferGet(PGContentDataDecl1.SClientApplicationVersionData, System.Collections.Generic.List<PGUserDataDecl1.SSpecialOffer>, System.Nullable<System.DateTime>, GarviViaCommonLogicDecl1.SUserData)";

      object[,] methodParameters = { { nameof(iApplicationVersionData), iApplicationVersionData }, { nameof(iSpecialOffers), iSpecialOffers }, { nameof(iInstallDate), iInstallDate }, { nameof(iUserData), iUserData } };

      IExceptionHandle exceptionHandle = null;
      List<SSpecialOfferInfo> retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        // Two passes follow. The first keeps the offers active now and works out each one's
        // window. The second binds each offer to a content through its products and keeps the
        // highest percent offer per content, plus one for offers without a content. Server dates
        // are compared with local DateTime.Now, and user and session dates are converted to local
        // time before comparing.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);
        
        //сегодня
        DateTime now = DateTime.Now;

        //продукты "на витрине" построчно
        Dictionary<string, SClientStoreProductsListData> contentMainProducts = new Dictionary<string, SClientStoreProductsListData>();

        //заполняем
        ContentMainProductsFill(iApplicationVersionData.NavigationTree.Nodes, contentMainProducts);
        
        //активные акции
        List<SSpecialOfferInfo> activeOffers = new List<SSpecialOfferInfo>();
        
        //перебираем акции
        foreach (SSpecialOffer specialOfferData in iSpecialOffers)
        {
          //акция активна и действует в текущий момент
          if (specialOfferData.IsActive && specialOfferData.BeginDate != null && specialOfferData.BeginDate.Value <= now && specialOfferData.EndDate != null && specialOfferData.EndDate.Value >= now)
          {
            //статическое окончание
            if (specialOfferData.Type == SpecialOfferTypesEnum.Static)
            {
              // A static offer uses the server dates as its window; the check above has already
              // placed now between them.
              SSpecialOfferInfo info = new SSpecialOfferInfo();
              info.SpecialOfferData = specialOfferData;
              //дата начала действия акции - дата начала действия акции согласно данным сервера
              info.BeginDate = specialOfferData.BeginDate.Value;
              //дата окончания действия акции - дата окончания действия акции согласно данным сервера
              info.EndDate = specialOfferData.EndDate.Value;
              activeOffers.Add(info);
            }
            //относительное окончание
            else if (specialOfferData.Type == SpecialOfferTypesEnum.Relative)
            {
              //дата начала акции
              DateTime specialOfferBeginDate;

              // A relative offer starts at the install date when it is known. Without one, it
              // starts at the user's creation date in local time plus the offer's delay after
              // install.
              if (iInstallDate != null)
              {
                specialOfferBeginDate = iInstallDate.Value;
              }
              else
              {
                //время от момента установки, через которое начинает действовать акция - дата создания юзера + время от момента установки, через которое начинает действовать акция
                specialOfferBeginDate = iUserData.CreateDate.ToLocalTime().Add(specialOfferData.AfterInstallStartTime.Value);
              }

              //сессия, отвечающая условиям выбора акции
              SUserSessionData specialOfferSession = iUserData.Sessions.Values.Where(clsSession => clsSession.BeginDate.ToLocalTime() >= specialOfferBeginDate || clsSession.LastUpdateDate.ToLocalTime() >= specialOfferBeginDate).OrderBy(clsSession => clsSession.BeginDate.ToLocalTime()).FirstOrDefault();
              
              // specialOfferSession is the earliest session by begin date that began, or was last
              // updated, at or after the start. If that session began after the start, the window
              // runs from the session's begin for AfterInstallDuration; otherwise it runs from the
              // start. Example: start at 10:00, first such session at 12:00, duration of two
              // hours: the window ends at 14:00.
              DateTime specialOfferEndDate;

              //если сессия есть и она вошла в период действия акции, то дата конца = дата начала сессии + время действия акции после установки
              if (specialOfferSession != null && specialOfferSession.BeginDate.ToLocalTime() > specialOfferBeginDate)
                specialOfferEndDate = specialOfferSession.BeginDate.ToLocalTime().Add(specialOfferData.AfterInstallDuration.Value);
              else
                //в противном случае дата конца акции = дата начала акции + время действия акции после установки
                specialOfferEndDate = specialOfferBeginDate.Add(specialOfferData.AfterInstallDuration.Value);
              
              //проверяем если акция не закончилась
              if (now >= specialOfferBeginDate && now <= specialOfferEndDate)
              {
                // The offer counts only while now is inside its own window and, from the outer
                // check, also inside the server dates. The info records the computed window, not
                // the server one.
                SSpecialOfferInfo info = new SSpecialOfferInfo();
                info.SpecialOfferData = specialOfferData;
                //дата начала действия акции - дата начала акции
                info.BeginDate = specialOfferBeginDate;
                //дата окончания действия акции - дата окончания акции
                info.EndDate = specialOfferEndDate;

                activeOffers.Add(info);
              }
            }
            else
            {
              // Any other type raises a system exception, which ends the whole method in the catch
              // while retValue is still null. One unknown type among the active offers therefore
              // yields no list at all.
              CExceptionService.SystemExceptionThrow("Тип акции не поддерживается", "Тип акции", specialOfferData.Type);
            }
          }
        }
        
        //заполняем информацию по контенту и урокам
        List<SSpecialOfferInfo> mainProductOffers = new List<SSpecialOfferInfo>();
        //акции, не зависящие от уроков но зависящие от продуктов
        Dictionary<string, List<SSpecialOfferInfo>> specialOnProductSpecialOffers = new Dictionary<string, List<SSpecialOfferInfo>>();
        // An offer's content is found by comparing each of its old store product IDs with every
        // listed product of every content. All matches must point to one content.
        foreach (SSpecialOfferInfo offer in activeOffers)
        {
          // Set when the offer's products point to two contents. The offer's content binding is
          // then cleared, and the offer joins the offers without a content.
          bool haveSeveralContentIDsInsideSpecialOffer = false;

          //перебираем продукты
          foreach (SSpecialOfferStoreProduct product in offer.SpecialOfferData.StoreProducts)
          {
            //перебираем связки уроков продуктов
            foreach (KeyValuePair<string, SClientStoreProductsListData> pair in contentMainProducts)
            {
              foreach (SClientStoreProductsListItemData productData in pair.Value.Items)
              {
                if (productData.ProductData.StoreProductID == product.OldStoreProductID)
                {
                  // The first match binds the offer; a later match keeps the binding only when it
                  // names the same content.
                  if (offer.ContentShortID == null || offer.ContentShortID == pair.Key)
                  {
                    offer.ContentShortID = pair.Key;
                    offer.StoreProductsList = pair.Value;
                  }
                  else
                  {
                    //ошибка, ContentShortID должен быть одинаков для всех продужтов   
                    offer.ContentShortID = null;
                    offer.StoreProductsList = null;
                    haveSeveralContentIDsInsideSpecialOffer = true;
                    break;
                  }
                }
              }
              // These two checks carry the inner break out through the content loop and then the
              // product loop.
              if (haveSeveralContentIDsInsideSpecialOffer)
                break;
            }
            if (haveSeveralContentIDsInsideSpecialOffer)
              break;
          }

          // Offers whose products match no listed product, or match two contents, land in the
          // group without a content.
          if (offer.ContentShortID == null)
          {
            mainProductOffers.Add(offer);
          }
          else
          {
            List<SSpecialOfferInfo> specialOnProductOffersByContentShortID = null;
            
            // Groups offers by content so that exactly one offer is chosen for each content below.
            if (!specialOnProductSpecialOffers.TryGetValue(offer.ContentShortID, out specialOnProductOffersByContentShortID))
            {
              specialOnProductOffersByContentShortID = new List<SSpecialOfferInfo>();
              specialOnProductSpecialOffers.Add(offer.ContentShortID, specialOnProductOffersByContentShortID);
            }

            specialOnProductOffersByContentShortID.Add(offer);
          }
        }
        
        // The result holds at most one offer without a content first, followed by one offer per
        // content in the dictionary's order.
        retValue = new List<SSpecialOfferInfo>();
        
        //выбираем акцию для главных продуктов
        SSpecialOfferInfo mainProductSpecialOffer = mainProductOffers.OrderBy(clsOffer => -1d * clsOffer.SpecialOfferData.Percent).FirstOrDefault();
        // The sort key is the negated percent, so the offer with the highest Percent comes first.
        // OrderBy is stable, so on a tie the earlier offer in iSpecialOffers wins.
        if (mainProductSpecialOffer != null)
        {
          retValue.Add(mainProductSpecialOffer);
        }

        //выбираем акции для продуктов контента
        foreach (List<SSpecialOfferInfo> specialOffers in specialOnProductSpecialOffers.Values)
        {
          // The same highest percent choice is made per content. Each group was created with at
          // least one offer, so nothing null is added.
          SSpecialOfferInfo specialOfferChoosedByContentShortID = specialOffers.OrderBy(clsOffer => -1d * clsOffer.SpecialOfferData.Percent).FirstOrDefault();
          retValue.Add(specialOfferChoosedByContentShortID);
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает прогресс выполнения задачи подготовки к тесту, проходящей на странице словаря.
    /// </summary>
    /// <param name="iUserLesson">Информация по уроку.</param>
    public static double DictionaryPage1ProgressValueCalculate(SUserLessonData iUserLesson)
    {
      const string THIS_METHOD_NAME = "DictionaryPage1ProgressValueCalculate(GarviViaCommonLogicDecl1.SUserLessonData)";

      object[,] methodParameters = { { nameof(iUserLesson), iUserLesson } };

      IExceptionHandle exceptionHandle = null;
      double retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);
        
        //количество подготовительных заданий
        long totalPrepareTasksCount = iUserLesson.DetailsData.WordStatistics.Count * CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT;
        
        //количество выполненных пользователем подготовительных заданий
        long userExecutedPrepareTasksCount = 0;
        // The total is the number of words times the streak each word needs; the done count is the
        // sum of the words' streaks. Example: 4 words needing a streak of 3 give 12; streaks of 3,
        // 1, 0 and 2 give 6, so progress is 0.5.
        foreach (SWordStatistics wordStat in iUserLesson.DetailsData.WordStatistics.Values)
        {
          userExecutedPrepareTasksCount += wordStat.EvveVosInARowCount;
        }

        //рассчитываем прогресс
        retValue = Convert.ToDouble(userExecutedPrepareTasksCount) / totalPrepareTasksCount;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает прогресс выполнения для задачи тестов, проходящей на странице словаря.
    /// </summary>
    /// <param name="iDictionaryWordMeanings">Слова словаря.</param>
    /// <param name="iDictionaryData">Информация по словарю.</param>
    /// <param name="iDictionaryWorkMode">Режим работы пользователя со словарем.</param>
    /// <param name="iUserAnswers">Информация по ответам пользователя.</param>
    /// <param name="iUserWordMeaningStatistics">Статистика пользователя по словам словаря.</param>
    public static double DictionaryPage3ProgressPercentValueCalculate(Dictionary<SGuid, SDictionaryWordMeaning> iDictionaryWordMeanings, SDictionary iDictionaryData, DictionaryPage3WorkModesEnum iDictionaryWorkMode, Dictionary<Guid, SUserDictionaryAnswerData> iUserAnswers, Dictionary<Guid, SDictionaryWordMeaningStatistics> iUserWordMeaningStatistics)
    {
      const String THIS_METHOD_NAME = "DictionaryPage3ProgressPercentValueCalculate(System.Collections.Generic.Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning>, PGContentDataDecl1.SDictionary, GarviViaCommonLogicDecl1.DictionaryPage3WorkModesEnum, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SUserDictionaryAnswerData>, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SDictionaryWordMeaningStatistics>)";

      object[,] methodParameters = { { nameof(iDictionaryWordMeanings), iDictionaryWordMeanings }, { nameof(iDictionaryData), iDictionaryData }, { nameof(iDictionaryWorkMode), iDictionaryWorkMode }, { nameof(iUserAnswers), iUserAnswers }, { nameof(iUserWordMeaningStatistics), iUserWordMeaningStatistics } };

      IExceptionHandle exceptionHandle = null;
      Double retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Each of the three work modes has its own formula; any other mode leaves 0.
        if (iDictionaryWorkMode == DictionaryPage3WorkModesEnum.WordStudyState)
        {
	        retValue = 0;
        }
        else if (iDictionaryWorkMode == DictionaryPage3WorkModesEnum.Exam)
        {
	        // Exam progress is the number of answers given over DICTIONARY_EXAM_TESTS_COUNT: 5
	        // answers against 20 tests would give 0.25.
	        retValue = Convert.ToDouble(iUserAnswers.Count) / CPolyglotConst.DICTIONARY_EXAM_TESTS_COUNT;
        }
        else if (iDictionaryWorkMode == DictionaryPage3WorkModesEnum.Default)
        {
          //СКОЛЬКО ВСЕГО ДОПОЛНИТЕЛЬНЫХ ЗАДАНИЙ НАДО ВЫПОЛНИТЬ

          //всего дополнительных заданий
          Int64 totalAdditionalTestsCount = 0;

          // Each word adds 1 for itself, then 1 more when it has no statistics or no mode, 1 more
          // when it is not in training, or, when it is in training, 1 plus the needed streaks of
          // its trained forms.
          foreach (SDictionaryWordMeaningIns wordMeaningIns in iDictionaryData.WordMeanings.Values)
          {
            ++totalAdditionalTestsCount;

            SDictionaryWordMeaningStatistics wordMeaningStatistics = null;
            // User statistics are keyed by the raw Guid, while the word meanings use SGuid. That
            // is why .Value is taken here and a new SGuid is built on the done side.
            iUserWordMeaningStatistics.TryGetValue(wordMeaningIns.WordMeaningID.Value, out wordMeaningStatistics);

            if (wordMeaningStatistics == null || wordMeaningStatistics.WorkMode == null)
            {
              ++totalAdditionalTestsCount;
            }
            else
            {
              //если слово в режиме запоминания/незапоминания
              if (wordMeaningStatistics.WorkMode.Value == DictionaryWordMeaningWorkModesEnum.Train)
              {
                ++totalAdditionalTestsCount;

                // Indexer lookup: if a word of the dictionary has no entry in
                // iDictionaryWordMeanings, this line throws and the method yields 0.
                SDictionaryWordMeaning wordMeaningInfo = iDictionaryWordMeanings[wordMeaningIns.WordMeaningID];

                //перебираем формы (которые в тренажере) и считаем общее количество дополнительных заданий
                foreach (SDictionaryWordFormIns wordForm in wordMeaningIns.WordForms)
                {
                  if (wordForm.IsTrain)
                  {
                    // Example with a needed streak of 2: a training word with its main form and
                    // one other trained form totals 1 + 1 + 3*2 + 2 = 10.
                    if (wordForm.WordFormID == wordMeaningInfo.MainForm.ID)
                      totalAdditionalTestsCount += 3 * CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT; // 3 = основная форма, оригинал -> перевод, перевод -> оригинал, перевод -> оригинал (буквы)
                    else
                      totalAdditionalTestsCount += CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT; // 1 = перевод -> оригинал
                  }
                }
              }
              else
                ++totalAdditionalTestsCount;
            }
          }

          //СКОЛЬКО ВСЕГО УЖЕ ВЫПОЛНИЛ ПОЛЬЗОВАТЕЛЬ

          //всего выполненных пользователем
          Int64 totalUserTestExecutors = 0;

          // The done side walks the user's statistics rather than the dictionary's words, and each
          // entry must have its word in iDictionaryWordMeanings.
          foreach (SDictionaryWordMeaningStatistics wordStat in iUserWordMeaningStatistics.Values)
          {
            // A word with no mode is handled here like a training word.
            if (wordStat.WorkMode == null || wordStat.WorkMode.Value == DictionaryWordMeaningWorkModesEnum.Train)
            {
              // Remember-or-not and the word card each add 1 once they have been used at least
              // once, matching the two single slots a training word gets in the total.
              if (wordStat.RememberNotRememberCount > 0)
                ++totalUserTestExecutors;

              if (wordStat.WordCardCount > 0)
                ++totalUserTestExecutors;

              SDictionaryWordMeaning wordMeaningIns = iDictionaryWordMeanings[new SGuid(wordStat.WordMeaningID)];

              //перебираем изученные формы
              foreach (SDictionaryWordFormStatistics wordFormStat in wordStat.WordForms.Values)
              {
                // Each streak is capped at the needed count, so correct answers beyond it do not
                // add progress: a streak of 5 against a need of 2 adds 2.
                if (wordFormStat.TranslationToOriginalEvveVosInARowCount <= CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT)
                  totalUserTestExecutors += wordFormStat.TranslationToOriginalEvveVosInARowCount;
                else
                  totalUserTestExecutors += CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT;

                // Only the main form adds its other two directions, matching the three-times
                // weight it has in the total.
                if (wordFormStat.WordFormID == wordMeaningIns.MainForm.ID)
                {
                  if (wordFormStat.OriginalToTranslationEvveVosInARowCount <= CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT)
                    totalUserTestExecutors += wordFormStat.OriginalToTranslationEvveVosInARowCount;
                  else
                    totalUserTestExecutors += CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT;

                  if (wordFormStat.TranslationToOriginalByLettersEvveVosInARowCount <= CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT)
                    totalUserTestExecutors += wordFormStat.TranslationToOriginalByLettersEvveVosInARowCount;
                  else
                    totalUserTestExecutors += CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT;
                }
              }
            }
            else
            {
              // A word not in training adds 1 for having statistics and 1 more once it is
              // completed, matching the two slots the total gives it.
              ++totalUserTestExecutors;

              if (wordStat.State == LessonStatesEnum.Completed)
                ++totalUserTestExecutors;
            }
          }

          //РАССЧИТЫВАЕМ ПРОЦЕНТНУЮ ЗАПОЛНЕННОСТЬ ЗАДАЧИ

          //процент выполнения
          retValue = Convert.ToDouble(totalUserTestExecutors) / totalAdditionalTestsCount;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает информацию об элементе прогресса для страницы словаря.
    /// </summary>
    /// <param name="iDictionaryWordMeanings">Слова словаря.</param>
    /// <param name="iDictionaryData">Информация по словарю.</param>
    /// <param name="iDictionaryWorkMode">Режим работы пользователя со словарем.</param>
    /// <param name="iUserAnswers">Ответы пользователя.</param>
    /// <param name="iUserWordMeaningStatistics">Статистика пользователя по словам словаря.</param>
    public static SProgressSkinData DictionaryPage3ProgressCounterValueCalculate(Dictionary<SGuid, SDictionaryWordMeaning> iDictionaryWordMeanings, SDictionary iDictionaryData, DictionaryPage3WorkModesEnum iDictionaryWorkMode, Dictionary<Guid, SUserDictionaryAnswerData> iUserAnswers, Dictionary<Guid, SDictionaryWordMeaningStatistics> iUserWordMeaningStatistics)
    {
      const string THIS_METHOD_NAME = "DictionaryPage3ProgressCounterValueCalculate(System.Collections.Generic.Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning>, PGContentDataDecl1.SDictionary, GarviViaCommonLogicDecl1.DictionaryPage3WorkModesEnum, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SUserDictionaryAnswerData>, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SDictionaryWordMeaningStatistics>)";

      object[,] methodParameters = { { nameof(iDictionaryWordMeanings), iDictionaryWordMeanings }, { nameof(iDictionaryData), iDictionaryData }, { nameof(iDictionaryWorkMode), iDictionaryWorkMode }, { nameof(iUserAnswers), iUserAnswers }, { nameof(iUserWordMeaningStatistics), iUserWordMeaningStatistics } };

      IExceptionHandle exceptionHandle = null;
      SProgressSkinData retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // A counter rather than a fraction: CurrentValue and MaxValue are set per mode for the
        // skin to show.
        retValue = new SProgressSkinData();
        retValue.Mode = ProgressModesEnum.Custom;
        retValue.Type = ProgressTypesEnum.Percents;
        retValue.ProgressSkinType = ProgressSkinTypesEnum.DictionaryCounter;

        // Study state shows 0 of 0.
        if (iDictionaryWorkMode == DictionaryPage3WorkModesEnum.WordStudyState)
        {
          retValue.CurrentValue = 0;
          retValue.MaxValue = 0;
        }
        else if (iDictionaryWorkMode == DictionaryPage3WorkModesEnum.Exam)
        {
          //общее количество тестовых вопросов - отвеченые вопросы
          retValue.CurrentValue = iUserAnswers.Count;
          // In an exam the counter is the number of answers given out of the fixed test count.
          retValue.MaxValue = CPolyglotConst.DICTIONARY_EXAM_TESTS_COUNT;
        }
        else if (iDictionaryWorkMode == DictionaryPage3WorkModesEnum.Default)
        {
          //совсем общее количество вопросов
          retValue.MaxValue = iDictionaryData.WordMeanings.Count;

          //количество отвеченых вопросов
          retValue.CurrentValue = 0;
          // In the default mode the maximum is the number of words in the dictionary, and the
          // current value counts the completed entries in the statistics dictionary.
          foreach (SDictionaryWordMeaningStatistics wordStat in iUserWordMeaningStatistics.Values)
          {
            if (wordStat.State == LessonStatesEnum.Completed)
              ++retValue.CurrentValue;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Получить признак недоступности кнопки просмотра рекламное видео.
    /// Признак недоступности соответствует временному периоду и возможности показать RewardVideo рекламный блок со стороне AppLovin
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    public static bool RewardVideoIsDisabledGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "RewardVideoIsDisabledGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      bool retValue = false;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Public entry to the private check that CentralToolbarSettingsGet also calls.
        retValue = InternalRewardVideoIsDisabledGet(iApplicationData);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// The form the older pages call (inside their "not everything bought" branch, as
    /// CentralToolbarSettingsGet does); the content and the currency sum do not change the rule.
    /// </summary>
    public static bool RewardVideoIsDisabledGet(SApplicationData iApplicationData, string iContentShortID, long iUserTotalInternalCurrencySum)
    {
      return RewardVideoIsDisabledGet(iApplicationData);
    }

    /// <summary>
    /// Получить признак недоступности кнопки просмотра рекламное видео.
    /// Признак недоступности соответствует временному периоду и возможности показать RewardVideo рекламный блок со стороне AppLovin
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    private static bool InternalRewardVideoIsDisabledGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "InternalRewardVideoIsDisabledGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      bool retValue = false;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // The button is enabled only when the ad manager reports a loaded full-screen ad for the
        // reward video unit and the user is allowed rewarded videos; every other combination
        // disables it.
        if (CAdManager.IsFullScreenAdLoaded(CPolyglotConst.REWARD_VIDEO_ADUNITID, true) == true && iApplicationData.CurrentUser.IsRewardedVideoAllowed == true)
        {
          retValue = false;
        }
        else
        {
          retValue = true;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Устанавливает признак недоступности кнопки "купить урок".
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    /// <param name="iUserTotalInternalCurrencySum">Сумма RewardVideoCurrency у пользователя - общая.</param>
    public static bool LockOpenedIsDisabledGet(SApplicationData iApplicationData, string iContentShortID, long iUserTotalInternalCurrencySum)
    {
      const string THIS_METHOD_NAME = "LockOpenedIsDisabledGet(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Int64)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID }, { nameof(iUserTotalInternalCurrencySum), iUserTotalInternalCurrencySum } };

      IExceptionHandle exceptionHandle = null;
      bool retValue = false;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Starts as disabled. The first paid lesson that the balance covers and that has no
        // current purchase enables the button.
        retValue = true;
        // UTC now; purchase dates are converted to UTC before they are compared with it.
        DateTime now = DateTime.UtcNow;
        // Indexer lookup: an unknown content throws after retValue was set to true, so true is
        // returned.
        SApplicationContentLessonsData contentLessonsData = iApplicationData.ContentLessons[iContentShortID];
        // A lesson takes part when it has a price above 0 and its price, converted from the
        // content's currency version to the application's, is at most the balance. Lessons priced
        // null or 0 are skipped. Example: a price of 50 that converts to 60 counts against a
        // balance of 60.
        foreach (SLessonMainPageData lessonData in contentLessonsData.ContentMainData.LessonMainPageData.Values)
        {
          //напоминаю, что денежная сума может быть = 0, для этих уроков всегда пл
          if (lessonData.InternalCurrencyPrice != null && lessonData.InternalCurrencyPrice.Value > 0 && CPolyglotCommonLogic.RewardVideoInternalCurrencyConvert(iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients, lessonData.InternalCurrencyPrice.Value, contentLessonsData.ContentMainData.InternalCurrencyVersion, iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault()) <= iUserTotalInternalCurrencySum)
          {
            //поиск покупки
            SUserPurchaseData purchase = null;
            // Scans every purchase of the user until one matches this lesson.
            foreach (SUserPurchaseData purch in iApplicationData.CurrentUser.Purchases.Values)
            {
              // A purchase matches when it is active, of the open-lesson kind, for this content
              // and this lesson, has started and has not ended. A null end date means it has no
              // end.
              if (purch.IsActive == true && purch.FunctionalityType == PurchaseFunctionalityTypesEnum.OpenLesson && purch.ContentShortID == iContentShortID && purch.ContentItemID == lessonData.ID.Value && purch.PurchaseDate.Value.ToUniversalTime() <= now && (purch.EndDate == null || purch.EndDate.Value.ToUniversalTime() >= now))
              {
                purchase = purch;
                break;
              }
            }

            //если покупав не найдена
            if (purchase == null)
            {
              // One affordable unbought lesson is enough to enable the button, so the loop stops
              // here.
              retValue = false;
              break;
            }
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Подсчитывает доступное количество открываемых платных уроков.
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    /// <param name="iUserTotalInternalCurrencySum">Сумма RewardVideoCurrency у пользователя - общая.</param>
    private static int AvailableLessonsCountGet(SApplicationData iApplicationData, string iContentShortID, long iUserTotalInternalCurrencySum)
    {
      const string THIS_METHOD_NAME = "AvailableLessonsCountGet(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Int64)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID }, { nameof(iUserTotalInternalCurrencySum), iUserTotalInternalCurrencySum } };

      IExceptionHandle exceptionHandle = null;
      int retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Same affordability and purchase test as LockOpenedIsDisabledGet, but every matching
        // lesson is counted instead of stopping at the first. Each lesson is compared with the
        // whole balance on its own: with a balance of 30 and two unbought lessons at 20, the count
        // is 2 although only one can be paid from it.
        DateTime now = DateTime.UtcNow;
        SApplicationContentLessonsData contentLessonsData = iApplicationData.ContentLessons[iContentShortID];
        foreach (SLessonMainPageData lessonData in contentLessonsData.ContentMainData.LessonMainPageData.Values)
        {
          //напоминаю, что денежная сума может быть = 0, для этих уроков всегда пл
          if (lessonData.InternalCurrencyPrice != null && lessonData.InternalCurrencyPrice.Value > 0 && CPolyglotCommonLogic.RewardVideoInternalCurrencyConvert(iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients, lessonData.InternalCurrencyPrice.Value, contentLessonsData.ContentMainData.InternalCurrencyVersion, iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault()) <= iUserTotalInternalCurrencySum)
          {
            //поиск покупки
            SUserPurchaseData purchase = null;
            foreach (SUserPurchaseData purch in iApplicationData.CurrentUser.Purchases.Values)
            {
              if (purch.IsActive == true && purch.FunctionalityType == PurchaseFunctionalityTypesEnum.OpenLesson && purch.ContentShortID == iContentShortID && purch.ContentItemID == lessonData.ID.Value && purch.PurchaseDate.Value.ToUniversalTime() <= now && (purch.EndDate == null || purch.EndDate.Value.ToUniversalTime() >= now))
              {
                purchase = purch;
                break;
              }
            }

            //если покупав не найдена
            if (purchase == null)
            {
              ++retValue;
            }
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Проверяет существование урока, стоимость которого равна заданной сумме.
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    /// <param name="iUserTotalInternalCurrencySum">Сумма RewardVideoCurrency у пользователя - общая.</param>
    public static SLessonMainPageData StrongAvailableLessonCheck(SApplicationData iApplicationData, string iContentShortID, long iUserTotalInternalCurrencySum)
    {
      const string THIS_METHOD_NAME = "StrongAvailableLessonCheck(GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Int64)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID }, { nameof(iUserTotalInternalCurrencySum), iUserTotalInternalCurrencySum } };

      IExceptionHandle exceptionHandle = null;
      SLessonMainPageData retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Same loop as the two methods above, except that the converted price must equal the
        // balance exactly. The first unbought lesson in dictionary order is returned, or null if
        // none matches. Example: a balance of 40 matches a lesson converted to 40 but not one
        // converted to 30.
        DateTime now = DateTime.UtcNow;
        SApplicationContentLessonsData contentLessonsData = iApplicationData.ContentLessons[iContentShortID];
        foreach (SLessonMainPageData lessonData in contentLessonsData.ContentMainData.LessonMainPageData.Values)
        {
          //напоминаю, что денежная сума может быть = 0, для этих уроков всегда пл
          if (lessonData.InternalCurrencyPrice != null && lessonData.InternalCurrencyPrice.Value > 0 && CPolyglotCommonLogic.RewardVideoInternalCurrencyConvert(iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients, lessonData.InternalCurrencyPrice.Value, contentLessonsData.ContentMainData.InternalCurrencyVersion, iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault()) == iUserTotalInternalCurrencySum)
          {
            //поиск покупки
            SUserPurchaseData purchase = null;
            foreach (SUserPurchaseData purch in iApplicationData.CurrentUser.Purchases.Values)
            {
              if (purch.IsActive == true && purch.FunctionalityType == PurchaseFunctionalityTypesEnum.OpenLesson && purch.ContentShortID == iContentShortID && purch.ContentItemID == lessonData.ID.Value && purch.PurchaseDate.Value.ToUniversalTime() <= now && (purch.EndDate == null || purch.EndDate.Value.ToUniversalTime() >= now))
              {
                purchase = purch;
                break;
              }
            }

            if (purchase == null)
            {
              retValue = lessonData;
              break;
            }
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает раунд урока результатов которого учитываются при расчете результативности последней сдачи теста.
    /// </summary>
    /// <param name="iStatistics">Статистика изучения урока.</param>
    /// <param name="iIsExam">Признак экзамена в тестовом режиме.</param>
    public static SRTUserLessonRoundStatistics GradeEffectiveStatisticsRoundGet(GarviViaCommonLogicDecl1.SRTUserLessonStatisticsAggregation iStatistics, bool iIsExam)
    {
      const string THIS_METHOD_NAME = "GradeEffectiveStatisticsRoundGet(GarviViaCommonLogicDecl1.SRTUserLessonStatisticsAggregation, System.Boolean)";

      object[,] methodParameters = { { nameof(iStatistics), iStatistics }, { nameof(iIsExam), iIsExam } };

      IExceptionHandle exceptionHandle = null;
      SRTUserLessonRoundStatistics retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Null statistics return null.
        if (iStatistics != null)
        {
          SRTUserLessonRoundStatistics notFinishedRoundStatistics = null;
          SRTUserLessonRoundStatistics finishedRoundStatistics = null;

          // One pass finds the finished round with the latest end and the unfinished round with
          // the latest begin, both compared in UTC. On equal dates the round met first is kept.
          foreach (SRTUserLessonRoundStatistics roundStatistics in iStatistics.Rounds)
          {
            if (roundStatistics.EndDate != null)
            {
              if (finishedRoundStatistics == null || roundStatistics.EndDate.Value.ToUniversalTime() > finishedRoundStatistics.EndDate.Value.ToUniversalTime())
                finishedRoundStatistics = roundStatistics;
            }
            if (roundStatistics.EndDate == null)
            {
              if (notFinishedRoundStatistics == null || roundStatistics.BeginDate.ToUniversalTime() > notFinishedRoundStatistics.BeginDate.ToUniversalTime())
                notFinishedRoundStatistics = roundStatistics;
            }
          }

          long requiredTasksCount;
          // The unfinished round replaces the finished one only when it has at least the required
          // number of tasks: half of 80, which is 40, for an exam, and half the finish rate for a
          // lesson. Convert.ToInt64 rounds halves to even, so a rate of 25 needs 12 tasks and a
          // rate of 27 needs 14. With no finished round the threshold is 0, so any unfinished
          // round is taken.
          if (finishedRoundStatistics == null)
            requiredTasksCount = 0;
          else if (iIsExam)
            requiredTasksCount = Convert.ToInt64(0.5 * 80);
          else
            requiredTasksCount = Convert.ToInt64(0.5 * CPolyglotConst.LESSONROUND_FINISH_RATE);

          // Example: a finished round exists and the unfinished round has 30 tasks against a
          // threshold of 40, so the finished round is returned.
          if (notFinishedRoundStatistics != null && notFinishedRoundStatistics.TasksCount >= requiredTasksCount)
            retValue = notFinishedRoundStatistics;
          else if (finishedRoundStatistics != null)
            retValue = finishedRoundStatistics;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает последний раунд урока по статистике.
    /// </summary>
    /// <param name="iStatistics">Статистика изучения урока.</param>
    public static SRTUserLessonRoundStatistics StatisticsLastRoundGet(SRTUserLessonStatisticsAggregation iStatistics)
    {
      const string THIS_METHOD_NAME = "StatisticsLastRoundGet(GarviViaCommonLogicDecl1.SRTUserLessonStatisticsAggregation)";

      object[,] methodParameters = { { nameof(iStatistics), iStatistics } };

      IExceptionHandle exceptionHandle = null;
      SRTUserLessonRoundStatistics retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        if (iStatistics != null)
        {
          SRTUserLessonRoundStatistics notFinishedRoundStatistics = null;
          SRTUserLessonRoundStatistics finishedRoundStatistics = null;

          foreach (SRTUserLessonRoundStatistics roundStatistics in iStatistics.Rounds)
          {
            if (roundStatistics.EndDate != null)
            {
              if (finishedRoundStatistics == null || roundStatistics.EndDate.Value.ToUniversalTime() > finishedRoundStatistics.EndDate.Value.ToUniversalTime())
                finishedRoundStatistics = roundStatistics;
            }
            if (roundStatistics.EndDate == null)
            {
              if (notFinishedRoundStatistics == null || roundStatistics.BeginDate.ToUniversalTime() > notFinishedRoundStatistics.BeginDate.ToUniversalTime())
                notFinishedRoundStatistics = roundStatistics;
            }
          }

          // Any unfinished round wins, with no task threshold. Only when every round is finished
          // is the latest finished one returned, and empty Rounds gives null.
          if (notFinishedRoundStatistics != null)
            retValue = notFinishedRoundStatistics;
          else if (finishedRoundStatistics != null)
            retValue = finishedRoundStatistics;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает последний незавершенный раунд урока по статистике.
    /// </summary>
    /// <param name="iStatistics">Статистика изучения урока.</param>
    public static SRTUserLessonRoundStatistics LastNotFinishedStatisticsRoundGet(SRTUserLessonStatisticsAggregation iStatistics)
    {
      const string THIS_METHOD_NAME = "LastNotFinishedStatisticsRoundGet(GarviViaCommonLogicDecl1.SRTUserLessonStatisticsAggregation)";

      object[,] methodParameters = { { nameof(iStatistics), iStatistics } };

      IExceptionHandle exceptionHandle = null;
      SRTUserLessonRoundStatistics retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        if (iStatistics != null)
        {
          SRTUserLessonRoundStatistics notFinishedRoundStatistics = null;
          SRTUserLessonRoundStatistics finishedRoundStatistics = null;

          foreach (SRTUserLessonRoundStatistics roundStatistics in iStatistics.Rounds)
          {
            if (roundStatistics.EndDate != null)
            {
              if (finishedRoundStatistics == null || roundStatistics.EndDate.Value.ToUniversalTime() > finishedRoundStatistics.EndDate.Value.ToUniversalTime())
                finishedRoundStatistics = roundStatistics;
            }
            if (roundStatistics.EndDate == null)
            {
              if (notFinishedRoundStatistics == null || roundStatistics.BeginDate.ToUniversalTime() > notFinishedRoundStatistics.BeginDate.ToUniversalTime())
                notFinishedRoundStatistics = roundStatistics;
            }
          }

          // The body matches StatisticsLastRoundGet: when no unfinished round exists, the latest
          // finished round is returned rather than null.
          if (notFinishedRoundStatistics != null)
            retValue = notFinishedRoundStatistics;
          else if (finishedRoundStatistics != null)
            retValue = finishedRoundStatistics;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает стоимость прсмотра RewardVideo.
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    public static long RewardVideoPriceGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "RewardVideoPriceGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        //общее количество просмотров RewardVideo (фактических)
        Int64 rewardVideoShowCount = 0;

        // Counts the videos watched across all sessions; the rule is chosen for the next view,
        // which is number count + 1.
        foreach (SUserSessionData sessionData in iApplicationData.CurrentUser.Sessions.Values)
        {
          rewardVideoShowCount += sessionData.RewardVideos.Count;
        }

        // The first rule in list order whose range contains the next view number wins, and a null
        // MaxCount has no upper limit. Example: after 4 views, a rule with MinCount 1 and MaxCount
        // 5 covers the fifth view.
        SRewardVideoRule rewardRule = iApplicationData.ApplicationVersionData.RewardVideoRules.Rules.FirstOrDefault(clsRule => clsRule.MinCount <= rewardVideoShowCount + 1 && (clsRule.MaxCount == null || clsRule.MaxCount.Value >= rewardVideoShowCount + 1));

        if (rewardRule == null)
        {
          // With no matching rule the exception is thrown and 0 is left to return.
          CExceptionService.SystemExceptionThrow("Некорректно заданы правила начисления вознаграждения за просмотр Reward Video.");
        }
        else
        {
          retValue = rewardRule.InternalCurrencyReward;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Признак, что все задания являющиеся обязательными для тестирования выполнены.
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    public static bool IsAllLessonFinish(SApplicationData iApplicationData, string iContentShortID)
    {
      const string THIS_METHOD_NAME = "IsAllLessonFinish(GarviViaCommonLogicDecl1.SApplicationData, System.String)";

      object[,] methodParameters =  { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID } };

      IExceptionHandle exceptionHandle = null;
      bool retValue = false;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Starts true and turns false at the first lesson that is required for the exam and that
        // the user has not completed or has never started. Lessons that are not required are
        // ignored, and content with no lessons stays true.
        retValue = true;

        foreach (SLessonMainPageData mainLesson in iApplicationData.ContentLessons[iContentShortID].ContentMainData.LessonMainPageData.Values)
        {
          SUserLessonData userLesson = null;
          // The user's lessons are reached by indexer on the content. If the user has no data for
          // the content, this line throws while retValue is already true.
          if (iApplicationData.CurrentUser.ContentLessons[iContentShortID].Lessons.TryGetValue(mainLesson.ID, out userLesson))
          {
            if (mainLesson.IsRequiredForExam && userLesson.LessonState != LessonStatesEnum.Completed)
            {
              retValue = false;
            }
          }
          else if (mainLesson.IsRequiredForExam)
          {
            retValue = false;
          }
          if (!retValue)
            break;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }
    
    /// <summary>
    /// Показывает RewardVideo рекламный блок со стороне AppLovin.
    /// </summary>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iAdUnitId">ИД рекламного блока.</param>
    public static void RewardedVideoShow(SApplicationData iApplicationData, string iAdUnitId)
    {
      const string THIS_METHOD_NAME = "RewardedVideoShow(GarviViaCommonLogicDecl1.SApplicationData, System.String)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iAdUnitId), iAdUnitId } };

      IExceptionHandle exceptionHandle = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // The ad is shown only when the unit reports one loaded; otherwise nothing happens and no
        // error is raised here.
        if (CAdManager.IsFullScreenAdLoaded(iAdUnitId, true) == true)
        {
          CAdManager.FullScreenAdShow(iAdUnitId);
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }
    }

    /// <summary>
    /// Приводит целое число большее или равное 1000 к формату, подобному финансовому.
    /// </summary>
    /// <param name="iNumber">Целое число.</param>
    public static string KiloFormat(Int64 iNumber)
    {
      const string THIS_METHOD_NAME = "KiloFormat(System.Int64)";

      object[,] methodParameters = { { nameof(iNumber), iNumber } };

      IExceptionHandle exceptionHandle = null;
      string retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Numbers below 1000, negatives included, are printed as they are.
        if (iNumber < 1000)
        {
          retValue = iNumber.ToString(CultureInfo.InvariantCulture);
        }
        else if (iNumber < 10000)
        {
          // Integer division drops digits before scaling, so values are cut off rather than
          // rounded: 1234 becomes 123, then 1.23, printed as 1.23K; 9999 prints as 9.99K.
          retValue = ((Double)(iNumber / 10) / 100).ToString("F2", CultureInfo.InvariantCulture) + "K";
        }
        else if (iNumber < 100000)
        {
          // 12345 becomes 123, then 12.3, printed as 12.3K; 99999 prints as 99.9K.
          retValue = ((Double)(iNumber / 100) / 10).ToString("F1", CultureInfo.InvariantCulture) + "K";
        }
        else
        {
          // From 100000 up, only whole thousands are kept: 123456 prints as 123K.
          retValue = (iNumber / 1000).ToString("F0", CultureInfo.InvariantCulture) + "K";
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает признак непрочитанных сообщений и доступного обновления.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    public static bool UnreadMessagesCheck(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "UnreadMessagesCheck(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      bool retValue = false;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);
        
        // A newer last known version counts as pending unless the user has already answered for
        // that exact version. A null last version is never pending.
        if (iApplicationData.LastApplicationVersion != null && iApplicationData.LastApplicationVersion > CApplication.Version && iApplicationData.CurrentUser.LastApplicationVersionAskMe != iApplicationData.LastApplicationVersion)
          retValue = true;

        if (!retValue)
        {
          DateTime now = DateTime.UtcNow;
          // The scan runs under a lock on the message collection itself, so other code that locks
          // the same collection cannot change it meanwhile.
          lock (iApplicationData.CurrentUser.Messages)
          {
            foreach (SUserMessageData message in iApplicationData.CurrentUser.Messages.Values)
            {
              // A message counts when it is not suppressed, its UTC window contains now, and it
              // has never been shown; the first such message ends the scan.
              if (!message.DoNotAskMe)
              {
                if (message.BeginDate.ToUniversalTime() <= now && message.EndDate.ToUniversalTime() >= now)
                {
                  if (message.Shows.Count == 0)
                  {
                    retValue = true;
                    break;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Вычисляет количество непрочитанных сообщений и доступного обновления.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    public static int UnreadMessagesCountGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "UnreadMessagesCountGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      int retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Same conditions as UnreadMessagesCheck, but everything is counted: the pending version
        // plus every qualifying message. Example: a newer version and two unshown messages give 3.
        if (iApplicationData.LastApplicationVersion != null && iApplicationData.LastApplicationVersion > CApplication.Version && iApplicationData.CurrentUser.LastApplicationVersionAskMe != iApplicationData.LastApplicationVersion)
          ++retValue;

        DateTime now = DateTime.UtcNow;
        // The count takes the same lock on the message collection as the check does.
        lock (iApplicationData.CurrentUser.Messages)
        {
          foreach (SUserMessageData message in iApplicationData.CurrentUser.Messages.Values)
          {
            if (!message.DoNotAskMe)
            {
              if (message.BeginDate.ToUniversalTime() <= now && message.EndDate.ToUniversalTime() >= now)
              {
                if (message.Shows.Count == 0)
                  ++retValue;
              }
            }
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает доступную для анализа сумму ответов.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    public static long TotalAnswerCurrencyGet(SApplicationData iApplicationData, string iContentShortID)
    {
      const string THIS_METHOD_NAME = "TotalAnswerCurrencyGet(GarviViaCommonLogicDecl1.SApplicationData, System.String)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID } };

      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        long totalValue = 0;
        // Each session's answer rewards for this content are summed, then converted from the
        // session's currency version to the application's before being added, so sessions from
        // different versions add up in one unit. A session with no rewards for the content adds a
        // converted 0.
        foreach (SUserSessionData sessionData in iApplicationData.CurrentUser.Sessions.Values)
        {
          Int64 answerReward = 0;
          Dictionary<Guid, Int64> contentReward = null;
          if (sessionData.AnswersReward.TryGetValue(iContentShortID, out contentReward))
          {
            answerReward += contentReward.Values.Sum();
          }
          // A null application currency version is treated as 0.
          totalValue += CPolyglotCommonLogic.AnswerInternalCurrencyConvert(iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients, answerReward, sessionData.InternalCurrencyVersion, iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault());
        }

        retValue = totalValue;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает доступную для анализа сумму вознаграждений за просмотр рекламы.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    public static long TotalRewardVideoCurrencyGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "TotalRewardVideoCurrencyGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Public entry to the private balance computation, which CentralToolbarSettingsGet and
        // TotalCurrencyGet also use.
        retValue = InternalTotalRewardVideoCurrencyGet(iApplicationData);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает доступную для анализа сумму вознаграждений за просмотр рекламы.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    private static long InternalTotalRewardVideoCurrencyGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "InternalTotalRewardVideoCurrencyGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Balance = what the sessions earned minus the active purchases, all converted to the
        // application's currency version.
        long tempTotalValue = 0;
	      long totalValue2 = 0;

        // Sessions with no answer rewards and no reward video currency are skipped. The rest are
        // taken in begin order, although the sums do not depend on that order.
        foreach (SUserSessionData sessionData in iApplicationData.CurrentUser.Sessions.Values.Where(clsSession => clsSession.AnswersReward.Sum(clsReward => clsReward.Value.Values.Sum()) + clsSession.RewardVideoInternalCurrency > 0).OrderBy(clsSession => clsSession.BeginDate.ToUniversalTime()).ToList())
        {
          Int64 tempSessionValue = 0;
          Int64 tempSessionValue2 = 0;

	        // rewardVideoValue holds the session's answer rewards summed over all contents.
	        Int64 rewardVideoValue = sessionData.AnswersReward.Sum(clsReward => clsReward.Value.Values.Sum());
          // Sessions in currency version 0 count answer rewards and reward video currency
          // together; later versions count only reward video currency. Both are converted with the
          // reward video weights. Example: a version 0 session with 10 answer reward and 5 video
          // currency adds the conversion of 15.
          if (sessionData.InternalCurrencyVersion == 0)
          {
            tempSessionValue = RewardVideoInternalCurrencyConvert(iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients, rewardVideoValue + sessionData.RewardVideoInternalCurrency, sessionData.InternalCurrencyVersion, iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault());
          }
          else
          {
            tempSessionValue2 = RewardVideoInternalCurrencyConvert(iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients, sessionData.RewardVideoInternalCurrency, sessionData.InternalCurrencyVersion, iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault());
          }

          tempTotalValue += tempSessionValue;
          totalValue2 += tempSessionValue2;
        }

        Int64 totalValue3 = 0;
        // Only active purchases are converted from their own version and subtracted. A purchase
        // with a null sum subtracts 0.
        foreach (SUserPurchaseData purchase in iApplicationData.CurrentUser.Purchases.Values.Where(clsPurchase => clsPurchase.IsActive))
        {
          totalValue3 += RewardVideoInternalCurrencyConvert(iApplicationData.ApplicationVersionData.InternalCurrencyWeightCoefficients, purchase.InternalCurrencySum, purchase.InternalCurrencyVersion, iApplicationData.ApplicationVersionData.InternalCurrencyVersion.GetValueOrDefault());
        }

        // Nothing limits the result, so it is negative when purchases exceed earnings.
        retValue = tempTotalValue + totalValue2 - totalValue3;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Задает состояние слова словаря.
    /// </summary>
    /// <param name="iDictionaryWordMeaning">Слово словаря.</param>
    /// <param name="iDictionaryWordMeaningIns">Информация (в контексте экземпляра словаря) по слову словаря.</param>
    /// <param name="iDictionaryWordMeaningStatistics">Статистика пользователя по слову словаря.</param>
    public static void WordMeaningStateRefresh(SDictionaryWordMeaning iDictionaryWordMeaning, SDictionaryWordMeaningIns iDictionaryWordMeaningIns, SDictionaryWordMeaningStatistics iDictionaryWordMeaningStatistics)
    {
      const string THIS_METHOD_NAME = "WordMeaningStateRefresh(PGContentDataDecl1.SDictionaryWordMeaning, PGContentDataDecl1.SDictionaryWordMeaningIns, GarviViaCommonLogicDecl1.SDictionaryWordMeaningStatistics)";

      object[,] methodParameters = { { nameof(iDictionaryWordMeaning), iDictionaryWordMeaning }, { nameof(iDictionaryWordMeaningIns), iDictionaryWordMeaningIns }, { nameof(iDictionaryWordMeaningStatistics), iDictionaryWordMeaningStatistics } };

      IExceptionHandle exceptionHandle = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);
        
        // A training word is completed only when every trained form has statistics and has reached
        // the needed streak: all three directions for the main form, and translation to original
        // for the other forms. The first form that falls short sets InProcess and stops the loop.
        // A word with no mode keeps its state.
        if (iDictionaryWordMeaningStatistics.WorkMode == DictionaryWordMeaningWorkModesEnum.Train)
        {
          iDictionaryWordMeaningStatistics.State = LessonStatesEnum.Completed;
          foreach (SDictionaryWordFormIns wordForm in iDictionaryWordMeaningIns.WordForms)
          {
            if (wordForm.IsTrain)
            {
              SDictionaryWordFormStatistics wordFormStatistics = null;

              iDictionaryWordMeaningStatistics.WordForms.TryGetValue(wordForm.WordFormID.Value, out wordFormStatistics);

              if (wordFormStatistics == null) // Если хоть одной из формы еще нет в статистике.
              {
                iDictionaryWordMeaningStatistics.State = LessonStatesEnum.InProcess;
                break;
              }
              else
              {
                // Example with a needed streak of 2: main form streaks of 2, 2 and 1 leave the
                // word InProcess; 2, 2 and 2 keep it Completed as long as the other trained forms
                // reach 2 from translation to original.
                if (wordForm.WordFormID.Value == iDictionaryWordMeaning.MainForm.ID.Value) // Если основная форма.
                {
                  if (wordFormStatistics.OriginalToTranslationEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT || wordFormStatistics.TranslationToOriginalEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT || wordFormStatistics.TranslationToOriginalByLettersEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT)
                  {
                    iDictionaryWordMeaningStatistics.State = LessonStatesEnum.InProcess;
                    break;
                  }
                }
                else // Если не основная форма.
                {
                  if (wordFormStatistics.TranslationToOriginalEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT)
                  {
                    iDictionaryWordMeaningStatistics.State = LessonStatesEnum.InProcess;
                    break;
                  }
                }
              }
            }
          }
        }
        else if (iDictionaryWordMeaningStatistics.WorkMode == DictionaryWordMeaningWorkModesEnum.DontTrain)
        {
          // A word not in training becomes Completed as soon as any of its forms has a streak
          // above 0 in any direction; with no form statistics it stays InProcess.
          iDictionaryWordMeaningStatistics.State = LessonStatesEnum.InProcess;
          foreach (SDictionaryWordFormStatistics wordFormStatistics in iDictionaryWordMeaningStatistics.WordForms.Values)
          {
            if (wordFormStatistics.OriginalToTranslationEvveVosInARowCount + wordFormStatistics.TranslationToOriginalByLettersEvveVosInARowCount + wordFormStatistics.TranslationToOriginalEvveVosInARowCount > 0)
            {
              iDictionaryWordMeaningStatistics.State = LessonStatesEnum.Completed;
              break;
            }
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }
    }

    /// <summary>
    /// Подсчитывает состояние обучения для словаря.
    /// </summary>
    /// <param name="iDictionary">Информация по словарю.</param>
    /// <param name="iWordStatistics">Статистика пользователя по словам словаря.</param>
    public static LessonStatesEnum DictionaryLearnStateCalculate(SDictionary iDictionary, Dictionary<Guid, SDictionaryWordMeaningStatistics> iWordStatistics)
    {
      const string THIS_METHOD_NAME = "DictionaryLearnStateCalculate(PGContentDataDecl1.SDictionary, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SDictionaryWordMeaningStatistics>)";

      object[,] methodParameters = { { nameof(iDictionary), iDictionary }, { nameof(iWordStatistics), iWordStatistics } };

      IExceptionHandle exceptionHandle = null;
      LessonStatesEnum retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);
        
        // The result is NotStarted when no word has begun or the dictionary is empty, and
        // Completed only when every word is completed. It is InProcess when any word is in
        // process, or when completed and not started words are mixed, in either order.
        retValue = LessonStatesEnum.NotStarted;
        bool notStartedFound = false;
        foreach (SDictionaryWordMeaningIns LWordMeaningStatistic in iDictionary.WordMeanings.Values)
        {
          SDictionaryWordMeaningStatistics wordWMStatistic = null;

          // A word without statistics counts as not started.
          iWordStatistics.TryGetValue(LWordMeaningStatistic.WordMeaningID.Value, out wordWMStatistic);

          if (wordWMStatistic == null || wordWMStatistic.State == LessonStatesEnum.NotStarted)
          {
            notStartedFound = true;
            // The continue applies until a completed word has been seen. After one, a not started
            // word completes the mix, so InProcess is final.
            if (retValue != LessonStatesEnum.Completed)
              continue;

            retValue = LessonStatesEnum.InProcess;
            break;
          }
          else if (wordWMStatistic.State == LessonStatesEnum.InProcess)
          {
            // A word in process settles the result at once.
            retValue = LessonStatesEnum.InProcess;
            break;
          }
          else if (wordWMStatistic.State == LessonStatesEnum.Completed)
          {
            // A learned word after words not yet started leaves the dictionary in process.
            retValue = notStartedFound ? LessonStatesEnum.InProcess : LessonStatesEnum.Completed;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Подготавливает именованный набор данных, который необходимо вывести на экран для задания.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    /// <param name="iContentData">Информация по контенту, страницам урока и словарю.</param>
    /// <param name="iIsExam">Признак экзамена, на котором необходимо показать задание.</param>
    /// <param name="iHasLongTasks">Признак наличия длинных заданий в уроке, на котором необходимо показать задание.</param>
    /// <param name="iAnswerCheckResultShow">
    /// Признак того, надо ли показывать результат проверки ответа.
    /// Если есть основания считать что ответ пользователя ошибочен и задание не является экзаменационным то нужно 
    /// в соответствующем поле iReturn записать AnswerStatesEnum.Incorrect.
    /// </param>
    /// <param name="iTaskData">Информация по заданию.</param>
    /// <param name="iAnswerData">Информация по ответу на задание.</param>
    public static SAnswerSkinData UserAnswerDataGet(SApplicationData iApplicationData, SApplicationContentLessonsData iContentData, bool iIsExam, bool iHasLongTasks, bool iAnswerCheckResultShow, STask iTaskData, SUserAnswerData iAnswerData)
    {
      const string THIS_METHOD_NAME = "UserAnswerDataGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SApplicationContentLessonsData, System.Boolean, System.Boolean, System.Boolean, PGContentDataDecl1.STask, GarviViaCommonLogicDecl1.SUserAnswerData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentData), iContentData }, { nameof(iIsExam), iIsExam }, { nameof(iHasLongTasks), iHasLongTasks }, { nameof(iAnswerCheckResultShow), iAnswerCheckResultShow }, { nameof(iTaskData), iTaskData }, { nameof(iAnswerData), iAnswerData } };

      IExceptionHandle exceptionHandle = null;
      SAnswerSkinData retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // IsLongText only copies the flag the caller passes; it is not worked out from the task.
        retValue = new SAnswerSkinData();
        retValue.IsLongText = iHasLongTasks;
        retValue.AnswerText = String.Empty;

        // When results are to be shown, a grammar error or a word error marks the answer
        // Incorrect. When they are not, exams and unchecked tasks get Default and every other task
        // gets Correct.
        if (iAnswerCheckResultShow)
        {
          if (iAnswerData.GrammaticError || iAnswerData.WordError)
            retValue.AnswerCheck = AnswerStatesEnum.Incorrect;
          else
            retValue.AnswerCheck = AnswerStatesEnum.Correct;
        }
        else if (iIsExam || iTaskData.AnswerCheckType == QuestionAnswerCheckTypesEnum.NoCheck)
        {
          retValue.AnswerCheck = AnswerStatesEnum.Default;
        }
        else
        {
          retValue.AnswerCheck = AnswerStatesEnum.Correct;
        }

        // Both lists are sorted in place by Position, so the caller's task and answer objects are
        // reordered. The walk below depends on this order to pair non-fixed task elements with
        // answer elements.
        iTaskData.TaskElements.Sort(delegate (STaskElement iFirstValue, STaskElement iSecondValue)
        {
          return iFirstValue.Position.CompareTo(iSecondValue.Position);
        });

        iAnswerData.AnswerElements.Sort(delegate (SUserAnswerElementData iFirstValue, SUserAnswerElementData iSecondValue)
        {
          return iFirstValue.Position.CompareTo(iSecondValue.Position);
        });

        // These map each task element's Position to the first and last character index of its word
        // in AnswerText, so contractions can be applied to exact ranges afterwards.
        Dictionary<Int64, Int32> taskElementStartIndexPairs = new Dictionary<Int64, Int32>();
        Dictionary<Int64, Int32> taskElementStopIndexPairs = new Dictionary<Int64, Int32>();

        // answerElementIndex moves only on non-fixed elements: fixed elements take their word from
        // the task, and the others use up the next answer element.
        Int32 answerElementIndex = 0;
        for (Int32 taskElementIndex = 0; taskElementIndex <= iTaskData.TaskElements.Count - 1; taskElementIndex++)
        {
          STaskElement taskElement = iTaskData.TaskElements[taskElementIndex];
          Guid? wordFormID = null;

          if (taskElement.TaskElementAlgorithmType == TaskElementAlgorithmTypesEnum.GetFixed)
          {
            wordFormID = taskElement.WordFormID.Value;
          }
          else
          {
            if (answerElementIndex <= iAnswerData.AnswerElements.Count - 1)
            {
              wordFormID = iAnswerData.AnswerElements[answerElementIndex].WordFormID;
              ++answerElementIndex;
            }
            else
            {
              // When the answers run out, the text stops at the last filled element. A partly
              // answered task therefore shows only its beginning, without the ending punctuation.
              break;
            }
          }

          SWordForm wordForm;
          String word;
          // A word form ID missing from the content shows a placeholder text instead of failing.
          if (iContentData.ContentMainData.WordForms.TryGetValue(new SGuid(wordFormID.Value), out wordForm))
          {
            word = wordForm.Value;
          }
          else
          {
            word = "<WordFormID устарел>";
          }

          if (taskElement.TaskElementSuffix != null)
            word += taskElement.TaskElementSuffix;
          
          // Only the last task element gets the ending: the task's TaskEnd when set; otherwise a
          // question mark for a task tagged as a question, or a period unless the word already
          // ends with one.
          if (taskElementIndex == iTaskData.TaskElements.Count - 1)
          {
            if (iTaskData.TaskEnd == null)
            {
              TaskTypesEnum? taskType = null;
              STag taskTypeTag;
              if (iTaskData.Tags.TryGetValue(TagTypesEnum.TaskType, out taskTypeTag))
              {
                taskType = CConverter.StringValueConvert<TaskTypesEnum>(taskTypeTag.Value);
              }

              if (taskType != null && taskType.Value == TaskTypesEnum.Question)
                word += "?";
              else if (!word.EndsWith("."))
                word += ".";
            }
            else
              word += iTaskData.TaskEnd;
          }

          // Words are joined with one space. The leading space belongs to the word's range, so a
          // start index points at that space. Example: "I" then "am" gives the ranges 0 to 0 and 1
          // to 3, the second range covering " am".
          if (retValue.AnswerText.Length > 0)
            word = " " + word;

          // Add throws if two task elements share a Position.
          taskElementStartIndexPairs.Add(taskElement.Position, retValue.AnswerText.Length);
          taskElementStopIndexPairs.Add(taskElement.Position, retValue.AnswerText.Length + word.Length - 1);

          retValue.AnswerText += word;
        }

        // Contractions are applied only when the user has enabled them and some text was built.
        if (iApplicationData.CurrentUser.UseContraction && retValue.AnswerText.Length > 0)
        {
          //сортируем в обратном порядке
          iTaskData.Contractions.Sort(delegate (SContractionInstance iFirstValue, SContractionInstance iSecondValue)
          {
            // Sorted by first element in descending order, so replacements run from the end of the
            // text backwards. A replacement that shortens the text then cannot move the ranges of
            // the earlier contractions still to be applied.
            return -1 * iFirstValue.FirstElementIndex.CompareTo(iSecondValue.FirstElementIndex);
          });
          
          StringBuilder answerText = new StringBuilder(retValue.AnswerText);
          foreach (SContractionInstance contraction in iTaskData.Contractions)
          {
            // A contraction applies only when both its first and its last element were written.
            // StringBuilder.Replace searches only from the first element's start index to the last
            // element's end index.
            if (taskElementStartIndexPairs.ContainsKey(contraction.FirstElementIndex) && taskElementStopIndexPairs.ContainsKey(contraction.LastElementIndex))
            {
              answerText = answerText.Replace(contraction.Metadata.FullText, contraction.Metadata.ContractedText, taskElementStartIndexPairs[contraction.FirstElementIndex], taskElementStopIndexPairs[contraction.LastElementIndex] - taskElementStartIndexPairs[contraction.FirstElementIndex] + 1);
            }
          }
          retValue.AnswerText = answerText.ToString();
        }

        // Only the first character is upper-cased, using Char.ToUpper with the current culture.
        if (retValue.AnswerText.Length > 0)
          retValue.AnswerText = Char.ToUpper(retValue.AnswerText[0]).ToString() + retValue.AnswerText.Substring(1);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает текст вопроса к заданию.
    /// </summary>
    /// <param name="iIsExam">Если true то задание из экзамена.</param>
    /// <param name="iLessonID">ИД урока.</param>
    /// <param name="iTranslationLogics">Информация по логикам переводов заданий.</param>
    /// <param name="iTaskData">Информация по заданию.</param>
    /// <param name="iAnswerData">Информация по ответу на задание.</param>
    /// <param name="iApplicationData">Информация по приложению.</param>
    /// <param name="iContentData">Информация по набору страниц урока и словаря.</param>
    public static string QuestionTextGet(bool iIsExam, SGuid iLessonID, Dictionary<SGuid, ATranslationLogic> iTranslationLogics, STask iTaskData, SUserAnswerData iAnswerData, SApplicationData iApplicationData, SApplicationContentLessonsData iContentData)
    {
      const string THIS_METHOD_NAME = "QuestionTextGet(System.Boolean, AIPortableService2.SGuid, System.Collections.Generic.Dictionary<AIPortableService2.SGuid, GarviViaCommonLogic1.ATranslationLogic>, PGContentDataDecl1.STask, GarviViaCommonLogicDecl1.SUserAnswerData, GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SApplicationContentLessonsData)";

      object[,] methodParameters = { { nameof(iIsExam), iIsExam }, { nameof(iLessonID), iLessonID }, { nameof(iTranslationLogics), iTranslationLogics }, { nameof(iTaskData), iTaskData }, { nameof(iAnswerData), iAnswerData }, { nameof(iApplicationData), iApplicationData }, { nameof(iContentData), iContentData } };

      IExceptionHandle exceptionHandle = null;
      string retValue = null;
      // logic is declared outside the try so that the finally block can dispose of it after a
      // failure.
      ATranslationLogic logic = null;
      Exception finalizerException = null;
      CException methodException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Logics are cached in the caller's dictionary by translation logic ID. On a miss, the
        // class named in the content's logic info is created by name, initialized with the
        // application data and the content ID, and stored for later calls.
        if (!iTranslationLogics.TryGetValue(iTaskData.TranslationLogicID, out logic))
        {
          //just creation
          STranslationLogic logicInfo = iContentData.ContentMainData.TranslationLogics[iTaskData.TranslationLogicID];
          logic = CActivator.ObjectCreate<ATranslationLogic>(logicInfo.LogicAssemblyName, logicInfo.LogicClassName);
          STranslationLogicSettings settings = new STranslationLogicSettings();
          settings.ApplicationData = iApplicationData;
          settings.ContentShortID = iContentData.ContentMainData.ContentShortID;
          logic.Init(settings);

          iTranslationLogics.Add(iTaskData.TranslationLogicID, logic);
        }

        String translation;
        // Exams call ExamTaskTranslationGet without the lesson; lessons pass the lesson ID's Value
        // to TaskTranslationGet.
        if (iIsExam)
        {
          translation = logic.ExamTaskTranslationGet(iTaskData, iAnswerData);
        }
        else
        {
          translation = logic.TaskTranslationGet(iTaskData, iLessonID.Value, iAnswerData);
        }
        retValue = translation;
      }
      catch (Exception iException)
      {
        // Unlike the other methods, the exception is wrapped by MethodExceptionCreate and later
        // reported through AfterFinalizerProcess, with any failure of the cleanup kept separate in
        // finalizerException.
        methodException = CExceptionService.MethodExceptionCreate(exceptionHandle, iException);
      }
      finally
      {
        try
        {
          integralException = CExceptionService.CompositeExceptionOpen();
          // The logic is disposed only when the body failed; after success it stays alive for
          // reuse through the cache.
          if (methodException != null)
            CExceptionService.ObjectDispose(logic, true);
        }
        catch (Exception iException)
        {
          finalizerException = iException;
        }

        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, methodException, integralException, finalizerException, methodParameters);
      }
      return retValue;
    }

    /// <summary>
    /// Возвращает состояние экзамена (нумератор NavigatorItemStatesEnum).
    /// </summary>
    /// <param name="iExams">Коллекция экзаменов.</param>
    public static NavigatorItemStatesEnum ExamStateGet(Dictionary<SGuid, SUserExamData> iExams)
    {
      const string THIS_METHOD_NAME = "ExamStateGet(System.Collections.Generic.Dictionary<AIPortableService2.SGuid, GarviViaCommonLogicDecl1.SUserExamData>)";

      object[,] methodParameters = { { nameof(iExams), iExams } };

      IExceptionHandle exceptionHandle = null;
      NavigatorItemStatesEnum retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // No exams means NotPassed.
        if (iExams.Count == 0)
        {
          retValue = NavigatorItemStatesEnum.NotPassed;
        }
        else
        {
          List<SUserExamData> lessonRounds = iExams.Values.ToList();
          // Sorted by newest begin. The loop gives Passed when any exam has an end date and
          // InProcess only when none has, so the order does not change the result.
          lessonRounds.Sort(delegate(SUserExamData iFirstValue, SUserExamData iSecondValue)
          {
            return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime());
          });

          foreach (SUserExamData roundData in lessonRounds)
          {
            if (roundData.EndDate != null)
            {
              retValue = NavigatorItemStatesEnum.Passed;
              break;
            }
            else 
              retValue = NavigatorItemStatesEnum.InProcess;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Конвертирует тип пола из Polyglot_Common_Logic_1 в AI_Portable_TextToSpeech_1.
    /// </summary>
    /// <param name="iGenderType">Пол.</param>
    public static GenderTypesEnum GenderTypeConvert(TextToSpeechGenderTypesEnum iGenderType)
    {
      const string THIS_METHOD_NAME = "GenderTypeConvert(GarviViaCommonLogicDecl1.TextToSpeechGenderTypesEnum)";

      object[,] methodParameters = { { nameof(iGenderType), iGenderType } };

      IExceptionHandle exceptionHandle = null;
      GenderTypesEnum retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Only Male and Female are mapped; any other value throws, and the enum's zero value is
        // returned.
        switch (iGenderType)
        {
          case TextToSpeechGenderTypesEnum.Male:
            retValue = GenderTypesEnum.Male;
            break;
          case TextToSpeechGenderTypesEnum.Female:
            retValue = GenderTypesEnum.Female;
            break;
          default:
            CExceptionService.SystemExceptionThrow("Значение не поддерживается.", "Значение", iGenderType);
            break;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }
      return retValue;
    }

    /// <summary>
    /// Конвертирует тип языка из Polyglot_Common_Logic_1 в AI_Portable_TextToSpeech_1.
    /// </summary>
    /// <param name="iLanguageType">Язык.</param>
    public static LanguageTypesEnum LanguageTypeConvert(TextToSpeechLanguageTypesEnum iLanguageType)
    {
      const string THIS_METHOD_NAME = "LanguageTypeConvert(GarviViaCommonLogicDecl1.TextToSpeechLanguageTypesEnum)";

      object[,] methodParameters = { { nameof(iLanguageType), iLanguageType } };

      IExceptionHandle exceptionHandle = null;
      LanguageTypesEnum retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Each supported language is mapped to the member of the same name; an unlisted value
        // throws and leaves the zero value.
        switch (iLanguageType)
        {
          case TextToSpeechLanguageTypesEnum.English:
            retValue = LanguageTypesEnum.English;
            break;
          case TextToSpeechLanguageTypesEnum.Spanish:
	          retValue = LanguageTypesEnum.Spanish;
            break;
          case TextToSpeechLanguageTypesEnum.French:
            retValue = LanguageTypesEnum.French;
            break;
          case TextToSpeechLanguageTypesEnum.Italian:
	          retValue = LanguageTypesEnum.Italian;
            break;
          case TextToSpeechLanguageTypesEnum.German:
            retValue = LanguageTypesEnum.German;
            break;
          case TextToSpeechLanguageTypesEnum.Russian:
            retValue = LanguageTypesEnum.Russian;
            break;
          case TextToSpeechLanguageTypesEnum.Portuguese:
            retValue = LanguageTypesEnum.Portuguese;
            break;
          case TextToSpeechLanguageTypesEnum.Chinese:
            retValue = LanguageTypesEnum.Chinese;
            break;
          case TextToSpeechLanguageTypesEnum.Japanese:
            retValue = LanguageTypesEnum.Japanese;
            break;
          case TextToSpeechLanguageTypesEnum.Korean:
            retValue = LanguageTypesEnum.Korean;
            break;
          case TextToSpeechLanguageTypesEnum.Dutch:
            retValue = LanguageTypesEnum.Dutch;
            break;
          case TextToSpeechLanguageTypesEnum.Polish:
            retValue = LanguageTypesEnum.Polish;
            break;
          case TextToSpeechLanguageTypesEnum.Turkish:
            retValue = LanguageTypesEnum.Turkish;
            break;
          case TextToSpeechLanguageTypesEnum.Arabic:
            retValue = LanguageTypesEnum.Arabic;
            break;
          case TextToSpeechLanguageTypesEnum.Hindi:
            retValue = LanguageTypesEnum.Hindi;
            break;
          default:
            CExceptionService.SystemExceptionThrow("Значение не поддерживается.", "Значение", iLanguageType);
            break;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает настройки для модуля text to speech.
    /// </summary>
    public static STextToSpeechSettings TextToSpeechSettingsGet()
    {
      const string THIS_METHOD_NAME = "TextToSpeechSettingsGet()";

      object[,] methodParameters = null;

      IExceptionHandle exceptionHandle = null;
      STextToSpeechSettings retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Always a female voice, in the language given by the TEXTTOSPEECH_LANGUAGE constant.
        // methodParameters is null because the method takes no arguments.
        retValue = new STextToSpeechSettings();
        retValue.Gender = CPolyglotCommonLogic.GenderTypeConvert(TextToSpeechGenderTypesEnum.Female);
        retValue.Language = CPolyglotCommonLogic.LanguageTypeConvert(CPolyglotConst.TEXTTOSPEECH_LANGUAGE);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Получает ключ для базы Translation по оригинальному тексту с проверкой тегов.
    /// </summary>
    /// <param name="iOriginalText">Оригинальный текст без тегов.</param>
    /// <param name="iTags">Коллекция тегов.</param>
    public static String TaskTranslationKeyGet(String iOriginalText, Dictionary<TagTypesEnum, STag> iTags)
    {
      const string THIS_METHOD_NAME = "TaskTranslationKeyGet(System.String, System.Collections.Generic.Dictionary<PGContentDataDecl1.TagTypesEnum, PGContentDataDecl1.STag>)";

      object[,] methodParameters = { { nameof(iOriginalText), iOriginalText }, { nameof(iTags), iTags } };

      IExceptionHandle exceptionHandle = null;
      String retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        STag taskTypeTag;
        // The tags are only parsed, and the converted values are discarded; whatever those
        // conversions do, the key returned is the original text unchanged.
        if (iTags != null && iTags.TryGetValue(TagTypesEnum.TaskType, out taskTypeTag))
          CConverter.StringValueConvert<TaskTypesEnum>(taskTypeTag.Value);
  
        STag infinitiveVerbTypeTag;
        if (iTags != null && iTags.TryGetValue(TagTypesEnum.InfinitiveVerbType, out infinitiveVerbTypeTag))
        {
          // A value without a space has no second part, and reading arr[1] then throws.
          String[] arr = infinitiveVerbTypeTag.Value.Split(' ');
	        CConverter.StringValueConvert<TensesEnum>(arr[1]);
        }

        retValue = iOriginalText;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Получает ключ для базы Translation с добавлением смысла WordFormType (Существительное WordFormType.NOUN).
    /// </summary>
    /// <param name="iOriginalText">Оригинальный текст.</param>
    /// <param name="iWordFormType">Тип слова.</param>
    public static String TaskTranslationKeyGet(String iOriginalText, WordFormTypesEnum? iWordFormType)
    {
      const string THIS_METHOD_NAME = "TaskTranslationKeyGet(System.String, System.Nullable<PGContentDataDecl1.WordFormTypesEnum>)";

      object[,] methodParameters = { { nameof(iOriginalText), iOriginalText }, { nameof(iWordFormType), iWordFormType } };

      IExceptionHandle exceptionHandle = null;
      String retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        retValue = iOriginalText;
        // A word form type is added as a space followed by the enum member's name; a null type
        // leaves the text as it is.
        if (iWordFormType != null)
          retValue += " " + iWordFormType.Value.ToString();
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Осуществляет проверку задания и ответа на совпадение с исключениями выбора.
    /// </summary>
    /// <param name="iContentData">Данные по контенту.</param>
    /// <param name="iExclusions">Исключения.</param>
    /// <param name="iTask">Задание.</param>
    /// <param name="iUserAnswer">Ответ.</param>
    public static bool TaskExclusionCheck(SApplicationContentLessonsData iContentData, List<STaskExclusion> iExclusions, STask iTask, SUserAnswerData iUserAnswer)
    {
      const string THIS_METHOD_NAME = "TaskExclusionCheck(GarviViaCommonLogicDecl1.SApplicationContentLessonsData, System.Collections.Generic.List<PGContentDataDecl1.STaskExclusion>, PGContentDataDecl1.STask, GarviViaCommonLogicDecl1.SUserAnswerData)";

      object[,] methodParameters = { { nameof(iContentData), iContentData }, { nameof(iExclusions), iExclusions }, { nameof(iTask), iTask }, { nameof(iUserAnswer), iUserAnswer } };

      IExceptionHandle exceptionHandle = null;
      bool retValue = false;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        retValue = false;
        // An exclusion matches when every word it lists appears among the task's words. The first
        // match returns true, and extra task words do not matter.
        foreach (STaskExclusion exclusion in iExclusions)
        {
          // A fresh copy is made for each exclusion, so removals never change the exclusion
          // itself. List.Remove drops one occurrence per word found, so a word listed twice must
          // appear twice in the task.
          List<SGuid> exclusionWords = new List<SGuid>(exclusion.Words);

          foreach (STaskElement taskElement in iTask.TaskElements)
          {
            SGuid wordFormID;
            // Fixed elements carry their word form in the task. The others take it from the user's
            // answer under the element's ID, which must be present.
            if (taskElement.WordFormID != null) // из урока
              wordFormID = taskElement.WordFormID;
            else // ответ пользователя
              wordFormID = new SGuid(iUserAnswer.TaskElements[taskElement.ID].WordFormID);
            
            // Word forms are mapped to their word, so different forms of one word satisfy the same
            // listed word.
            SWord word = iContentData.ContentMainData.WordsByWordFormID[wordFormID];
            exclusionWords.Remove(word.ID);
          }

          // An exclusion that lists no words matches at once.
          if (exclusionWords.Count == 0)
          {
            retValue = true;
            break;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает строку для заголовка страницы урока.
    /// </summary>
    /// <param name="iLessonNumber">Номер урока.</param>
    public static string LessonPageCaptionGet(Int64 iLessonNumber)
    {
      const string THIS_METHOD_NAME = "LessonPageCaptionGet(System.Int64)";

      object[,] methodParameters = { { nameof(iLessonNumber), iLessonNumber } };

      IExceptionHandle exceptionHandle = null;
      string retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Pads to two digits by putting 0 in front and keeping the last two characters: 7 gives
        // 07, 12 stays 12, and 123 gives 23.
        String lessonNumber = "0" + iLessonNumber.ToString();
        lessonNumber = lessonNumber.Substring(lessonNumber.Length - 2, 2);

        retValue = CConstManager.PolyglotCommonLogic.LESSON_NAME + " " + lessonNumber;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Перемешивает элементы случайным образом.
    /// </summary>
    /// <param name="iRandom">object Random.</param>
    /// <param name="iElements">Элементы перемешивания.</param>
    public static List<T> RandomArrangeElementsGet<T>(Random iRandom, IEnumerable<T> iElements)
    {
      const string THIS_METHOD_NAME = "RandomArrangeElementsGet(System.Random, System.Collections.Generic.IEnumerable<T>)";

      object[,] methodParameters = { { nameof(iRandom), iRandom }, { nameof(iElements), iElements } };

      IExceptionHandle exceptionHandle = null;
      List<T> retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        retValue = new List<T>();

        // Each step picks a random remaining element, appends it and removes it. A copy is taken,
        // so the source sequence is left untouched. RemoveAt shifts the elements after it, so the
        // work grows with the square of the count.
        List<T> remainderElements = new List<T>(iElements);
        Int32 currentIndex = 0;
        while (remainderElements.Count > 0)
        {
          currentIndex = iRandom.Next(remainderElements.Count);
          retValue.Add(remainderElements[currentIndex]);

          remainderElements.RemoveAt(currentIndex);
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает значение оценки (от 1 до 15) за экзамен (нумератор GradesEnum).
    /// </summary>
    /// <param name="iTasksCount">Всего заданий в экзамене.</param>
    /// <param name="iGrammaticErrorsCount">Неправильных ответов с ошибками в грамматики.</param>
    /// <param name="iWordErrorsCount">Неправильных ответов с ошибками в словах.</param>
    public static GradesEnum ExamGradeGet(Int64 iTasksCount, Int64 iGrammaticErrorsCount, Int64 iWordErrorsCount)
    {
      const string THIS_METHOD_NAME = "ExamGradeGet(System.Int64, System.Int64, System.Int64)";

      object[,] methodParameters = { { nameof(iTasksCount), iTasksCount }, { nameof(iGrammaticErrorsCount), iGrammaticErrorsCount }, { nameof(iWordErrorsCount), iWordErrorsCount } };

      IExceptionHandle exceptionHandle = null;
      GradesEnum retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Public entry to the private grade computation.
        retValue = InternalExamGradeGet(iTasksCount, iGrammaticErrorsCount, iWordErrorsCount);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает значение оценки (от 1 до 15) за экзамен (нумератор GradesEnum).
    /// </summary>
    /// <param name="iTasksCount">Всего заданий в экзамене.</param>
    /// <param name="iGrammaticErrorsCount">Неправильных ответов с ошибками в грамматики.</param>
    /// <param name="iWordErrorsCount">Неправильных ответов с ошибками в словах.</param>
    private static  GradesEnum InternalExamGradeGet(Int64 iTasksCount, Int64 iGrammaticErrorsCount, Int64 iWordErrorsCount)
    {
      const string THIS_METHOD_NAME = "InternalExamGradeGet(System.Int64, System.Int64, System.Int64)";

      object[,] methodParameters = { { nameof(iTasksCount), iTasksCount }, { nameof(iGrammaticErrorsCount), iGrammaticErrorsCount }, { nameof(iWordErrorsCount), iWordErrorsCount } };

      IExceptionHandle exceptionHandle = null;
      GradesEnum retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        Double ratio;
        // Zero tasks gives a ratio of 0, which is grade One.
        if (iTasksCount == 0)
          ratio = 0;
        else
          ratio = Convert.ToDouble(iTasksCount - iGrammaticErrorsCount - iWordErrorsCount) / iTasksCount;

        // Five bands with strict greater-than: 8 correct of 10, a ratio of 0.8, is Four, and 9 of
        // 10 is Five. Errors are subtracted as given, so error counts larger than the task count
        // give a negative ratio and One.
        if (ratio > 0.8)
          retValue = GradesEnum.Five;
        else if (ratio > 0.6)
          retValue = GradesEnum.Four;
        else if (ratio > 0.4)
          retValue = GradesEnum.Three;
        else if (ratio > 0.2)
          retValue = GradesEnum.Two;
        else
          retValue = GradesEnum.One;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Объединяет всю информацию о статистиках всех раундов экзамена в объединяющий объект.
    /// </summary>
    /// <param name="iUserContentLessonsData">Информация по контенту.</param>
    public static SRTUserLessonStatisticsAggregation ExamStatisticsAggregate(SAppUserContentLessonsData iUserContentLessonsData)
    {
      const string THIS_METHOD_NAME = "ExamStatisticsAggregate(GarviViaCommonLogicDecl1.SAppUserContentLessonsData)";

      object[,] methodParameters = { { nameof(iUserContentLessonsData), iUserContentLessonsData } };

      IExceptionHandle exceptionHandle = null;
      SRTUserLessonStatisticsAggregation retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Если пришли некорректные данные, ничего не делаем.
        if (iUserContentLessonsData != null)
        {
          // Если нет экзаменов, то пользуемся информацией о статистике из xml-базы.
          if (iUserContentLessonsData.Exams.Count > 0)
          {
            // A new aggregation is built from the exams. Each exam's own statistics are preferred,
            // and the stored round with the same ID is the fallback.
            retValue = new SRTUserLessonStatisticsAggregation();

            Dictionary<SGuid, SRTUserLessonRoundStatistics> dbRoundStatisticsPairs = new Dictionary<SGuid, SRTUserLessonRoundStatistics>();

            if (iUserContentLessonsData.ExamAggregatedStatistics != null && iUserContentLessonsData.ExamAggregatedStatistics.Rounds.Count > 0)
            {
              foreach (SRTUserLessonRoundStatistics roundStatistics in iUserContentLessonsData.ExamAggregatedStatistics.Rounds)
              {
                // Add throws if the stored aggregation holds two rounds with the same ID.
                dbRoundStatisticsPairs.Add(roundStatistics.ID, roundStatistics);
              }
            }

            foreach (SUserExamData contentstats in iUserContentLessonsData.Exams.Values)
            {
              SRTUserLessonRoundStatistics curRoundStatistics = null;

              // An exam with statistics and at least one task is rebuilt from them.
              if (contentstats.Statistics != null && contentstats.Statistics.TasksCount != 0)     // если уроки с одинаковыми ID, то последний урок более актуальный (одинаковых статистик быть не должно)
              {
                curRoundStatistics = new SRTUserLessonRoundStatistics();
                curRoundStatistics.ID = new SGuid(contentstats.ID);
                curRoundStatistics.BeginDate = contentstats.BeginDate;
                curRoundStatistics.EndDate = contentstats.EndDate;
                curRoundStatistics.Duration = contentstats.Statistics.Duration;
                curRoundStatistics.GrammaticErrorsCount = contentstats.Statistics.GrammaticErrorsCount;
                curRoundStatistics.TasksCount = contentstats.Statistics.TasksCount;
                curRoundStatistics.WordErrorsCount = contentstats.Statistics.WordErrorsCount;
                // CurrentRate is the task count over 80: 60 tasks give 0.75.
                curRoundStatistics.CurrentRate = Convert.ToDouble(contentstats.Statistics.TasksCount) / 80;
              }
              else
                dbRoundStatisticsPairs.TryGetValue(new SGuid(contentstats.ID), out curRoundStatistics);

              // An exam with neither tasks of its own nor a stored round is left out.
              if (curRoundStatistics != null)
                retValue.Rounds.Add(curRoundStatistics);
            }
          }
          else
          {
            // With no exams, the stored aggregation is returned as it is, which may be null.
            retValue = iUserContentLessonsData.ExamAggregatedStatistics;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Объединяет всю информацию о статистиках всех раундов урока в объединяющий объект.
    /// </summary>
    /// <param name="iUserLessonData">Информация по уроку.</param>
    public static SRTUserLessonStatisticsAggregation LessonStatisticsAggregate(SUserLessonData iUserLessonData)
    {
      const string THIS_METHOD_NAME = "LessonStatisticsAggregate(GarviViaCommonLogicDecl1.SUserLessonData)";

      object[,] methodParameters = { { nameof(iUserLessonData), iUserLessonData } };

      IExceptionHandle exceptionHandle = null;
      SRTUserLessonStatisticsAggregation retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Если пришли некорректные данные, ничего не делаем.
        if (iUserLessonData != null)
        {
          // When the lesson already has an aggregation, that object itself is updated, with rounds
          // refreshed and added in place. Otherwise a new aggregation is created for the lesson
          // ID.
          retValue = iUserLessonData.AggregatedStatistics;
          if (retValue == null) // Если нет объединяющего объекта, создаем новый объект, для добавления в него статистики раундов.
          {
            retValue = new SRTUserLessonStatisticsAggregation();
            retValue.LessonID = new SGuid(iUserLessonData.LessonID);
          }
          if (iUserLessonData.DetailsData != null && iUserLessonData.DetailsData.LessonRounds.Count > 0)
          {
            foreach (SUserLessonRoundData clsRound in iUserLessonData.DetailsData.LessonRounds.Values)
            {
              // Rounds are matched by ID, so a round already in the aggregation is refreshed with
              // the current values rather than added twice.
              SRTUserLessonRoundStatistics roundStatistics = retValue.Rounds.FirstOrDefault(clsExistRound => clsExistRound.ID == clsRound.ID);
              if (roundStatistics == null)
              {
                roundStatistics = new SRTUserLessonRoundStatistics();
                roundStatistics.ID = new SGuid(clsRound.ID);
                retValue.Rounds.Add(roundStatistics);
              }
              roundStatistics.BeginDate = clsRound.BeginDate;
              roundStatistics.EndDate = clsRound.EndDate;
              // Statistics is read for every round, so each round needs one.
              roundStatistics.Duration = clsRound.Statistics.Duration;
              roundStatistics.GrammaticErrorsCount = clsRound.Statistics.GrammaticErrorsCount;
              roundStatistics.TasksCount = clsRound.Statistics.TasksCount;
              roundStatistics.WordErrorsCount = clsRound.Statistics.WordErrorsCount;
              // Example: a rate of 10 against a finish rate of 20 gives 0.5. Unlike
              // LessonProgressValueGet, a finished round is not forced to 1.
              roundStatistics.CurrentRate = Convert.ToDouble(clsRound.CurrentRate) / Convert.ToDouble(CPolyglotConst.LESSONROUND_FINISH_RATE);                    // Текущий процент выполнения
            }
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает строковое представление оценки (нумератор GradesEnum).
    /// </summary>
    /// <param name="iValue">Оценка.</param>
    public static String GradeGet(GradesEnum iValue)
    {
      const string THIS_METHOD_NAME = "GradeGet(GarviViaCommonLogicDecl1.GradesEnum)";

      object[,] methodParameters = { { nameof(iValue), iValue } };

      IExceptionHandle exceptionHandle = null;
      string retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // The grammar application type maps the fourteen listed grades to the letters A to F;
        // every other type prints the numeric grade with its plus or minus. Any value outside the
        // listed ones throws and returns null.
        if (CApplicationInfo.ApplicationType == ApplicationTypesEnum.PolyglotGrammar)
        {
          switch (iValue)
          {
            case GradesEnum.Five:
            case GradesEnum.FivePlus:
              retValue = "A";
              break;
            case GradesEnum.FiveMinus:
            case GradesEnum.FourPlus:
              retValue = "B";
              break;
            case GradesEnum.Four:
            case GradesEnum.FourMinus:
              retValue = "C";
              break;
            case GradesEnum.ThreePlus:
            case GradesEnum.Three:
            case GradesEnum.ThreeMinus:
              retValue = "D";
              break;
            case GradesEnum.TwoPlus:
            case GradesEnum.Two:
            case GradesEnum.TwoMinus:
              retValue = "E";
              break;
            case GradesEnum.OnePlus:
            case GradesEnum.One:
              retValue = "F";
              break;
            default:
              CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора GradesEnum.", "iValue", iValue);
              break;
          }
        }
        else
        {
          switch (iValue)
          {
            case GradesEnum.FivePlus:
              retValue = "5+";
              break;
            case GradesEnum.Five:
              retValue = "5";
              break;
            case GradesEnum.FiveMinus:
              retValue = "5-";
              break;
            case GradesEnum.FourPlus:
              retValue = "4+";
              break;
            case GradesEnum.Four:
              retValue = "4";
              break;
            case GradesEnum.FourMinus:
              retValue = "4-";
              break;
            case GradesEnum.ThreePlus:
              retValue = "3+";
              break;
            case GradesEnum.Three:
              retValue = "3";
              break;
            case GradesEnum.ThreeMinus:
              retValue = "3-";
              break;
            case GradesEnum.TwoPlus:
              retValue = "2+";
              break;
            case GradesEnum.Two:
              retValue = "2";
              break;
            case GradesEnum.TwoMinus:
              retValue = "2-";
              break;
            case GradesEnum.OnePlus:
              retValue = "1+";
              break;
            case GradesEnum.One:
              retValue = "1";
              break;
            default:
              CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора GradesEnum.", "iValue", iValue);
              break;
          }
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает значение оценки (от 1 до 15) для урока (нумератор GradesEnum).
    /// </summary>
    /// <param name="iTasksCount">Всего заданий в уроке.</param>
    /// <param name="iGrammaticErrorsCount">Неправильных ответов с ошибками в грамматики.</param>
    /// <param name="iWordErrorsCount">Неправильных ответов с ошибками в словах.</param>
    public static GradesEnum LessonGradeGet(Int64 iTasksCount, Int64 iGrammaticErrorsCount, Int64 iWordErrorsCount)
    {
      const string THIS_METHOD_NAME = "LessonGradeGet(System.Int64, System.Int64, System.Int64)";

      object[,] methodParameters = { { nameof(iTasksCount), iTasksCount }, { nameof(iGrammaticErrorsCount), iGrammaticErrorsCount }, { nameof(iWordErrorsCount), iWordErrorsCount } };

      IExceptionHandle exceptionHandle = null;
      GradesEnum retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        Double ratio;
        if (iTasksCount == 0)
          ratio = 0;
        else
          ratio = Convert.ToDouble(iTasksCount - iWordErrorsCount - iGrammaticErrorsCount) / iTasksCount;

        // Fourteen steps of 0.05, tested with greater-or-equal: 18 correct of 20 (0.9) is Five, 19
        // of 20 is FivePlus, and below 0.35 is One. Zero tasks gives One.
        if (ratio >= 0.95)
          retValue = GradesEnum.FivePlus;
        else if (ratio >= 0.9)
          retValue = GradesEnum.Five;
        else if (ratio >= 0.85)
          retValue = GradesEnum.FiveMinus;
        else if (ratio >= 0.8)
          retValue = GradesEnum.FourPlus;
        else if (ratio >= 0.75)
          retValue = GradesEnum.Four;
        else if (ratio >= 0.7)
          retValue = GradesEnum.FourMinus;
        else if (ratio >= 0.65)
          retValue = GradesEnum.ThreePlus;
        else if (ratio >= 0.6)
          retValue = GradesEnum.Three;
        else if (ratio >= 0.55)
          retValue = GradesEnum.ThreeMinus;
        else if (ratio >= 0.5)
          retValue = GradesEnum.TwoPlus;
        else if (ratio >= 0.45)
          retValue = GradesEnum.Two;
        else if (ratio >= 0.4)
          retValue = GradesEnum.TwoMinus;
        else if (ratio >= 0.35)
          retValue = GradesEnum.OnePlus;
        else
          retValue = GradesEnum.One;
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Возвращает значение оценки (от 0 до 5) для урока без разделения на отдельные обозначения(нумератор GradesEnum).
    /// </summary>
    /// <param name="iTasksCount">Всего заданий в уроке.</param>
    /// <param name="iGrammaticErrorsCount">Неправильных ответов с ошибками в грамматики.</param>
    /// <param name="iWordErrorsCount">Неправильных ответов с ошибками в словах.</param>
    public static String LessonGradeGet2(Int64 iTasksCount, Int64 iGrammaticErrorsCount, Int64 iWordErrorsCount)
    {
      const string THIS_METHOD_NAME = "LessonGradeGet2(System.Int64, System.Int64, System.Int64)";

      object[,] methodParameters = { { nameof(iTasksCount), iTasksCount }, { nameof(iGrammaticErrorsCount), iGrammaticErrorsCount }, { nameof(iWordErrorsCount), iWordErrorsCount } };

      IExceptionHandle exceptionHandle = null;
      string retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        Double ratio;
        if (iTasksCount == 0)
          ratio = 0;
        else
          ratio = 5 * Convert.ToDouble(iTasksCount - iWordErrorsCount - iGrammaticErrorsCount) / iTasksCount;
        // The correct share is scaled to the range 0 to 5 and printed with one decimal in
        // invariant culture: 18 correct of 20 gives 4.5, and zero tasks gives 0.0.
        retValue = ratio.ToString("F1", CultureInfo.InvariantCulture);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Выполняет инициализацию свойств объекта страницы руководства.
    /// </summary>
    /// <param name="iTagID">Якорная метка.</param>
    public static SWebContent ManualPageSettingsGet(String iTagID)
    {
      const string THIS_METHOD_NAME = "ManualPageSettingsGet(System.String)";

      object[,] methodParameters = { { nameof(iTagID), iTagID } };

      IExceptionHandle exceptionHandle = null;
      SWebContent retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // The standard content is built for the manual file first; then the start page's entry is
        // set to the installed file's data, read by the lower-cased path.
        retValue = CPolyglotCommonLogic.InternalHtmlContentFill(CConstManager.ManualPageConst.MANUAL_FOLDER + "manual.html", iTagID);
        // The manual is an installed file, served to the view by its own name (as the privacy page).
        retValue.StaticRelatedFiles[retValue.StartPage] = CFileSystem.FileDataRead(StorageTypesEnum.Installed, retValue.StartPage);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Заполняет информацию о веб-странице, которая будет показана на экране.
    /// </summary>
    /// <param name="iMainPage">Основной файл, содержащий данные о странице, указанный в HREF ссылки а не в выводимом пользователю тексте.</param>
    /// <param name="iTagID">Якорная метка.</param>
    public static SWebContent HtmlContentFill(String iMainPage, String iTagID)
    {
      const string THIS_METHOD_NAME = "HtmlContentFill(System.String, System.String)";

      object[,] methodParameters = { { nameof(iMainPage), iMainPage }, { nameof(iTagID), iTagID } };

      IExceptionHandle exceptionHandle = null;
      SWebContent retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        retValue = CPolyglotCommonLogic.InternalHtmlContentFill(iMainPage, iTagID);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Заполняет информацию о веб-странице, которая будет показана на экране.
    /// </summary>
    /// <param name="iMainPage">Основной файл, содержащий данные о странице, указанный в HREF ссылки а не в выводимом пользователю тексте.</param>
    /// <param name="iTagID">Якорная метка.</param>
    private static SWebContent InternalHtmlContentFill(String iMainPage, String iTagID)
    {
      const string THIS_METHOD_NAME = "InternalHtmlContentFill(System.String, System.String)";

      object[,] methodParameters = { { nameof(iMainPage), iMainPage }, { nameof(iTagID), iTagID } };

      IExceptionHandle exceptionHandle = null;
      SWebContent retValue = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        retValue = new SWebContent();
        // The start page is lower-cased with invariant rules, so later lookups by StartPage use
        // the lower-cased name.
        retValue.StartPage = iMainPage.ToLower(CultureInfo.InvariantCulture);
        retValue.Anchor = iTagID;

        // Every application resource is copied into the related files under its own key.
        foreach (String resourceFile in CApplicationInfo.Resources.Keys)
        {
          retValue.StaticRelatedFiles.Add(resourceFile, CApplicationInfo.Resources[resourceFile]);
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BLNotSave, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Returns the ad mode of the current purchase state: RewardAd (the free version: ads, reward
    /// videos and the internal currency) while the store licence holds a product that is not bought;
    /// WithoutAd once every product of the licence is bought and active.
    /// </summary>
    public static AdModesEnum AdModeGet()
    {
      const string THIS_METHOD_NAME = "AdModeGet()";

      object[,] methodParameters = null;

      IExceptionHandle exceptionHandle = null;
      // RewardAd is the default and is also the result whenever the body fails.
      AdModesEnum retValue = AdModesEnum.RewardAd;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        retValue = AdModesEnum.RewardAd;
        // No store yet, or it has not answered (no products): the free version.
        if (CApplicationService.Current != null && CApplicationService.Current.Store != null)
        {
          // LicenseInfoGet is called once. A licence with no products stays RewardAd: All() is
          // true on an empty list, and the Count check rules that case out.
          SApplicationLicenseInfo licenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
          // A product counts as bought with a purchase date and access not revoked (as in CLicenseLogic).
          if (licenseInfo.Products.Count > 0 && licenseInfo.Products.Values.All(product => product.PurchaseDate != null && (product.IsActive == null || product.IsActive.Value)))
            retValue = AdModesEnum.WithoutAd;
        }
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Returns the user's internal currency balance (earned minus spent on purchases).
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    public static long TotalCurrencyGet(SApplicationData iApplicationData)
    {
      const string THIS_METHOD_NAME = "TotalCurrencyGet(GarviViaCommonLogicDecl1.SApplicationData)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData } };

      IExceptionHandle exceptionHandle = null;
      long retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Same balance as TotalRewardVideoCurrencyGet, through the same private computation.
        retValue = InternalTotalRewardVideoCurrencyGet(iApplicationData);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Returns the progress (0 to 1) of the dictionary page task, with the word meanings of the content.
    /// </summary>
    /// <param name="iApplicationData">Локальная информация по приложению.</param>
    /// <param name="iContentShortID">Краткий ИД контента.</param>
    /// <param name="iDictionaryData">Информация по словарю.</param>
    /// <param name="iDictionaryWorkMode">Режим работы пользователя со словарем.</param>
    /// <param name="iUserAnswers">Информация по ответам пользователя.</param>
    /// <param name="iUserWordMeaningStatistics">Статистика пользователя по словам словаря.</param>
    public static double DictionaryPage3ProgressValueCalculate(SApplicationData iApplicationData, string iContentShortID, SDictionary iDictionaryData, DictionaryPage3WorkModesEnum iDictionaryWorkMode, Dictionary<Guid, SUserDictionaryAnswerData> iUserAnswers, Dictionary<Guid, SDictionaryWordMeaningStatistics> iUserWordMeaningStatistics)
    {
      const string THIS_METHOD_NAME = "DictionaryPage3ProgressValueCalculate(GarviViaCommonLogicDecl1.SApplicationData, System.String, PGContentDataDecl1.SDictionary, GarviViaCommonLogicDecl1.DictionaryPage3WorkModesEnum, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SUserDictionaryAnswerData>, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SDictionaryWordMeaningStatistics>)";

      object[,] methodParameters = { { nameof(iApplicationData), iApplicationData }, { nameof(iContentShortID), iContentShortID }, { nameof(iDictionaryData), iDictionaryData }, { nameof(iDictionaryWorkMode), iDictionaryWorkMode }, { nameof(iUserAnswers), iUserAnswers }, { nameof(iUserWordMeaningStatistics), iUserWordMeaningStatistics } };

      IExceptionHandle exceptionHandle = null;
      double retValue = 0;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Supplies the content's word meanings from the application data. The content is looked up
        // by indexer, so an unknown content ID yields 0.
        retValue = DictionaryPage3ProgressPercentValueCalculate(iApplicationData.ContentLessons[iContentShortID].DictionaryWordMeanings, iDictionaryData, iDictionaryWorkMode, iUserAnswers, iUserWordMeaningStatistics);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }

      return retValue;
    }

    /// <summary>
    /// Position of a control in its container: CControlSizeLogic.ControlPositionGet.
    /// </summary>
    public static SRect ControlPositionGet(double iLeft, double iTop, double iWidth, double iHeight, SControlOffsets iControlOffsets, IControlSizeLogic iControlSizeLogic)
    {
      // Forwards directly, without the exception wrapper, so any exception reaches the caller
      // unchanged; the size methods below do the same.
      return CControlSizeLogic.ControlPositionGet(iLeft, iTop, iWidth, iHeight, iControlOffsets, iControlSizeLogic);
    }

    /// <summary>
    /// Minimum width of a control with its offsets: CControlSizeLogic.ControlMinWidthGet.
    /// </summary>
    public static double ControlMinWidthGet(double iControlMinWidth, SControlOffsets iControlOffsets)
    {
      return CControlSizeLogic.ControlMinWidthGet(iControlMinWidth, iControlOffsets);
    }

    /// <summary>
    /// Minimum width of a control, taken from the control itself, with its offsets: CControlSizeLogic.ControlMinWidthGet.
    /// </summary>
    public static double ControlMinWidthGet(IControlSizeLogic iControl, SControlOffsets iControlOffsets)
    {
      return CControlSizeLogic.ControlMinWidthGet(iControl, iControlOffsets);
    }

    /// <summary>
    /// Minimum height of a control with its offsets: CControlSizeLogic.ControlMinHeightGet.
    /// </summary>
    public static double ControlMinHeightGet(double iControlMinHeight, SControlOffsets iControlOffsets)
    {
      return CControlSizeLogic.ControlMinHeightGet(iControlMinHeight, iControlOffsets);
    }

    /// <summary>
    /// Shows a message box with an Ok button in the skin the calling page's skin manager names.
    /// </summary>
    /// <param name="iSkinManager">Менеджер скинов диалогового окна.</param>
    /// <param name="iCaption">Заголовок.</param>
    /// <param name="iMessage">Текст.</param>
    /// <param name="iMessageBoxType">Тип диалогового окна.</param>
    /// <param name="iUserData">Данные, возвращаемые вместе с ответом пользователя.</param>
    public static void OneButtonMessageBoxShow(SDynamicReference iSkinManager, String iCaption, String iMessage, MessageBoxTypesEnum iMessageBoxType = MessageBoxTypesEnum.Common, Object iUserData = null)
    {
      const string THIS_METHOD_NAME = "OneButtonMessageBoxShow(AIPortableService2.SDynamicReference, System.String, System.String, AIPortableService2.MessageBoxTypesEnum, System.Object)";

      object[,] methodParameters = { { nameof(iSkinManager), iSkinManager }, { nameof(iCaption), iCaption }, { nameof(iMessage), iMessage }, { nameof(iMessageBoxType), iMessageBoxType }, { nameof(iUserData), iUserData } };

      IExceptionHandle exceptionHandle = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Adds the exception wrapper around the provider call and passes the skin manager last, so
        // the box takes the calling page's skin.
        CMessageBoxProvider.InternalOneButtonMessageBoxShow(iCaption, iMessage, iMessageBoxType, iUserData, null, iSkinManager);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }
    }

    /// <summary>
    /// Shows a message box with Cancel and Ok buttons in the skin the calling page's skin manager names.
    /// </summary>
    /// <param name="iSkinManager">Менеджер скинов диалогового окна.</param>
    /// <param name="iCaption">Заголовок.</param>
    /// <param name="iMessage">Текст.</param>
    /// <param name="iMessageBoxType">Тип диалогового окна.</param>
    /// <param name="iUserData">Данные, возвращаемые вместе с ответом пользователя.</param>
    public static void TwoButtonMessageBoxShow(SDynamicReference iSkinManager, String iCaption, String iMessage, MessageBoxTypesEnum iMessageBoxType, Object iUserData)
    {
      const string THIS_METHOD_NAME = "TwoButtonMessageBoxShow(AIPortableService2.SDynamicReference, System.String, System.String, AIPortableService2.MessageBoxTypesEnum, System.Object)";

      object[,] methodParameters = { { nameof(iSkinManager), iSkinManager }, { nameof(iCaption), iCaption }, { nameof(iMessage), iMessage }, { nameof(iMessageBoxType), iMessageBoxType }, { nameof(iUserData), iUserData } };

      IExceptionHandle exceptionHandle = null;
      Exception bodyException = null;
      CException integralException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, typeof(CPolyglotCommonLogic), THIS_METHOD_NAME, ref integralException);

        // Same wrapping as OneButtonMessageBoxShow, but for the two-button box, and here the type
        // and the user data have no defaults.
        CMessageBoxProvider.InternalTwoButtonMessageBoxShow(iCaption, iMessage, iMessageBoxType, iUserData, null, iSkinManager);
      }
      catch (Exception iException)
      {
        bodyException = iException;
      }
      finally
      {
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BL, exceptionHandle, bodyException, integralException, methodParameters, null);
      }
    }

    /// <summary>
    /// CMessageBoxProvider.TextToSpeechUnavailableMessageShow in the calling page's message box skin.
    /// </summary>
    /// <param name="iSkinManager">Менеджер скинов диалогового окна.</param>
    /// <param name="iUserData">Данные, возвращаемые вместе с ответом пользователя.</param>
    public static void TextToSpeechUnavailableMessageShow(SDynamicReference iSkinManager, Object iUserData)
    {
      // Unwrapped forwarding: the arguments are reordered for the provider, with the user data
      // first and the skin manager last, and exceptions go straight to the caller.
      CMessageBoxProvider.TextToSpeechUnavailableMessageShow(iUserData, iSkinManager);
    }

    /// <summary>
    /// CMessageBoxProvider.CriticalVersionUpdateMessagePageShow in the calling page's message box skin.
    /// </summary>
    public static void CriticalVersionUpdateMessagePageShow(SDynamicReference iSkinManager, SApplicationData iApplicationData)
    {
      // Unwrapped forwarding with the application data first and the skin manager last.
      CMessageBoxProvider.CriticalVersionUpdateMessagePageShow(iApplicationData, iSkinManager);
    }

    /// <summary>
    /// CMessageBoxProvider.OldestVersionUpdateMessagePageShow in the calling page's message box skin.
    /// </summary>
    public static void OldestVersionUpdateMessagePageShow(SDynamicReference iSkinManager, SApplicationData iApplicationData)
    {
      // Unwrapped forwarding with the application data first and the skin manager last.
      CMessageBoxProvider.OldestVersionUpdateMessagePageShow(iApplicationData, iSkinManager);
    }

    /// <summary>
    /// CMessageBoxProvider.UpdateMessagePageShow in the calling page's message box skin.
    /// </summary>
    public static void UpdateMessagePageShow(SDynamicReference iSkinManager, SApplicationData iApplicationData)
    {
      // Unwrapped forwarding with the application data first and the skin manager last.
      CMessageBoxProvider.UpdateMessagePageShow(iApplicationData, iSkinManager);
    }

    /// <summary>
    /// CMessageBoxProvider.MessagePageShow in the calling page's message box skin.
    /// </summary>
    public static void MessagePageShow(SDynamicReference iSkinManager, SUserMessageData iMessage)
    {
      // Unwrapped forwarding with the message first and the skin manager last.
      CMessageBoxProvider.MessagePageShow(iMessage, iSkinManager);
    }

    #endregion
  }
}
