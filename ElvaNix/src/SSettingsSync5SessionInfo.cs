namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные сессии
  [DataContract( IsReference = true )]
  public class SSettingsSync5SessionInfo
  {
/// <summary>
/// Информация о версии #1
/// </summary>
    [DataMember] public SSettingsSync5VersionInfo AppVersion;
/// <summary>
/// Дата и время на клиенте
/// </summary>
    [DataMember] public System.DateTime ClientDate;
/// <summary>
/// Количество переходов со страницы на страницу за сессию
/// </summary>
    [DataMember] public System.Int64/*long*/ PageNavigationsCount;
/// <summary>
/// Дата и время начала сессии
/// </summary>
    [DataMember] public System.DateTime SessionBeginDate;
/// <summary>
/// Продолжительность активных действий за сессию
/// </summary>
    [DataMember] public System.TimeSpan SessionActivityDuration;
/// <summary>
/// Идентификатор сессии
/// </summary>
    [DataMember] public System.Guid SessionID;
/// <summary>
/// Самый продолжительный переход на странице
/// </summary>
    [DataMember] public System.TimeSpan MaxNavigationDuration;
/// <summary>
/// Максимальный размер файла
/// </summary>
    [DataMember] public System.Int64/*long*/ MaxFileSize;
/// <summary>
/// Самая долгая загрузка файла
/// </summary>
    [DataMember] public System.TimeSpan MaxFileLoadDuration;
/// <summary>
/// Самое долгое сохранение файла
/// </summary>
    [DataMember] public System.TimeSpan MaxFileSaveDuration;
/// <summary>
/// Тип платформы
/// </summary>
    [DataMember] public SettingsSync5PlatformTypesEnum PlatformType;
/// <summary>
/// Текущий язык приложения из файла настроек приложения
/// </summary>
    [DataMember] public SettingsSync5AppLanguagesEnum AppLanguage;
  }
}
