/*
 * Turns CException objects and arbitrary parameter values into a tree of SStructureInfo,
 * SExceptionInfo and related records, and rebuilds CException objects from SExceptionInfo. The
 * public StructureInfoGet creates three fresh caches and hands them to the recursive private
 * StructureInfoGet. That method dispatches on the value's runtime type and calls ExceptionInfoGet
 * for service exceptions, and ExceptionInfoGet sends each remaining parameter back into
 * StructureInfoGet, so one set of caches serves the whole walk. Records are cached before their
 * children are visited, so repeated or cyclic references resolve to the same record. Plain objects
 * are expanded field by field only when IsReadableStructure accepts their type, and depth and
 * object counters cut large graphs short. Every method wraps its body between BeforeBodyProcess
 * and AfterBodyProcess and hands any caught exception to AfterBodyProcess instead of throwing it
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;

namespace GalroRio
{
    /// <summary>
    /// Holds no state of its own, only constants: all working state lives in the cache dictionaries
    /// and counters passed from call to call, so two top-level calls never share data.
    /// </summary>
    public static class CExceptionSerializer
    {
        /// <summary>
        /// Compared with the name returned by CExceptionService.TypeNameGet; when the two match,
        /// the value is recorded by this name alone and is not inspected further.
        /// </summary>
        private const string RCW_TYPE_NAME = "System.__ComObject";

        /// <summary>
        /// Deepest nesting level still expanded. iIndentation grows by one only when descending
        /// into a plain object's field, so a plain object at level 5 or deeper is marked Truncated,
        /// and a collection at that level keeps only its Count.
        /// </summary>
        private const int OBJECT_MODEL_INDENTATION_MAX = 4;

        /// <summary>
        /// Counter limit checked only by the truncation branch: a plain object reached while the
        /// shared counter is above 10 is marked Truncated instead of being expanded.
        /// </summary>
        private const int OBJECT_MODEL_BRANCH_SIZE_MAX = 10;

        /// <summary>
        /// Used by all three collection branches both as the element-count limit and as the
        /// object-counter limit. The dictionary branch requires Count below this value while the
        /// other two allow Count equal to it, so a 10-entry dictionary keeps no elements but a
        /// 10-item list keeps all of them.
        /// </summary>
        private const int OBJECT_MODEL_COLLECTION_SIZE_MAX = 10;

        #region methods

        #region internal

        /// <summary>
        /// Returns true when the type carries the Serializable metadata flag or has a
        /// DataContractAttribute declared directly on it. Attributes on base types are not looked
        /// at, because GetCustomAttributes is called with false.
        /// </summary>
        internal static bool IsTypeSerializable(
            Type iType)
            // Проверяем, является ли тип сериализуемым явно
        {
            #region prepare

            // вход/выход
            bool rTypeSerializable = false;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            // Pairs each argument name with its value. The array is handed to AfterBodyProcess
            // together with any caught exception, and the same prepare block opens every method in
            // this class.
            object[,] __parameters = new object[, ] {
                {
                    "iType", iType
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            // A fixed literal rather than a reflected name, so it does not follow a rename or a
            // change of the parameter list.
            string __methodName = "IsTypeSerializable(System.Type)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            // Passed by ref into BeforeBodyProcess and then on to AfterBodyProcess, which links
            // the two calls around the body.
            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Public,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // HasFlag tests the Serializable bit in the type's metadata attributes, the bit
                // that [Serializable] sets on a type.
                if (iType.Attributes
                    .HasFlag(TypeAttributes.Serializable))
                {
                    // тип включает явный признак выполнения сериализации
                    rTypeSerializable = true;
                }

                if (!rTypeSerializable)
                {
                    // пробуем найти атрибут DataContract
                    object[] attrs =
                        iType.GetCustomAttributes(
                            false);

                    foreach (object attr in attrs)
                    {
                        if (attr is DataContractAttribute)
                        {
                            // у нас найден атрибут DataContract, следовательно тип предназначен для сериализации
                            rTypeSerializable = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception __e)
            {
                // The exception is only recorded here and given to AfterBodyProcess after the try.
                // If that call returns, the method returns whatever the result held when the
                // failure happened; a null type, for example, throws on the first check and leaves
                // false.
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Public,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rTypeSerializable;
        }

        /// <summary>
        /// Inverse of ExceptionInfoGet. It builds a CException from the message, casts the stored
        /// int back to ExceptionTypesEnum and maps a missing IsHandled to false and a missing ID to
        /// Guid.Empty. Parameters come back as SStructureInfo records rather than as the original
        /// objects, and child infos become child exceptions recursively, depth first, in list
        /// order.
        /// </summary>
        internal static CException ExceptionFromInfoCreate(
            SExceptionInfo iExceptionInfo)
        {
            #region prepare

            // вход/выход
            CException rException = null;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            object[,] __parameters = new object[, ] {
                {
                    "iExceptionInfo", iExceptionInfo
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            string __methodName = "ExceptionFromInfoCreate(GalroRio.SExceptionInfo)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Public,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // создаем сам объект исключения
                rException = new CException(
                    iExceptionInfo.Message);

                // копируем информацию об исключении
                rException.Type = (ExceptionTypesEnum)iExceptionInfo.ExceptionType;
                rException.Source = iExceptionInfo.Source;
                // IsHandled and ID are nullable in SExceptionInfo, so data written without them
                // still yields defined values on the rebuilt exception.
                rException.IsHandled =
                    iExceptionInfo.IsHandled.GetValueOrDefault(false);
                rException.ID =
                    iExceptionInfo.ID.GetValueOrDefault(Guid.Empty);

                // добавляем параметры
                if (iExceptionInfo.SerializableParametersData != null)
                {
                    // добавляем сериализуемые параметры особым образом
                    rException.ParameterAdd(
                        "12FA8737-84A8-42C4-AB65-3065637E6CEE",
                        iExceptionInfo.SerializableParametersData);
                }
                // Any serializable data was stored just above under the fixed key string that
                // ExceptionInfoGet checks for, so it moves back into SerializableParametersData on
                // the next conversion. Each value in this loop is an SStructureInfo, which
                // ExceptionInfoGet copies as is, so a round trip does not inspect these records
                // again.
                foreach (KeyValuePair<string, SStructureInfo> KVP in iExceptionInfo.Parameters)
                {
                    rException.ParameterAdd(
                        KVP.Key,
                        KVP.Value);
                }

                // добавляем дочерние исключения
                foreach (SExceptionInfo child_exception_info in iExceptionInfo.ChildExceptions)
                {
                    // Recursion follows ChildExceptions only and keeps no cache in this direction,
                    // so the same child info listed twice yields two separate CException objects.
                    CException child_exception =
                        ExceptionFromInfoCreate(
                            child_exception_info);

                    rException.ChildExceptionAdd(
                        child_exception);
                }
            }
            catch (Exception __e)
            {
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Public,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rException;
        }

        /// <summary>
        /// Describes a CException and its children as SExceptionInfo, using the caches of the
        /// surrounding walk. An info already in the cache is returned as is, so an exception met
        /// twice gets one shared record. The fixed key's value is cast to byte[] and kept in
        /// SerializableParametersData, SStructureInfo values are copied, and every other value is
        /// described by StructureInfoGet.
        /// </summary>
        internal static SExceptionInfo ExceptionInfoGet(
            CException iException,
            Dictionary<CException, SExceptionInfo> iExceptionInfoCache,
            Dictionary<Object, SStructureInfo> iStructureInfoCache,
            Dictionary<string, Object> iSerializableStructures,
            bool iUseSerialization)
        {
            #region prepare

            // вход/выход
            SExceptionInfo rExceptionInfo = null;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            object[,] __parameters = new object[, ] {
                {
                    "iException", iException
                },
                {
                    "iExceptionInfoCache", iExceptionInfoCache
                },
                {
                    "iStructureInfoCache", iStructureInfoCache
                },
                {
                    "iSerializableStructures", iSerializableStructures
                },
                {
                    "iUseSerialization", iUseSerialization
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            string __methodName = "ExceptionInfoGet(GalroRio.CException, System.Collections.Generic.Dictionary<GalroRio.CException, GalroRio.SExceptionInfo>, System.Collections.Generic.Dictionary<System.Object, GalroRio.SStructureInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>, System.Boolean)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Public,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // если элемент еще не обработан
                if (!iExceptionInfoCache.TryGetValue(
                    iException,
                    out rExceptionInfo))
                {
                    // создаем информацию об исключении
                    rExceptionInfo = new SExceptionInfo();

                    // копируем базовые параметры информации об исключении
                    string message = iException.Message;
                    rExceptionInfo.Message = message;
                    // The enum is stored as its int value; ExceptionFromInfoCreate casts it back
                    // to ExceptionTypesEnum.
                    rExceptionInfo.ExceptionType = (int)iException.Type;
                    rExceptionInfo.Source = iException.Source;
                    rExceptionInfo.IsHandled = iException.IsHandled;
                    rExceptionInfo.ID = iException.ID;

                    // добавляем в кэш
                    iExceptionInfoCache.Add(
                        iException,
                        rExceptionInfo);

                    // инициализируем дочерние исключения
                    foreach (CException child_exception in iException.ChildExceptions)
                    {
                        // The info went into the cache before this loop, so a child chain that
                        // leads back to iException finds the half-built record there and stops
                        // instead of recursing without end.
                        SExceptionInfo child_exception_info =
                            ExceptionInfoGet(
                                child_exception,
                                iExceptionInfoCache,
                                iStructureInfoCache,
                                iSerializableStructures,
                                iUseSerialization);

                        // Children are appended in the order ChildExceptions yields them, which
                        // ExceptionFromInfoCreate later preserves.
                        rExceptionInfo.ChildExceptions.Add(
                            child_exception_info);
                    }

                    // добавляем параметры
                    foreach (KeyValuePair<string, Object> KVP in iException.Parameters)
                    {
                        // This fixed key marks the byte array stored by ExceptionFromInfoCreate. A
                        // value of another type under this key fails the cast, the outer catch
                        // records the error, and the partly filled info, already cached, is
                        // returned.
                        if (KVP.Key == "12FA8737-84A8-42C4-AB65-3065637E6CEE")
                        {
                            // добавляем сериализуемые параметры особым образом
                            rExceptionInfo.SerializableParametersData =
                                (byte[])KVP.Value;
                        }
                        else
                        {
                            // пробуем сериализовать значение
                            SStructureInfo structure_info;
                            // An SStructureInfo is already a description, such as one left by
                            // ExceptionFromInfoCreate, so it is not described a second time.
                            if (KVP.Value is SStructureInfo)
                            {
                                // значение уже является информацией об объекте, копируем ее напрямую
                                structure_info =
                                    (SStructureInfo)KVP.Value;
                            }
                            else
                            {
                                // получаем информацию о значении
                                int objectCount = 0;
                                // The walk starts at depth 0 with a counter of 0 for each
                                // parameter, so the depth and object limits in StructureInfoGet
                                // restart for every parameter instead of spanning the whole
                                // exception.
                                structure_info =
                                    StructureInfoGet(
                                        KVP.Value,
                                        iExceptionInfoCache,
                                        iStructureInfoCache,
                                        iSerializableStructures,
                                        iUseSerialization,
                                        0,
                                        ref objectCount);
                            }
                            // добавляем параметр
                            rExceptionInfo.Parameters.Add(
                                KVP.Key,
                                structure_info);
                        }
                    }
                }
            }
            catch (Exception __e)
            {
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Public,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rExceptionInfo;
        }

        #endregion

        #region private

        /// <summary>
        /// Tries the service serializer on a value whose type IsTypeSerializable accepts. For any
        /// other type Serializable is false and nothing is attempted, so Serialized stays false
        /// with no message. A CException raised by the serializer is reported by joining the
        /// messages of its leaf exceptions with newlines, so leaves 'a' and 'b' give 'a', NewLine,
        /// 'b'; any other exception gives its own Message.
        /// </summary>
        private static SSerializationInfo ValueSerializationAttempt(
            Object iValue)
        {
            #region prepare

            // вход/выход
            SSerializationInfo rSerializationInfo = null;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            object[,] __parameters = new object[, ] {
                {
                    "iValue", iValue
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            string __methodName = "ValueSerializationAttempt(System.Object)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Private,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // информация о сериализации
                rSerializationInfo = new SSerializationInfo();

                // определяем тип значения
                Type type = iValue.GetType();
                // тестируем информацию о типе на предмет возможности сериализации серилизатором
                rSerializationInfo.Serializable = IsTypeSerializable(type);
                if (rSerializationInfo.Serializable)
                {
                    // тип - сериализуемый
                    try
                    {
                        // пытаемся сериализовать
                        byte[] data =
                            CExceptionService.Serializer.ObjectSerialize(
                                iValue,
                                true,
                                null);
                        // The serializer's bytes are decoded as UTF-8 text. StructureInfoGet reads
                        // only Serializable, Serialized and SerializationException from the
                        // result, never this string.
                        rSerializationInfo.SerializedValue = Encoding.UTF8.GetString(
                            data,
                            0,
                            data.Length);
                        rSerializationInfo.Serialized = true;
                    }
                    catch (CException __e)
                    {
                        // сериализация завершилась неудачно
                        List<CException> exceptions =
                            __e.LeafExceptionsGet();
                        string message = String.Empty;
                        foreach (CException exception in exceptions)
                        {
                            // The first leaf message is added without a separator; each later one
                            // is preceded by Environment.NewLine.
                            if (message.Length > 0)
                            {
                                message += Environment.NewLine;
                            }
                            message += exception.Message;
                        }
                        // запоминаем сообщение об ошибке сериализации
                        rSerializationInfo.SerializationException = message;
                        rSerializationInfo.Serialized = false;
                    }
                    catch (Exception __e)
                    {
                        // сериализация завершилась неудачно
                        rSerializationInfo.SerializationException = __e.Message;
                        rSerializationInfo.Serialized = false;
                    }
                }
            }
            catch (Exception __e)
            {
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Private,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rSerializationInfo;
        }

        #endregion
        #region public

        /// <summary>
        /// Entry point for one walk. It makes fresh caches, so shared-record reuse and cycle
        /// detection reach only across this single call, and it starts at depth 0 with a counter of
        /// 0. With iUseSerialization true, plain objects the serializer accepts are recorded only
        /// by a SerializedDataID. The map from those IDs to the objects lives in the local
        /// SerializableStructureInfoCache and is not returned by this method.
        /// </summary>
        public static SStructureInfo StructureInfoGet(
            Object iStructure,
            bool iUseSerialization = false)
        {
            #region prepare

            // вход/выход
            SStructureInfo rStructureInfo = null;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            object[,] __parameters = new object[, ] {
                {
                    "iStructure", iStructure
                },
                {
                    "iUseSerialization", (iUseSerialization)
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            string __methodName = "StructureInfoGet(System.Object, System.Boolean)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Public,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // кэш, используемый для предотвращения зацикливания при сериализации
                Dictionary<CException, SExceptionInfo> ExceptionInfoCache =
                    new Dictionary<CException, SExceptionInfo>();
                // кэш, используемый для предотвращения зацикливания при сериализации
                Dictionary<Object, SStructureInfo> StructureInfoCache =
                    new Dictionary<object, SStructureInfo>();
                // кэш, используемый для построения дерева сериализации сериализуемых структур
                Dictionary<string, Object> SerializableStructureInfoCache =
                    new Dictionary<string, Object>();

                // получаем информацию о структуре
                int objectCount = 0;
                rStructureInfo =
                    StructureInfoGet(
                        iStructure,
                        ExceptionInfoCache,
                        StructureInfoCache,
                        SerializableStructureInfoCache,
                        iUseSerialization,
                        0,
                        ref objectCount);
            }
            catch (Exception __e)
            {
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Public,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rStructureInfo;
        }

        #endregion
        #region private

        // рекурсивная(!) функция

        private static SStructureInfo StructureInfoGet(
            Object iStructure,
            Dictionary<CException, SExceptionInfo> iExceptionInfoCache,
            Dictionary<Object, SStructureInfo> iStructureInfoCache,
            Dictionary<string, Object> iSerializableStructures,
            bool iUseSerialization,
            int iIndentation,
            ref int iObjectCount)
        {
            #region prepare

            // вход/выход
            SStructureInfo rStructureInfo = null;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            // iObjectCount is stored here by its value at entry; later increments made through ref
            // do not show in this array.
            object[,] __parameters = new object[, ] {
                {
                    "iStructure", iStructure
                },
                {
                    "iExceptionInfoCache", iExceptionInfoCache
                },
                {
                    "iStructureInfoCache", iStructureInfoCache
                },
                {
                    "iSerializableStructures", iSerializableStructures
                },
                {
                    "iUseSerialization", iUseSerialization
                },
                {
                    "iIndentation", iIndentation
                },
                {
                    "iObjectCount", (iObjectCount)
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            string __methodName = "StructureInfoGet(System.Object, System.Collections.Generic.Dictionary<GalroRio.CException, GalroRio.SExceptionInfo>, System.Collections.Generic.Dictionary<System.Object, GalroRio.SStructureInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>, System.Boolean, System.Int32, System.Int32)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Private,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // Returns null for a null value. Otherwise the cache is keyed by the value itself
                // with default equality, so equal values share a record: two boxed ints equal to
                // 5, or two equal strings, get the same SStructureInfo instance. A new record is
                // cached before it is filled, so a reference cycle returns the partly filled
                // record instead of recursing again. The type branches below are tried in order
                // and the first match wins.
                try
                {
                    if (iStructure != null)
                    {
                        // элемент не пустой
                        if (!iStructureInfoCache.TryGetValue(
                            iStructure,
                            out rStructureInfo))
                        {
                            // создаем информацию о структуре
                            rStructureInfo = new SStructureInfo();

                            // добавляем в кэш
                            iStructureInfoCache.Add(
                                iStructure,
                                rStructureInfo);

                            // получаем тип данных
                            var structure_type = iStructure.GetType();

                            // вычисляем имя типа с помощью специального метода
                            string typeName = null;
                            // A TypeNameGet failure is absorbed here, so the record still gets a
                            // placeholder name built from the short type name.
                            try

                            {
                                typeName = CExceptionService.TypeNameGet(
                                    structure_type);
                            }
                            catch
                            {
                                typeName = "<Ошибка при получении имени типа данных " + structure_type.Name + ">";
                            }

                            // устанавливаем имя типа
                            rStructureInfo.TypeName = typeName;

                            // ошибки разбора сохраняем в информации о структуре
                            try
                            {
                                // массивы простых типов не разбираются поэлементно
                                bool isLexicalArray = false;
                                // Arrays of primitives, strings, DateTime, TimeSpan, Guid or enums
                                // are flagged so that the ICollection and IEnumerable branches
                                // skip them. Such arrays reach the truncation check or the object
                                // branch, where, unless serialization is requested and succeeds,
                                // they end up as ToString text; an int[] gives 'System.Int32[]'.
                                if (structure_type.IsArray)
                                {
                                    Type elementType = structure_type.GetElementType();
                                    if (elementType.IsPrimitive ||
                                        elementType == typeof(String) ||
                                        elementType == typeof(DateTime) ||
                                        elementType == typeof(TimeSpan) ||
                                        elementType == typeof(Guid) ||
                                        (elementType.IsEnum))
                                    {
                                        isLexicalArray = true;
                                    }
                                }

                                // Enum, DateTime and TimeSpan are matched before the general
                                // value-type test, which would otherwise take them. Enum format G
                                // then D turns FileAccess.Read into 'Read (1)'. The DateTime
                                // format uses F digits, which drop trailing zero fractions, and K
                                // adds the offset. A TimeSpan of 1 day 2 h 3 min 4.5 s prints as
                                // '01.02:03:04.5'. Every other struct, including user structs and
                                // KeyValuePair, goes to ToString and is never broken into fields.
                                if (structure_type.IsEnum)
                                {
                                    // перечисление
                                    rStructureInfo.SimpleData = String.Format("{0:G} ({0:D})", iStructure);
                                }
                                else if (structure_type == typeof(DateTime))
                                {
                                    // дата/время
                                    rStructureInfo.SimpleData = String.Format("{0:yyyy-MM-dd HH\\:mm\\:ss.FFFFFFF K}", iStructure);
                                }
                                else if (structure_type == typeof(TimeSpan))
                                {
                                    // длительность
                                    rStructureInfo.SimpleData = String.Format("{0:dd\\.hh\\:mm\\:ss\\.FFFFFFF}", iStructure);
                                }
                                else if (
                                    structure_type.IsPrimitive ||
                                    structure_type.IsValueType ||
                                    structure_type == typeof(Guid) ||
                                    structure_type == typeof(String) ||
                                    structure_type == typeof(Object))
                                {
                                    // примитивные типы транслируются в строку тем или иным образом
                                    rStructureInfo.SimpleData = iStructure.ToString();
                                }
                                else if (typeName == RCW_TYPE_NAME)
                                {
                                    // объекты типа System.__ComObject не разбираются, запоминаем только имя типа
                                    rStructureInfo.SimpleData = RCW_TYPE_NAME;
                                }
                                else if (iStructure is CException)
                                {
                                    // исключение сервиса - получаем полную информацию о нем
                                    SExceptionInfo exception_info =
                                        ExceptionInfoGet(
                                            (CException)iStructure,
                                            iExceptionInfoCache,
                                            iStructureInfoCache,
                                            iSerializableStructures,
                                            iUseSerialization);
                                    // CException derives from Exception, as its use in a catch
                                    // clause above requires, so it must be tested before the
                                    // general Exception branch. This way service exceptions get a
                                    // full SExceptionInfo that shares this walk's caches.
                                    rStructureInfo.ExceptionInfo = exception_info;
                                }
                                else if (iStructure is Exception)
                                {
                                    Exception exception = (Exception)iStructure;
                                    // Any other exception is reduced to the single text
                                    // CExtensions.SafeDescriptionGet returns for it.
                                    rStructureInfo.SimpleData =
                                        CExtensions.SafeDescriptionGet(exception);
                                }
                                else if (iStructure is Type)
                                {
                                    // получаем полное имя типа
                                    Type type = (Type)iStructure;
                                    // A Type value is recorded as its name from TypeNameGet, not
                                    // reflected into fields.
                                    rStructureInfo.SimpleData =
                                        CExceptionService.TypeNameGet(type);
                                }
                                else if (iStructure is MethodInfo)
                                {
                                    #region MethodInfo processing

                                    // имя метода берется из имени лямбды между '<' и '>', имя типа - без имени вложенного типа

                                    // получим метод
                                    MethodInfo @method = (MethodInfo)iStructure;

                                    // вычислим имя типа
                                    string type_name = method.DeclaringType.FullName;
                                    // Removes the declaring type's own name and the one separator
                                    // character before it from its full name. A declaring type
                                    // with full name 'Ns.Worker+<>c' and name '<>c' gives
                                    // 'Ns.Worker', while a method declared directly in 'Ns.Worker'
                                    // gives 'Ns'.
                                    type_name =
                                        type_name.Substring(
                                            0,
                                            type_name.Length - method.DeclaringType.Name.Length - 1);

                                    // очистим имя метода
                                    string method_name = method.Name;
                                    // Takes the text between the first '<' and the first '>':
                                    // '<Run>b__0_0' gives 'Run', so the full result becomes
                                    // 'Ns.Worker.Run'. A name with no '>' makes end_pos -1,
                                    // Substring throws, and the catch below stores the error in
                                    // the record's Exception.
                                    int start_pos = method_name.IndexOf('<') + 1;
                                    int end_pos = method_name.IndexOf('>');
                                    method_name = method_name.Substring(
                                        start_pos,
                                        end_pos - start_pos);

                                    // сконструируем полное имя метода
                                    String result = type_name + "." + method_name;

                                    rStructureInfo.SimpleData = result;

                                    #endregion
                                }
                                else if (iStructure is Thread)
                                {
                                    #region Thread processing

                                    // transparent value
                                    SStructureInfo managed_id_structure_info =
                                        StructureInfoGet(
                                            ((Thread)iStructure).ManagedThreadId,
                                            iExceptionInfoCache,
                                            iStructureInfoCache,
                                            iSerializableStructures,
                                            iUseSerialization,
                                            iIndentation, // current indentation
                                            ref iObjectCount);

                                    // copy to transparent structure
                                    SFieldsInfo structure_info =
                                        new SFieldsInfo();
                                    // The thread is described only by its ManagedThreadId, as a
                                    // one-field structure at the current depth.
                                    structure_info.Fields.Add("ManagedThreadId", managed_id_structure_info);
                                    rStructureInfo.FieldsInfo = structure_info;

                                    #endregion
                                }
                                else if (iStructure is Action)
                                {
                                    #region Action processing

                                    // transparent value
                                    SStructureInfo method_structure_info =
                                        StructureInfoGet(
                                            ((Action)iStructure).Method,
                                            iExceptionInfoCache,
                                            iStructureInfoCache,
                                            iSerializableStructures,
                                            iUseSerialization,
                                            iIndentation, // current indentation
                                            ref iObjectCount);

                                    // copy to transparent structure
                                    SFieldsInfo structure_info =
                                        new SFieldsInfo();
                                    // A delegate of type Action is described by its target method,
                                    // which the MethodInfo branch turns into a 'Type.Method' name.
                                    // Other delegate types, such as Func variants, do not match
                                    // here.
                                    structure_info.Fields.Add("Method", method_structure_info);
                                    rStructureInfo.FieldsInfo = structure_info;

                                    #endregion
                                }
                                else if (iStructure is System.IO.MemoryStream)
                                {
                                    #region System.IO.MemoryStream processing

                                    // Only Length and Position are recorded, so the stream's
                                    // contents are never read.
                                    var stream = (System.IO.MemoryStream)iStructure;

                                    // transparent values
                                    SStructureInfo length_structure_info =
                                        StructureInfoGet(
                                            stream.Length,
                                            iExceptionInfoCache,
                                            iStructureInfoCache,
                                            iSerializableStructures,
                                            iUseSerialization,
                                            iIndentation, // current indentation
                                            ref iObjectCount);
                                    SStructureInfo position_structure_info =
                                        StructureInfoGet(
                                            stream.Position,
                                            iExceptionInfoCache,
                                            iStructureInfoCache,
                                            iSerializableStructures,
                                            iUseSerialization,
                                            iIndentation, // current indentation
                                            ref iObjectCount);

                                    // copy to transparent structure
                                    SFieldsInfo structure_info =
                                        new SFieldsInfo();
                                    structure_info.Fields.Add("Length", length_structure_info);
                                    structure_info.Fields.Add("Position", position_structure_info);
                                    rStructureInfo.FieldsInfo = structure_info;

                                    #endregion
                                }
                                else if (iStructure is IDictionary)
                                {
                                    #region IDictionary processing

                                    // The count is always recorded. Entries are described only
                                    // when there are fewer than 10, the depth is at most 4 and the
                                    // counter is at most 10. Keys and values are passed at the
                                    // current depth with the caller's counter, so they do not open
                                    // a new level.
                                    IDictionary ID = (IDictionary)iStructure;
                                    SDictionaryInfo info = new SDictionaryInfo();
                                    info.Count = ID.Count;
                                    if (ID.Count < OBJECT_MODEL_COLLECTION_SIZE_MAX &&
                                        iIndentation <= OBJECT_MODEL_INDENTATION_MAX && iObjectCount <= OBJECT_MODEL_COLLECTION_SIZE_MAX)
                                    {
                                        // enumerate objects
                                        foreach (object keyObject in ID.Keys)
                                        {
                                            // element
                                            object valueObject = ID[keyObject];

                                            SStructureInfo d_key_info =
                                                StructureInfoGet(
                                                    keyObject,
                                                    iExceptionInfoCache,
                                                    iStructureInfoCache,
                                                    iSerializableStructures,
                                                    iUseSerialization,
                                                    iIndentation, // current indentation
                                                    ref iObjectCount);
                                            SStructureInfo d_value_info =
                                                StructureInfoGet(
                                                    valueObject,
                                                    iExceptionInfoCache,
                                                    iStructureInfoCache,
                                                    iSerializableStructures,
                                                    iUseSerialization,
                                                    iIndentation, // current indentation
                                                    ref iObjectCount);

                                            // Elements is keyed by the key's SStructureInfo. Two
                                            // entries whose keys are equal by default Equals,
                                            // though distinct under the dictionary's own comparer,
                                            // map to one cached record, so Add throws and the
                                            // catch below records the error.
                                            info.Elements.Add(
                                                d_key_info,
                                                d_value_info);
                                        }
                                    }
                                    rStructureInfo.DictionaryInfo = info;

                                    #endregion
                                }
                                else if (iStructure is ICollection &&
                                        isLexicalArray == false)
                                {
                                    #region ICollection processing

                                    // For any ICollection other than a flagged array, Count is
                                    // always recorded. Elements are listed only when Count is at
                                    // most 10, the depth is at most 4 and the counter is at most
                                    // 10.
                                    ICollection IC = (ICollection)iStructure;
                                    SCollectionInfo info = new SCollectionInfo();
                                    info.Count = IC.Count;
                                    if (IC.Count <= OBJECT_MODEL_COLLECTION_SIZE_MAX &&
                                        iIndentation <= OBJECT_MODEL_INDENTATION_MAX && iObjectCount <= OBJECT_MODEL_COLLECTION_SIZE_MAX)
                                    {
                                        // enumerate objects
                                        foreach (object valueObject in IC)
                                        {
                                            // element
                                            SStructureInfo c_value_info =
                                                StructureInfoGet(
                                                    valueObject,
                                                    iExceptionInfoCache,
                                                    iStructureInfoCache,
                                                    iSerializableStructures,
                                                    iUseSerialization,
                                                    iIndentation, // current indentation
                                                    ref iObjectCount);

                                            // fill
                                            info.Elements.Add(c_value_info);
                                        }
                                        rStructureInfo.CollectionInfo = info;
                                    }
                                    else
                                    {
                                        // присваиваем CollectionInfo сразу, чтобы у пользователя было хотя бы обозначение того, что это коллекция
                                        rStructureInfo.CollectionInfo = info;
                                    }

                                    #endregion
                                }
                                else if (iStructure is IEnumerable &&
                                        isLexicalArray == false)
                                {
                                    #region not generic ICollection (using IEnumerable\dynamic) processing

                                    // флаг об успешной обработке не-ICollection коллекции
                                    bool collectionProcessed = false;
                                    // iStructure is not an ICollection - try to get "Count" property, if collection is not an ICollection - copy elements from enumerator
                                    PropertyInfo countProperty =
                                        structure_type.GetProperty("Count");
                                    // Handles enumerables that are not ICollection, such as
                                    // HashSet<T>, by reading a public property named Count. Only
                                    // an int result is used; otherwise the value is recorded by
                                    // ToString, which for a LINQ query object gives its type name.
                                    if (countProperty != null)
                                    {
                                        object c = countProperty.GetValue(
                                            iStructure,
                                            null);
                                        if (c is int)
                                        {
                                            // get enumerator
                                            IEnumerable countedCollection =
                                                (IEnumerable)iStructure;

                                            SCollectionInfo info = new SCollectionInfo();
                                            info.Count = (int)c;

                                            // Same limits as the ICollection branch, except that
                                            // the count comes from the reflected property rather
                                            // than from ICollection.Count.
                                            if (info.Count <= OBJECT_MODEL_COLLECTION_SIZE_MAX &&
                                                iIndentation <= OBJECT_MODEL_INDENTATION_MAX && iObjectCount <= OBJECT_MODEL_COLLECTION_SIZE_MAX)
                                            {
                                                // enumerate objects
                                                foreach (object valueObject in countedCollection)
                                                {
                                                    // element
                                                    SStructureInfo ic_value_info =
                                                        StructureInfoGet(
                                                            valueObject,
                                                            iExceptionInfoCache,
                                                            iStructureInfoCache,
                                                            iSerializableStructures,
                                                            iUseSerialization,
                                                            iIndentation, // current indentation
                                                            ref iObjectCount);

                                                    // fill
                                                    info.Elements.Add(ic_value_info);
                                                }
                                            }
                                            rStructureInfo.CollectionInfo = info;
                                            collectionProcessed = true;
                                        }
                                    }
                                    if (!collectionProcessed)
                                    {
                                        // коллекция не обработана - интерпретируем через встроенный литерал
                                        // we are not able to get count of items in IEnumerable - use builtin literal
                                        rStructureInfo.SimpleData = iStructure.ToString();
                                    }

                                    #endregion
                                }
                                else if (iStructure is IExceptionParametersProvider)
                                {
                                    #region IExceptionParametersProvider processing

                                    // структура сама предоставляет свои параметры - заполняем по ним поля

                                    // get parameters
                                    List<SExceptionParameter> parameters =
                                        ((IExceptionParametersProvider)iStructure)
                                        .ParametersGet();

                                    // Fields come from the provider's own name/value list instead
                                    // of from reflection, with no count or depth limit. A repeated
                                    // parameter name makes Fields.Add throw, and the catch below
                                    // records the error.
                                    SFieldsInfo structure_info = new SFieldsInfo();
                                    // fill structures
                                    foreach (SExceptionParameter parameter in parameters)
                                    {
                                        // element
                                        SStructureInfo c_value_info =
                                            StructureInfoGet(
                                                parameter.Value,
                                                iExceptionInfoCache,
                                                iStructureInfoCache,
                                                iSerializableStructures,
                                                iUseSerialization,
                                                iIndentation, // current indentation
                                                ref iObjectCount);

                                        // fill
                                        structure_info.Fields.Add(
                                            parameter.Name,
                                            c_value_info);
                                    }
                                    rStructureInfo.FieldsInfo = structure_info;

                                    #endregion
                                }
                                else if (iIndentation >
                                        OBJECT_MODEL_INDENTATION_MAX ||
                                        iObjectCount > OBJECT_MODEL_BRANCH_SIZE_MAX)
                                {
                                    #region maximum bypass irregularity processing

                                    // достигнут предел вложенности или количества обработанных объектов
                                    rStructureInfo.Type = StructureTypesEnum.Truncated;

                                    #endregion
                                }
                                else
                                {
                                    #region OBJECT structures processing

                                    // объекты обрабатываются двумя способами
                                    // первый - пытаемся сериализовать соответствующим сериализатором
                                    // второй - формируем свою структуру

                                    // успешность данных действий
                                    bool isSerialized = false;

                                    // пытаемся сериализовать используя сериализатор
                                    if (iUseSerialization)
                                    {
                                        // Only plain objects within depth 4 and counter 10 get
                                        // here, because the previous branch marks the rest
                                        // Truncated. With serialization requested, a serialized
                                        // object gets a fresh GUID string as SerializedDataID and
                                        // is kept under that ID in iSerializableStructures, while
                                        // the serialized text is discarded. A serializable type
                                        // that failed keeps the error message and still goes on to
                                        // field reflection.
                                        SSerializationInfo serialization_info =
                                            ValueSerializationAttempt(
                                                iStructure);

                                        if (serialization_info.Serializable)
                                        {
                                            if (serialization_info.Serialized)
                                            {
                                                // запоминаем информацию об идентификаторе сериализованного объекта
                                                rStructureInfo.SerializedDataID =
                                                    Guid.NewGuid().ToString();
                                                // запоминаем сериализованный объект для дальнейшей сериализации
                                                iSerializableStructures.Add(
                                                    rStructureInfo.SerializedDataID,
                                                    iStructure);
                                                isSerialized = true;
                                            }
                                            else
                                            {
                                                // сохраняем информацию об ошибке сериализации
                                                rStructureInfo.SerializationException =
                                                    serialization_info.SerializationException;
                                            }
                                        }
                                    }

                                    if (!isSerialized)
                                    {
                                        // формируем структуру
                                        if (IsReadableStructure(
                                            structure_type))
                                        {
                                            // The counter for this object's fields works as
                                            // follows. A top-level object starts at 0, and each
                                            // nested object whose type IsReadableStructure accepts
                                            // increments its parent's counter and starts its own
                                            // from that value. For a root whose plain-object
                                            // fields are B1 to B12, Bk sees k-1 on entry, so B1 to
                                            // B11 are expanded and B12 is Truncated. Increments
                                            // made inside B1's own fields stay in B1's counter and
                                            // do not move B2's number.
                                            FieldInfo[] fields =
                                                structure_type.GetFields();
                                            // текущее кол-во обработанных объектов
                                            int objectCount;
                                            // инициализируем начальное значение для отсчета обработанных объектов
                                            if (iIndentation == 0)
                                            {
                                                // изначальная точка отсчета - новый объект - обнуляем
                                                objectCount = 0;
                                            }
                                            else
                                            {
                                                // вложенный объект - увеличиваем общий счетчик и продолжаем отсчет от него
                                                objectCount =
                                                    ++iObjectCount;
                                            }
                                            // проверки данных на наличие хотябы одного поля
                                            if (fields.Length != 0)
                                            {
                                                // формируем структуру
                                                SFieldsInfo structure_info =
                                                    new SFieldsInfo();

                                                // создаем дочерние члены структуры
                                                foreach (FieldInfo field in fields)
                                                {
                                                    // GetFields() with no arguments returns public
                                                    // fields only, both instance and static, so public
                                                    // static fields are read and listed as well.
                                                    if (field.IsPublic)
                                                    {
                                                        Object fieldValue = null;
                                                        // получаем значение
                                                        fieldValue =
                                                            field.GetValue(iStructure);

                                                        SStructureInfo info;
                                                        // A null field is not recursed into, since that
                                                        // would yield no record; the field's declared type
                                                        // is recorded instead, with SimpleData null, and
                                                        // this record is not cached.
                                                        if (fieldValue == null)
                                                        {
                                                            // пустое значение - запоминаем только тип поля
                                                            info =
                                                                new SStructureInfo();
                                                            info.TypeName =
                                                                CExceptionService.TypeNameGet(
                                                                    field.FieldType);
                                                            info.SimpleData = null;
                                                        }
                                                        else
                                                        {
                                                            // рекурсивное обогащение данных
                                                            info =
                                                                StructureInfoGet(
                                                                    fieldValue,
                                                                    iExceptionInfoCache,
                                                                    iStructureInfoCache,
                                                                    iSerializableStructures,
                                                                    iUseSerialization,
                                                                    iIndentation + 1,
                                                                    ref objectCount);
                                                        }
                                                        // заполняем свойства информации о данном типе
                                                        structure_info.Fields.Add(
                                                            field.Name,
                                                            info);
                                                    }
                                                }
                                                // Reached only when the type has at least one public
                                                // field. A readable type with none leaves
                                                // isSerialized false and falls back to ToString
                                                // below.
                                                rStructureInfo.FieldsInfo = structure_info;
                                                isSerialized = true;
                                            }
                                        }
                                        // если структура не разобрана - используем литеральное представление
                                        if (!isSerialized)
                                        {
                                            rStructureInfo.SimpleData = iStructure.ToString();
                                        }
                                    }

                                    #endregion
                                }
                            }
                            catch (Exception __e)
                            {
                                // сохраняем информацию об ошибке разбора
                                rStructureInfo.Exception =
                                    SimpleExceptionInfoGet(
                                        __e);
                            }
                        }
                    }
                }
                catch (Exception __e)
                {
                    // ошибка при обработке структуры - сохраняем ее в кэше по ключу сообщения
                    string key = __e.Message;

                    // Reached when a step outside the inner try fails, such as the value's own
                    // Equals or GetHashCode throwing during the cache lookup. The record is cached
                    // under the message text, so failures with the same message return one shared
                    // record.
                    if (!iStructureInfoCache.TryGetValue(
                        key,
                        out rStructureInfo))
                    {
                        // вычисляем тип данных, который не смогли определить
                        string typeName = null;
                        try
                        {
                            typeName = CExceptionService.TypeNameGet(
                                iStructure.GetType());
                        }
                        catch
                        {
                            typeName = "<Ошибка при получении имени типа данных>";
                        }
                        // создаем информацию о исключении
                        rStructureInfo =
                            new SStructureInfo();
                        rStructureInfo.TypeName = typeName;
                        // Unlike the inner catch, which keeps the partly built record and fills
                        // only Exception, this path also marks the record's Type as Exception.
                        rStructureInfo.Type = StructureTypesEnum.Exception;
                        // инициализируем информацию об исключении
                        rStructureInfo.Exception =
                            SimpleExceptionInfoGet(
                                __e);
                        // добавляем базовую информацию в кэш
                        iStructureInfoCache.Add(
                            key,
                            rStructureInfo);
                    }
                }
            }
            catch (Exception __e)
            {
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Private,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rStructureInfo;
        }

        /// <summary>
        /// Reduces an exception to its message and stack trace. For a CException, the joined leaf
        /// messages and the first leaf's stack are computed first, but the finally block runs
        /// afterwards and sets both fields from the exception itself, so the returned values always
        /// come from iException. With an empty leaf list, leaf[0] throws; the finally still fills
        /// both fields before that error reaches the outer catch.
        /// </summary>
        private static SSimpleExceptionInfo SimpleExceptionInfoGet(
            Exception iException)
        {
            #region prepare

            // вход/выход
            SSimpleExceptionInfo rExceptionInfo = null;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            object[,] __parameters = new object[, ] {
                {
                    "iException", iException
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            string __methodName = "SimpleExceptionInfoGet(System.Exception)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Private,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // создание упрощенных данных на основе исключений
                rExceptionInfo = new SSimpleExceptionInfo();

                if (iException is CException)
                {
                    try
                    {
                        // для исключения сервиса - берем информацию из конечных исключений
                        List<CException> leaf =
                            ((CException)iException).LeafExceptionsGet();
                        rExceptionInfo.Message = "";
                        foreach (CException cx in leaf)
                        {
                            if (rExceptionInfo.Message.Length > 0)
                            {
                                rExceptionInfo.Message += Environment.NewLine;
                            }
                            rExceptionInfo.Message += cx.Message;
                        }
                        rExceptionInfo.StackTrace = leaf[0].StackTrace; // стек первого конечного исключения
                    }
                    finally
                    {
                        // в итоге всегда используем сообщение и стек самого исключения
                        rExceptionInfo.Message = iException.Message;
                        rExceptionInfo.StackTrace = iException.StackTrace;
                    }
                }
                else
                {
                    rExceptionInfo.Message = iException.Message;
                    rExceptionInfo.StackTrace = iException.StackTrace;
                }
            }
            catch (Exception __e)
            {
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Private,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rExceptionInfo;
        }


        /// <summary>
        /// Accepts a type for field-by-field expansion when it passes a visibility test and then a
        /// name test; the name test can only reject. A nested type reports IsPublic false even when
        /// declared public, so it passes only through the InternalsVisibleTo check.
        /// </summary>
        internal static bool IsReadableStructure(
            System.Type iStructureType)
            // Проверяем, является ли тип достойным разбора по полям, вроде структуры Sxxxxxxxx, если таковым не является - записываем параметр как строку, во избежание большого объема данных от внешних библиотек или же свободных типов
        {
            #region prepare

            // вход/выход
            bool rSupported = false;

            // локальные переменные

            // подготовка к обработке исключений
            IExceptionHandle __handle = null;
            object[,] __parameters = new object[, ] {
                {
                    "iStructureType", iStructureType
                }
            };
            Type __currentType = typeof(CExceptionSerializer);
            string __methodName = "IsReadableStructure(System.Type)";
            Exception __methodException = null;
            CException __lastCatchedException = null;

            #endregion

            #region body

            CException __nativeException = null;
            try
            {
                // выполняем подготовку перехватчиков
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.Public,
                    __handle,
                    __currentType,
                    __methodName,
                    ref __nativeException);

                // 1. Тип является public
                if (iStructureType.IsPublic)
                {
                    rSupported = true;
                }
                else
                {
                    // Тип является internal, проверяем не установлен ли атрибут InternalsVisibleToAttribute и не указано ли в нем имя текущей сборки
                    object[] attrs = iStructureType.Assembly
                        .GetCustomAttributes(false);
                    // The attribute's AssemblyName must equal this string exactly, so the
                    // attribute has to name the assembly in the same form AssemblyNameGet
                    // produces.
                    string currentAssembly = CExceptionService
                        .AssemblyNameGet(Assembly.GetExecutingAssembly());
                    foreach (object attr in attrs)
                    {
                        if (attr is System.Runtime.CompilerServices.InternalsVisibleToAttribute &&
                            ((System.Runtime.CompilerServices.InternalsVisibleToAttribute)attr).AssemblyName ==
                            currentAssembly)
                        {
                            rSupported = true;
                            break;
                        }
                    }
                }
                // проверяем имя типа
                if (rSupported && iStructureType.Name.Length > 2)
                {
                    // в визуализацию попадаем только на 100% совпадения
                    string m = iStructureType.Name.Substring(0, 1);
                    string n = iStructureType.Name.Substring(1, 1);
                    // The first character must be 'S' and the second must equal its upper-case
                    // form: 'SFieldsInfo' passes, 'String' fails on 't', and a digit or underscore
                    // passes because ToUpper leaves it unchanged. Names of one or two characters
                    // skip this test and keep the visibility result.
                    if (m == "S" && // Sxxxxxxxx
                        n.ToUpper() == n)
                    {
                        rSupported = true;
                    }
                    else
                    {
                        rSupported = false;
                    }
                }
            }
            catch (Exception __e)
            {
                __methodException = __e; // запоминаем перехваченное исключение
            }

            // освобождение ресурсов при наличии обработчиков
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.Public,
                __handle,
                __methodException,
                __nativeException,
                __parameters,
                __lastCatchedException);

            #endregion

            // возврат функции
            return rSupported;
        }
        #endregion

        #endregion
    }
}
