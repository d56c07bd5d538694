namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// Purchase date, licence state and install date are nullable, so a missing value can be told
  /// apart from a real one.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync5LicenseInfo
  {
/// <summary>
/// Дата окончания покупки
/// </summary>
    [DataMember] public System.Nullable<System.DateTime> Polyglot1PurchaseDate;
/// <summary>
/// Режим работы Полиглота
/// </summary>
    [DataMember] public System.Nullable<SettingsSync5ApplicationWorkModesEnum> Polyglot1LicenseState;
/// <summary>
/// Дата установки Полиглота на устройстве
/// </summary>
    [DataMember] public System.Nullable<System.DateTime> InstallDate;
/// <summary>
/// Log покупок (покупки например, бонусных контентов и тд.)
/// </summary>
    [DataMember] public System.Collections.Generic.List<System.String> ProductTransactionIDs;
/// <summary>
/// Полная информация о лицензии (в формате XML)
/// </summary>
    [DataMember] public System.String XML;
    
    /// <summary>
    /// Only instances created in code get an empty transaction list. A deserialized one may carry
    /// null when the member is missing.
    /// </summary>
    public SSettingsSync5LicenseInfo()
    {
    ProductTransactionIDs = new System.Collections.Generic.List<System.String>();
    }
  }
}
