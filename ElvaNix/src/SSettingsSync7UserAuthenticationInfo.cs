namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные аутентификации пользователя
  [DataContract( IsReference = true )]
  public class SSettingsSync7UserAuthenticationInfo
  {
/// <summary>
/// Тип аутентификации пользователя
/// </summary>
    [DataMember] public SettingsSync7AuthenticationTypesEnum Type;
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
/// <summary>
/// Дата создания данных аутентификации пользоватьелля
/// </summary>
    [DataMember] public System.Nullable<System.DateTime> CreateDate;
/// <summary>
/// Дата последней аутентификации - при успешной аутентификации фиксрируем дату
/// </summary>
    [DataMember] public System.Nullable<System.DateTime> LastAuthenticationDate;
  }
}
