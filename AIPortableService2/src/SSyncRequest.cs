namespace AIPortableService2
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using System.Threading.Tasks;

  /// <summary>
  /// IsReference = true makes DataContractSerializer keep object identity. An object that several
  /// members point to is written once and then referenced, which covers the SProductLicenseInfo
  /// held in both ApplicationLicense and Products.
  /// </summary>
  [DataContract(IsReference = true)]
  public class SApplicationLicenseInfo
  {
    /// <summary> Лицензия приложения
    /// </summary>
    [DataMember]
    public SProductLicenseInfo ApplicationLicense;

    /// <summary> Признак триального использования продукта.
    /// </summary>
    [DataMember]
    public bool? IsTrial;

    /// <summary> Признак проведенного промоушена
    /// </summary>
    [DataMember]
    public bool Promoted;

    /// <summary> Информация о продуктах
    /// </summary>
    [DataMember]
    public Dictionary<string, SProductLicenseInfo> Products;

    /// <summary> Состояние получения информации о лицензиях
    /// </summary>
    [DataMember]
    [Obsolete("Устаревшее свойство. Не использовать.")]
    public TaskStatus LicenseInformationAquirementState;

    /// <summary> Описание состояния получения информации о лицензиях
    /// </summary>
    [DataMember]
    [Obsolete("Устаревшее свойство. Не использовать.")]
    public string LicenseInformationAquirementStateDescription;

    /// <summary> Коллекция описаний полученных транзакций
    /// </summary>
    [DataMember]
    public List<string> Receipts;

    /// <summary> Информация о проведенных промоушенах
    /// </summary>
    [DataMember(Order = 100)]
    public DateTime? PromotionDate;

    /// <summary>Причина промоушена
    /// </summary>
    [DataMember(Order = 101)]
    public string PromotionReason;

    /// <summary> Дата покупки
    /// </summary>
    [DataMember(Order =102)]
    public DateTime? AcquirementDate;
    
    /// <summary> Информация о задачах получения информации о лицензиях
    /// </summary>
    [DataMember(Order = 103)]
    public List<SLicenseInformationAquirementTaskInfo> StoreTasksInfo;

    /// <summary> Коллекция сообщений, полученных от стора
    /// </summary>
    [DataMember(Order = 104)]
    public List<SStoreMessage> StoreMessages;

    /// <summary> Информация о самой последней задачи получения информации о лицензиях
    /// </summary>
    [DataMember(Order = 105)]
    public SLicenseInformationAquirementTaskInfo RecentLicenseInformationTaskInfo;

    /// <summary>Код активированной скидки.
    /// </summary>
    [DataMember(Order = 106)]
    public string DiscountCode;

    /// <summary> Конструктор
    /// </summary>
    public SApplicationLicenseInfo()
    {
      // DataContractSerializer does not run this constructor when deserializing. After a round
      // trip these collections can still be null if the data did not contain them.
      Products = new Dictionary<string, SProductLicenseInfo>();
      Receipts = new List<string>();
      StoreTasksInfo = new List<SLicenseInformationAquirementTaskInfo>();
      StoreMessages = new List<SStoreMessage>();
    }
  }

  /// <summary> Параметры продукта
  /// </summary>
  [DataContract(IsReference = true)]
  public class SProductLicenseInfo
  {
    /// <summary> Уникальный идентификатор транзакции
    /// </summary>
    [DataMember(Order = 100)]
    public string TransactionID;

    /// <summary> Дата истечения
    /// </summary>
    [DataMember(Order = 101)]
    public DateTime? ExpirationDate;

    /// <summary> Уникальный идентификатор заказа транзакции.
    /// На одну транзакцию могут быть подписки на несколько продуктов, тогда соответствующий им заказ один.
    /// </summary>
    [DataMember(Order = 102)]
    public string OrderID;

    /// <summary> Дополнительный параметр сообщения от стора о новой транзакции
    /// </summary>
    [DataMember(Order = 103)]
    public string DeveloperPayload;

    /// <summary> Название продукта
    /// </summary>
    [DataMember(Order = 104)]
    public string PurchaseTitle;

    /// <summary> Описание продукта
    /// </summary>
    [DataMember(Order = 105)]
    public string PurchaseDescription;

    /// <summary> Признак подписки на продукт
    /// </summary>
    [DataMember(Order = 106)]
    public bool IsSubscription;

    /// <summary> Состояние покупки
    /// </summary>
    [DataMember(Order = 107)]
    public ProductPurchaseStatesEnum? PurchaseState;

    /// <summary> Уникальный идентификатор продукта
    /// </summary>
    [DataMember]
    public string ID;

    /// <summary> Название продукта
    /// </summary>
    [DataMember]
    public string PurchaseName;

    /// <summary> Цена
    /// </summary>
    [DataMember]
    public string PurchasePrice;

    /// <summary> Дата покупки
    /// </summary>
    [DataMember]
    public DateTime? PurchaseDate;

    /// <summary> Признак активности покупки
    /// </summary>
    [DataMember]
    public bool? IsActive;
  }
}
