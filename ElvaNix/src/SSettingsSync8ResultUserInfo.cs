namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные пользователя в результате синхронизации настроек
  [DataContract( IsReference = true )]
  public class SSettingsSync8ResultUserInfo
  {
/// <summary>
/// Идентификатор пользователя
/// </summary>
    [DataMember] public System.Guid ID;
/// <summary>
/// Дата создания пользователя
/// </summary>
    [DataMember] public System.DateTime CreateDate;
/// <summary>
/// Активен ли пользователь
/// </summary>
    [DataMember] public System.Boolean IsActive;
/// <summary>
/// Режим работы Polyglot-1
/// </summary>
    [DataMember] public System.Nullable<SettingsSync8ApplicationWorkModesEnum> Polyglot1ApplicationWorkMode;
/// <summary>
/// Данные аутентификации пользователя
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSettingsSync8UserAuthenticationInfo> Authentications;
/// <summary>
/// Список ID устройств, которым соответствует пользователь с данным UserID
/// </summary>
    [DataMember] public System.Collections.Generic.List<System.Guid> Polyglot1DeviceIDs;
/// <summary>
/// На эти ID могут быть перенесены данные этого пользователя с других устройств.
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSettingsSync8LinkedUser> LinkedUsers;
/// <summary>
/// Если этот пользователь привязался к другому, то у второго пользователя будет запись с ID первого пользователя.
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSettingsSync8LinkedUser> LinkUserTo;
    
    /// <summary>
    /// Unlike earlier versions, Polyglot1DeviceIDs is a List, so repeated device IDs are kept and
    /// order is preserved.
    /// </summary>
    public SSettingsSync8ResultUserInfo()
    {
    Authentications = new System.Collections.Generic.List<SSettingsSync8UserAuthenticationInfo>();
    Polyglot1DeviceIDs = new System.Collections.Generic.List<System.Guid>();
    LinkedUsers = new System.Collections.Generic.List<SSettingsSync8LinkedUser>();
    // LinkedUsers and LinkUserTo are separate lists, each holding SSettingsSync8LinkedUser
    // entries. All four collections can be null after deserialization if omitted, because the
    // serializer does not call this constructor.
    LinkUserTo = new System.Collections.Generic.List<SSettingsSync8LinkedUser>();
    }
  }
}
