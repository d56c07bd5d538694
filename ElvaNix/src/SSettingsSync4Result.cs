/*
 * Settings sync 4 reply, returning user data in the same type the request sends.
 */
namespace ElvaNix
{
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  [DataContract( IsReference = true )]
  public class SSettingsSync4Result
  {
/// <summary>
/// Данные пользователя
/// </summary>
    [DataMember] public SSettingsSync4UserInfo UserData;
  }
}
