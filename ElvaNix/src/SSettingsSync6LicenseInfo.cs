namespace ElvaNix
{
  using System; 
  using System.Collections.Generic; 
  using System.Runtime.Serialization; 
  using AIPortableService2; 
  using GarviViaCommonLogicDecl1; 
  
  /// <summary>
  /// The nullable dates and state separate "not known" from a real value. A default DateTime would
  /// be ambiguous.
  /// </summary>
  [DataContract( IsReference = true )]
  public class SSettingsSync6LicenseInfo
  {
/// <summary>
/// Дата окончания покупки
/// </summary>
    [DataMember] public System.Nullable<System.DateTime> Polyglot1PurchaseDate;
/// <summary>
/// Режим работы Полиглота
/// </summary>
    [DataMember] public System.Nullable<SettingsSync6ApplicationWorkModesEnum> Polyglot1LicenseState;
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
    /// The serializer does not call this, so ProductTransactionIDs may be null after
    /// deserialization.
    /// </summary>
    public SSettingsSync6LicenseInfo()
    {
    ProductTransactionIDs = new System.Collections.Generic.List<System.String>();
    }
  }
}
