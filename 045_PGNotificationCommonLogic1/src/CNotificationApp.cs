using System;

using GalroRio;
using AIPortableApplicationService1;
using Xamarin.Forms;
using AIPortableService2;

using PGLocalizationConstManager1;
using GarviViaCommonLogic1;


namespace PGNotificationCommonLogic1
{
  /// <summary>
  /// Application host for the notification process; implements IApplication with no-op or null
  /// members, so callers must not rely on its content manager, store, app ID or memory info.
  /// </summary>
  public class CNotificationApp : Application, IApplication, INotificationApplication
  {
    public CNotificationApp() : base()
    {
    }

    /// <summary>
    /// Reports the current time on every read rather than a fixed launch moment, so two reads never
    /// match.
    /// </summary>
    DateTime IApplication.LaunchTimestamp
    {
      get { return DateTime.Now; }
    }

    AFrameContentManager IApplication.ContentManagerCreate()
    {
      return null;
    }

    object IApplication.MemoryUsageInfoGet()
    {
      return null;
    }

    void IApplication.Restart()
    {
    }

    string IApplication.StoreAppIDGet()
    {
      return null;
    }

    APlatformSpecificStore IApplication.StoreCreate()
    {
      return null;
    }

    void IApplication.SuspendingComplete(BackgroudTaskCompletedReasonsEnum iReason, TimeSpan iDuration)
    {
    }

    /// <summary>
    /// The settings object must be an SNotificationApplicationSettings; any other type throws on
    /// the cast.
    /// </summary>
    void INotificationApplication.SettingsApply(object iApplicationSettings)
    {
      SNotificationApplicationSettings clsApplicationSettings = (SNotificationApplicationSettings)iApplicationSettings;

      CApplication.RuntimeMode = clsApplicationSettings.RuntimeMode;

      CApplicationInfo.ApplicationType = clsApplicationSettings.PolyglotApplicationType;

      CExceptionService.RuntimeTypeSet(RuntimeTypesEnum.Mobile);

      // Application types not matched below fall back to the general LocalizationConst set.
      LocalizationConstApplicationTypesEnum eConstApplicationType = LocalizationConstApplicationTypesEnum.LocalizationConst;

      if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.PolyglotPlayerService)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.PolyglotPlayerService;
      }
      else if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.PlayerLocationService)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.PlayerLocationService;
      }
      else if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.Player)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.Player;
      }
      else if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.PolyglotProcessingService)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.PolyglotProcessingService;
      }

      // Runs last so the constants load with the language and application type set above.
      CConstManager.Init(clsApplicationSettings.Language, RuntimeTypesEnum.Mobile, eConstApplicationType);
    }
  }
}
