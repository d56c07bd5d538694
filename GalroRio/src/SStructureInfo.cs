using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalroRio
{
    /// <summary>
    /// Count is always the real size; Elements is empty when the collection was over the limit.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SCollectionInfo
    {
        // counter
        [DataMember]
        public Int32 Count;

        // elements
        [DataMember]
        public List<SStructureInfo> Elements;

        // initialization
        public SCollectionInfo()
        {
            // elements
            Elements = new List<SStructureInfo>();
        }
    }

    /// <summary>
    /// Keys are descriptions compared by reference, so two equal values that are separate objects
    /// become two entries.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SDictionaryInfo
    {
        // counter
        [DataMember]
        public Int32 Count;

        // elements
        [DataMember]
        public Dictionary<SStructureInfo, SStructureInfo> Elements;

        public SDictionaryInfo()
        {
            // elements
            Elements = new Dictionary<SStructureInfo, SStructureInfo>();
        }
    }

    /// <summary>
    /// Serializable description of a CException. Order 100 and 101 put IsHandled and ID after the
    /// default-ordered members.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SExceptionInfo
    {
        [DataMember(Order = 100)]
        // признак обработанного исключения
        public bool? IsHandled;

        /// <summary>
        /// Nullable, so a missing ID becomes Guid.Empty when the exception is rebuilt.
        /// </summary>
        [DataMember(Order = 101)]
        public Guid? ID;

        [DataMember]
        // Exception.Message - полное сообщение об исключении
        public String Message;

        [DataMember]
        // exceptionType - код типа ошибки
        public Int32 ExceptionType;

        [DataMember]
        // Source - источник возникновения ошибки
        public String Source;

        [DataMember]
        // дочерние исключения
        public List<SExceptionInfo> ChildExceptions;

        [DataMember]
        // параметры исключения
        public Dictionary<String, SStructureInfo> Parameters;

        /// <summary>
        /// Raw parameter data stored under the reserved key; it is kept apart from Parameters.
        /// </summary>
        [DataMember]
        public Byte[] SerializableParametersData;

        public SExceptionInfo()
        {
            Message = null;
            // A new description defaults to SystemException until a real type is copied in.
            ExceptionType = (int)ExceptionTypesEnum.SystemException;
            ChildExceptions = new List<SExceptionInfo>();
            Parameters = new Dictionary<String, SStructureInfo>();
        }
    }

    /// <summary>
    /// Public field values of a readable object, or values that a provider supplied, keyed by name.
    /// </summary>
    [DataContract(IsReference = true)]
    // этот тип описывает значения, полученные с помощью рефлексии - иерархическая информация об объекте из полей и их значений
    public class SFieldsInfo
    {
        // значения, полученные в ходе рефлексии
        [DataMember]
        public Dictionary<string, SStructureInfo> Fields;

        public SFieldsInfo()
        {
            Fields = new Dictionary<string, SStructureInfo>();
        }
    }

    /// <summary>
    /// Only Message and StackTrace are kept, and for a CException they come from the top exception.
    /// </summary>
    [DataContract(IsReference = true)]
    // упрощенная информация об исключении
    public class SSimpleExceptionInfo
    {
        [DataMember]
        // Exception.StackTrace - стек исключения
        public String StackTrace;

        [DataMember]
        // Exception.Message - сообщение об исключении простым текстом
        public String Message;

        public SSimpleExceptionInfo()
        {
        }
    }
}
