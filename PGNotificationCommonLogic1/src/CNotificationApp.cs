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
    /// the cast. Sets up what the app's start sets up before the logic runs: runtime mode,
    /// application type and runtime type (CPolyglotConst reads them), then the texts.
    /// </summary>
    void INotificationApplication.SettingsApply(object iApplicationSettings)
    {
      SNotificationApplicationSettings clsApplicationSettings = (SNotificationApplicationSettings)iApplicationSettings;

      CApplication.RuntimeMode = clsApplicationSettings.RuntimeMode;

      CApplicationInfo.ApplicationType = clsApplicationSettings.PolyglotApplicationType;

      CExceptionService.RuntimeTypeSet(RuntimeTypesEnum.Android);

      // Application types with no text set of their own (Italian, RuGramma, RussianAsForeign) use
      // the general set. En1632, the app with the course tree, is the En16 app.
      LocalizationConstApplicationTypesEnum eConstApplicationType = LocalizationConstApplicationTypesEnum.None;

      if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.Polyglot16Russian ||
          clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.En1632)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.En16ru;
      }
      else if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.Polyglot16Ukrainian)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.En16ua;
      }
      else if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.Polyglot16Spanish)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.En16sp;
      }
      else if (clsApplicationSettings.PolyglotApplicationType == GarviViaCommonLogicDecl1.ApplicationTypesEnum.Polyglot32Russian)
      {
        eConstApplicationType = LocalizationConstApplicationTypesEnum.En32ru;
      }

      // Runs last so the constants load with the language and application type set above.
      CConstManager.Init(clsApplicationSettings.Language, RuntimeTypesEnum.Android, eConstApplicationType);
    }
  }
}
