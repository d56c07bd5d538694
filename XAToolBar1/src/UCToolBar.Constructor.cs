using GalroRio;

namespace XAToolBar1
{
    /// <summary>
    /// Панель инструментов.
    /// </summary>
    public partial class UCToolBar
    {
        #region Constructor

        /// <summary>
        /// Базовый конструктор.
        /// </summary>
        public UCToolBar()
            : base()
        {

        }

        #endregion
    }
}
