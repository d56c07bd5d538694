using System.Runtime.Serialization;

namespace PGXamarinWebViewSkin1
{
    /// <summary>Настройки образа для WebView</summary>
    [DataContract(IsReference = true)]
    public class SWebViewSkinSettings
    {
        #region Constructors, destructor

        /// <summary>Настройки образа для WebView</summary>
        public SWebViewSkinSettings()
        {
        }

        #endregion
    }
}
