using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// State of a store purchase (APlatformSpecificStore.OnLicenseAquired); the members are the
    /// names the stores use.
    /// </summary>
    [DataContract]
    public enum PurchaseStatesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Завершена = 1,
        [EnumMember]
        Отложена = 2,
        [EnumMember]
        Отклонена = 3,
        [EnumMember]
        ПробныйПериод = 4,
        [EnumMember]
        Ожидание = 5,
        [EnumMember]
        Куплена = 6,
        [EnumMember]
        НаВыполнении = 7,
        [EnumMember]
        Возращена = 8,
        [EnumMember]
        Востановлена = 9,
        [EnumMember]
        РаспознанОшибка = 10,
        /// <summary>
        /// The name CGooglePlayStore uses for the state CGooglePlayStore2 reports on a purchase.
        /// </summary>
        Owned = Куплена
    }
}
