namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные сесси
  [DataContract( IsReference = true )]
  public class SSettingsSync7SessionInfo
  {
/// <summary>
/// Вознаграждение в ходе сессии
/// </summary>
    [DataMember( Order = 100 )] public System.Nullable<System.Int64/*long*/> InternalCurrencyReward;
/// <summary>
/// Монетки, начисленные за просмотры видеорекламы
/// </summary>
    [DataMember( Order = 101 )] public System.Nullable<System.Int64/*long*/> RewardVideoInternalCurrency;
/// <summary>
/// Монетки, заработанные за ответы контента
/// </summary>
    [DataMember( Order = 102 )] public System.Nullable<System.Int64/*long*/> AnswerInternalCurrency;
    /// <summary>
    /// Order 103 serializes after the other ordered members, all of which follow the unordered
    /// ones. It is nullable, so it is omitted as null when unset.
    /// </summary>
    [DataMember( Order = 103 )] public System.Nullable<System.Int64/*long*/> InternalCurrencyVersion;
/// <summary>
/// Информация о версии #1
/// </summary>
    [DataMember] public SSettingsSync7VersionInfo AppVersion;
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
    [DataMember] public SettingsSync7PlatformTypesEnum PlatformType;
/// <summary>
/// Текущий язык приложения из файла настроек приложения
/// </summary>
    [DataMember] public SettingsSync7AppLanguagesEnum AppLanguage;
  }
}
