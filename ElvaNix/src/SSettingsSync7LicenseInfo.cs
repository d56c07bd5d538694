namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
// Данные лицензии
  [DataContract( IsReference = true )]
  public class SSettingsSync7LicenseInfo
  {
/// <summary>
/// Дата окончания покупки
/// </summary>
    [DataMember] public System.Nullable<System.DateTime> Polyglot1PurchaseDate;
/// <summary>
/// Режим работы Полиглота
/// </summary>
    [DataMember] public System.Nullable<SettingsSync7ApplicationWorkModesEnum> Polyglot1LicenseState;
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
    /// Only objects built in code get an empty transaction list. A deserialized instance may hold
    /// null.
    /// </summary>
    public SSettingsSync7LicenseInfo()
    {
    ProductTransactionIDs = new System.Collections.Generic.List<System.String>();
    }
  }
}
