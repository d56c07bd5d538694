namespace AIPortableService2
{
  using System.Collections.Generic;

  using System.Runtime.Serialization; // Для ProtoBuf
  using ProtoBuf;

  /// <summary> Класс контекста сериализации
  /// </summary>
  internal class SSerializationContext
  {
    /// <summary> Коллекция созданных в процессе сериализации ID объектов сложных типов
    /// </summary>
    public Dictionary<object, byte[]> IDByInstance;
    
    /// <summary> Опции сериализации
    /// </summary>
    public SerializationOptionsEnum? Options;

    /// <summary> Конструктор
    /// </summary>
    public SSerializationContext()
    {
    }
  }
}
