/*
 * Maps each IconTypesEnum value, with an optional IconStatesEnum, to an SSvgSettings for one SVG
 * of the Skin02 set. As in the Skin03 provider, the static constructor registers this assembly
 * with XamSvg before first use, so the res: paths can be resolved. Both public SvgSettingsGet
 * overloads delegate to InternalSvgSettingsGet; the one without a state passes null. The internal
 * switch sets the file stem and, for some icons, an alignment or a colour mapping from
 * CColorProvider. The stem is then wrapped into the full resource path. Exceptions are caught at
 * both levels and never reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GalroRio;
using AIPortableService2;
using XamSvg.Shared;

namespace PGPortableUISettingsProvider2
{
  public static class CGraphicProvider
  {
    /// <summary>
    /// Creates the resource list if it is still null and adds this assembly only when it is absent,
    /// so it is listed once no matter how many classes register it.
    /// </summary>
    static CGraphicProvider()
    {
      if (Config.ResourceAssemblies == null)
      {
        Config.ResourceAssemblies = new List<Assembly>();
      }
      Assembly assembly = System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(CGraphicProvider)).Assembly;
      if (!Config.ResourceAssemblies.Contains(assembly))
      {
        Config.ResourceAssemblies.Add(assembly);
      }
    }
    /// <summary>
    /// iState matters only for the icons whose case calls the two-argument
    /// CColorProvider.SvgColorMappingGet. For every other icon it is ignored.
    /// </summary>
    public static SSvgSettings SvgSettingsGet(IconTypesEnum iIconType, IconStatesEnum? iState)
    {
      SSvgSettings Result = default(SSvgSettings);
      try
      {
        Result = InternalSvgSettingsGet(iIconType, iState);
      }
      catch (Exception exc)
      {
      }
      return Result;
    }
    /// <summary>
    /// Equivalent to the other overload with a null state. For the state-dependent icons, that null
    /// is passed on to CColorProvider unchanged.
    /// </summary>
    public static SSvgSettings SvgSettingsGet(IconTypesEnum iIconType)
    {
      SSvgSettings Result = default(SSvgSettings);
      try
      {
        Result = InternalSvgSettingsGet(iIconType, null);
      }
      catch (Exception exc)
      {
      }
      return Result;
    }
    /// <summary>
    /// Works in two stages: the switch chooses the stem and any extras, and then the stem gets the
    /// Skin02 prefix and the .svg suffix. Example: ArrowBack_2 sets the stem Arrow_back_2 and a
    /// mapping from the one-argument CColorProvider call, giving
    /// res:PGPortableUISettingsProvider2.Icons.Skin02.Arrow_back_2.svg. Icons without a colour step
    /// keep the ColorMapping that the SSvgSettings constructor leaves. This differs from Skin03,
    /// which always assigns an empty dictionary.
    /// </summary>
    private static SSvgSettings InternalSvgSettingsGet(IconTypesEnum iIconType, IconStatesEnum? iState)
    {
      SSvgSettings Result = default(SSvgSettings);
      try
      {
        Result = new SSvgSettings();
        switch (iIconType)
        {
          // Home maps to the Angle_arrow_back file. The stem is chosen per enum value, not by any
          // naming rule, so each stem must be checked against the embedded file names.
          case IconTypesEnum.Home:
            Result.ResourceName = "Angle_arrow_back";
            break;
          case IconTypesEnum.AngleArrowForward:
            Result.ResourceName = "Angle_arrow_forward";
            // This mapping comes from the one-argument CColorProvider call, which receives the
            // icon type alone. The same holds for Pencil, Tip, AngleArrowForward_2, ArrowBack_2
            // and ArrowForward_2.
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType);
            break;
          case IconTypesEnum.LessonList:
            Result.ResourceName = "LessonList";
            break;
          case IconTypesEnum.Settings:
            Result.ResourceName = "Settings";
            break;
          case IconTypesEnum.CabinetNotAuthorized:
            Result.ResourceName = "личный кабинет не авторизованный пользователь";
            break;
          case IconTypesEnum.CabinetAuthorized:
            Result.ResourceName = "личный кабинет авторизованный пользователь";
            break;
          case IconTypesEnum.CabinetHasMessages:
            Result.ResourceName = "личный кабинет уведомление";
            break;
          case IconTypesEnum.Pencil:
            Result.ResourceName = "Экзамен для списка уроков 3";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType);
            break;
          case IconTypesEnum.Tip:
            Result.ResourceName = "подсказка слова";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType);
            break;
          case IconTypesEnum.BigSpeaker:
            Result.ResourceName = "Big_speaker";
            break;
          case IconTypesEnum.ArrowBack:
            Result.ResourceName = "Arrow_back";
            break;
          case IconTypesEnum.ArrowForward:
            Result.ResourceName = "Arrow_forward";
            break;
          case IconTypesEnum.LightBulb:
            Result.ResourceName = "LightBulb";
            break;
          case IconTypesEnum.Synopsis:
            Result.ResourceName = "Конспект3 для тулбара";
            break;
          case IconTypesEnum.Backspace:
            Result.ResourceName = "Backspace";
            break;
          case IconTypesEnum.Synopsis_1:
            Result.ResourceName = "Конспект 3";
            // The two-argument call also passes iState along. This applies to Synopsis_1,
            // Dictionary, Lesson, Statistics, Exam, Message, Synopsis_2, OpenedMessage and
            // ClosedMessage. Because ResourceName is set first, a throw inside CColorProvider
            // leaves Result with the bare stem, since the catch skips the prefix step.
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.Dictionary:
            Result.ResourceName = "Словарь3";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.Lesson:
            Result.ResourceName = "Упражнения3";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.Statistics:
            Result.ResourceName = "Статистика3";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.Exam:
            Result.ResourceName = "Начать экзамен3";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.Message:
            Result.ResourceName = "Уведомление прочитанное";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.SwitchOn:
            Result.ResourceName = "SwitchOn";
            break;
          case IconTypesEnum.SwitchOff:
            Result.ResourceName = "SwitchOff";
            break;
          // SignOut uses the Exit file, while IconTypesEnum.Exit below uses Exit_2, so the two
          // values do not share a file.
          case IconTypesEnum.SignOut:
            Result.ResourceName = "Exit";
            break;
          case IconTypesEnum.GoogleSmallLogo:
            Result.ResourceName = "Google2";
            break;
          case IconTypesEnum.FacebookSmallLogo:
            Result.ResourceName = "Facebook2";
            break;
          case IconTypesEnum.MailRuSmallLogo:
            Result.ResourceName = "Mail2";
            break;
          case IconTypesEnum.MicrosoftSmallLogo:
            Result.ResourceName = "Microsoft2";
            break;
          case IconTypesEnum.OdnoklassnikiSmallLogo:
            Result.ResourceName = "Одноклассники2";
            break;
          case IconTypesEnum.VKontakteSmallLogo:
            // The small VKontakte logo uses the stem VK, without the 2 suffix that the other small
            // logos carry.
            Result.ResourceName = "VK";
            break;
          case IconTypesEnum.YandexSmallLogo:
            Result.ResourceName = "Яндекс2";
            break;
          case IconTypesEnum.WithServerSync:
            Result.ResourceName = "Синхронизация";
            break;
          case IconTypesEnum.WithServerSyncError:
            Result.ResourceName = "Синхронизация ошибка";
            break;
          case IconTypesEnum.WithServerSyncProcess:
            Result.ResourceName = "Синхронизация нажата";
            break;
          case IconTypesEnum.Test:
            Result.ResourceName = "test";
            break;
          case IconTypesEnum.GradeStar:
            Result.ResourceName = "GradeStar";
            break;
          case IconTypesEnum.WordCardStar:
            Result.ResourceName = "WordCardStar";
            break;
          case IconTypesEnum.Indicator1Active:
            Result.ResourceName = "Indicator1_active";
            break;
          case IconTypesEnum.Indicator2Active:
            Result.ResourceName = "Indicator2_active";
            break;
          case IconTypesEnum.Indicator3Active:
            Result.ResourceName = "Indicator3_active";
            break;
          case IconTypesEnum.Indicator1Inactive:
            Result.ResourceName = "Indicator1_inactive";
            break;
          case IconTypesEnum.Indicator2Inactive:
            Result.ResourceName = "Indicator2_inactive";
            break;
          case IconTypesEnum.Indicator3Inactive:
            Result.ResourceName = "Indicator3_inactive";
            break;
          // Alignment is set only in the cases that assign XAlign: Left for Home_2 and
          // Backspace_2, and Right for AngleArrowForward_2, RewardedVideo, LockOpened,
          // LockOpened_2 and Exit. The rest keep the constructor's value.
          case IconTypesEnum.Home_2:
            Result.ResourceName = "Angle_arrow_back_2";
            Result.XAlign = AlignmentsEnum.Left;
            break;
          case IconTypesEnum.AngleArrowForward_2:
            Result.ResourceName = "Angle_arrow_forward_2";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType);
            Result.XAlign = AlignmentsEnum.Right;
            break;
          case IconTypesEnum.ArrowBack_2:
            Result.ResourceName = "Arrow_back_2";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType);
            break;
          case IconTypesEnum.ArrowForward_2:
            Result.ResourceName = "Arrow_forward_2";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType);
            break;
          case IconTypesEnum.BigSpeaker_2:
            Result.ResourceName = "Big_speaker_2";
            break;
          case IconTypesEnum.GradeStar_2:
            Result.ResourceName = "GradeStar_2";
            break;
          case IconTypesEnum.GradeStar_Gray_2:
            Result.ResourceName = "GradeStar_Gray_2";
            break;
          case IconTypesEnum.LessonList_2:
            Result.ResourceName = "LessonList_2";
            break;
          case IconTypesEnum.LightBulb_2:
            Result.ResourceName = "LightBulb_2";
            break;
          case IconTypesEnum.Settings_2:
            Result.ResourceName = "Settings_2";
            break;
          case IconTypesEnum.Synopsis_2:
            Result.ResourceName = "Конспект 3_2";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.Points:
            Result.ResourceName = "Points";
            break;
          case IconTypesEnum.RewardedVideo:
            Result.ResourceName = "Rewarded_video";
            Result.XAlign = AlignmentsEnum.Right;
            break;
          case IconTypesEnum.PersonalArea:
            Result.ResourceName = "Personal_area";
            break;
          case IconTypesEnum.LockOpened:
            Result.ResourceName = "Lock_opened";
            Result.XAlign = AlignmentsEnum.Right;
            break;
          case IconTypesEnum.LockOpened_2:
            Result.ResourceName = "Lock_opened_2";
            Result.XAlign = AlignmentsEnum.Right;
            break;
          case IconTypesEnum.LockClosedBig:
            Result.ResourceName = "Lock_closed_big";
            break;
          case IconTypesEnum.LockClosedSmall:
            Result.ResourceName = "Lock_closed_small";
            break;
          case IconTypesEnum.Manual:
            Result.ResourceName = "Manual";
            break;
          case IconTypesEnum.Exit:
            Result.ResourceName = "Exit_2";
            Result.XAlign = AlignmentsEnum.Right;
            break;
          case IconTypesEnum.ShoppingCart:
            Result.ResourceName = "Shopping_cart";
            break;
          case IconTypesEnum.StarLeft:
            Result.ResourceName = "Star_left";
            break;
          case IconTypesEnum.StarRight:
            Result.ResourceName = "Star_right";
            break;
          // CabinetNotAuthorized_2, CabinetAuthorized_2 and CabinetHasMessages_2 all reuse the
          // Personal_area stem of PersonalArea, so these four values resolve to the same resource.
          // Giving one of them its own look means changing its stem here.
          case IconTypesEnum.CabinetNotAuthorized_2:
            Result.ResourceName = "Personal_area";
            break;
          case IconTypesEnum.CabinetAuthorized_2:
            Result.ResourceName = "Personal_area";
            break;
          case IconTypesEnum.CabinetHasMessages_2:
            Result.ResourceName = "Personal_area";
            break;
          case IconTypesEnum.Backspace_2:
            Result.ResourceName = "Backspace_2";
            Result.XAlign = AlignmentsEnum.Left;
            break;
          case IconTypesEnum.Synopsis_3:
            Result.ResourceName = "Теория тулбар";
            break;
          case IconTypesEnum.OpenedMessage:
            Result.ResourceName = "opened_message_2";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.ClosedMessage:
            Result.ResourceName = "closed_message_2";
            Result.ColorMapping = CColorProvider.SvgColorMappingGet(iIconType, iState);
            break;
          case IconTypesEnum.FlagLong:
            Result.ResourceName = "Flag_long";
            break;
          case IconTypesEnum.FlagShort:
            Result.ResourceName = "Flag_short";
            break;
          // Unhandled values reach CExceptionService.SystemExceptionThrow. If it throws, the catch
          // returns Result with no prefix. If it returns, the prefix is added to whatever
          // ResourceName holds.
          default:
            CExceptionService.SystemExceptionThrow("Указано неподдерживаемое значение нумератора IconTypesEnum.");
            break;
        }
        // Applied after the switch, so every stem, whether Latin, Cyrillic or containing spaces,
        // gets the same Skin02 prefix. The Skin03 provider follows the same pattern with its own
        // folder.
        Result.ResourceName = "res:PGPortableUISettingsProvider2.Icons.Skin02." + Result.ResourceName + ".svg";
      }
      catch (Exception exc)
      {
      }
      // Returned as it stands even when an exception was swallowed, so callers receive partly
      // filled settings rather than an error.
      return Result;
    }
  }
}
