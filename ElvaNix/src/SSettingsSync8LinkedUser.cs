/*
 * Pairs a linked user's ID with an application ID; result user info lists these in LinkedUsers and
 * LinkUserTo.
 */
namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Связанный пользователь
  [DataContract( IsReference = true )]
  public class SSettingsSync8LinkedUser
  {
/// <summary>
/// ID связанного пользователя
/// </summary>
    [DataMember] public System.Guid LinkedUserID;
    [DataMember] public System.Guid LinkedUserApplicationID;
  }
}
