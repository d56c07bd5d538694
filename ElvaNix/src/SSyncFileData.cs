namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// Size is null when the file is missing on the server, so 0 and null are different states here.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSyncFileData
  {
/// <summary>
/// Идентификатор контента для файлов типа Content
/// </summary>
    [DataMember] public System.Nullable<System.Guid> ID;
/// <summary>
/// Название файла
/// </summary>
    [DataMember] public System.String Name;
/// <summary>
/// Версия контента (число ноль для версионых файлов)
/// </summary>
    [DataMember] public System.Int64/*long*/ Version;
/// <summary>
/// Размер контента. Может быть null в том случае, если на сервере файл отсусттвует.
/// </summary>
    [DataMember] public System.Nullable<System.Int64/*long*/> Size;
  }
}
