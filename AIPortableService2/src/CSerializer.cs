/*
 * Serializes objects to streams or byte arrays and reads them back, choosing by
 * SerializationModesEnum between DataContract XML, DataContract binary XML,
 * CProtoBufSerialization, CProtoBufSerialization2 and CJsonSerializer. The serialize and
 * deserialize overloads fill in defaults and funnel into two mode-switching workers,
 * InternalObjectSerialize and InternalObjectDeserialize. The bool flag maps true to
 * DataContractBinary and false to DataContractXML, and overloads with neither flag nor mode pass
 * true. ObjectClone and Protobuf2SerializerPrepare skip the workers and call
 * CProtoBufSerialization2 directly. Most methods bracket their body with CExceptionService calls,
 * passing their signature text and a name/value table of their arguments, and hand caught
 * exceptions to that service rather than rethrowing them here.
 */
using GalroRio;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using ProtoBuf.Meta;
using Newtonsoft.Json;
using System.Xml;

namespace AIPortableService2
{
    /// <summary>
    /// The class holds no fields, so all static members work without an instance. An instance is
    /// needed only for the explicitly implemented ISerializer and IExceptionHandleMethod members at
    /// the end, which pass the instance itself to CExceptionService as the handler.
    /// </summary>
    public class CSerializer : ISerializer, IExceptionHandleMethod
    {
        /// <summary>
        /// Prepares a type for ProtoBufBinary2 by passing it to
        /// CProtoBufSerialization2.ProtoBufMetaTypeConfigure with no options. No method in this
        /// class calls it on its own, so any preparation has to be requested by the caller.
        /// </summary>
        public static void Protobuf2SerializerPrepare(Type iType)
        {
            // Static methods have no instance to act as handler, so the handler slot given to
            // CExceptionService stays null here and in every other static method.
            IExceptionHandle tIEH = null;
            // The argument table has one row per parameter, with the name in column 0 and the
            // value in column 1, giving a 1×2 array here. It is only passed on to
            // AfterBodyProcess, which receives the call's inputs this way.
            Object[,] tIP = new Object[,] {{"iType", iType}};
            // Holds the exception caught from the body so it can be handed to AfterBodyProcess
            // after the try block rather than thrown from inside it.
            Exception tIE = null;
            CException tEN = null;
            // Filled by reference in BeforeBodyProcess and then passed on to AfterBodyProcess, so
            // both calls must see the same variable.
            CException tING = null;

            try
            {
                // The literal mirrors this overload's signature and, together with
                // typeof(CSerializer), is what names the method to the service, so it has to be
                // edited whenever the signature changes.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "Protobuf2SerializerPrepare(System.Type)", ref tING);

                // The null second argument is the only difference from the two-argument overload
                // below, so the two overloads configure a type in the same way when no options are
                // wanted.
                CProtoBufSerialization2.ProtoBufMetaTypeConfigure(iType, null);
            }
            catch (Exception tIEN)
            {
                // The exception is only stored. Whether the caller sees it depends on what
                // AfterBodyProcess does with tIE.
                tIE = tIEN;
            }

            // This call sits outside the try, so it runs on success with tIE null and on failure
            // with the caught exception.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// Same as the overload above, but forwards iOptions, which may be null, to
        /// ProtoBufMetaTypeConfigure.
        /// </summary>
        public static void Protobuf2SerializerPrepare(Type iType, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            // Two rows, one per parameter. A null iOptions is recorded as its boxed value, which
            // is null.
            Object[,] tIP = new Object[,] { { "iType", iType }, { "iOptions", iOptions } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "Protobuf2SerializerPrepare(System.Type, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

                // Options reach the protobuf layer unchanged, and no default is put in when
                // iOptions has no value.
                CProtoBufSerialization2.ProtoBufMetaTypeConfigure(iType, iOptions);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// The static constructor runs once, before the first use of the class, and only brackets
        /// an empty body with the Constructor kind of handling.
        /// </summary>
        static CSerializer()
        {
            IExceptionHandle tIEH = null;
            // The constructor has no parameters, so the table is null rather than an empty array.
            Object[,] tIP = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                // Uses MethodErrorHandleTypesEnum.Constructor instead of ProcedureNoWatch, which
                // is the only way the service can tell this call from an ordinary method.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, tIEH, typeof(CSerializer), "CSerializer()", ref tING);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, tIEH, tIE, tING, tIP, tEN);
        }

        /// <summary>
        /// Writes iObject to the caller's stream, choosing the DataContract format by iBinaryXML
        /// with no known types. The stream is neither positioned nor disposed here.
        /// </summary>
        public static void ObjectSerialize(Stream iStream, Object iObject, bool iBinaryXML)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iObject", iObject }, { "iBinaryXML", iBinaryXML } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.IO.Stream, System.Object, System.Boolean)", ref tING);

                // The null known-types argument selects the bool-based worker, which turns
                // iBinaryXML into a mode and forwards null options.
                InternalObjectSerialize(iStream, iObject, iBinaryXML, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// Like the overload above, but passes iKnownTypes to the DataContractSerializer, which
        /// needs them to write subtypes that its root type does not declare.
        /// </summary>
        public static void ObjectSerialize(Stream iStream, Object iObject, bool iBinaryXML, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iObject", iObject }, { "iBinaryXML", iBinaryXML }, { "iKnownTypes", iKnownTypes } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.IO.Stream, System.Object, System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                // The known types pass through the bool worker unchanged. For true this gives
                // DataContractBinary and for false DataContractXML.
                InternalObjectSerialize(iStream, iObject, iBinaryXML, iKnownTypes);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// Mode-based stream overload without options. It goes straight to the five-argument worker
        /// with iOptions null, which only matters for ProtoBufBinary2.
        /// </summary>
        public static void ObjectSerialize(Stream iStream, Object iObject, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iObject", iObject }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.IO.Stream, System.Object, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                // The explicit null goes to the iOptions slot and skips the bool worker, so no
                // flag mapping happens here.
                InternalObjectSerialize(iStream, iObject, iSerializationMode, iKnownTypes, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// Takes every setting explicitly. iOptions is used only when iSerializationMode is
        /// ProtoBufBinary2, and the other modes ignore it.
        /// </summary>
        public static void ObjectSerialize(Stream iStream, Object iObject, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iObject", iObject }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.IO.Stream, System.Object, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

                InternalObjectSerialize(iStream, iObject, iSerializationMode, iKnownTypes, iOptions);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// Shortest stream overload. It always writes DataContractBinary with no known types.
        /// </summary>
        public static void ObjectSerialize(Stream iStream, Object iObject)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iObject", iObject } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.IO.Stream, System.Object)", ref tING);

                // The literal true selects DataContractBinary through the bool worker, so this is
                // the binary, not text, form of DataContract output.
                InternalObjectSerialize(iStream, iObject, true, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// Serializes into a private MemoryStream and returns a copy of its bytes. On failure the
        /// result stays null unless the exception service throws.
        /// </summary>
        public static Byte[] ObjectSerialize(Object iObject, bool iBinaryXML)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObject", iObject }, { "iBinaryXML", iBinaryXML } };
            // Stays null until the copy succeeds, and null is what the method returns when
            // serialization fails and the service does not throw.
            Byte[] tDT = null;
            // Declared outside the try so the finally block can dispose it. It is still null if
            // BeforeBodyProcess throws first.
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.Object, System.Boolean)", ref tING);

                tMS = new MemoryStream();

                // The worker writes from the stream's current position, which is 0 on a new
                // MemoryStream, so the stream holds just this object's bytes.
                InternalObjectSerialize(tMS, iObject, iBinaryXML, null);

                // The worker leaves the position at the end of what it wrote, so it is rewound
                // before reading. For example, a 120-byte result has Length 120, a 120-element
                // array and one read from offset 0.
                tMS.Position = 0;
                tDT = new Byte[tMS.Length];
                tMS.Read(tDT, 0, tDT.Length);
            }
            catch (Exception tIEN)
            {
                // Unlike the stream overloads, this catch turns the exception into a CException
                // right away, because the finally block still has disposal to do before
                // AfterFinalizerProcess reports it.
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    // tING is replaced by a fresh composite from CompositeExceptionOpen just
                    // before disposal. That value, not the one from BeforeBodyProcess, is what
                    // AfterFinalizerProcess receives.
                    tING = CExceptionService.CompositeExceptionOpen();
                    // Runs on success and failure alike. When BeforeBodyProcess threw, tMS is
                    // still null and that null is what ObjectDispose gets.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    // A disposal failure is kept apart from the body's failure in tEN, so
                    // AfterFinalizerProcess can receive both.
                    tIE = tIENO;
                }

                // Gets the body's wrapped exception, the composite and any disposal exception
                // together, which is why the byte-array overloads use AfterFinalizerProcess
                // instead of AfterBodyProcess.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            // Returned after the finally block, so the array is complete whenever it is not null.
            return tDT;
        }
        /// <summary>
        /// Byte-array form of the mode-based serializer with no options. It follows the same
        /// buffer, copy and dispose steps as the overload above.
        /// </summary>
        public static Byte[] ObjectSerialize(Object iObject, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObject", iObject }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes } };
            Byte[] tDT = null;
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.Object, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                tMS = new MemoryStream();

                // The mode is passed through unchanged, so ProtoBufBinary2 gets null options here.
                InternalObjectSerialize(tMS, iObject, iSerializationMode, iKnownTypes, null);

                tMS.Position = 0;
                // The array length comes from the stream length, so a mode that writes nothing
                // yields an empty array, not null.
                tDT = new Byte[tMS.Length];
                tMS.Read(tDT, 0, tDT.Length);
            }
            catch (Exception tIEN)
            {
                // The exception is wrapped here so it survives the finally block and is reported
                // together with any disposal error.
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    // The MemoryStream is owned by this method, so it is disposed here whatever
                    // the outcome. The returned array is a separate copy and is unaffected.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tDT;
        }
        /// <summary>
        /// Most general byte-array serializer: any mode, known types and options, with the same
        /// buffer and copy steps as its siblings.
        /// </summary>
        public static Byte[] ObjectSerialize(Object iObject, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObject", iObject }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions } };
            Byte[] tDT = null;
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.Object, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

                tMS = new MemoryStream();

                // This is the only byte-array serialize path that forwards caller options. It
                // reaches CProtoBufSerialization2 only when the mode is ProtoBufBinary2.
                InternalObjectSerialize(tMS, iObject, iSerializationMode, iKnownTypes, iOptions);

                tMS.Position = 0;
                // Allocation follows the written length, so the array is exactly as long as the
                // serialized form, with no trailing capacity bytes from the MemoryStream buffer.
                tDT = new Byte[tMS.Length];
                tMS.Read(tDT, 0, tDT.Length);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    // Same owned-stream disposal as the overloads above. A failure here lands in
                    // tIE, separate from the body's tEN.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tDT;
        }
        /// <summary>
        /// Bool-flag byte-array serializer with known types. true gives DataContractBinary and
        /// false gives DataContractXML.
        /// </summary>
        public static Byte[] ObjectSerialize(Object iObject, bool iBinaryXML, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObject", iObject }, { "iBinaryXML", iBinaryXML }, { "iKnownTypes", iKnownTypes } };
            Byte[] tDT = null;
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.Object, System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                tMS = new MemoryStream();

                // The flag and known types go through the bool worker, so options are always null
                // on this path.
                InternalObjectSerialize(tMS, iObject, iBinaryXML, iKnownTypes);

                tMS.Position = 0;
                tDT = new Byte[tMS.Length];
                tMS.Read(tDT, 0, tDT.Length);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    // Disposal happens even when the worker throws, because it sits in the finally
                    // block.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tDT;
        }
        /// <summary>
        /// Shortest byte-array serializer. It always writes DataContractBinary without known types,
        /// which pairs with SerializedObjectGet&lt;ObjectType&gt;(Byte[]) on the reading side.
        /// </summary>
        public static Byte[] ObjectSerialize(Object iObject)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObject", iObject } };
            Byte[] tDT = null;
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectSerialize(System.Object)", ref tING);

                tMS = new MemoryStream();

                // The literal true selects DataContractBinary.
                InternalObjectSerialize(tMS, iObject, true, null);

                tMS.Position = 0;
                // For an object whose binary form is 64 bytes, this allocates 64 bytes, and the
                // read fills them from position 0.
                tDT = new Byte[tMS.Length];
                tMS.Read(tDT, 0, tDT.Length);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    // Same owned-stream cleanup as every byte-array overload.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            // Null when the body failed and the service did not throw, so callers cannot tell that
            // from a successful return without the service's handling.
            return tDT;
        }

        /// <summary>
        /// Forwards with null known types. Overload resolution picks the mode-based three-argument
        /// overload, because an enum cannot convert to bool.
        /// </summary>
        public static Byte[] ObjectSerialize(Object iObject, SerializationModesEnum iSerializationMode)
        {
            // The null reaches the iKnownTypes parameter of ObjectSerialize(Object,
            // SerializationModesEnum, IEnumerable<Type>), so options are null too.
            return ObjectSerialize(iObject, iSerializationMode, null);
        }

        /// <summary>
        /// Forwards to the three-argument stream reader with null known types. No exception
        /// bracketing is added here, because the target does its own.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Stream iStream, SerializationModesEnum iSerializationMode)
        {
            return SerializedObjectGet<ObjectType>(iStream, iSerializationMode, null);
        }

        /// <summary>
        /// Byte-array counterpart of the forwarder above. It resolves to the mode-based overload
        /// and passes null known types.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Byte[] iSerializerData, SerializationModesEnum iSerializationMode)
        {
            return SerializedObjectGet<ObjectType>(iSerializerData, iSerializationMode, null);
        }

        /// <summary>
        /// Untyped forwarder. The null fills iKnownTypes of the four-argument Byte[]/Type/mode
        /// overload.
        /// </summary>
        public static Object SerializedObjectGet(Byte[] iSerializerData, Type iObjectType, SerializationModesEnum iSerializationMode)
        {
            return SerializedObjectGet(iSerializerData, iObjectType, iSerializationMode, null);
        }

        /// <summary>
        /// Generic clone entry. The null resolves to ObjectClone&lt;ObjectType&gt;(Object,
        /// IEnumerable&lt;Type&gt;), so the clone uses no extra known types.
        /// </summary>
        public static ObjectType ObjectClone<ObjectType>(ObjectType iObject)
        {
            return ObjectClone<ObjectType>(iObject, null);
        }

        /// <summary>
        /// Reads an ObjectType from the caller's stream as DataContractBinary, starting at the
        /// stream's current position.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Stream iStream)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream } };
            // Returned unchanged when deserialization fails and the service does not throw, so a
            // failure yields null or the value type's default.
            ObjectType tONE = default(ObjectType);
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream)", ref tING);

                // The worker returns object, so the cast must match. If the worker returns null
                // and ObjectType is a non-nullable value type, unboxing throws, and the catch then
                // takes it.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), iStream, true, null);
            }
            catch (Exception tIEN)
            {
                // Any exception from the read or the cast ends here and goes to AfterBodyProcess
                // with the argument table.
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tONE;
        }
        /// <summary>
        /// Stream reader whose bool flag must match how the data was written. true expects
        /// DataContractBinary and false expects DataContractXML.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Stream iStream, bool iBinaryXML)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iBinaryXML", iBinaryXML } };
            ObjectType tONE = default(ObjectType);
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream, System.Boolean)", ref tING);

