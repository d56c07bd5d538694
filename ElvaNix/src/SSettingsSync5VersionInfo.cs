namespace ElvaNix
{
  using System; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Информация о версии.
  [DataContract( IsReference = true )]
  public class SSettingsSync5VersionInfo
  {
/// <summary>
/// Сборка
/// </summary>
    [DataMember] public System.UInt16/*ushort*/ Build;
/// <summary>
/// Мажорная версия
/// </summary>
    [DataMember] public System.UInt16/*ushort*/ Major;
/// <summary>
/// Минорная версия
/// </summary>
    [DataMember] public System.UInt16/*ushort*/ Minor;
/// <summary>
/// Название пакета
/// </summary>
    [DataMember] public System.String PackageName;
/// <summary>
/// Ревизия
/// </summary>
    [DataMember] public System.UInt16/*ushort*/ Revision;
  }
}
