using System;

namespace GalroRio
{
    /// <summary>
    /// Outcome of ValueSerializationAttempt.
    /// </summary>
    internal class SSerializationInfo
    {
        /// <summary>
        /// Set only when serialization succeeded; in that case SerializedValue holds the UTF-8
        /// text.
        /// </summary>
        public Boolean Serialized;

        // Данное значение может быть true независимо от Serialized, если объект сериализуемый, но сериализовать его не удалось - в этом случае сохраняется сообщение об ошибке сериализации
        public Boolean Serializable;

        public String SerializedValue;

        public String SerializationException;
    }
}