                // The bool worker maps the flag exactly as the serializing side does, so a payload
                // written with flag true must be read with flag true.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), iStream, iBinaryXML, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tONE;
        }
        /// <summary>
        /// Mode-based stream reader without options. For ProtoBufBinary2 the protobuf layer
        /// receives null options.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Stream iStream, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes } };
            ObjectType tONE = default(ObjectType);
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                // Goes straight to the five-argument worker, skipping the bool mapping.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), iStream, iSerializationMode, iKnownTypes, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tONE;
        }
        /// <summary>
        /// Fully explicit stream reader. Options matter only for ProtoBufBinary2 and should match
        /// those used when writing.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Stream iStream, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions } };
            ObjectType tONE = default(ObjectType);
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

                // This is the only stream reader that forwards caller options to the worker.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), iStream, iSerializationMode, iKnownTypes, iOptions);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tONE;
        }
        /// <summary>
        /// Bool-flag stream reader with known types, which the DataContractSerializer uses to
        /// accept subtypes in the payload.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Stream iStream, bool iBinaryXML, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iBinaryXML", iBinaryXML }, { "iKnownTypes", iKnownTypes } };
            ObjectType tONE = default(ObjectType);
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream, System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                // Known types reach the serializer constructor. Options are always null on this
                // path.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), iStream, iBinaryXML, iKnownTypes);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tONE;
        }
        /// <summary>
        /// Reads DataContractBinary from a byte array. This is the counterpart of
        /// ObjectSerialize(Object).
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Byte[] iSerializerData)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData } };
            ObjectType tONE = default(ObjectType);
            // Declared outside the try so the finally block can dispose it. It stays null when
            // BeforeBodyProcess throws or iSerializerData is null.
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[])", ref tING);

                // MemoryStream wraps the given array without copying it and throws
                // ArgumentNullException when the array is null. That exception is wrapped in the
                // catch like any other.
                tMS = new MemoryStream(iSerializerData);      
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), tMS, true , null);
            }
            catch (Exception tIEN)
            {
                // Wrapped at once, as in the byte-array serializers, because the finally block
                // runs disposal before anything is reported.
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    // Disposing the wrapper stream does not affect the caller's array.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            // Null or default when the read failed and the service did not throw.
            return tONE;
        }
        /// <summary>
        /// Byte-array reader with an explicit DataContract flag. true expects binary XML and false
        /// expects text XML.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Byte[] iSerializerData, bool iBinaryXML)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iBinaryXML", iBinaryXML } };
            ObjectType tONE = default(ObjectType);
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[], System.Boolean)", ref tING);

                tMS = new MemoryStream(iSerializerData);
                // The flag is turned into DataContractBinary or DataContractXML by the bool
                // worker.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), tMS, iBinaryXML, null);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    // Releases the wrapper stream created above, whether or not the read
                    // succeeded.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tONE;
        }

        /// <summary>
        /// Clones through CProtoBufSerialization2 directly, without the mode switch, so the clone
        /// always goes through that protobuf layer whatever mode the object is usually stored in.
        /// </summary>
        public static ObjectType ObjectClone<ObjectType>(Object iObject, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObject", iObject }, { "iKnownTypes", iKnownTypes } };
            ObjectType tONT = default(ObjectType);
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "ObjectClone(System.Object, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                // The clone comes back as object and is cast to ObjectType. A mismatched or
                // null-for-value-type result throws here and is caught below.
                tONT = (ObjectType)CProtoBufSerialization2.ObjectClone(iObject, iKnownTypes);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tONT;
        }

        /// <summary>
        /// Byte-array reader for any mode, with known types and no options.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Byte[] iSerializerData, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes } };
            ObjectType tONE = default(ObjectType);
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[], AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                tMS = new MemoryStream(iSerializerData);
                // The null in the options slot means ProtoBufBinary2 reads run without options on
                // this path.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), tMS, iSerializationMode, iKnownTypes, null);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    // Same owned-stream cleanup as the other byte-array readers.
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tONE;
        }
        /// <summary>
        /// Most general generic byte-array reader, and the one that gets caller options to
        /// CProtoBufSerialization2.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Byte[] iSerializerData, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions } };
            ObjectType tONE = default(ObjectType);
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[], AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

                tMS = new MemoryStream(iSerializerData);
                // The mode, known types and options all reach the worker unchanged.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), tMS, iSerializationMode, iKnownTypes, iOptions);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tONE;
        }
        /// <summary>
        /// Bool-flag byte-array reader with known types. Options are always null here.
        /// </summary>
        public static ObjectType SerializedObjectGet<ObjectType>(Byte[] iSerializerData, bool iBinaryXML, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iBinaryXML", iBinaryXML }, { "iKnownTypes", iKnownTypes } };
            ObjectType tONE = default(ObjectType);
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[], System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                tMS = new MemoryStream(iSerializerData);
                // Flag mapping happens in the bool worker, giving the same mapping as the bool
                // serializers.
                tONE = (ObjectType)InternalObjectDeserialize(typeof(ObjectType), tMS, iBinaryXML, iKnownTypes);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                    tING = CExceptionService.CompositeExceptionOpen();
                    CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tONE;
        }

        /// <summary>
        /// Untyped stream reader. The target type comes in at run time and the format is always
        /// DataContractBinary.
        /// </summary>
        public static Object SerializedObjectGet(Stream iSerializerData, Type iObjectType)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iObjectType", iObjectType } };
            Object tOB = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
               CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream, System.Type)", ref tING);

               // The literal true selects DataContractBinary. The result is returned as object
               // with no cast, so there is no value-type unboxing issue here.
               tOB = InternalObjectDeserialize(iObjectType, iSerializerData, true, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tOB;
        }
        /// <summary>
        /// Untyped mode-based stream reader without options.
        /// </summary>
        public static Object SerializedObjectGet(Stream iSerializerData, Type iObjectType, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iObjectType", iObjectType }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes } };
            Object tOB = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
               CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream, System.Type, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

               // Options are null, which only affects the ProtoBufBinary2 branch.
               tOB = InternalObjectDeserialize(iObjectType, iSerializerData, iSerializationMode, iKnownTypes, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tOB;
        }
        /// <summary>
        /// Untyped stream reader that takes every setting, including options.
        /// </summary>
        public static Object SerializedObjectGet(Stream iSerializerData, Type iObjectType, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iObjectType", iObjectType }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions } };
            Object tOB = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
               CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.IO.Stream, System.Type, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

               // All arguments reach the worker unchanged. The caller's stream is not disposed
               // here.
               tOB = InternalObjectDeserialize(iObjectType, iSerializerData, iSerializationMode, iKnownTypes, iOptions);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tIE, tING, tIP, tEN);

            return tOB;
        }
        /// <summary>
        /// Untyped byte-array reader that always uses DataContractBinary.
        /// </summary>
        public static Object SerializedObjectGet(Byte[] iSerializerData, Type iObjectType)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iObjectType", iObjectType } };
            Object tOB = null;
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
               CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[], System.Type)", ref tING);

               tMS = new MemoryStream(iSerializerData);
               // Reads through the wrapper stream, which the finally block below disposes.
               tOB = InternalObjectDeserialize(iObjectType, tMS, true, null);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                   tING = CExceptionService.CompositeExceptionOpen();
                   // Disposal runs even when the read failed. tMS is null if the MemoryStream was
                   // never created.
                   CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tOB;
        }
        /// <summary>
        /// Untyped byte-array reader for any mode, without options.
        /// </summary>
        public static Object SerializedObjectGet(Byte[] iSerializerData, Type iObjectType, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iObjectType", iObjectType }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes } };
            Object tOB = null;
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
               CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[], System.Type, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

               tMS = new MemoryStream(iSerializerData);
               // The null options make this path equal to the five-argument overload called with
               // null options.
               tOB = InternalObjectDeserialize(iObjectType, tMS, iSerializationMode, iKnownTypes, null);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                   tING = CExceptionService.CompositeExceptionOpen();
                   // Same cleanup of the owned wrapper stream.
                   CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tOB;
        }
        /// <summary>
        /// Most general untyped byte-array reader. Every setting is forwarded.
        /// </summary>
        public static Object SerializedObjectGet(Byte[] iSerializerData, Type iObjectType, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iSerializerData", iSerializerData }, { "iObjectType", iObjectType }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions } };
            Object tOB = null;
            MemoryStream tMS = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
               CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, typeof(CSerializer), "SerializedObjectGet(System.Byte[], System.Type, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

               tMS = new MemoryStream(iSerializerData);
               // Both iObjectType and iOptions go to the worker, so the protobuf reader gets the
               // caller's type and options.
               tOB = InternalObjectDeserialize(iObjectType, tMS, iSerializationMode, iKnownTypes, iOptions);
            }
            catch (Exception tIEN)
            {
                tEN = CExceptionService.MethodExceptionCreate(tIEH, tIEN);
            }
            finally
            {
                try
                {
                   tING = CExceptionService.CompositeExceptionOpen();
                   // Disposes only the wrapper stream it created, not the caller's array.
                   CExceptionService.ObjectDispose(tMS, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEH, tEN, tING, tIE, tIP);
            }

            return tOB;
        }

        /// <summary>
        /// Turns the bool flag into a DataContract mode and forwards null options. Both serialize
        /// paths that take a flag pass through here.
        /// </summary>
        private static void InternalObjectSerialize(Stream iStream, Object iObject, bool iBinaryXML, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iObject", iObject }, { "iBinaryXML", iBinaryXML }, { "iKnownTypes", iKnownTypes } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, tIEH, typeof(CSerializer), "InternalObjectSerialize(System.IO.Stream, System.Object, System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                // The default applies when the flag is false. For example, false keeps
                // DataContractXML and true switches to DataContractBinary.
                SerializationModesEnum tSM = SerializationModesEnum.DataContractXML;
                if (iBinaryXML == true) tSM = SerializationModesEnum.DataContractBinary;

                // Null options are passed because DataContract modes do not read them.
                InternalObjectSerialize(iStream, iObject, tSM, iKnownTypes, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            // Uses the Function kind, unlike the public methods' ProcedureNoWatch, so the service
            // can tell internal worker calls apart.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, tIEH, tIE, tING, tIP, tEN);
        }
        /// <summary>
        /// Mirror of the bool serialize worker on the reading side, so flag-based writes and reads
        /// agree on the format.
        /// </summary>
        private static Object InternalObjectDeserialize(Type iObjectType, Stream iData, bool iBinaryXML, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObjectType", iObjectType }, { "iData", iData }, { "iBinaryXML", iBinaryXML }, { "iKnownTypes", iKnownTypes } };
            Object tOB = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, tIEH, typeof(CSerializer), "InternalObjectDeserialize(System.Type, System.IO.Stream, System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                SerializationModesEnum tSM = SerializationModesEnum.DataContractXML;
                // The mapping is identical to the serialize worker. Changing one without the other
                // would make flag-based round trips use different formats.
                if (iBinaryXML == true) tSM = SerializationModesEnum.DataContractBinary;

                // Passes null options, which the DataContract modes do not use.
                tOB = InternalObjectDeserialize(iObjectType, iData, tSM, iKnownTypes, null);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, tIEH, tIE, tING, tIP, tEN);

            // Null when the inner worker failed and the service did not throw.
            return tOB;
        }

        /// <summary>
        /// The central serializer. It rejects a null object, writes in the chosen mode to iStream,
        /// and disposes the binary XML writer it may have created.
        /// </summary>
        private static void InternalObjectSerialize(Stream iStream, Object iObject, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iStream", iStream }, { "iObject", iObject }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions} };
            // Declared outside the try so the finally block can dispose it. It is set only in the
            // DataContractBinary branch and stays null in the others.
            XmlDictionaryWriter tXDW = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, tIEH, typeof(CSerializer), "InternalObjectSerialize(System.IO.Stream, System.Object, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

                // A null object is refused for every mode before the switch, raising a system
                // exception whose message says no object to serialize was given.
                if (iObject == null) CExceptionService.SystemExceptionThrow(@"Объект для сериализации не задан.");

                switch (iSerializationMode)
                {
                    case SerializationModesEnum.DataContractXML:
                         // The serializer is built from the runtime type, so a derived instance
                         // writes the derived contract as root. The reader's iObjectType has to
                         // match that contract.
                         new DataContractSerializer(iObject.GetType(), iKnownTypes).WriteObject(iStream, iObject);
                         break;
                    case SerializationModesEnum.DataContractBinary:
                         // The binary XML is built in a private buffer first, so iStream receives
                         // bytes only after WriteObject has finished without throwing.
                         MemoryStream tMP = new MemoryStream();
                         tXDW = XmlDictionaryWriter.CreateBinaryWriter(tMP);
                         new DataContractSerializer(iObject.GetType(), iKnownTypes).WriteObject(tXDW, iObject);
                         // Flushing pushes the writer's pending output into tMP. Without it the
                         // copy below could miss the end of the document.
                         tXDW.Flush();
                         tMP.Seek(0, SeekOrigin.Begin);
                         // WriteTo copies the buffer's whole contents into iStream at that
                         // stream's current position.
                         tMP.WriteTo(iStream);
                         break;
                    case SerializationModesEnum.ProtoBufBinary:
                         // Passes known types but not options, which the older protobuf layer does
                         // not take.
                         CProtoBufSerialization.ObjectSerialize(iStream, iObject, iKnownTypes);
                         break;
                    case SerializationModesEnum.ProtoBufBinary2:
                         // The only branch that uses iOptions, so options set by callers matter
                         // here alone.
                         CProtoBufSerialization2.ObjectSerialize(iStream, iObject, iKnownTypes, iOptions);
                         break;
                    case SerializationModesEnum.JSON:
                         // JSON gets neither known types nor options, so those arguments are
                         // ignored in this mode.
                         CJsonSerializer.ObjectSerialize(iStream, iObject);
                         break;
                    default:
                         // Reached for a value outside the handled cases, such as an integer cast
                         // to the enum. It raises a system exception naming the parameter and its
                         // value.
                         CExceptionService.SystemExceptionThrow(@"Указано нераспознанное значение нумератора SerializationModesEnum.", "iSerializationMode", iSerializationMode);
                         break;
                }
            }
            catch (Exception iENO)
            {
                // Wrapped at once so the finally block can dispose the writer before
                // AfterFinalizerProcess reports both.
                tEN = CExceptionService.MethodExceptionCreate(tIEH, iENO);
            }
            finally
            {
                try
                {
                    // A fresh composite is opened before disposal, replacing the value set by
                    // BeforeBodyProcess, as in the byte-array methods.
                    tING = CExceptionService.CompositeExceptionOpen();

                    // Null in every mode except DataContractBinary, so ObjectDispose receives null
                    // for those modes.
                    CExceptionService.ObjectDispose(tXDW, true);
                }
                catch (Exception tIENO)
                {
                    tIE = tIENO;
                }

                // Reports the body's wrapped exception, the composite and any disposal exception
                // together.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.Function, tIEH, tEN, tING, tIE, tIP);
            }
        }
        /// <summary>
        /// The central deserializer. It reads one object of iObjectType from iData in the chosen
        /// mode, and on failure returns null unless the service throws.
        /// </summary>
        private static Object InternalObjectDeserialize(Type iObjectType, Stream iData, SerializationModesEnum iSerializationMode, IEnumerable<Type> iKnownTypes, Nullable<SerializationOptionsEnum> iOptions)
        {
            IExceptionHandle tIEH = null;
            Object[,] tIP = new Object[,] { { "iObjectType", iObjectType }, { "iData", iData }, { "iSerializationMode", iSerializationMode }, { "iKnownTypes", iKnownTypes }, { "iOptions", iOptions } };
            Object tOB = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, tIEH, typeof(CSerializer), "InternalObjectDeserialize(System.Type, System.IO.Stream, AIPortableService2.SerializationModesEnum, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)", ref tING);

                switch (iSerializationMode)
                {
                    case SerializationModesEnum.DataContractXML:
                        // ReadObject checks that the root element matches iObjectType's contract
                        // and reads from the stream's current position.
                        tOB = new DataContractSerializer(iObjectType, iKnownTypes).ReadObject(iData);
                        break;
                    case SerializationModesEnum.DataContractBinary:
                        // Max quotas lift the binary reader's default size limits, so large
                        // payloads are read without quota errors.
                        XmlDictionaryReader tXRD = XmlDictionaryReader.CreateBinaryReader(iData, XmlDictionaryReaderQuotas.Max);
                        tOB = new DataContractSerializer(iObjectType, iKnownTypes).ReadObject(tXRD);
                        break;
                    case SerializationModesEnum.ProtoBufBinary:
                         // The third argument is passed as null. Known types go to the older
                         // protobuf reader, options do not.
                         tOB = CProtoBufSerialization.ObjectDeserialize(iObjectType, iData, null, iKnownTypes);
                         break;
                    case SerializationModesEnum.ProtoBufBinary2:
                         // Like the branch above, but with options, which are the same ones
                         // ProtoBufBinary2 writing accepts.
                         tOB = CProtoBufSerialization2.ObjectDeserialize(iObjectType, iData, null, iKnownTypes, iOptions);
                         break;
                    case SerializationModesEnum.JSON:
                         // JSON reads by type alone. Known types and options are not passed on.
                         tOB = CJsonSerializer.ObjectDeserialize(iObjectType, iData);
                         break;
                    default:
                         // Same rejection of unknown modes as on the writing side, reported with
                         // the parameter name and value.
                         CExceptionService.SystemExceptionThrow(@"Указано нераспознанное значение нумератора SerializationModesEnum.", "iSerializationMode", iSerializationMode);
                         break;
                }
            }
            catch (Exception tIENO)
            {
                // This worker has no finally block, so it keeps the plain tIE pattern and reports
                // through AfterBodyProcess instead of AfterFinalizerProcess.
                tIE = tIENO;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, tIEH, tIE, tING, tIP, tEN);

            // Null after a failure, which the typed public callers then cast.
            return tOB;
        }

        /// <summary>
        /// ISerializer entry point. A readable request yields DataContract XML bytes, and a
        /// non-readable one yields ProtoBufBinary2 bytes.
        /// </summary>
        Byte[] ISerializer.ObjectSerialize(Object iObject, bool iReadable, IEnumerable<Type> iKnownTypes)
        {
            // The instance itself is passed as the handler, so the service can route exceptions to
            // this class's IExceptionHandleMethod.ExceptionHandle.
            IExceptionHandleMethod tIEM = this;
            Object[,] tIP = new Object[,] { { "iObject", iObject }, { "iReadable", iReadable }, { "iKnownTypes", iKnownTypes } };
            Byte[] tDT = null;
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEM, typeof(CSerializer), "ISerializer.ObjectSerialize(System.Object, System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                // For example, iReadable true keeps DataContractXML and false switches to
                // ProtoBufBinary2. The reading member below makes the same choice.
                SerializationModesEnum tSM = SerializationModesEnum.DataContractXML;
                if (iReadable == false) tSM = SerializationModesEnum.ProtoBufBinary2;

                // Calls the static three-argument mode overload, so options are null and the bytes
                // are a fresh array.
                tDT = ObjectSerialize(iObject, tSM, iKnownTypes);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            // Reports through the instance handler rather than the null handler the static methods
            // use.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEM, tIE, tING, tIP, tEN);

            return tDT;
        }
        /// <summary>
        /// ISerializer reading entry point. It must receive the same readable flag used when the
        /// bytes were written.
        /// </summary>
        T ISerializer.SerializedObjectGet<T>(Byte[] iObjectData, bool iReadable, IEnumerable<Type> iKnownTypes)
        {
            IExceptionHandleMethod tIEM = this;
            Object[,] tIP = new Object[,] { { "iObjectData", iObjectData }, { "iReadable", iReadable }, { "iKnownTypes", iKnownTypes } };
            T tDT = default(T);
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEM, typeof(CSerializer), "ISerializer.SerializedObjectGet(System.Byte[], System.Boolean, System.Collections.Generic.IEnumerable<System.Type>)", ref tING);

                SerializationModesEnum tSM = SerializationModesEnum.DataContractXML;
                // Through the interface, a non-readable payload is read as ProtoBufBinary2, and a
                // readable one as DataContract XML.
                if (iReadable == false) tSM = SerializationModesEnum.ProtoBufBinary2;

                // Resolves to the generic Byte[]/mode/known-types overload, which wraps the bytes
                // in its own MemoryStream.
                tDT = SerializedObjectGet<T>(iObjectData, tSM, iKnownTypes);
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureNoWatch, tIEM, tIE, tING, tIP, tEN);

            return tDT;
        }

        /// <summary>
        /// Handler for exceptions routed to this instance. It rethrows the given CException inside
        /// a try so the handling kind can process it as a caught exception.
        /// </summary>
        void IExceptionHandleMethod.ExceptionHandle(CException iException)
        {
            IExceptionHandleMethod tIEM = this;
            Object[,] tIP = new Object[,] { { "iException", iException } };
            Exception tIE = null;
            CException tEN = null;
            CException tING = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandle, tIEM, typeof(CSerializer), "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)", ref tING);

                // Throwing inside the try routes iException into tIE. A null iException makes the
                // throw raise a NullReferenceException instead.
                throw iException;
            }
            catch (Exception tIEN)
            {
                tIE = tIEN;
            }

            // Uses the ExceptionHandle kind with this instance as handler, so the service sees
            // this as exception handling rather than an ordinary call.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandle, tIEM, tIE, tING, tIP, tEN);
        }
    }
}
