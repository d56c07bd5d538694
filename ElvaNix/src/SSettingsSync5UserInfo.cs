namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// Same shape as the version 4 user info, but its enums and authentication list are the version 5
  /// types.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync5UserInfo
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
    [DataMember] public System.Nullable<SettingsSync5ApplicationWorkModesEnum> Polyglot1ApplicationWorkMode;
/// <summary>
/// Данные аутентификации пользователя
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSettingsSync5UserAuthenticationInfo> Authentications;
/// <summary>
/// Список ID устройств, которым соответствует пользователь с данным UserID
/// </summary>
    [DataMember] public System.Collections.Generic.HashSet<AIPortableService2.SGuid> Polyglot1DeviceIDs;
    
    /// <summary>
    /// The serializer bypasses this constructor, so after deserialization both collections can be
    /// null if omitted.
    /// </summary>
    public SSettingsSync5UserInfo()
    {
    Authentications = new System.Collections.Generic.List<SSettingsSync5UserAuthenticationInfo>();
    // Duplicate device IDs collapse to one entry in this set.
    Polyglot1DeviceIDs = new System.Collections.Generic.HashSet<AIPortableService2.SGuid>();
    }
  }
}
