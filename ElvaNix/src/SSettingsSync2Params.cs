namespace ElvaNix
{
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// IsReference makes the serializer write each instance once and refer back to it by id, so the
  /// same object reached twice stays one object after deserialization.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync2Params
  {
/// <summary>
/// Статистика приложения
/// </summary>
    [DataMember] public GarviViaCommonLogicDecl1.SApplicationStatistics ApplicationStatistics;

/// <summary>
/// Список с данными файлов локального хранилища
/// </summary>
    [DataMember] public System.Collections.Generic.List<SSyncFileData> LocalFiles;

/// <summary>
/// Версии контентов на клиенте: ключ - тип контента, значение - версия контента
/// </summary>
    [DataMember] public System.Collections.Generic.Dictionary<ContentOldTypesEnum, long> ClientContentVersions;
    
    /// <summary>
    /// DataContractSerializer does not run this constructor when deserializing, so a payload
    /// without LocalFiles or ClientContentVersions leaves those fields null on the receiving side.
    /// </summary>
    public SSettingsSync2Params()
    {
    LocalFiles = new System.Collections.Generic.List<SSyncFileData>();
    // Keys are unique, so each content type carries at most one client version. Adding a type
    // twice throws.
    ClientContentVersions = new System.Collections.Generic.Dictionary<ContentOldTypesEnum, long>();
    }
  }
}
