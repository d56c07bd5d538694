/*
 * Translates between the language enum and the text forms the speech engines use: BCP 47 tags such
 * as "en-GB", three-letter language-country strings such as "eng-GBR", and the separate
 * three-letter language and country parts. Converters that start from the enum send any value
 * without a case to CExceptionService. Converters that start from a string return null for
 * anything they do not list, so callers must check the result. VoiceFromBCP47Convert builds on
 * BCP47ToLanguageConvert, and SSMLPrepare calls the enum-to-BCP 47 converter once for each piece
 * to open its voice element. No state is kept between calls, so the methods can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalroRio;


namespace AIPortableTextToSpeech1
{
  /// <summary>
  /// Static converters between the language enum, BCP 47 tags and three-letter ISO forms, plus a
  /// builder for SSML from ordered text pieces. The BCP 47 converters cover the first fifteen
  /// languages; the ISO ones, which the Android voices use, all twenty.
  /// </summary>
  public static class CTextToSpeechHelper
  {
    /// <summary>
    /// Each enum value except None maps to one BCP 47 tag. None or any unlisted value goes to the
    /// exception service; the null return after it is reached only if that call returns.
    /// </summary>
    public static String LanguageToBCP47Convert(LanguageTypesEnum iLanguage)
    {
      var _Result = default(String);
      // Each of the fifteen locale values has its own case, and the tag is the enum name with the
      // underscore turned into a hyphen, so zh_HK gives "zh-HK".
      switch (iLanguage)
      {
        // Aliases share values with these members, so English resolves here as en_US and gives
        // "en-US", and German resolves as de_DE and gives "de-DE".
        case LanguageTypesEnum.de_DE:
          _Result = "de-DE";
          break;
        case LanguageTypesEnum.en_GB:
          _Result = "en-GB";
          break;
        case LanguageTypesEnum.en_IN:
          _Result = "en-IN";
          break;
        case LanguageTypesEnum.en_US:
          _Result = "en-US";
          break;
        case LanguageTypesEnum.es_ES:
          _Result = "es-ES";
          break;
        case LanguageTypesEnum.es_MX:
          _Result = "es-MX";
          break;
        case LanguageTypesEnum.fr_FR:
          _Result = "fr-FR";
          break;
        case LanguageTypesEnum.it_IT:
          _Result = "it-IT";
          break;
        case LanguageTypesEnum.ja_JP:
          _Result = "ja-JP";
          break;
        case LanguageTypesEnum.pl_PL:
          _Result = "pl-PL";
          break;
        case LanguageTypesEnum.pt_BR:
          _Result = "pt-BR";
          break;
        case LanguageTypesEnum.ru_RU:
          _Result = "ru-RU";
          break;
        case LanguageTypesEnum.zh_CN:
          _Result = "zh-CN";
          break;
        case LanguageTypesEnum.zh_HK:
          _Result = "zh-HK";
          break;
        case LanguageTypesEnum.zh_TW:
          _Result = "zh-TW";
          break;
        // None has no case here, and neither do Korean, Dutch, Turkish, Arabic and Hindi, so all
        // of them take this branch.
        default:
          CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора.", new SExceptionParameter[0]);
          break;
      }
      return (_Result);
    }
    //
    public static LanguageTypesEnum? BCP47ToLanguageConvert(String iLanguage)
    {
      var _Result = default(LanguageTypesEnum?);
      // This is the reverse of the enum overload. Matching is ordinal and case-sensitive, so
      // "en-us", an empty string or a null tag falls through every case and yields null rather
      // than an exception.
      switch (iLanguage)
      {
        case "de-DE":
          _Result = LanguageTypesEnum.de_DE;
          break;
        case "en-GB":
          _Result = LanguageTypesEnum.en_GB;
          break;
        case "en-IN":
          _Result = LanguageTypesEnum.en_IN;
          break;
        case "en-US":
          _Result = LanguageTypesEnum.en_US;
          break;
        case "es-ES":
          _Result = LanguageTypesEnum.es_ES;
          break;
        case "es-MX":
          _Result = LanguageTypesEnum.es_MX;
          break;
        case "fr-FR":
          _Result = LanguageTypesEnum.fr_FR;
          break;
        case "it-IT":
          _Result = LanguageTypesEnum.it_IT;
          break;
        case "ja-JP":
          _Result = LanguageTypesEnum.ja_JP;
          break;
        case "pl-PL":
          _Result = LanguageTypesEnum.pl_PL;
          break;
        case "pt-BR":
          _Result = LanguageTypesEnum.pt_BR;
          break;
        case "ru-RU":
          _Result = LanguageTypesEnum.ru_RU;
          break;
        case "zh-CN":
          _Result = LanguageTypesEnum.zh_CN;
          break;
        case "zh-HK":
          _Result = LanguageTypesEnum.zh_HK;
          break;
        case "zh-TW":
          _Result = LanguageTypesEnum.zh_TW;
          break;
      }
      // Aliases are never returned by name: "en-US" gives en_US, which compares equal to English
      // because the two share a value.
      return (_Result);
    }
    //
    public static SVoice VoiceFromBCP47Convert(String iLanguage)
    {
      var _Result = default(SVoice);
      // The voice is built only when the tag is one of the fifteen known ones; otherwise _Result
      // keeps default(SVoice).
      var _Language = BCP47ToLanguageConvert(iLanguage);
      if (_Language != null)
      {
        _Result = new SVoice();
        // The tag itself fills the description, display name and ID, so two voices built here
        // differ only by their tag.
        _Result.Description = iLanguage;
        _Result.DisplayName = iLanguage;
        _Result.ID = iLanguage;
        // The cast unwraps the nullable, and the check above guarantees that it has a value.
        _Result.Language = (LanguageTypesEnum)_Language;
      }
      return (_Result);
    }
    //
    public static String LanguageToBCP47Convert(String iLanguage)
    {
      // This overload differs from the enum one by parameter type. It takes a language-country
      // string such as "eng-GBR" and returns "en-GB". Only the fifteen locales are listed, so
      // "kor-KOR" and the other four added languages give null, as do unknown strings and null.
      var _Result = default(String);
      switch (iLanguage)
      {
        case "deu-DEU":
          _Result = "de-DE";
          break;
        case "eng-GBR":
          _Result = "en-GB";
          break;
        case "eng-IND":
          _Result = "en-IN";
          break;
        case "eng-USA":
          _Result = "en-US";
          break;
        case "spa-ESP":
          _Result = "es-ES";
          break;
        case "spa-MEX":
          _Result = "es-MX";
          break;
        case "fra-FRA":
          _Result = "fr-FR";
          break;
        case "ita-ITA":
          _Result = "it-IT";
          break;
        case "jpn-JPN":
          _Result = "ja-JP";
          break;
        case "pol-POL":
          _Result = "pl-PL";
          break;
        case "por-BRA":
          _Result = "pt-BR";
          break;
        case "rus-RUS":
          _Result = "ru-RU";
          break;
        case "zho-CHN":
          _Result = "zh-CN";
          break;
        case "zho-HKG":
          _Result = "zh-HK";
          break;
        case "zho-TWN":
          _Result = "zh-TW";
          break;
      }
      return (_Result);
    }
    //
    public static LanguageTypesEnum? LanguageFromISOConvert(String iLanguage)
    {
      // Covers all twenty values: the fifteen locales plus the Korean, Dutch, Turkish, Arabic and
      // Hindi strings. An unmatched or null string gives null instead of an exception.
      var _Result = default(LanguageTypesEnum?);
      switch (iLanguage)
      {
        case "deu-DEU":
          _Result = LanguageTypesEnum.de_DE;
          break;
        case "eng-GBR":
          _Result = LanguageTypesEnum.en_GB;
          break;
        case "eng-IND":
          _Result = LanguageTypesEnum.en_IN;
          break;
        case "eng-USA":
          _Result = LanguageTypesEnum.en_US;
          break;
        case "spa-ESP":
          _Result = LanguageTypesEnum.es_ES;
          break;
        case "spa-MEX":
          _Result = LanguageTypesEnum.es_MX;
          break;
        case "fra-FRA":
          _Result = LanguageTypesEnum.fr_FR;
          break;
        case "ita-ITA":
          _Result = LanguageTypesEnum.it_IT;
          break;
        case "jpn-JPN":
          _Result = LanguageTypesEnum.ja_JP;
          break;
        case "pol-POL":
          _Result = LanguageTypesEnum.pl_PL;
          break;
        case "por-BRA":
          _Result = LanguageTypesEnum.pt_BR;
          break;
        case "rus-RUS":
          _Result = LanguageTypesEnum.ru_RU;
          break;
        case "zho-CHN":
          _Result = LanguageTypesEnum.zh_CN;
          break;
        case "zho-HKG":
          _Result = LanguageTypesEnum.zh_HK;
          break;
        case "zho-TWN":
          _Result = LanguageTypesEnum.zh_TW;
          break;
        case "kor-KOR":
          _Result = LanguageTypesEnum.Korean;
          break;
        case "nld-NLD":
          _Result = LanguageTypesEnum.Dutch;
          break;
        case "tur-TUR":
          _Result = LanguageTypesEnum.Turkish;
          break;
        case "ara-SAU":
          _Result = LanguageTypesEnum.Arabic;
          break;
        case "hin-IND":
          _Result = LanguageTypesEnum.Hindi;
          break;
      }
      return (_Result);
    }
    //
    public static String LanguageToISOCountryConvert(LanguageTypesEnum iLanguage)
    {
      var _Result = default(String);
      // Returns only the country part. en_IN and Hindi both give "IND", so the country code alone
      // cannot tell those two apart. Arabic gives "SAU".
      switch (iLanguage)
      {
        case LanguageTypesEnum.de_DE:
          _Result = "DEU";
          break;
        case LanguageTypesEnum.en_GB:
          _Result = "GBR";
          break;
        case LanguageTypesEnum.en_IN:
          _Result = "IND";
          break;
        case LanguageTypesEnum.en_US:
          _Result = "USA";
          break;
        case LanguageTypesEnum.es_ES:
          _Result = "ESP";
          break;
        case LanguageTypesEnum.es_MX:
          _Result = "MEX";
          break;
        case LanguageTypesEnum.fr_FR:
          _Result = "FRA";
          break;
        case LanguageTypesEnum.it_IT:
          _Result = "ITA";
          break;
        case LanguageTypesEnum.ja_JP:
          _Result = "JPN";
          break;
        case LanguageTypesEnum.pl_PL:
          _Result = "POL";
          break;
        case LanguageTypesEnum.pt_BR:
          _Result = "BRA";
          break;
        case LanguageTypesEnum.ru_RU:
          _Result = "RUS";
          break;
        case LanguageTypesEnum.zh_CN:
          _Result = "CHN";
          break;
        case LanguageTypesEnum.zh_HK:
          _Result = "HKG";
          break;
        case LanguageTypesEnum.zh_TW:
          _Result = "TWN";
          break;
        case LanguageTypesEnum.Korean:
          _Result = "KOR";
          break;
        case LanguageTypesEnum.Dutch:
          _Result = "NLD";
          break;
        case LanguageTypesEnum.Turkish:
          _Result = "TUR";
          break;
        case LanguageTypesEnum.Arabic:
          _Result = "SAU";
          break;
        case LanguageTypesEnum.Hindi:
          _Result = "IND";
          break;
        // Only None, and its alias LanguageNone, or a number outside the declared twenty reaches
        // this branch.
        default:
          CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора.", new SExceptionParameter[0]);
          break;
      }
      return (_Result);
    }
    //
    public static String LanguageToISOLanguageConvert(LanguageTypesEnum iLanguage)
    {
      var _Result = default(String);
      // Returns only the language part, so several locales collapse: en_GB, en_IN and en_US all
      // give "eng", and the three Chinese locales all give "zho". Joined to the country part with
      // a hyphen, the result matches a key of LanguageFromISOConvert. For example, "eng" and "GBR"
      // make "eng-GBR", which maps back to en_GB, and "hin" and "IND" make "hin-IND", which maps
      // to Hindi.
      switch (iLanguage)
      {
        case LanguageTypesEnum.de_DE:
          _Result = "deu";
          break;
        case LanguageTypesEnum.en_GB:
        case LanguageTypesEnum.en_IN:
        case LanguageTypesEnum.en_US:
          _Result = "eng";
          break;
        case LanguageTypesEnum.es_ES:
        case LanguageTypesEnum.es_MX:
          _Result = "spa";
          break;
        case LanguageTypesEnum.fr_FR:
          _Result = "fra";
          break;
        case LanguageTypesEnum.it_IT:
          _Result = "ita";
          break;
        case LanguageTypesEnum.ja_JP:
          _Result = "jpn";
          break;
        case LanguageTypesEnum.pl_PL:
          _Result = "pol";
          break;
        case LanguageTypesEnum.pt_BR:
          _Result = "por";
          break;
        case LanguageTypesEnum.ru_RU:
          _Result = "rus";
          break;
        case LanguageTypesEnum.zh_CN:
        case LanguageTypesEnum.zh_HK:
        case LanguageTypesEnum.zh_TW:
          _Result = "zho";
          break;
        case LanguageTypesEnum.Korean:
          _Result = "kor";
          break;
        case LanguageTypesEnum.Dutch:
          _Result = "nld";
          break;
        case LanguageTypesEnum.Turkish:
          _Result = "tur";
          break;
        case LanguageTypesEnum.Arabic:
          _Result = "ara";
          break;
        case LanguageTypesEnum.Hindi:
          _Result = "hin";
          break;
        default:
          CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора.", new SExceptionParameter[0]);
          break;
      }
      return (_Result);
    }
    //
    public static String SSMLPrepare(List<SSampleToSay> iSamples, String iDefaultBCP47Language)
    {
      // Sorts the caller's list in place, so the caller sees the new order afterwards. List.Sort
      // is not stable, so pieces with equal Position may come out in any order.
      iSamples.Sort((iSample1, iSample2) => iSample1.Position.CompareTo(iSample2.Position));
      //
      var _Result = "<speak version=\"1.0\" xmlns=\"http://www.w3.org/2001/10/synthesis\" xml:lang=\"en-US\">";
      //
      foreach (var _Sample in iSamples)
      {
        // Pieces with no language of their own fall back to the caller's default tag, which is
        // inserted as given.
        if (_Sample.Language != LanguageTypesEnum.None)
          _Result += "<voice xml:lang=\"" + LanguageToBCP47Convert(_Sample.Language) + "\"";
        else
          _Result += "<voice xml:lang=\"" + iDefaultBCP47Language + "\"";
        //
        switch (_Sample.Gender)
        {
          // None and Undefined add no gender attribute, leaving the choice to the engine.
          case GenderTypesEnum.Female:
            // Values are written in lower case, so a Male piece in de-DE opens as <voice
            // xml:lang="de-DE" gender="male">.
            _Result += " gender=\"female\"";
            break;
          case GenderTypesEnum.Male:
            _Result += " gender=\"male\"";
            break;
        }
        //
        _Result += ">";
        //
        if (_Sample.Rate != 1.0)
          _Result += "<prosody rate=\"" + _Sample.Rate.ToString("0.00", CultureInfo.InvariantCulture) + "\">";
        //
        _Result += _Sample.Text;
        //
        if (_Sample.PauseAfter != TimeSpan.Zero)
          _Result += "<break time=\"" + _Sample.PauseAfter.TotalMilliseconds.ToString("0.", CultureInfo.InvariantCulture) + "ms\"/>";
        //
        if (_Sample.Rate != 1.0)
          _Result += "</prosody>";
        //
        _Result += "</voice>";
      }
      //
      _Result += "</speak>";
      // Text is joined into the markup as it is, so characters such as "<" or "&" in a piece reach
      // the engine unescaped. Rate is written with two decimals, so 1.25 becomes "1.25". The pause
      // is written in whole milliseconds, so 1.5 s becomes "1500ms". The pause sits inside the
      // prosody element, before it is closed.
      return (_Result);
    }
  }
}
