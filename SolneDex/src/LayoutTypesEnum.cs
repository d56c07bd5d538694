namespace SolneDex
{
    #region Перечисления

    /// <summary>
    /// Типы layout-панелей
    /// </summary>
    public enum LayoutTypesEnum
    {
        /// <summary>
        /// Не указан
        /// </summary>
        None = 0,

        /// <summary>
        /// Абсолютная
        /// </summary>
        Absolute = 1,

        /// <summary>
        /// Стековая
        /// </summary>
        Stack = 2,

        /// <summary>
        /// По-элементная
        /// </summary>
        Relative = 3
    }

    #endregion
}
