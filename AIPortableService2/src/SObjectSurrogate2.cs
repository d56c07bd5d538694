/*
 * Carries any object through protobuf-net as a tagged byte payload, converting through the
 * ProtoConverter methods. Int32, Int64, Double, Boolean and Guid values are stored as raw bytes,
 * enums as a 64-bit value plus their type name, and anything else as a nested serialization plus
 * its type name. Each reference-type instance gets a new Guid's bytes as its ID in the shared
 * serialization context. A repeated instance is then written once, and its later occurrences
 * become ComplexReference entries that the deserialization context maps back to the same object.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using AIPortableService2;
using GalroRio;
using ProtoBuf;


namespace AIPortableService2
{
    /// <summary>
    /// Members 1 to 4 form the wire layout. The type name and instance ID are marked AsReference,
    /// so protobuf-net may write a repeated value once and refer back to it.
    /// </summary>
    [ProtoContract]
    public struct SObjectSurrogate2
    {
        [ProtoMemberAttribute(1)]
        public PrimitiveTypesEnum DataType;

        [ProtoMemberAttribute(2)]
        public byte[] Data;

        [ProtoMemberAttribute(3, AsReference = true)]
        public string ComplexTypeAssemblyQualifiedName;

        [ProtoMemberAttribute(4, AsReference = true)]
        public byte[] ComplexInstanceID;

        [ProtoConverter]
        public static object ToObject(SObjectSurrogate2 iValue)
        {
            object lobjResult = null;

            // A default struct, which FromObject returns for null, has neither Data nor an ID and
            // turns back into null.
            if (iValue.Data != null || iValue.ComplexInstanceID != null)
            {
                switch (iValue.DataType)
                {
                    case PrimitiveTypesEnum.Boolean:
                        {
                            // BitConverter uses the machine's byte order, so both ends must share
                            // it for these primitive cases to round-trip.
                            lobjResult = BitConverter.ToBoolean(iValue.Data, 0);
                            break;
                        }
                    case PrimitiveTypesEnum.Double:
                        {
                            lobjResult = BitConverter.ToDouble(iValue.Data, 0);
                            break;
                        }

                    case PrimitiveTypesEnum.Guid:
                        {
                            lobjResult = new Guid(iValue.Data);
                            break;
                        }

                    case PrimitiveTypesEnum.Int32:
                        {
                            lobjResult = BitConverter.ToInt32(iValue.Data, 0);
                            break;
                        }
                    case PrimitiveTypesEnum.Int64:
                        {
                            lobjResult = BitConverter.ToInt64(iValue.Data, 0);
                            break;
                        }
                    case PrimitiveTypesEnum.Enum:
                        {
                            try
                            {
                                ulong lulongEnumValue = BitConverter.ToUInt64(iValue.Data, 0);

                                // Passing true makes Type.GetType throw when the name can't be
                                // resolved, which sends control to the fallback below.
                                Type lclsEnum = Type.GetType(CTypeName.NameForDeserializationGet(iValue.ComplexTypeAssemblyQualifiedName), true);
                                Type lclsEnumUnderlyingType = Enum.GetUnderlyingType(lclsEnum);

                                // For any underlying type other than ulong, the bits are
                                // reinterpreted as a signed long and converted down. Example: an
                                // int-based value -1 arrives as ulong 18446744073709551615;
                                // unchecked to long that is -1, and ChangeType to Int32 gives -1.
                                object lobjEnumValue = lclsEnumUnderlyingType == typeof(ulong) ? (object)lulongEnumValue : Convert.ChangeType(unchecked((long)lulongEnumValue), lclsEnumUnderlyingType, null);

                                lobjResult = Enum.ToObject(lclsEnum, lobjEnumValue);
                            }
                            catch
                            {
                                // Защита от неизвестных мобильным клиентом значений перечислений
                                lobjResult = ComplexDeserialize(iValue);
                            }
                            break;
                        }

                    case PrimitiveTypesEnum.Complex:
                        {
                            lobjResult = ComplexDeserialize(iValue);
                            break;
                        }

                    case PrimitiveTypesEnum.ComplexReference:
                        {
                            Guid lclsInstanceID = new Guid(iValue.ComplexInstanceID);
                            // The referenced instance must already have been registered in the
                            // same deserialization context by ComplexDeserialize.
                            lobjResult = CProtoBufSerialization2.DeserializationContext.InstanceByID[lclsInstanceID];
                            break;
                        }

                    default:
                        {
                            CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора PrimitiveTypesEnum.", "iValue.DataType", iValue.DataType);
                            break;
                        }

                }
            }

            return lobjResult;
        }

        /// <summary>
        /// Rebuilds a non-primitive value from its converted type name and its nested payload.
        /// </summary>
        private static object ComplexDeserialize(SObjectSurrogate2 iValue)
        {
            object lobjResult = null;

            Type lclsType = Type.GetType(CTypeName.NameForDeserializationGet(iValue.ComplexTypeAssemblyQualifiedName), true);

            bool lblnIsImmutable = false;

            Guid? lclsInstanceID = null;
            object lobjInstance = null;

            // Value types and enums carry no instance ID and are never registered.
            if (!lclsType.IsEnum && !lclsType.IsValueType)
            {
                lclsInstanceID = new Guid(iValue.ComplexInstanceID);

                if (!lclsType.IsArray && lclsType != typeof(string))
                {
                    // The empty instance is created and registered before its contents are read. A
                    // nested ComplexReference back to this object then resolves to it while it is
                    // still being filled. Activator.CreateInstance needs a public parameterless
                    // constructor here.
                    lobjInstance = Activator.CreateInstance(lclsType);
                    CProtoBufSerialization2.DeserializationContext.InstanceByID.Add(lclsInstanceID.Value, lobjInstance);
                }
                else
                {
                    // Arrays and strings can't be created empty and then filled in place. They are
                    // registered only after deserialization returns the finished object.
                    lblnIsImmutable = true;
                }
            }

            MemoryStream lclsStream = new MemoryStream(iValue.Data);
            lobjResult = CProtoBufSerialization2.ObjectDeserialize(lclsType, lclsStream, lobjInstance, null, CProtoBufSerialization2.DeserializationContext.Options);

            if (lblnIsImmutable)
            {
                CProtoBufSerialization2.DeserializationContext.InstanceByID.Add(lclsInstanceID.Value, lobjResult);
            }

            return lobjResult;
        }

        [ProtoConverter]
        public static SObjectSurrogate2 FromObject(object iValue)
        {
            SObjectSurrogate2 lstructResult = new SObjectSurrogate2();

            if (iValue != null)
            {
                lstructResult = new SObjectSurrogate2();

                Type lclsDataType = iValue.GetType();

                // These are exact type checks: other numeric types, such as short or float, fall
                // through to the complex path.
                if (lclsDataType == typeof(int))
                {
                    lstructResult.DataType = PrimitiveTypesEnum.Int32;
                    lstructResult.Data = BitConverter.GetBytes((int)iValue);
                }
                else if (lclsDataType == typeof(long))
                {
                    lstructResult.DataType = PrimitiveTypesEnum.Int64;
                    lstructResult.Data = BitConverter.GetBytes((long)iValue);
                }
                else if (lclsDataType == typeof(double))
                {
                    lstructResult.DataType = PrimitiveTypesEnum.Double;
                    lstructResult.Data = BitConverter.GetBytes((double)iValue);
                }
                else if (lclsDataType == typeof(bool))
                {
                    lstructResult.DataType = PrimitiveTypesEnum.Boolean;
                    lstructResult.Data = BitConverter.GetBytes((bool)iValue);
                }
                else if (lclsDataType == typeof(Guid))
                {
                    lstructResult.DataType = PrimitiveTypesEnum.Guid;
                    Guid lclsGuid = (Guid)iValue;
                    lstructResult.Data = lclsGuid.ToByteArray();
                }
                else if (lclsDataType.IsEnum)
                {
                    lstructResult.ComplexTypeAssemblyQualifiedName = CTypeName.NameForSerializationGet(iValue.GetType());

                    lstructResult.DataType = PrimitiveTypesEnum.Enum;
                    Type lclsUnderlyingEnumType = Enum.GetUnderlyingType(iValue.GetType());
                    object lobjUnderlyingEnumValue = Convert.ChangeType(iValue, lclsUnderlyingEnumType, null);
                    // A signed underlying value is widened to long and its bits are reinterpreted
                    // as ulong, so negative values survive the trip through ToObject.
                    ulong longEnumValue = lclsUnderlyingEnumType == typeof(ulong) ? Convert.ToUInt64(lobjUnderlyingEnumValue) : unchecked((ulong)Convert.ToInt64(lobjUnderlyingEnumValue));
                    lstructResult.Data = BitConverter.GetBytes(longEnumValue);
                }
                else
                {
                    byte[] lbytInstanceID;
                    // An instance already seen in this serialization context is written only as
                    // its ID.
                    if (
                        CProtoBufSerialization2.SerializationContext.IDByInstance.TryGetValue(iValue, out lbytInstanceID))
                    {
                        lstructResult.DataType = PrimitiveTypesEnum.ComplexReference;
                        lstructResult.ComplexInstanceID = lbytInstanceID;
                    }
                    else
                    {
                        // Boxed value types get no ID, so every occurrence is serialized in full.
                        if (!lclsDataType.IsValueType)
                        {
                            // The ID is registered before the nested serialization. A reference
                            // back to this object from inside its own members therefore becomes a
                            // ComplexReference instead of recursing without end.
                            lbytInstanceID = Guid.NewGuid().ToByteArray();
                            CProtoBufSerialization2.SerializationContext.IDByInstance.Add(iValue, lbytInstanceID);
                            lstructResult.ComplexInstanceID = lbytInstanceID;
                        }

                        lstructResult.DataType = PrimitiveTypesEnum.Complex;

                        // The type name goes through CTypeName, so it matches what
                        // NameForDeserializationGet expects on the reading side.
                        lstructResult.ComplexTypeAssemblyQualifiedName = CTypeName.NameForSerializationGet(iValue.GetType());

                        Stream lclsStream = new MemoryStream();

                        CProtoBufSerialization2.ObjectSerialize(lclsStream, iValue, null, CProtoBufSerialization2.SerializationContext.Options);
                        lstructResult.Data = ((MemoryStream)lclsStream).ToArray();
                    }
                }
            }


            return lstructResult;
        }
    }
}
