namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные аутентификации
  [DataContract( IsReference = true )]
  public class SSettingsSync4UserAuthenticationInfo
  {
/// <summary>
/// Тип аутентификации пользователя
/// </summary>
    [DataMember] public SettingsSync4AuthenticationTypesEnum Type;
/// <summary>
/// Логин для аутентификации
/// </summary>
    [DataMember] public System.String PolyglotLogin;
/// <summary>
/// Пароль для аутентификации
/// </summary>
    [DataMember] public System.String PolyglotPassword;
/// <summary>
/// Идентификатор пользователя во внешней системе
/// </summary>
    [DataMember] public System.String OtherSystemUserID;
/// <summary>
/// Имя
/// </summary>
    [DataMember] public System.String FirstName;
/// <summary>
/// Фамилия
/// </summary>
    [DataMember] public System.String LastName;
/// <summary>
/// Адрес электронной почты
/// </summary>
    [DataMember] public System.String Email;
  }
}
