namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// DeviceType and ScreenDiagonal always serialize, with 0 and the zero enum value when unset.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync6DeviceInfo
  {
/// <summary>
/// Тип устройства
/// </summary>
    [DataMember] public SettingsSync6DeviceTypesEnum DeviceType;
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
    [DataMember] public SSettingsSync6VersionInfo OSVersion;
/// <summary>
/// Полная информация об устройстве (в формате XML)
/// </summary>
    [DataMember] public System.String XML;
  }
}
