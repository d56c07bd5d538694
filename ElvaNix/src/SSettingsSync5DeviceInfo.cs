namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// ScreenDiagonal and DeviceType are value types. When unset they serialize as 0 and the enum's
  /// zero value rather than being absent.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync5DeviceInfo
  {
/// <summary>
/// Тип устройства
/// </summary>
    [DataMember] public SettingsSync5DeviceTypesEnum DeviceType;
/// <summary>
/// Диагональ экрана
/// </summary>
    [DataMember] public System.Double ScreenDiagonal;
/// <summary>
/// Идентификатор устройства
/// </summary>
    [DataMember] public System.Guid DeviceID;
/// <summary>
/// Идентификатор модели устройства
/// </summary>
    [DataMember] public System.String DeviceModelID;
/// <summary>
/// Язык локализации ОС
/// </summary>
    [DataMember] public System.String SystemLanguage;
/// <summary>
/// Информация о версии #2
/// </summary>
    [DataMember] public SSettingsSync5VersionInfo OSVersion;
/// <summary>
/// Полная информация об устройстве (в формате XML)
/// </summary>
    [DataMember] public System.String XML;
  }
}
