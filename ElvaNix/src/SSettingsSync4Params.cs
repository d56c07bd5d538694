namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// This type has no constructor, so UserData and ApplicationStatistics stay null unless set.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync4Params
  {
/// <summary>
/// Идентификатор пользователя в системе контент-провайдеров
/// </summary>
    [DataMember] public System.Guid ApplicationID;
/// <summary>
/// Идентификатор Полиглота на устройстве, с которого происходит синхронизация данных
/// </summary>
    [DataMember] public System.Guid DeviceID;
/// <summary>
/// Данные пользователя
/// </summary>
    [DataMember] public SSettingsSync4UserInfo UserData;
/// <summary>
/// Статистика приложения
/// </summary>
    [DataMember] public GarviViaCommonLogicDecl1.SApplicationStatistics ApplicationStatistics;
  }
}
