namespace AIAndroidApplicationService1
{
    /// <summary>
    /// Класс, хранящий общие объявления, необходимые для обмена ссылками между активностями, сервисами и т.д.
    /// </summary>
    public class CNotificationDecl
    {
        /// <summary>
        /// Ключ данных в сессии Android, в которых будут храниться параметры нотификации
        /// </summary>
        public const string KEY_PARAMETERS = "Parameters";

        /// <summary>
        /// Ключ данных в сессии Android, в которых будут храниться информация о сборке, в которой определен класс ключа знатного типа,
        /// соответствующего параметрам нотификации
        /// </summary>
        public const string KEY_KNOWN_CLASS_ASSEMBLY = "KnownClassAssembly";

        /// <summary>
        /// Ключ данных в сессии Android, в которых будет храниться информация о названии класса ключа знатного типа,
        /// соответствующего параметрам нотификации
        /// </summary>
        public const string KEY_KNOWN_CLASS_NAME = "KnownClassName";
    }
}
