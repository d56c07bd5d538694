using GarviViaMetadataDecl2;
using System;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Настройка приложения: продукт магазина
    /// </summary>
    public class SApplicationStoreProductData
    {
        /// <summary>
        /// Идентификатор настройки продукта
        /// </summary>
        public CALTARIOClientLibraryDecl1.SLink ID;

        /// <summary>
        /// Начало действия настройки
        /// </summary>
        public DateTime BeginDate;

        /// <summary>
        /// Окончание действия настройки
        /// </summary>
        public DateTime? EndDate;

        /// <summary>
        /// Признак того, что настройка действует
        /// </summary>
        public bool IsActive;

        /// <summary>
        /// Признак того, что это расходуемый конечный продукт
        /// </summary>
        public bool IsConsumable;

        /// <summary>
        /// Признак того, что это подписка
        /// </summary>
        public bool IsSubscription;

        /// <summary>
        /// Длительность подписки
        /// </summary>
        public PGSubscriptionDurationTypesEnum? SubscriptionDuration;

        /// <summary>
        /// Идентификатор продукта в магазине
        /// </summary>
        public string StoreProductID;

        /// <summary>
        /// Наименование
        /// </summary>
        public string Caption;

        /// <summary>
        /// Заголовок продукта для показа в клиентском приложении
        /// </summary>
        public string StoreProductTitle;

        /// <summary>
        /// Описание продукта для показа в клиентском приложении
        /// </summary>
        public string StoreProductDescription;

        /// <summary>
        /// Тип функциональности приложения, которая получит пользователь после приобретения этого продукта
        /// </summary>
        public PGApplicationFunctionalityTypesEnum ApplicationFunctionalityType;

        /// <summary>
        /// Тип контента, который получит пользователь после приобретения этого продукта
        /// </summary>
        public CALTARIOClientLibraryDecl1.SLink ContentID;

        /// <summary>
        /// Префикс для вывода цены
        /// </summary>
        public string PricePrefix;

        /// <summary>
        /// Суффикс для вывода цены
        /// </summary>
        public string PriceSuffix;

        /// <summary>
        /// Если это функциональность - игрвое время, которое будет предоставлено после покупки
        /// </summary>
        public TimeSpan? GameTime;

        /// <summary>
        /// Если это функциональность - внутренняя валюта, то это сумма для зачисления на счет пользователю
        /// </summary>
        public double? Sum;

        /// <summary>
        /// Примечание к настройке
        /// </summary>
        public string Remark;
    }
}
