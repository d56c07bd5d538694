/*
 * Defines the contract a platform text-to-speech backend implements: language and gender enums, a
 * voice catalogue query, voice selection, speaking a string or a list of SSampleToSay with an
 * optional timeout, and three events reporting how each request ended. Settings arrive through
 * STextToSpeechSettings or the argument-less SettingsApply.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;


namespace AIPortableTextToSpeech1
{
  public enum LanguageTypesEnum
  {
    /// <summary>
    /// None is 0 and the locale members count on from 1, so zh_TW is 15 and the explicit Korean =
    /// 16 continues without a gap.
    /// </summary>
    None, 
    de_DE, 
    en_GB, 
    en_IN, 
    en_US, 
    es_ES, 
    es_MX, 
    fr_FR, 
    it_IT, 
    ja_JP, 
    pl_PL, 
    pt_BR, 
    ru_RU, 
    zh_CN, 
    zh_HK, 
    zh_TW,
    // Languages the callers name that have no locale above.
    Korean = 16,
    Dutch = 17,
    Turkish = 18,
    Arabic = 19,
    Hindi = 20,
    // Names the callers use for the languages above.
    LanguageNone = None,
    German = de_DE,
    English = en_US,
    Spanish = es_ES,
    French = fr_FR,
    Italian = it_IT,
    Japanese = ja_JP,
    Polish = pl_PL,
    Portuguese = pt_BR,
    Russian = ru_RU,
    Chinese = zh_CN
  }
  //
  public enum GenderTypesEnum
  {
    None, 
    Male, 
    Female, 
    Undefined,
    // Name the callers use for None.
    GenderNone = None
  }
  //
  public delegate void OnSpeechEndedDelegate(IPlatformSpecificTextToSpeech iSender, String iText, TimeSpan iTimeSpent);
  //
  public delegate void OnTimeoutElapsedDelegate(IPlatformSpecificTextToSpeech iSender, String iText, TimeSpan iTimeSpent);
  //
  public delegate void OnSpeechFailedDelegate(IPlatformSpecificTextToSpeech iSender, String iText, TimeSpan iTimeSpent, String iMessage);
  //
  public interface IPlatformSpecificTextToSpeech : IDisposable, IExceptionHandle
  {
    bool IsReady 
    {
      get;
    }
    bool IsSpeaking 
    {
      get;
    }
    bool IsVoiceAvailable 
    {
      get;
    }
    //
    event OnSpeechEndedDelegate OnSpeechEnded;
    //
    event OnTimeoutElapsedDelegate OnTimeoutElapsed;
    //
    event OnSpeechFailedDelegate OnSpeechFailed;
    //
    void ParentContainerSet(CContainer iContainer);
    //
    void SettingsApply();
    //
    void SettingsApply(STextToSpeechSettings iSettings);
    //
    Dictionary<LanguageTypesEnum, List<SVoice>> AvailableVoicesGet();
    //
    SVoice CurrentVoiceGet();
    //
    void CurrentVoiceSet(LanguageTypesEnum iLanguage, GenderTypesEnum iGender);
    //
    void Speak(String iText, TimeSpan? iTimeout);
    //
    void Speak(List<SSampleToSay> iSamples, TimeSpan? iTimeout);
    //
    void Stop();
  };
}
