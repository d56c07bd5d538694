namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные об устройстве
  [DataContract( IsReference = true )]
  public class SSettingsSync7DeviceInfo
  {
/// <summary>
/// Тип устройства
/// </summary>
    [DataMember] public SettingsSync7DeviceTypesEnum DeviceType;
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
    [DataMember] public SSettingsSync7VersionInfo OSVersion;
/// <summary>
/// Полная информация об устройстве (в формате XML)
/// </summary>
    [DataMember] public System.String XML;
  }
}
