namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// Shared by the version 4 params and result. IsReference keeps one instance when both point at
  /// the same user object.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync4UserInfo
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
    [DataMember] public System.Nullable<SettingsSync4ApplicationWorkModesEnum> Polyglot1ApplicationWorkMode;
/// <summary>
/// Данные аутентификации пользователя
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSettingsSync4UserAuthenticationInfo> Authentications;
/// <summary>
/// Список ID устройств, которым соответствует пользователь с данным UserID
/// </summary>
    [DataMember] public System.Collections.Generic.HashSet<AIPortableService2.SGuid> Polyglot1DeviceIDs;
    
    /// <summary>
    /// These lists exist only for objects built in code. A deserialized instance whose payload
    /// omits them has null here, because the serializer skips constructors.
    /// </summary>
    public SSettingsSync4UserInfo()
    {
    Authentications = new System.Collections.Generic.List<SSettingsSync4UserAuthenticationInfo>();
    // A HashSet drops repeated device IDs, so adding the same SGuid twice leaves one entry.
    Polyglot1DeviceIDs = new System.Collections.Generic.HashSet<AIPortableService2.SGuid>();
    }
  }
}
