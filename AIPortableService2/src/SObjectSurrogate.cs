namespace AIPortableService2
{
  using System;
  using System.IO;
  using System.Text;

  using System.Runtime.Serialization; // Для ProtoBuf
  using ProtoBuf;

  // Суррогат для элемента данных, которому еще не определен тип на момент сериализации
  [ProtoContract]
  public struct SObjectSurrogate
  {
    // Тип элемента данных
    [ProtoMember(1)]
    public PrimitiveTypesEnum DataType;

    // Данные, сериализованнные в массив байт, при помощи ProtoBuf
    [ProtoMember(2)]
    public byte[] Data;

    // Assembly-qualified имя типа сериализованного объекта
    [ProtoMember(3, AsReference = true)]
    public string ComplexTypeAssemblyQualifiedName;

    // Уникальный идентификатор экземпляра
    // Эта база не знает про System.Guid, и для простоты и скорости передачи эти байты хранятся не как Guid, а как простой массив байт.
    [ProtoMember(4, AsReference = true)]
    public byte[] ComplexInstanceID;

    // Конвертер из суррогата в объект
    [ProtoConverter]
    public static object ToObject(SObjectSurrogate iValue)
    {
      object retValue = null;
      // A surrogate built from null has no Data and no ComplexInstanceID, so it decodes back to
      // null. ComplexReference carries only the ID and no Data, which is why either field is
      // enough to enter the switch.
      if (iValue.Data != null || iValue.ComplexInstanceID != null)
      {
        switch (iValue.DataType)
        {
          case PrimitiveTypesEnum.Boolean:
            // The primitive cases read from offset 0 with the same BitConverter byte order
            // FromObject wrote with, so both ends must share endianness.
            retValue = BitConverter.ToBoolean(iValue.Data, 0);
            break;
          case PrimitiveTypesEnum.Double:
            retValue = BitConverter.ToDouble(iValue.Data, 0);
            break;
          case PrimitiveTypesEnum.Guid:
            // Expects the 16 bytes produced by Guid.ToByteArray in FromObject.
            retValue = new Guid(iValue.Data);
            break;
          case PrimitiveTypesEnum.Int32:
            retValue = BitConverter.ToInt32(iValue.Data, 0);
            break;
          case PrimitiveTypesEnum.Int64:
            retValue = BitConverter.ToInt64(iValue.Data, 0);
            break;
          case PrimitiveTypesEnum.Enum:
            try
            {
              // Знаем, что для enum-ов надо сериализовать ulong, поэтому всегда реконвертируем в ulong и только потом в enum
              ulong ul = BitConverter.ToUInt64(iValue.Data, 0);

              // Получим тип enum-а
              var lEnumType = Type.GetType(iValue.ComplexTypeAssemblyQualifiedName, true);

              // Конвертируем из currenct ulong в базовый тип enum-а
              var lBaseType = Enum.GetUnderlyingType(lEnumType);
              // Enums always travel as 8 bytes of ulong. For example, an sbyte-based value of -1
              // arrives as 0xFFFFFFFFFFFFFFFF; unchecked((long)ul) gives -1, which ChangeType
              // narrows back to -1. A ulong base is passed through as is, because a value above
              // long.MaxValue would become negative through long.
              var lData = lBaseType == typeof(ulong) ? (object)ul : Convert.ChangeType(unchecked((long)ul), lBaseType, null);

              // реконвертируем из базового типа enum-а в сам enum
              retValue = Enum.ToObject(lEnumType, lData);
            }
            catch
            {
              // на случай совместимости со старыми версиями сериализатора, которые использовали встроенную сериализацию enum
              retValue = ComplexDeserialize(iValue);
            }
            break;
          case PrimitiveTypesEnum.Complex:
            // десериализуем сложный (ссылочный) объект, который в данном случае был создан с одним экземпляром
            retValue = ComplexDeserialize(iValue);
            break;
          case PrimitiveTypesEnum.ComplexReference:
            // Берем десериализованный объект из контекста
            var lID = new Guid(iValue.ComplexInstanceID);
            // The referenced instance must already be registered in this DeserializationContext by
            // an earlier Complex entry; otherwise the dictionary indexer throws
            // KeyNotFoundException.
            retValue = CProtoBufSerialization.DeserializationContext.InstanceByID[lID];
            break;
          default:
            GalroRio.CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора PrimitiveTypesEnum.", "iValue.DataType", iValue.DataType);
            break;
        }
      }

      return retValue;
    }

    private static object ComplexDeserialize(SObjectSurrogate iValue)
    {
      object retValue = null;
      // Получим тип из его Assembly-qualified имени
      var lType = Type.GetType(iValue.ComplexTypeAssemblyQualifiedName, true);

      // Чтобы корректно сериализовать ReferencedExceptions, в этот метод добавлено специфическое для сложных объектов поведение:
      // Это пришлось сделать из-за того, что ProtoBuf десериализует в первую очередь соержимое объекта Data, и только потом получает
      // возможность распарсить содержимое ComplexInstanceId.
      // Таким образом, для вложенных объектов Exception нельзя было обеспечить корректную (ссылочную хотя бы) десериализацию.
      bool lHaveNestedObjects = false;
      // Value types and enums never get an instance ID, because FromObject assigns none to them.
      Guid? lInstanceID = null;
      object lDesiderializedObj = null;
      if (!lType.IsEnum && !lType.IsValueType)
      {
        // Распарсим Guid и поместим объект до начала его десериализации
        lInstanceID = new Guid(iValue.ComplexInstanceID);

        // если тип объекта не мультивариантный, то экземпляр можно поместить в пречень десериализованных объектов.
        if (!lType.IsArray && (lType != typeof(string)))
        {
          // Создаем пустой объект
          lDesiderializedObj = Activator.CreateInstance(lType);
          // Registering the empty instance before its content is read lets nested ComplexReference
          // entries that point back to it resolve during ObjectDeserialize. The type needs a
          // parameterless constructor, and a repeated ID makes Add throw.
          CProtoBufSerialization.DeserializationContext.InstanceByID.Add(lInstanceID.Value, lDesiderializedObj);
        }
        else
        {
          // Arrays and strings cannot be pre-created empty, so they are registered only after
          // deserialization. A reference to one of them from inside its own content cannot
          // resolve.
          lHaveNestedObjects = true;
        }
      }

      // Получаем объект из массива байт
      var lMS = new MemoryStream(iValue.Data);
      // For pre-created instances the content is filled into lDesiderializedObj; for all other
      // types the deserializer creates the result itself.
      retValue = CProtoBufSerialization.ObjectDeserialize(lType, lMS, lDesiderializedObj, null);

      // Если объект имеет вложенные сложные объекты (могли получить в рамках ObjectDeserialize)
      // то помещаем в объект десериализации полученный результат. Если этого не сделать, для вложенных объектов может не сработать ссылочность
      if (lHaveNestedObjects)
      {
        // Помещаем десериализованный объект в историю
        CProtoBufSerialization.DeserializationContext.InstanceByID.Add(lInstanceID.Value, retValue);
      }

      return retValue;
    }

    // Конвертер из объекта в суррогат
    [ProtoConverter]
    public static SObjectSurrogate FromObject(object iValue)
    {
      // For null input the default struct is returned with Data and ComplexInstanceID null, which
      // ToObject maps back to null.
      SObjectSurrogate retValue = new SObjectSurrogate();
      if (iValue != null)
      {
        var lType = iValue.GetType();

        // А еще: не будем передавать примитивные типы как ComplexReference.
        // Они и так в памяти передаются как ссылки, 
        // а в сериализованном контексте приведут только к раздуванию сообщения.

        // Преобразуем стандартные .Net типы
        if (lType == typeof(int))
        {
          retValue.DataType = PrimitiveTypesEnum.Int32;
          // Types are matched exactly, so short, float, byte, decimal and similar values are not
          // caught here and fall through to the Complex branch.
          retValue.Data = BitConverter.GetBytes((int)iValue);
        }
        else if (lType == typeof(long))
        {
          retValue.DataType = PrimitiveTypesEnum.Int64;
          retValue.Data = BitConverter.GetBytes((long)iValue);
        }
        else if (lType == typeof(double))
        {
          retValue.DataType = PrimitiveTypesEnum.Double;
          retValue.Data = BitConverter.GetBytes((double)iValue);
        }
        else if (lType == typeof(bool))
        {
          retValue.DataType = PrimitiveTypesEnum.Boolean;
          retValue.Data = BitConverter.GetBytes((bool)iValue);
        }
        else if (lType == typeof(Guid))
        {
          retValue.DataType = PrimitiveTypesEnum.Guid;
          var lGuid = (Guid)iValue;
          retValue.Data = lGuid.ToByteArray();
        }//if enum
        else if (lType.IsEnum)
        {
          retValue.ComplexTypeAssemblyQualifiedName = iValue.GetType().AssemblyQualifiedName;
          retValue.DataType = PrimitiveTypesEnum.Enum;

          // определим тип енама
          var lType1 = Enum.GetUnderlyingType(iValue.GetType());

          // конвертируем enum в целочисленный тип определенный для enum-а
          var lEnumValue = Convert.ChangeType(iValue, lType1, null);
          // For example, an int-based value of -2 becomes 0xFFFFFFFFFFFFFFFE. It always takes 8
          // bytes, whatever the enum's underlying type.
          var lEnumInt = lType1 == typeof(ulong) ? (ulong)lEnumValue : unchecked((ulong)Convert.ToInt64(lEnumValue));
          // конвертируем этот целочисленный тип в массив байт... всегда ulong
          // это позволит впоследствии преобразовать его в любой другой целочисленный тип, если в нем уменьшится нумератор
          retValue.Data = BitConverter.GetBytes(lEnumInt);
        }
        else
        {
          // Остальные типы сериализуем в массив байт объектно
          // Определим наличие объекта в памяти уже с этим же Guid-ом
          byte[] lInstanceID;
          // An instance already seen in this SerializationContext is written as a ComplexReference
          // with only its ID, without Data or a type name.
          if (CProtoBufSerialization.SerializationContext.IDByInstance.TryGetValue(iValue, out lInstanceID))
          {
            retValue.DataType = PrimitiveTypesEnum.ComplexReference;
            retValue.ComplexInstanceID = lInstanceID;
          }
          else
          {
            // Если тип не является ValueType, создадим и положим в контекст сериализации, так как в одно сообщение могут входить 
            // обьекты с разными порядковыми номерами
            // случай с ValueType - отдельный, так как их могут передавать внутри ссылочных типов, но по факту создавать их экземпляр не нужно.
            if (!lType.IsValueType)
            {
              // Создадим новый экземпляр
              lInstanceID = Guid.NewGuid().ToByteArray();
              // The ID is registered before the content is serialized, so nested references back
              // to this object become ComplexReference entries instead of recursing again. Value
              // types are never added, so each occurrence is written in full.
              CProtoBufSerialization.SerializationContext.IDByInstance.Add(iValue, lInstanceID);
              retValue.ComplexInstanceID = lInstanceID;
            }
            // Перепишем агрегированный объект в массив байт
            retValue.DataType = PrimitiveTypesEnum.Complex;
            // Сохраним рассчетный тип, плюс Assembly-qualified имя типа сериализованного объекта, чтобы потом восстановить ссылку на тип
            retValue.ComplexTypeAssemblyQualifiedName = iValue.GetType().AssemblyQualifiedName;
            retValue.Data = CSerializer.ObjectSerialize(iValue, SerializationModesEnum.ProtoBufBinary);
          }//if InstanceID.TryGetValue new
        }//else if endum
      }//if (iValue != null)
      return retValue;
    }//FromObject
  } //Class SObjectSurrogate
}
