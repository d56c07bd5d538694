namespace XAToolBar1
{
    /// <summary>
    /// Панель инструментов.
    /// </summary>
    public partial class UCToolBar
    {
        /// <summary>
        /// Делегат обработчика события нажатия на кнопку.
        /// </summary>
        /// <param name="iSender">Источник событий.</param>
        /// <param name="iPosition">Положение элемента.</param>
        public delegate void OnToolClickDelegate(UCToolBar iSender, long iPosition);
    }
}
