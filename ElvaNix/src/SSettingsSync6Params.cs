namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// Members without Order serialize first, in alphabetical order, then Order 100 to 103 in
  /// ascending order. Keeping these orders places the added fields after the older ones.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync6Params
  {
/// <summary>
/// Тип платформы
/// </summary>
    [DataMember( Order = 100 )] public System.Nullable<SettingsSync6PlatformTypesEnum> PlatformType;
/// <summary>
/// Текущий язык приложения из файла настроек приложения
/// </summary>
    [DataMember( Order = 101 )] public System.Nullable<SettingsSync6AppLanguagesEnum> AppLanguage;
/// <summary>
/// Информация о версии #1
/// </summary>
    [DataMember( Order = 102 )] public SSettingsSync6VersionInfo AppVersion;
/// <summary>
/// Все сессии с предыдущего обмена
/// </summary>
    [DataMember( Order = 103 )] public System.Collections.Generic.List<SSettingsSync6SessionInfo> Sessions;
/// <summary>
/// Идентификатор пользователя в системе контент-провайдеров
/// </summary>
    [DataMember] public System.Guid ApplicationID;
/// <summary>
/// Данные пользователя
/// </summary>
    [DataMember] public SSettingsSync6UserInfo UserData;
/// <summary>
/// Информация о лицензии
/// </summary>
    [DataMember] public SSettingsSync6LicenseInfo LicenseInfo;
/// <summary>
/// Информация об устройстве
/// </summary>
    [DataMember] public SSettingsSync6DeviceInfo DeviceInfo;
/// <summary>
/// Информация о сессии
/// </summary>
    [DataMember] public SSettingsSync6SessionInfo SessionInfo;
    
    /// <summary>
    /// Sessions is empty only for objects built in code. Deserialized params without a Sessions
    /// member leave it null.
    /// </summary>
    public SSettingsSync6Params()
    {
    // Each session carries its own SessionID. Nothing here prevents the same session from
    // appearing twice.
    Sessions = new System.Collections.Generic.List<SSettingsSync6SessionInfo>();
    }
  }
}
