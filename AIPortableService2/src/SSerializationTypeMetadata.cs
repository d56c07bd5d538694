namespace AIPortableService2
{
  using System;
  using System.Collections.Generic;

  using System.Runtime.Serialization; // Для ProtoBuf
  using ProtoBuf.Meta;


  // Метаданные типа
  // Экземпляр класса создается в начале сериализации и хранит данные о всех типах
  // сериализуемых объектов.
  // По этой информации конфигурируется ProtoBuf, чтобы сообщить, какие типы он может сериализовать.
  internal class SSerializationTypeMetadata
  {
    // рутовый объект, для которого производим сериализацию
    public Type RootSerializedType;
    // set типов, содержащихся в объекте, DTO или классов
    public HashSet<Type> KnownTypes;
    // Словарь обработанных типов, куда помещаются уже обработанные типы и по тем типам, которые нужно обработать. Очищается перед каждой итерацией 
    public Dictionary<Type, MetaType> ProcessedTypes;
    // конфигуратор моделей типов для нашей сериализации
    public RuntimeTypeModel Model;
    // Словарь тегов поведения ProtoBuf для наследников
    public Dictionary<MetaType, int> SubtypeIncludeTags;
    // Была ли использована для данного типа пользовательская функция FromObject, аналог Surrogate
    public bool IsSurrogateUsed;
    // копируем опции, но не используем их тут пока
    public SerializationOptionsEnum? Options;
    // Сложные типы, для которых специфицирован тип каждого поля (в отличие от простого object)
    public HashSet<Type> ProcessedFieldTypes;
    // Типы, для которых явно задан приоритет поведения над IEnumerable
    public HashSet<Type> IgnoreListHandlingTypes;

    /// <summary>
    /// Only the collections are created here. RootSerializedType, Model and Options stay null, and
    /// IsSurrogateUsed stays false until they are assigned.
    /// </summary>
    public SSerializationTypeMetadata()
    {
      // Each metadata instance owns its own empty sets and dictionaries, so types gathered for one
      // serialization run are not shared with another.
      KnownTypes = new HashSet<Type>();
      ProcessedTypes = new Dictionary<Type, MetaType>();
      SubtypeIncludeTags = new Dictionary<MetaType, int>();
      ProcessedFieldTypes = new HashSet<Type>();
      IgnoreListHandlingTypes = new HashSet<Type>();
    }
  }
}
