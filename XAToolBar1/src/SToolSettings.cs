using System;
using System.Runtime.Serialization;

namespace XAToolBar1
{
    /// <summary>
    /// Настройки инструмента.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SToolSettings
    {
        /// <summary>
        /// Позиция инструмента на панеле.
        /// </summary>
        [DataMember]
        public Int64 Position;
        /// <summary>
        /// Признак активности инструмента.
        /// </summary>
        [DataMember]
        public Boolean IsEnabled;

        #region Constructors

        /// <summary>
        /// Position defaults to 0 and IsEnabled to false unless they are set or deserialized.
        /// </summary>
        public SToolSettings()
        {

        }
        #endregion
    }
}
