/*
 * Maps each IconTypesEnum2 value to an SSvgSettings that describes one SVG icon of the Skin03 set.
 * The static constructor runs before SvgSettingsGet is first used. It registers this assembly in
 * XamSvg's Config.ResourceAssemblies, which is where the res: names built here are resolved.
 * SvgSettingsGet picks a bare file stem in a switch, and for one icon a right alignment. It then
 * wraps the stem into the full embedded-resource path and attaches an empty colour mapping. Any
 * exception inside is swallowed, so callers get a value back rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GalroRio;
using AIPortableService2;
using XamSvg.Shared;

namespace PGPortableUISettingsProvider2
{
  public static class CSkin03GraphicProvider
  {
    /// <summary>
    /// Runs once, before the first call into this class. Creating the list when it is null lets the
    /// Add below work on first use. The Contains check keeps the assembly from being listed twice
    /// when other code has already registered it.
    /// </summary>
    static CSkin03GraphicProvider()
    {
      if (XamSvg.Shared.Config.ResourceAssemblies == null)
      {
        XamSvg.Shared.Config.ResourceAssemblies = new List<Assembly>();
      }
      // GetTypeInfo(...).Assembly yields the assembly that contains this type.
      Assembly assembly = System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(CSkin03GraphicProvider)).Assembly;
      if (!Config.ResourceAssemblies.Contains(assembly))
      {
        Config.ResourceAssemblies.Add(assembly);
      }
    }
    /// <summary>
    /// Builds the settings in two steps: the switch sets only the file stem, and afterwards the
    /// stem is wrapped into the full resource path. Example: Login gives the stem login and then
    /// res:PGPortableUISettingsProvider2.Icons.Skin03.login.svg. The stems must match the embedded
    /// file names exactly, so the spaces, capital letters and Cyrillic characters in some of them
    /// are significant.
    /// </summary>
    public static SSvgSettings SvgSettingsGet(IconTypesEnum2 iIconType)
    {
      SSvgSettings Result = default(SSvgSettings);
      try
      {
        Result = new SSvgSettings();
        switch (iIconType)
        {
          case IconTypesEnum2.Login:
            Result.ResourceName = "login";
            break;
          case IconTypesEnum2.LockOpened:
            Result.ResourceName = "unlock";
            break;
          case IconTypesEnum2.RewardedVideo:
            Result.ResourceName = "video";
            // RewardedVideo is the only icon here that sets XAlign. Every other case keeps
            // whatever alignment the SSvgSettings constructor gives.
            Result.XAlign = AlignmentsEnum.Right;
            break;
          case IconTypesEnum2.Points:
            Result.ResourceName = "mark";
            break;
          case IconTypesEnum2.Manual:
            Result.ResourceName = "info";
            break;
          case IconTypesEnum2.Update:
            Result.ResourceName = "update";
            break;
          case IconTypesEnum2.Exit:
            Result.ResourceName = "exit";
            break;
          case IconTypesEnum2.Help:
            Result.ResourceName = "help";
            break;
          case IconTypesEnum2.Back:
            Result.ResourceName = "back";
            break;
          case IconTypesEnum2.Settings:
            Result.ResourceName = "settings";
            break;
          case IconTypesEnum2.LessonAvailable:
            Result.ResourceName = "lesson_available";
            break;
          case IconTypesEnum2.LessonGo:
            Result.ResourceName = "go";
            break;
          case IconTypesEnum2.LessonGo1:
            Result.ResourceName = "go1";
            break;
          case IconTypesEnum2.LessonClosed:
            Result.ResourceName = "lesson_closed";
            break;
          case IconTypesEnum2.LessonBad:
            Result.ResourceName = "lesson_bad";
            break;
          case IconTypesEnum2.LessonGood:
            Result.ResourceName = "lesson_good";
            break;
          case IconTypesEnum2.Theory:
            Result.ResourceName = "theory";
            break;
          case IconTypesEnum2.TheoryPassed:
            Result.ResourceName = "theory_passed";
            break;
          case IconTypesEnum2.MessageClosed:
            Result.ResourceName = "message_closed";
            break;
          case IconTypesEnum2.MessageOpen:
            Result.ResourceName = "message_open";
            break;
          case IconTypesEnum2.OK:
            Result.ResourceName = "ok";
            break;
          case IconTypesEnum2.Remove:
            Result.ResourceName = "remove";
            break;
          case IconTypesEnum2.Voice:
            Result.ResourceName = "voice";
            break;
          case IconTypesEnum2.Next:
            Result.ResourceName = "next";
            break;
          case IconTypesEnum2.StarGold:
            Result.ResourceName = "star_gold";
            break;
          case IconTypesEnum2.StarGrey:
            Result.ResourceName = "star_grey";
            break;
          case IconTypesEnum2.GoogleLogo:
            Result.ResourceName = "Google";
            break;
          case IconTypesEnum2.FacebookLogo:
            Result.ResourceName = "Facebook";
            break;
          case IconTypesEnum2.MailRuLogo:
            Result.ResourceName = "MailRu";
            break;
          case IconTypesEnum2.MicrosoftLogo:
            Result.ResourceName = "Microsoft";
            break;
          case IconTypesEnum2.OdnoklassnikiLogo:
            Result.ResourceName = "Одноклассники";
            break;
          case IconTypesEnum2.VKontakteLogo:
            Result.ResourceName = "VK";
            break;
          case IconTypesEnum2.YandexLogo:
            Result.ResourceName = "Яндекс";
            break;
          case IconTypesEnum2.AppleLogo:
            Result.ResourceName = "Apple";
            break;
          case IconTypesEnum2.GrayPrice:
            Result.ResourceName = "gray button price";
            break;
          case IconTypesEnum2.GreenPrice:
            Result.ResourceName = "green button price";
            break;
          case IconTypesEnum2.RedPrice:
            Result.ResourceName = "red button price";
            break;
          case IconTypesEnum2.Purchase:
            Result.ResourceName = "orange button";
            break;
          case IconTypesEnum2.LogoEn16:
            Result.ResourceName = "logo_en16";
            break;
          case IconTypesEnum2.LogoEn32:
            Result.ResourceName = "logo_en32";
            break;
          case IconTypesEnum2.LogoSi16:
            Result.ResourceName = "logo_si16";
            break;
          case IconTypesEnum2.ExtraPoints:
            Result.ResourceName = "extra_points";
            break;
          case IconTypesEnum2.WordCardStar:
            Result.ResourceName = "gray_block";
            break;
          case IconTypesEnum2.IndicatorActive:
            Result.ResourceName = "box_active";
            break;
          case IconTypesEnum2.IndicatorInactive:
            Result.ResourceName = "box_disable";
            break;
          case IconTypesEnum2.Cross:
            Result.ResourceName = "cross";
            break;
          case IconTypesEnum2.Backspace:
            Result.ResourceName = "backspace";
            break;
          case IconTypesEnum2.Remember:
            Result.ResourceName = "remember";
            break;
          case IconTypesEnum2.NotRemember:
            Result.ResourceName = "not_remember";
            break;
          case IconTypesEnum2.RoundLogoEn16:
            Result.ResourceName = "round_logo_en16";
            break;
          case IconTypesEnum2.RoundLogoEn32:
            Result.ResourceName = "round_logo_en32";
            break;
          case IconTypesEnum2.RoundLogoSi16:
            Result.ResourceName = "round_logo_si16";
            break;
          // Values without a case reach CExceptionService.SystemExceptionThrow. If it throws, the
          // catch below returns Result without the prefix or the colour mapping. If it returns,
          // the prefix is applied to whatever ResourceName holds.
          default:
            CExceptionService.SystemExceptionThrow("Указано неподдерживаемое значение нумератора IconTypesEnum2.");
            break;
        }
        Result.ResourceName = "res:PGPortableUISettingsProvider2.Icons.Skin03." + Result.ResourceName + ".svg";
        // Every icon that gets this far receives a new, empty mapping, so ColorMapping is not null
        // here and this method remaps no colour. The Skin02 provider instead fills ColorMapping
        // from CColorProvider for some icons.
        Result.ColorMapping = new Dictionary<UInt32, UInt32>();
      }
      catch (Exception exc)
      {
      }
      // Result is returned even after a swallowed exception, holding whatever fields were set
      // before it.
      return Result;
    }
  }
}
