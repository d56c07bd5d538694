namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные пользователя
  [DataContract( IsReference = true )]
  public class SSettingsSync6UserInfo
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
    [DataMember] public System.Nullable<SettingsSync6ApplicationWorkModesEnum> Polyglot1ApplicationWorkMode;
/// <summary>
/// Данные аутентификации пользователя
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSettingsSync6UserAuthenticationInfo> Authentications;
/// <summary>
/// Список ID устройств, которым соответствует пользователь с данным UserID
/// </summary>
    [DataMember] public System.Collections.Generic.HashSet<AIPortableService2.SGuid> Polyglot1DeviceIDs;
    
    /// <summary>
    /// Objects built in code get empty collections. A deserialized instance without these members
    /// keeps them null, since no constructor runs.
    /// </summary>
    public SSettingsSync6UserInfo()
    {
    Authentications = new System.Collections.Generic.List<SSettingsSync6UserAuthenticationInfo>();
    // Being a set, repeated device IDs are stored once.
    Polyglot1DeviceIDs = new System.Collections.Generic.HashSet<AIPortableService2.SGuid>();
    }
  }
}
