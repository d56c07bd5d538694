using System;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Рекламная политика приложения
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet3AdSettings
    {
        /// <summary>
        /// Интервал показа полноэкранной рекламы
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimeSpan FullScreenBannerTimeInterval;

        /// <summary>
        /// При прерывании работы со словарем - минимальное количество карточек
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FullScreenBannerMinDictionaryTasksCount;

        /// <summary>
        /// При прерывании работы с вопросами - минимальное количество вопросов
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FullScreenBannerMinQuestionTasksCount;

        /// <summary>
        /// Количество показов полноэкранной рекламы, после окончания которых следует показывать предложение о покупке полной версии программы
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long BuyMessageShowAfterAdsShowCount;
    }
}
