using GalroRio;
using AIThreadingManager1;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using CALTARIOClientLibraryDecl1;

namespace AIPortableService2 {
    /// <summary>
    /// Предоставляет статические служебные методы для сериализации и десериализации данных с помощью Protocol Buffers.
    /// </summary>
    internal static class CProtoBufSerialization2 {
        /// <summary>
        /// Возвращает идентификатор метода сериализации «Protocol Buffers 2».
        /// </summary>
        public static Guid SERIALIZATION_METHOD_ID_PROTOBUF_2 = new Guid("A3326B39-E12A-4248-BFCD-EF9C4711C1A1");

        /// <summary>
        /// Задает минимальное значение номера потомка в диапазоне, отведённом для включения потомков в базовый класс.
        /// </summary>
        private const Int32 PROTOBUF_INCLUDE_TAG_START_INDEX = 1000;

        /// <summary>
        /// Словарь кортежей в виде пары [Тип сериализуемого объекта; Настройки сериализации] и соответствующих объектов метаданных сериализации.
        /// </summary>
        private static Dictionary<Tuple<Type, SerializationOptionsEnum?>, SSerializationTypeMetadata> mdicConfiguredTypes;
        /// <summary>
        /// Контекст сериализации.
        /// </summary>
        private static SSerializationContext mclsSerializationContext;

        /// <summary>
        /// Контекст десериализации.
        /// </summary>
        private static SDeserializationContext mclsDeserializationContext;

