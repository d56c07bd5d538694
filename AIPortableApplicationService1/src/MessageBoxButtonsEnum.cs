using System.Runtime.Serialization;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Кнопки в окне сообщений.
    /// </summary>
    [DataContract]
    public enum MessageBoxButtonsEnum
    {
        /// <summary>
        /// Не определено.
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// OK.
        /// </summary>
        [EnumMember]
        OK = 1,
        /// <summary>
        /// Отмена.
        /// </summary>
        [EnumMember]
        Cancel = 2,
        /// <summary>
        /// Покупка.
        /// </summary>
        [EnumMember]
        Purchase = 3,
        /// <summary>
        /// Обновление.
        /// </summary>
        [EnumMember]
        Update = 4,
        /// <summary>
        /// Больше не спрашивать.
        /// </summary>
        [EnumMember]
        DoNotAskMe = 5,
        /// <summary>
        /// Написать отзыв.
        /// </summary>
        [EnumMember]
        WriteReview = 6,
        /// <summary>
        /// Напомнить позже.
        /// </summary>
        [EnumMember]
        RememberLater = 7,
        /// <summary>
        /// Удалить.
        /// </summary>
        [EnumMember]
        Delete = 8,
        /// <summary>
        /// Урок.
        /// </summary>
        [EnumMember]
        Lesson = 9,
        /// <summary>
        /// Премиум.
        /// </summary>
        [EnumMember]
        Premium = 10
    }
}
