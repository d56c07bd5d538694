namespace ElvaNix
{
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Результат синхронихации настроек
  [DataContract( IsReference = true )]
  public class SSettingsSync7Result
  {
/// <summary>
/// Данные пользователя
/// </summary>
    [DataMember] public SSettingsSync7UserInfo UserData;
  }
}