        /// <summary>
        /// Инициализирует статические члены данных.
        /// </summary>
        static CProtoBufSerialization2() {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = null;
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "CProtoBufSerialization2()";
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticConstructor, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);
                mdicConfiguredTypes = new Dictionary<Tuple<Type, SerializationOptionsEnum?>, SSerializationTypeMetadata>();
                mclsSerializationContext = new SSerializationContext();
                mclsDeserializationContext = new SDeserializationContext();
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassStaticConstructor, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);
        }

        /// <summary>
        /// Возвращает контекст сериализации.
        /// </summary>
        internal static SSerializationContext SerializationContext {
            get {
                IExceptionHandle vclsExceptionHandle = null;
                Object[,] varMethodParameters = null;
                Type vcltThisType = typeof(CProtoBufSerialization2);
                String vstrMethodName = "get_SerializationContext()";
                SSerializationContext vclsResult = null;
                Exception vclsException = null;
                CException vclsExceptionResult = null;
                CException vclsFinallyException = null;
                try {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);
                    vclsResult = mclsSerializationContext;
                }
                catch (Exception vclsExceptionLocal) {
                    vclsException = vclsExceptionLocal;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);

                return vclsResult;
            }
        }

        /// <summary>
        /// Возвращает контекст десериализации.
        /// </summary>
        internal static SDeserializationContext DeserializationContext {
            get {
                IExceptionHandle vclsExceptionHandle = null;
                Object[,] varMethodParameters = null;
                Type vcltThisType = typeof(CProtoBufSerialization2);
                String vstrMethodName = "get_DeserializationContext()";
                SDeserializationContext vclsResult = null;
                Exception vclsException = null;
                CException vclsExceptionResult = null;
                CException vclsFinallyException = null;
                try {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);
                    vclsResult = mclsDeserializationContext;
                }
                catch (Exception vclsExceptionLocal) {
                    vclsException = vclsExceptionLocal;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);

                return vclsResult;
            }
        }

        /// <summary>
        /// Выполняет десериализацию объекта в потоке с помощью Protocol Buffers.
        /// </summary>
        /// <param name="iObjectType">Тип десериализуемого объекта. Обязательно не должен быть равен null.</param>
        /// <param name="iData">Поток, содержащий сериализованные данные. Обязательно не должен быть равен null.</param>
        /// <param name="iObjectRoot">Если задан, указывает объект, в который будут записаны десериализованные значения. Если не задан, будет создан новый объект. Может быть равен null.</param>
        /// <param name="iKnownTypes">Перечисление определяет типы, которые внутренние обработчики данного метода распознают как потомки базовых типов среди значений полей структур. Настройки в атрибутах <see cref="CProtobufKnownTypeAttribute"/> не ограничивают этот набор, будучи запрограммированными на уровне типов.</param>
        /// <param name="iOptions">Задает настройки для сериализации данных. В противном случае, если равняется null, настройки будут определяться соответствующими атрибутами с помощью механизма отражения.</param>
        /// <returns>
        /// Возвращает десериализованный объект.
        /// </returns>
        internal static Object ObjectDeserialize(Type iObjectType, Stream iData, Object iObjectRoot, IEnumerable<Type> iKnownTypes, SerializationOptionsEnum? iOptions) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iObjectType", iObjectType},
                {"iData", iData},
                {"iObjectRoot", iObjectRoot},
                {"iKnownTypes", iKnownTypes},
                {"iOptions", iOptions}
            };
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "ObjectDeserialize(System.Type, System.IO.Stream, System.Object, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)";
            Object varResult = null;
            Int64? vlngStartStreamPosition = null;
            Int64? vlngEndStreamPosition = null;
            Exception vclsFinallyException = null;
            CException vclsException = null;
            CException vclsExceptionResult = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsExceptionResult);

                SSerializationTypeMetadata vclsMetadata = InternalProtoBufMetaTypeConfigure(iObjectType, iOptions);

                lock (mclsDeserializationContext) {
                    Boolean vbooInternalCall = false;
                    try {
                        if (mclsDeserializationContext.InstanceByID == null) {
                            vbooInternalCall = true;
                            mclsDeserializationContext.InstanceByID = new Dictionary<Guid, Object>();
                            mclsDeserializationContext.Options = iOptions;
                            try {
                                vlngStartStreamPosition = iData.Position;
                            }
                            catch {
                            }

                            Byte[] vvarReadHeaderResult = CStream.DataRead(iData, 16, true);
                            Guid vguiIdentifier = new Guid(vvarReadHeaderResult);
                            if (vguiIdentifier != SERIALIZATION_METHOD_ID_PROTOBUF_2) {
                                CExceptionService.SystemExceptionThrow("Не найден соответствующий идентификатор метода сериализации.", "uidPrefix", vguiIdentifier);
                            }
                        }

                        varResult = vclsMetadata.Model.Deserialize(iData, iObjectRoot, iObjectType);
                    }
                    finally {
                        if (vbooInternalCall) {
                            mclsDeserializationContext.InstanceByID = null;
                            mclsDeserializationContext.Options = null;
                            try {
                                vlngEndStreamPosition = iData.Position;
                            }
                            catch {
                            }
                        }
                    }
                }
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = CExceptionService.MethodExceptionCreate(vclsExceptionHandle, vclsExceptionLocal);
            }
            finally {
                try {
                    vclsExceptionResult = CExceptionService.CompositeExceptionOpen();

                    try {
                        if (vclsException != null) {
                            vclsException.ParameterAdd("lngStartStreamPosition", vlngStartStreamPosition);
                            vclsException.ParameterAdd("lngEndStreamPosition", vlngEndStreamPosition);
                        }
                    }
                    catch (Exception vclsExceptionLocal) {
                        CExceptionService.CompositeExceptionElementAdd(vclsExceptionResult, vclsExceptionLocal);
                    }
                }
                catch (Exception vclsExceptionLocal) {
                    vclsFinallyException = vclsExceptionLocal;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsExceptionResult, vclsFinallyException, varMethodParameters);
            }
            return varResult;
        }

        /// <summary>
        /// Выполняет полноценное копирование объекта.
        /// </summary>
        /// <param name="iObject">Объект, который будет скопирован. Обязательно не должен быть равен null.</param>
        /// <param name="iKnownTypes">Перечисление определяет типы, которые внутренние обработчики данного метода распознают как потомки базовых типов среди значений полей структур. Настройки в атрибутах <see cref="CProtobufKnownTypeAttribute"/> не ограничивают этот набор, будучи запрограммированными на уровне типов.</param>
        /// <returns>
        /// Полная копия объекта, который был передан методу.
        /// </returns>
        internal static Object ObjectClone(Object iObject, IEnumerable<Type> iKnownTypes) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iObject", iObject},
                {"iKnownTypes", iKnownTypes}
            };
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "ObjectClone(System.Object, System.Collections.Generic.IEnumerable<System.Type>)";
            Object varResult = null;
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);

                SerializationOptionsEnum vetypOptions = SerializationOptionsEnum.ProtobufAllowNullsInLists | SerializationOptionsEnum.ProtobufDiscardCompatibility;
                SSerializationTypeMetadata vclsMetadata = InternalProtoBufMetaTypeConfigure(iObject.GetType(), vetypOptions);

                lock (mclsSerializationContext) {
                    lock (mclsDeserializationContext) {
                        Boolean vbooInternalCall = false;
                        try {
                            if (mclsSerializationContext.IDByInstance == null && mclsDeserializationContext.InstanceByID == null) {
                                vbooInternalCall = true;
                                mclsSerializationContext.IDByInstance = new Dictionary<Object, Byte[]>();
                                mclsSerializationContext.Options = vetypOptions;
                                mclsDeserializationContext.InstanceByID = new Dictionary<Guid, Object>();
                                mclsDeserializationContext.Options = vetypOptions;
                            }

                            varResult = vclsMetadata.Model.DeepClone(iObject);
                        }
                        finally {
                            if (vbooInternalCall) {
                                mclsSerializationContext.IDByInstance = null;
                                mclsSerializationContext.Options = null;
                                mclsDeserializationContext.InstanceByID = null;
                                mclsDeserializationContext.Options = null;
                            }
                        }
                    }
                }
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);

            return varResult;
        }

        /// <summary>
        /// Выполняет сериализацию объекта в поток с помощью Protocol Buffers.
        /// </summary>
        /// <param name="iStream">Поток, в который будут записаны сериализованные данные. Обязательно не должен быть равен null.</param>
        /// <param name="iObject">Объект, сериализованные данные которого будут записаны в поток. Обязательно не должен быть равен null.</param>
        /// <param name="iKnownTypes">Перечисление определяет типы, которые внутренние обработчики данного метода распознают как потомки базовых типов среди значений полей структур. Настройки в атрибутах <see cref="CProtobufKnownTypeAttribute"/> не ограничивают этот набор, будучи запрограммированными на уровне типов.</param>
        /// <param name="iOptions">Задает настройки для сериализации данных. В противном случае, если равняется null, настройки будут определяться соответствующими атрибутами с помощью механизма отражения.</param>
        internal static void ObjectSerialize(Stream iStream, Object iObject, IEnumerable<Type> iKnownTypes, SerializationOptionsEnum? iOptions) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iStream", iStream},
                {"iObject", iObject},
                {"iKnownTypes", iKnownTypes},
                {"iOptions", iOptions}
            };
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "ObjectSerialize(System.IO.Stream, System.Object, System.Collections.Generic.IEnumerable<System.Type>, System.Nullable<AIPortableService2.SerializationOptionsEnum>)";
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);

                SSerializationTypeMetadata vclsMetadata = InternalProtoBufMetaTypeConfigure(iObject.GetType(), iOptions);

                lock (mclsSerializationContext) {
                    Boolean vbooInternalCall = false;
                    try {
                        if (mclsSerializationContext.IDByInstance == null) {
                            vbooInternalCall = true;
                            mclsSerializationContext.IDByInstance = new Dictionary<Object, Byte[]>();
                            mclsSerializationContext.Options = iOptions;
                            Byte[] vvarWriteBuffer = SERIALIZATION_METHOD_ID_PROTOBUF_2.ToByteArray();
                            iStream.Write(vvarWriteBuffer, 0, vvarWriteBuffer.Length);
                        }

                        vclsMetadata.Model.Serialize(iStream, iObject);
                    }
                    finally {
                        if (vbooInternalCall) {
                            mclsSerializationContext.IDByInstance = null;
                            mclsSerializationContext.Options = null;
                        }
                    }
                }
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);
        }

        /// <summary>
        /// Подготавливает метаинформацию для типа в Protobuf и его связанных с ним типов, если такая задача не выполнялась ранее.
        /// </summary>
        /// <param name="iType">Тип, для которого необходимо настроить сериализацию вместе с его всеми полями, а также рекурсивно всеми настроенными полями полей и т. д.</param>
        /// <param name="iOptions">Задает настройки для сериализации данных. В противном случае, если равняется null, настройки будут определяться соответствующими атрибутами с помощью механизма отражения.</param>
        public static void ProtoBufMetaTypeConfigure(Type iType, SerializationOptionsEnum? iOptions) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iType", iType},
                {"iOptions", iOptions}
            };
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "ProtoBufMetaTypeConfigure(System.Type, System.Nullable<AIPortableService2.SerializationOptionsEnum>)";
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);

                InternalProtoBufMetaTypeConfigure(iType, iOptions);
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassStaticMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);
        }

        /// <summary>
        /// Подготавливает метаинформацию для типа в Protobuf и его связанных с ним типов, если такая задача не выполнялась ранее.
        /// </summary>
        /// <param name="iType">Тип, для которого необходимо настроить сериализацию вместе с его всеми полями, а также рекурсивно всеми настроенными полями полей и т. д.</param>
        /// <param name="iOptions">Задает настройки для сериализации данных. В противном случае, если равняется null, настройки будут определяться соответствующими атрибутами с помощью механизма отражения.</param>
        /// <returns>
        /// Возвращает метаинформацию, если конфигурация типа была успешно произведена или считана ранее; в противном случае - null.
        /// </returns>
        private static SSerializationTypeMetadata InternalProtoBufMetaTypeConfigure(Type iType, SerializationOptionsEnum? iOptions) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iType", iType},
                {"iOptions", iOptions}
            };
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "InternalProtoBufMetaTypeConfigure(System.Type, System.Nullable<AIPortableService2.SerializationOptionsEnum>)";
            SSerializationTypeMetadata vclsResult = null;
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);

                Tuple<Type, SerializationOptionsEnum?> vclsKey = Tuple.Create(iType, iOptions);
                Boolean vbooFound = false;
                CThreadingManager.LockedCodeExecute(mdicConfiguredTypes, () => {
                    vbooFound = mdicConfiguredTypes.TryGetValue(vclsKey, out vclsResult);
                });
                if (!vbooFound) {
                    vclsResult = new SSerializationTypeMetadata();
                    vclsResult.RootSerializedType = iType;
                    vclsResult.Options = iOptions;
                    vclsResult.Model = TypeModel.Create();
                    vclsResult.Model.AutoAddMissingTypes = false;
                    vclsResult.Model.AutoAddProtoContractTypesOnly = false;
                    vclsResult.Model.InferTagFromNameDefault = true;
                    vclsResult.Model.IncludeDateTimeKind = true;
                    vclsResult.Model.MetadataTimeoutMilliseconds = 10000;
                    InternalProtoBufMetaTypeConfigure(vclsResult, typeof(SObjectSurrogate2));
                    InternalProtoBufMetaTypeConfigure(vclsResult, iType);
                    CThreadingManager.LockedCodeExecute(mdicConfiguredTypes, () => {
                        if (!mdicConfiguredTypes.ContainsKey(vclsKey)) {
                            mdicConfiguredTypes.Add(vclsKey, vclsResult);
                        }
                    });
                }
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);

            return vclsResult;
        }

        /// <summary>
        /// Подготавливает метаинформацию для типа в Protobuf и его связанных с ним типов, если такая задача не выполнялась ранее.
        /// </summary>
        /// <param name="iMetadata">Метаданные сериализации.</param>
        /// <param name="iType">Тип, для которого необходимо настроить сериализацию вместе с его всеми полями, а также рекурсивно всеми настроенными полями полей и т. д.</param>
        /// <returns>
        /// Возвращает метаинформацию о рекурсивно настроенном типе.
        /// </returns>
        private static MetaType InternalProtoBufMetaTypeConfigure(SSerializationTypeMetadata iMetadata, Type iType) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iMetadata", iMetadata},
                {"iType", iType}
            };
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "InternalProtoBufMetaTypeConfigure(AIPortableService2.SSerializationTypeMetadata, System.Type)";
            MetaType vclsResult = null;
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);
                if (!iMetadata.ProcessedTypes.TryGetValue(iType, out vclsResult)) {
                    if (!iType.IsPrimitive && !iMetadata.Model.CanSerializeBasicType(iType)) {
                        foreach (CProtobufPreprocessTypeAttribute vclsAttribute in iType.GetCustomAttributes(typeof(CProtobufPreprocessTypeAttribute), true)) {
                            InternalProtoBufMetaTypeConfigure(iMetadata, vclsAttribute.Type);
                        }

                        MetaType vclsBaseType = null;
                        if (iType.BaseType != null && iType.BaseType != typeof(object) && iType.BaseType != typeof(ValueType)) {
                            vclsBaseType = InternalProtoBufMetaTypeConfigure(iMetadata, iType.BaseType);
                        }

                        vclsResult = iMetadata.Model.Add(iType, true);
                        iMetadata.ProcessedTypes.Add(iType, vclsResult);
                        iMetadata.SubtypeIncludeTags.Add(vclsResult, 0);
                        //Десериализация null-значений, сериализованных без суррогата.
                        if (iType == typeof(Object)) {
                            vclsResult.SetSurrogate(typeof(SObjectSurrogate2));
                            iMetadata.IsSurrogateUsed = true;
                            //Если сериализуется тип object, необходимо отключить обработку ссылочных типов в protobuf-net.
                            vclsResult.AsReferenceDefault = false;
                        }
                        else if (iType.IsClass) {
                            vclsResult.AsReferenceDefault = true;
                        }

                        Object[] vvarIgnoreListHandlingAttributes = iType.GetCustomAttributes(typeof(CProtobufListIgnoreAttribute), true);
                        if (vvarIgnoreListHandlingAttributes != null && vvarIgnoreListHandlingAttributes.Length > 0) {
                            if (!iMetadata.IgnoreListHandlingTypes.Contains(iType) && iMetadata.ProcessedFieldTypes.Contains(iType)) {
                                CExceptionService.SystemExceptionThrow("Тип данных, для которого указано игнорировать функциональность списка, уже был обработан как тип одного из полей структуры.", "iType", iType);
                            }
                            iMetadata.IgnoreListHandlingTypes.Add(iType);
                            vclsResult.IgnoreListHandling = true;
                        }

                        if (vclsBaseType != null) {
                            MetaTypeSubtypeAppend(iMetadata, vclsBaseType, iType);
                        }

                        //Упорядочивание настроенных полей типа по их номерам.
                        List<ValueMember> vvarValueMembers = new List<ValueMember>(vclsResult.GetFields());
                        vvarValueMembers.Sort((iX, iY) => iX.FieldNumber.CompareTo(iY.FieldNumber));
                        foreach (ValueMember vclsValueMember in vvarValueMembers) {
                            iMetadata.ProcessedFieldTypes.Add(vclsValueMember.MemberType);
                            //Всегда инициализируем список заново, если он существует.
                            //Проблема в том, что в известных ошибочных ситуациях Protobuf сериализует и десериализует ссылки на один и тот же список. Протокол основан на рекурсии, и даже eсли сериализация и десериализация списка идет в первый раз, если при этом есть ссылка на список в другом поле, то список может продублироваться в результате десериализации.
                            vclsValueMember.OverwriteList = true;
                            //Настройка обработки ссылочных типов и null-значений.
                            if (vclsValueMember.MemberType.IsClass && vclsValueMember.MemberType != typeof(Object)) {
                                if (vclsValueMember.ItemType != null && vclsValueMember.ItemType.IsValueType) {
                                    vclsValueMember.AsReference = false;
                                }
                                else if (vclsValueMember.MemberType == typeof(Object[])) {
                                    //Ссылочная сериализация массивов значений и ссылочных типов не работает.
                                    vclsValueMember.AsReference = false;
                                }
                                else {
                                    vclsValueMember.AsReference = true;
                                }

                                //Поддержка null-значений в списках ссылочных типов.
                                if (iMetadata.Options.HasValue && iMetadata.Options.Value.HasFlag(SerializationOptionsEnum.ProtobufAllowNullsInLists) && vclsValueMember.ItemType != null && !vclsValueMember.ItemType.IsValueType) {
                                    vclsValueMember.SupportNull = true;
                                }
                            }
                            else {
                                vclsValueMember.AsReference = false;
                            }
                            InternalProtoBufMetaTypeConfigure(iMetadata, vclsValueMember.MemberType);
                        }

                        //Настройка рекурсивной обработки для других поддерживаемых типов, в которых могли содержаться значения полей.
                        if (iType.IsArray) {
                            InternalProtoBufMetaTypeConfigure(iMetadata, iType.GetElementType());
                        }
                        if (iType.IsGenericType) {
                            foreach (Type vclsTypeArgument in iType.GetGenericArguments()) {
                                InternalProtoBufMetaTypeConfigure(iMetadata, vclsTypeArgument);
                            }
                        }

                        List<CProtobufKnownTypeAttribute> vvarFinalKnownTypeAttributes = new List<CProtobufKnownTypeAttribute>();
                        foreach (KnownTypeAttribute vclsKnownTypeAttribute in iType.GetCustomAttributes(typeof(KnownTypeAttribute), true)) {
                            CProtobufKnownTypeAttribute vclsTypedKnownTypeAttribute = new CProtobufKnownTypeAttribute();
                            vclsTypedKnownTypeAttribute.Type = vclsKnownTypeAttribute.Type;
                            vvarFinalKnownTypeAttributes.Add(vclsTypedKnownTypeAttribute);
                        }
                        foreach (CProtobufKnownTypeAttribute vclsTypedKnownTypeAttribute in iType.GetCustomAttributes(typeof(CProtobufKnownTypeAttribute), true)) {
                            Boolean vbooFound = false;
                            foreach (CProtobufKnownTypeAttribute vclsExisting in vvarFinalKnownTypeAttributes) {
                                if (vclsExisting.Type == vclsTypedKnownTypeAttribute.Type) {
                                    vclsExisting.OrderIndex = vclsTypedKnownTypeAttribute.OrderIndex;
                                    vbooFound = true;
                                    break;
                                }
                            }
                            if (!vbooFound) {
                                vvarFinalKnownTypeAttributes.Add(vclsTypedKnownTypeAttribute);
                            }
                        }
                        vvarFinalKnownTypeAttributes.Sort((iX, iY) => {
                            Int32 vintResult = 0;
                            vintResult = iX.OrderIndex.CompareTo(iY.OrderIndex);
                            if (vintResult == 0) {
                                vintResult = iX.Type.FullName.CompareTo(iY.Type.FullName);
                            }
                            return vintResult;
                        });
                        foreach (CProtobufKnownTypeAttribute vclsAttribute in vvarFinalKnownTypeAttributes) {
                            iMetadata.KnownTypes.Add(vclsAttribute.Type);
                            InternalProtoBufMetaTypeConfigure(iMetadata, vclsAttribute.Type);
                        }
                    }
                    else {
                        iMetadata.ProcessedTypes.Add(iType, vclsResult);
                    }
                }
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);

            return vclsResult;
        }

        /// <summary>
        /// Добавляет метаинформацию о потомке типа.
        /// </summary>
        /// <param name="iMetadata">Метаданные сериализации.</param>
        /// <param name="iBaseType">Метаинформация, которая описывает базовый тип для указанного потомка.</param>
        /// <param name="iSubclass">Тип, который наследуется от предыдущего типа.</param>
        private static void MetaTypeSubtypeAppend(SSerializationTypeMetadata iMetadata, MetaType iBaseType, Type iSubclass) {
            IExceptionHandle vclsExceptionHandle = null;
            Object[,] varMethodParameters = new Object[,] {
                {"iMetadata", iMetadata},
                {"iBaseType", iBaseType},
                {"iSubclass", iSubclass}
            };
            Type vcltThisType = typeof(CProtoBufSerialization2);
            String vstrMethodName = "MetaTypeSubtypeAppend(AIPortableService2.SSerializationTypeMetadata, ProtoBuf.Meta.MetaType, System.Type)";
            Exception vclsException = null;
            CException vclsExceptionResult = null;
            CException vclsFinallyException = null;
            try {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vcltThisType, vstrMethodName, ref vclsFinallyException);
                iMetadata.SubtypeIncludeTags[iBaseType]++;
                Int32 vintAvailableTag = iMetadata.SubtypeIncludeTags[iBaseType];
                iBaseType.AddSubType(PROTOBUF_INCLUDE_TAG_START_INDEX + vintAvailableTag, iSubclass);
            }
            catch (Exception vclsExceptionLocal) {
                vclsException = vclsExceptionLocal;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassPrivateMethod, vclsExceptionHandle, vclsException, vclsFinallyException, varMethodParameters, vclsExceptionResult);
        }
    }
}
