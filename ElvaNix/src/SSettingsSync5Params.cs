namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// This type has no constructor, so each nested info object is null until assigned.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync5Params
  {
/// <summary>
/// Идентификатор пользователя в системе контент-провайдеров
/// </summary>
    [DataMember] public System.Guid ApplicationID;
/// <summary>
/// Данные пользователя
/// </summary>
    [DataMember] public SSettingsSync5UserInfo UserData;
/// <summary>
/// Информация о лицензии
/// </summary>
    [DataMember] public SSettingsSync5LicenseInfo LicenseInfo;
/// <summary>
/// Информация об устройстве
/// </summary>
    [DataMember] public SSettingsSync5DeviceInfo DeviceInfo;
/// <summary>
/// Информация о сессии
/// </summary>
    [DataMember] public SSettingsSync5SessionInfo SessionInfo;
  }
}
