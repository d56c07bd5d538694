using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Весовые коэффициенты вознаграждения для действий/событий приложения
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet4ClientInternalCurrencyWeightCoefficient
    {
        /// <summary>
        /// Версия настройки вознаграждения пользователя в клиентском приложении
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long InternalCurrencyVersion;

        /// <summary>
        /// Коэффициент вознаграждения пользователя в клиентском приложении за правильный ответ на вопрос задачи
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double AnswerInternalCurrencyWeightCoefficient;

        /// <summary>
        /// Weight for rewards from watching a reward video, next to the weight for correct answers.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double RewardVideoInternalCurrencyWeightCoefficient;
    }
}
