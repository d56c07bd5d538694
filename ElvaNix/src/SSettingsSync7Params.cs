namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Параметры синхронизации настроек
  [DataContract( IsReference = true )]
  public class SSettingsSync7Params
  {
/// <summary>
/// Идентификатор пользователя в системе контент-провайдеров
/// </summary>
    [DataMember] public System.Guid ApplicationID;
/// <summary>
/// Тип платформы
/// </summary>
    [DataMember] public System.Nullable<SettingsSync7PlatformTypesEnum> PlatformType;
/// <summary>
/// Текущий язык приложения из файла настроек приложения
/// </summary>
    [DataMember] public System.Nullable<SettingsSync7AppLanguagesEnum> AppLanguage;
/// <summary>
/// Информация о версии #1
/// </summary>
    [DataMember] public SSettingsSync7VersionInfo AppVersion;
/// <summary>
/// Данные пользователя
/// </summary>
    [DataMember] public SSettingsSync7UserInfo UserData;
/// <summary>
/// Все сессии с предыдущего обмена
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSettingsSync7SessionInfo> Sessions;
/// <summary>
/// Информация о лицензии
/// </summary>
    [DataMember] public SSettingsSync7LicenseInfo LicenseInfo;
/// <summary>
/// Информация об устройстве
/// </summary>
    [DataMember] public SSettingsSync7DeviceInfo DeviceInfo;
/// <summary>
/// Информация о сессии
/// </summary>
    [DataMember] public SSettingsSync7SessionInfo SessionInfo;
    
    /// <summary>
    /// Sessions may come back null after deserialization when absent, since the serializer skips
    /// this constructor. Unlike version 6, no Order values are set, so all members serialize
    /// alphabetically.
    /// </summary>
    public SSettingsSync7Params()
    {
    // Each entry may carry its own nullable currency fields, and null means the value was not
    // reported.
    Sessions = new System.Collections.Generic.List<SSettingsSync7SessionInfo>();
    }
  }
}
