/*
 * Serializes objects to JSON and reads them back with Newtonsoft.Json, both methods using a
 * serializer that SerializerGet builds from fresh settings on every call. ObjectSerialize writes
 * UTF-8 JSON into a private memory buffer and copies it to the caller's stream only after
 * serialization succeeds. ObjectDeserialize reads straight from the caller's stream. Every method
 * runs its body between CExceptionService.BeforeBodyProcess and an after-processing call, which
 * receives the captured exceptions, so failures are reported there rather than thrown from the
 * body.
 */
using GalroRio;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace AIPortableService2 {
    /// <summary>
    /// Предоставляет статические служебные методы для сериализации и десериализации данных с помощью JSON-сериализатора.
    /// </summary>
    internal static class CJsonSerializer {
        /// <summary>
        /// Размер буфера копирования в байтах.
        /// </summary>
        private const int STREAM_BUFFER_SIZE_BYTES = 64 << 10;

        /// <summary>
        /// Выполняет JSON-сериализацию объекта.
        /// </summary>
        /// <param name="iStream">Поток, в который будут записаны сериализованные данные. Обязательно не должен быть равен null.</param>
        /// <param name="iObject">Объект, сериализованные данные которого будут записаны в поток.</param>
        internal static void ObjectSerialize(Stream iStream, Object iObject) {
            IExceptionHandle vclsExceptionHandle = null;
            // Argument name/value pairs, used only by AfterFinalizerProcess at the end of the
            // finally block.
            Object[,] varMethodParameters = new Object[,] {
                {"iStream", iStream},
                {"iObject", iObject}
            };
            Type vcltThisType = typeof(CJsonSerializer);
            String vstrMethodName = "ObjectSerialize(System.IO.Stream, System.Object)";
            MemoryStream vclsMemoryStream = null;
            StreamWriter vclsStreamWriter = null;
            JsonTextWriter vclsJsonTextWriter = null;
            Exception vclsFinallyException = null;
            CException vclsException = null;
            CException vclsExceptionResult = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsExceptionResult);

                JsonSerializer vclsSerializer = SerializerGet();

                // JSON goes to an in-memory buffer first, so if Serialize throws, nothing has yet
                // been written to iStream.
                vclsMemoryStream = new MemoryStream();
                // The writer wraps only the memory stream, never iStream, so disposing it later
                // cannot close the caller's stream. The buffer size is 64 << 10 = 65536 bytes.
                vclsStreamWriter = new StreamWriter(vclsMemoryStream, Encoding.UTF8, STREAM_BUFFER_SIZE_BYTES);
                vclsJsonTextWriter = new JsonTextWriter(vclsStreamWriter);
                vclsSerializer.Serialize(vclsJsonTextWriter, iObject);
                // Pushes the text still held by the JSON writer and the StreamWriter into the
                // memory stream. Without this, Length below would miss the buffered tail.
                vclsJsonTextWriter.Flush();
                // Rewinds so the copy starts from the first byte written rather than the end.
                vclsMemoryStream.Seek(0, SeekOrigin.Begin);
                // Copies exactly as many bytes as the buffer holds.
                CStream.StreamCopy(vclsMemoryStream, iStream, STREAM_BUFFER_SIZE_BYTES, (Int32)vclsMemoryStream.Length, true, null, null);
            }
            catch (Exception vclsExceptionLocal) {
                // The exception is stored, not rethrown, and later passed to AfterFinalizerProcess
                // together with any cleanup failure.
                vclsException = CExceptionService.MethodExceptionCreate(vclsExceptionHandle, vclsExceptionLocal);
            }
            finally {
                try {
                    vclsExceptionResult = CExceptionService.CompositeExceptionOpen();
                    // Disposal runs in reverse order of creation: the JSON writer, then the
                    // StreamWriter, then the memory stream underneath them.
                    CExceptionService.ObjectDispose(vclsJsonTextWriter, true);
                    CExceptionService.ObjectDispose(vclsStreamWriter, true);
                    CExceptionService.ObjectDispose(vclsMemoryStream, true);
                }
                catch (Exception vclsExceptionLocal) {
                    // A failure during cleanup is kept apart from a failure in the body, so both
                    // reach AfterFinalizerProcess.
                    vclsFinallyException = vclsExceptionLocal;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsExceptionResult, vclsFinallyException, varMethodParameters);
            }
        }

        /// <summary>
        /// Выполняет JSON-десериализацию объекта.
        /// </summary>
        /// <param name="iObjectType">Тип десериализуемого объекта. Обязательно не должен быть равен null.</param>
        /// <param name="iData">Поток, из которого будут считаны сериализованные данные. Обязательно не должен быть равен null.</param>
        /// <returns>
        /// Возвращает объект.
        /// </returns>
        internal static Object ObjectDeserialize(Type iObjectType, Stream iData) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iObjectType", iObjectType},
                {"iData", iData}
            };
            Type vcltThisType = typeof(CJsonSerializer);
            String vstrMethodName = "ObjectDeserialize(System.Type, System.IO.Stream)";
            // Stays null if the body fails, and that null is returned unless AfterFinalizerProcess
            // throws.
            Object varResult = null;
            StreamReader vclsStreamReader = null;
            JsonTextReader vclsJsonTextReader = null;
            Exception vclsFinallyException = null;
            CException vclsException = null;
            CException vclsExceptionResult = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsExceptionResult);

                JsonSerializer vclsSerializer = SerializerGet();
                // With detectEncodingFromByteOrderMarks set to false, the input is always decoded
                // as UTF-8.
                vclsStreamReader = new StreamReader(iData, Encoding.UTF8, false, STREAM_BUFFER_SIZE_BYTES);
                vclsJsonTextReader = new JsonTextReader(vclsStreamReader);
                // Stops the JSON reader from closing the StreamReader when it is disposed, so only
                // the explicit disposal at the end closes the StreamReader.
                vclsJsonTextReader.CloseInput = false;
                // iObjectType is the declared root type. Because of TypeNameHandling.Auto, a
                // "$type" entry in the data can produce a subtype instead.
                varResult = vclsSerializer.Deserialize(vclsJsonTextReader, iObjectType);
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = CExceptionService.MethodExceptionCreate(vclsExceptionHandle, vclsExceptionLocal);
            }
            finally {
                try {
                    vclsExceptionResult = CExceptionService.CompositeExceptionOpen();
                    // The JSON reader is disposed before the StreamReader it reads from.
                    CExceptionService.ObjectDispose(vclsJsonTextReader, true);
                    CExceptionService.ObjectDispose(vclsStreamReader, true);
                }
                catch (Exception vclsExceptionLocal) {
                    vclsFinallyException = vclsExceptionLocal;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsExceptionResult, vclsFinallyException, varMethodParameters);
            }
            return varResult;
        }

        /// <summary>
        /// Возвращает предварительно сконфигурированный сериализатор.
        /// </summary>
        /// <returns>
        /// Возвращает JSON-сериализатор.
        /// </returns>
        private static JsonSerializer SerializerGet() {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = null;
            Type vcltThisType = typeof(CJsonSerializer);
            String vstrMethodName = "SerializerGet()";
            JsonSerializer vclsResult = null;
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);
                // Default and null values are omitted when writing, so on reading they keep
                // whatever the constructor gives. Unknown JSON members are skipped.
                // PreserveReferencesHandling.All adds "$id"/"$ref", so shared objects and cycles
                // come back as shared instances. TypeNameHandling.Auto writes "$type", with a
                // simple assembly name, only where the runtime type differs from the declared one.
                JsonSerializerSettings vclsSerializerConfiguration = new JsonSerializerSettings {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat,
                    DefaultValueHandling = DefaultValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore,
                    ObjectCreationHandling = ObjectCreationHandling.Auto,
                    PreserveReferencesHandling = PreserveReferencesHandling.All,
                    ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                    StringEscapeHandling = StringEscapeHandling.Default,
                    ConstructorHandling = ConstructorHandling.Default,
                    TypeNameAssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
                    TypeNameHandling = TypeNameHandling.Auto
                };
                // A new serializer is created per call; nothing is cached between calls.
                vclsResult = JsonSerializer.Create(vclsSerializerConfiguration);
            }
            catch (Exception vclsExceptionLocal) {
                // No resources are held here, so the exception goes straight to AfterBodyProcess
                // without a finally block.
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);

            // Null if creating the serializer failed and AfterBodyProcess did not throw.
            return vclsResult;
        }
    }
}
