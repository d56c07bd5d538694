using System;

namespace AIPortableService2
{
    /// <summary>
    /// Имя типа времени выполнения для сериализации
    /// </summary>
    internal class SRuntimeTypeSerializationName
    {
        public Type Type;

        /// <summary>
        /// Cached result of the serialization name mapping for Type.
        /// </summary>
        public string SerializationName;

        public SRuntimeTypeSerializationName()
        {
        }
    }
}
