/*
 * Defines the data contracts that client and server exchange. Requests derived from SRequest
 * travel batched in an SRequestsPackage, and responses derived from SResponse come back in an
 * SResponsesPackage, each carrying a RequestID. DataContractSerializer sends only members marked
 * DataMember, so many requests hold their parameters twice: a byte array with a type name that is
 * sent, and a plain object that stays local. SLink is the three-Guid key used across many
 * contracts; it is ordered field by field and counts as equal whenever that comparison gives zero.
 * Marker attributes for protobuf handling and string and Guid constants sit alongside.
 */
using System;

namespace CALTARIOClientLibraryDecl1
{
    /// <summary>
    /// Pairs a Guid with a name for use as a named constant; both fields are public and writable,
    /// so a shared instance can still be changed by callers.
    /// </summary>
    public class CAttributeTemplateConst
    {
        public Guid ID;
        public string Name;

        /// <summary>
        /// new Guid(string) throws FormatException for text that is not a valid Guid and
        /// ArgumentNullException for null, so a bad literal fails when the instance is built rather
        /// than later; iName is stored unchecked.
        /// </summary>
        public CAttributeTemplateConst(string iID, string iName)
        {
            ID = new Guid(iID);
            Name = iName;
        }
    }

    /// <summary>
    /// Carries no data; only its presence on an element matters. With no AttributeUsage declared,
    /// the defaults apply: it may be put on any target, at most once per element, and is inherited
    /// by derived classes.
    /// </summary>
    public class CProtobufListIgnoreAttribute : Attribute
    {
        public CProtobufListIgnoreAttribute()
            : base()
        {
        }
    }

    /// <summary>
    /// Type stays null unless set by a named argument where the attribute is applied, e.g.
    /// [CProtobufPreprocessType(Type = typeof(SLink))]; the default usage allows one instance per
    /// element.
    /// </summary>
    public class CProtobufPreprocessTypeAttribute : Attribute
    {
        //Тип для которого необходимо провести предсоздание
        public Type Type;

        public CProtobufPreprocessTypeAttribute()
            : base()
        {
        }
    }

    /// <summary>
    /// Type and OrderIndex can only be set through named arguments, since the only constructor
    /// takes none; OrderIndex is 0 when omitted. Under the default attribute usage an element can
    /// carry only one instance.
    /// </summary>
    public class CProtobufKnownTypeAttribute : Attribute
    {
        //Тип для которого необходимо зарегистрировать обтип  
        public Type Type;
        //Порядок включения 
        //- либо номер по порядку
        //- либо любое дополнительное целое число, получаемое по какой-либо детерминированной функции
        public long OrderIndex;

        public CProtobufKnownTypeAttribute()
            : base()
        {
        }        
    }

    /// <summary>
    /// Not marked IsReference, so each instance is written in full wherever it appears; Parameters
    /// and SerializedParameters are separate strings and both are sent.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SJSONUniqueRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid SessionID;

        [System.Runtime.Serialization.DataMember]
        public string UniqueLogicAssemblyName;

        [System.Runtime.Serialization.DataMember]
        public string UniqueLogicClassName;

        [System.Runtime.Serialization.DataMember]
        public string Parameters;

        [System.Runtime.Serialization.DataMember]
        public string ParametersTypeAssemblyName; 

        [System.Runtime.Serialization.DataMember]
        public string ParametersTypeClassName;

        [System.Runtime.Serialization.DataMember]
        public string SerializedParameters;
    }
        
    /// <summary>
    /// The result comes back as strings, UniqueLogicResult with its type name and ExceptionData
    /// beside them, plus the enum Type.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SJSONUniqueResponse
    {
        [System.Runtime.Serialization.DataMember]
        public ScriptUniqueResponseTypesEnum Type;

        [System.Runtime.Serialization.DataMember]
        public string UniqueLogicResult;

        [System.Runtime.Serialization.DataMember]
        public string UniqueLogicResultTypeName;

        [System.Runtime.Serialization.DataMember]
        public string ExceptionData;
    }

    /// <summary>
    /// ParentID is an SLink, whose contract is IsReference, so a link shared with other members of
    /// the same serialized graph is written once and referenced afterwards.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SObjectInsCreateOperationParams
    {
        [System.Runtime.Serialization.DataMember]
        public Guid CreatedObjectInsTemplateID;
        
        [System.Runtime.Serialization.DataMember]
        public SLink ParentID; 
    }

    /// <summary>
    /// These are C# const values, so the compiler copies them into every assembly that uses them; a
    /// change takes effect elsewhere only after those assemblies are rebuilt.
    /// </summary>
    public class CMiddleLayerConst
    {
        public const long QUANT_TEMP = 123;

        /// <summary>
        /// Plain strings, so a default == or string.Equals check against them is ordinal and
        /// case-sensitive.
        /// </summary>
        public const string COPY_OPERATIONNAME = "Copy";
        public const string CLUSTERCREATE_OPERATIONNAME = "ClusterCreate";
        public const string OBJECTINSCREATE_OPERATIONNAME = "ObjectInsCreate";
    }    

    /// <summary>
    /// Same shape as CAttributeTemplateConst: the constructor parses iID with new Guid(string),
    /// which throws on null or malformed text.
    /// </summary>
    public class CObjectTemplateInsConst
    {
        public Guid ID;
        public string Name;

        public CObjectTemplateInsConst(string iID, string iName)
        {
            ID = new Guid(iID);
            Name = iName;
        }
    }

    /// <summary>
    /// With IsReference, an SAssemblyInfo referenced from several places in one graph is serialized
    /// once and restored as one shared object.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SAssemblyInfo
    {
        [System.Runtime.Serialization.DataMember]
        public string AssemblyName;

        [System.Runtime.Serialization.DataMember]
        public DateTime AssemblyDate;
    }

    /// <summary>
    /// Both clusters are named by bare Guid rather than SLink, so no object or template identity
    /// travels with them.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SClusterCopyOperationParams
    {
        [System.Runtime.Serialization.DataMember]
        public Guid CopiedClusterID;

        [System.Runtime.Serialization.DataMember]
        public Guid DestinationClusterID;
    }

    /// <summary>
    /// Mirrors SObjectInsCreateOperationParams, with a cluster template in place of an
    /// object-instance template; a null ParentID is written by DataContractSerializer as a nil
    /// element.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SClusterCreateOperationParams
    {
        [System.Runtime.Serialization.DataMember]
        public Guid CreatedClusterTemplateID;
        
        [System.Runtime.Serialization.DataMember]
        public SLink ParentID; 
    }

    /// <summary>
    /// A three-part key whose equality, ordering and ==/!= operators all go through
    /// InternalCompareTo, so two distinct instances with the same three Guids are equal. The fields
    /// are public and mutable, so changing one while a link sits in a hash set or sorted collection
    /// leaves it filed under its old position.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SLink : IComparable<SLink>, IComparable, IEquatable<SLink>
    {
        #region Link
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid ClusterID;

        [System.Runtime.Serialization.DataMember]
        public Guid ClusterTemplateID;        

        public SLink()
        { 
        }

        public SLink(Guid iObjectID, Guid iClusterID, Guid iClusterTemplateID)
        {
            ObjectID = iObjectID;
            ClusterID = iClusterID;
            ClusterTemplateID = iClusterTemplateID;
        }

        /// <summary>
        /// The braces come from the string literals here; the default Guid.ToString() format adds
        /// none.
        /// </summary>
        public override string ToString()
        {
            return
                "ObjectID: {" + ObjectID.ToString() + "}; ClusterID: {" + ClusterID.ToString()
                + "}; ClusterTemplateID: {" + ClusterTemplateID.ToString() + "}";
        }
        #endregion

        #region IComparable<Link>, IComparable, IEquatable<Link>
        
        //IComparable<Link>
        int IComparable<SLink>.CompareTo(SLink iSecondValue)
        {
            // Explicit interface implementation: reachable only through an IComparable<SLink>
            // reference, such as Comparer<SLink>.Default used by List<SLink>.Sort, not as
            // link.CompareTo(other).
            return InternalCompareTo(this, iSecondValue);
        }

        //IComparable
        int IComparable.CompareTo(object iSecondValue)
        {
            // The as cast turns an argument of any other type into null, so comparing with a
            // non-SLink returns 1 instead of throwing.
            return InternalCompareTo(this, iSecondValue as SLink);
        }

        /// <summary>
        /// Null sorts before any link and two nulls compare equal; otherwise the order is
        /// ClusterID, then ObjectID, then ClusterTemplateID, each decided by Guid.CompareTo.
        /// </summary>
        private static int InternalCompareTo(SLink iFirstValue, SLink iSecondValue)
        {
            int result;
            // Copied to object so that the == checks below compare references; compared as SLink
            // they would hit the overloaded operators, which call this method again and recurse
            // without end.
            object first = iFirstValue;
            object second = iSecondValue;

            if (first == null && second == null)
            {
                result = 0;
            }
            else if (first == null)
            {
                result = -1;
            }
            else if (second == null)
            {
                result = 1;
            }
            else if (first == second)
            {
                // Same instance: equal without reading any field.
                result = 0;            
            }
            else
            {
                // Example: two links in the same cluster with different ObjectIDs are ordered by
                // ObjectID, and ClusterTemplateID is read only when both ClusterID and ObjectID
                // match, so sorted links come out grouped by cluster.
                result = iFirstValue.ClusterID.CompareTo(iSecondValue.ClusterID);
                if (result == 0)
                {
                    result = iFirstValue.ObjectID.CompareTo(iSecondValue.ObjectID);
                    if (result == 0)
                    {
                        result = iFirstValue.ClusterTemplateID.CompareTo(iSecondValue.ClusterTemplateID);
                    }
                }
            }
            return result;
        }

        //IEquatable<Link>
        bool IEquatable<SLink>.Equals(SLink iSecondValue)
        {
            var result = false;
            // Used by EqualityComparer<SLink>.Default in generic collections; a null argument
            // gives false, because InternalCompareTo returns 1 when only the second value is null.
            if (InternalCompareTo(this, iSecondValue) == 0)
            {
                result = true;
            }
            return result;
        }

        //object
        public override bool Equals(object iSecondValue)
        {
            var result = false;
            // An argument of any other type becomes null here, and the method then returns false.
            var second = iSecondValue as SLink;
            // The cast to Object forces a plain reference null check instead of the overloaded !=
            // operator.
            if ((Object)second != null)
            {
                if (InternalCompareTo(this, second) == 0)
                {
                    result = true;
                }
            }
            return result; 
        }

        /// <summary>
        /// Hashes ClusterID alone, which stays consistent with equality because equal links always
        /// share ClusterID; the cost is that all links in one cluster land in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return ClusterID.GetHashCode();
        }

        /// <summary>
        /// Value equality: two nulls are equal, null and a link are not, and distinct instances
        /// with matching Guids are equal.
        /// </summary>
        public static bool operator ==(SLink iFirstValue, SLink iSecondValue)
        {
            var result = false;
            if (InternalCompareTo(iFirstValue, iSecondValue) == 0)
            {
                result = true;
            }
            return result; 
        }

        /// <summary>
        /// Lets an object-typed operand be compared with an SLink; the explicit cast throws
        /// InvalidCastException when the object is non-null and not an SLink, instead of giving
        /// false.
        /// </summary>
        public static bool operator ==(object iFirstValue, SLink iSecondValue)
        {
            var result = false;
            if (InternalCompareTo((SLink)iFirstValue, iSecondValue) == 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Mirror of the previous overload with the operands swapped, with the same
        /// InvalidCastException for a non-SLink object.
        /// </summary>
        public static bool operator ==(SLink iFirstValue, object iSecondValue)
        {
            var result = false;
            if (InternalCompareTo(iFirstValue, (SLink)iSecondValue) == 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Each != negates the matching == overload, so it shares that overload's null handling and
        /// cast behaviour.
        /// </summary>
        public static bool operator !=(SLink iFirstValue, SLink iSecondValue)
        {
            return (!(iFirstValue == iSecondValue));
        }

        public static bool operator !=(object iFirstValue, SLink iSecondValue)
        {
            return (!(iFirstValue == iSecondValue));
        }

        public static bool operator !=(SLink iFirstValue, object iSecondValue)
        {
            return (!(iFirstValue == iSecondValue));
        }

        #endregion
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SPlayerRequest
    {
        [System.Runtime.Serialization.DataMember]
        public System.Guid SessionID;

        //указывает - что устройство мобильное 
        [System.Runtime.Serialization.DataMember]
        public bool IsAppleDevice;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SPlayerRequestRedirectionInfo
    {
        [System.Runtime.Serialization.DataMember]
        public string RedirectionURLBase;
    }
    
    #region SRequest
    /// <summary>
    /// Base of every request; DataContractSerializer can restore derived types from a
    /// List&lt;SRequest&gt; only when they are listed as known types, which SRequestsPackage does.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid RequestID;

        /// <summary>
        /// Not a DataMember, so it never leaves the process and is null on a deserialized copy.
        /// </summary>
        public object AsyncState;

        /// <summary>
        /// Each new request gets a fresh random RequestID. DataContractSerializer does not run
        /// constructors when reading, so a deserialized request keeps the RequestID from the
        /// stream.
        /// </summary>
        public SRequest()
        {
            RequestID = Guid.NewGuid();
        }
    }
    
    // Known types let DataContractSerializer write and read derived requests inside Requests. Each
    // SRequest subclass in this file is listed here; a new subclass must be added, or serializing
    // a package that contains it throws SerializationException.
    [System.Runtime.Serialization.KnownType(typeof(SRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SUploadRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SDownloadRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SInitRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SMainViewGetRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SViewGetRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SAttributeValueSetRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SAttributeValueGetRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SBooleanAttributeValueChangeRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SOperationExecuteRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterCreateRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectInsCreateRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterCopyRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterValidateRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterMoveRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterDeleteRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SObjectCreateRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectCopyRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectModifyRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectLoadRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectDeleteRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectSaveRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectCancelRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectDisposeRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SDraftTransactionBeginRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SDraftTransactionCommitRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SDraftTransactionRollbackRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SObjectCreateViewGetRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterCreateViewGetRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SUniqueRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SAssemblyRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SResourceRequest))]
    [System.Runtime.Serialization.KnownType(typeof(SDraftClearRequest))]

    [System.Runtime.Serialization.KnownType(typeof(SLink))]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SRequestsPackage
    {
        [System.Runtime.Serialization.DataMember]
        public Guid UserSessionID;

        // Nullable, so an unset value can be told apart from an explicit false.
        [System.Runtime.Serialization.DataMember]
        public Boolean? ReturnPackagedResponse;

        // The serializer keeps list order, and because SRequest is IsReference, the same instance
        // added twice is written once and then referenced.
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<SRequest> Requests;

        // Starts with an empty list so callers can Add at once; on deserialization this
        // constructor is skipped and Requests comes only from the stream.
        public SRequestsPackage()
        {
            Requests = new System.Collections.Generic.List<SRequest>();
        }
    }

    /// <summary>
    /// Parameters travel as InternalParams plus ParamsTypeName; Params has no DataMember and is
    /// dropped when serialized, so only the byte form reaches the other side.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SDownloadRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public string RequestLogicAssemblyName;

        [System.Runtime.Serialization.DataMember]
        public string RequestLogicClassName;

        [System.Runtime.Serialization.DataMember]
        public string RequestName;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
    }
        
    /// <summary>
    /// The payload sits in UploadStream and UploadStreamLength, which are not DataMembers; the
    /// serialized request carries only the logic names, RequestName and the byte-form parameters.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SUploadRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public string ServerUniqueLogicAssemblyName;

        [System.Runtime.Serialization.DataMember]
        public string ServerUniqueLogicClassName;

        [System.Runtime.Serialization.DataMember]
        public string RequestName;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
        public System.IO.Stream UploadStream;
        /// <summary>
        /// Nullable, so the length of a stream can be left unset.
        /// </summary>
        public Int64? UploadStreamLength; 
    }

    /// <summary>
    /// Page and application URLs are held as plain strings and nothing here validates them.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SInitRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public string HTMLDocument;

        [System.Runtime.Serialization.DataMember]
        public string XAPURL;

        [System.Runtime.Serialization.DataMember]
        public string ApplicationURL;

        [System.Runtime.Serialization.DataMember]
        public string HTMLDocumentRefferer;        
    }

    /// <summary>
    /// No fields of its own; its type and the inherited RequestID are all it sends.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SMainViewGetRequest : SRequest
    {
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SViewGetRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ViewID;

        [System.Runtime.Serialization.DataMember]
        public SViewFilterSettings ViewFilterSettings;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SAttributeValueSetRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public SLink ClusterID;

        [System.Runtime.Serialization.DataMember]
        public Guid AttributeTemplateID;

        /// <summary>
        /// Typed object, so its runtime type must be one DataContractSerializer can resolve, such
        /// as a primitive; otherwise writing the request throws SerializationException.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public object Value;
    }
    
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SAttributeValueGetRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public SLink ClusterID;

        [System.Runtime.Serialization.DataMember]
        public Guid AttributeTemplateID;

        [System.Runtime.Serialization.DataMember]
        public System.Boolean FromDraft;
        
        [System.Runtime.Serialization.DataMember]
        public AttributeStorageTypesEnum AttributeStorageType;
    }

    /// <summary>
    /// Unlike the attribute get and set requests, which take an SLink, this one names object and
    /// cluster by separate Guids, so no ClusterTemplateID is sent.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SBooleanAttributeValueChangeRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid ClusterID; 

        [System.Runtime.Serialization.DataMember]
        public Guid AttributeTemplateID;
    }

    /// <summary>
    /// OperationName is free text. As elsewhere, only InternalParams and ParamsTypeName are
    /// serialized, and Params stays local.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SOperationExecuteRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid ObjectInsRootClusterID;

        [System.Runtime.Serialization.DataMember]
        public string OperationName;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
    }

    /// <summary>
    /// The parent cluster and the child template are bare Guids; parameters follow the same
    /// byte-array-plus-type-name split.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SClusterCreateRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid ParentClusterID;

        [System.Runtime.Serialization.DataMember]
        public Guid ChildClusterTemplateID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
    }

    /// <summary>
    /// Same layout as SClusterCreateRequest, but naming an object-instance template to create under
    /// the parent cluster.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectInsCreateRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID; 

        [System.Runtime.Serialization.DataMember]
        public Guid ParentClusterID; 

        [System.Runtime.Serialization.DataMember]
        public Guid CreatedObjectInsTemplateID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
    }

    /// <summary>
    /// The source cluster is an SLink; ClusterCreateParams stays local, and only its byte form and
    /// type name are sent.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SClusterCopyRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public SLink CopiedClusterID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalClusterCreateParams;

        public object ClusterCreateParams;

        [System.Runtime.Serialization.DataMember]
        public string ClusterCreateParamsTypeName;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SClusterDeleteRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid ClusterID;
    }

    /// <summary>
    /// Direction is an enum DataMember, sent with the object and cluster Guids.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SClusterMoveRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;
  
        [System.Runtime.Serialization.DataMember]
        public Guid ClusterID;

        [System.Runtime.Serialization.DataMember]
        public ClusterMovingDirectionsEnum Direction;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SClusterValidateRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;
  
        [System.Runtime.Serialization.DataMember]
        public Guid ClusterID;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectCreateRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectTemplateID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
    }

    /// <summary>
    /// Same split as SClusterCopyRequest: an SLink to the source, plus creation parameters sent
    /// only as bytes and type name.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectCopyRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public SLink CopiedObjectID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalObjectCreateParams;

        public object ObjectCreateParams;

        [System.Runtime.Serialization.DataMember]
        public string ObjectCreateParamsTypeName;
    }

    /// <summary>
    /// Only InternalParams and ParamsTypeName travel; Params is the local object form.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectModifyRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
    }

    /// <summary>
    /// Carries only ObjectID beyond the inherited RequestID; the save, cancel and dispose requests
    /// below share this shape.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectLoadRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectDeleteRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectSaveRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectCancelRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectDisposeRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;
    }


    /// <summary>
    /// Begin names only the object; commit and rollback add a TransactionID alongside the ObjectID.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SDraftTransactionBeginRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SDraftTransactionCommitRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid TransactionID;
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SDraftTransactionRollbackRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid TransactionID;
    }

    /// <summary>
    /// Same parameter split as SObjectCreateRequest, plus the ViewID of the view to fetch.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SObjectCreateViewGetRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectTemplateID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
        
        [System.Runtime.Serialization.DataMember]
        public Guid ViewID;
    }

    /// <summary>
    /// Combines the fields of SClusterCreateRequest with a ViewID; Params again stays local.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SClusterCreateViewGetRequest : SRequest
    { 
        [System.Runtime.Serialization.DataMember]
        public Guid ObjectID;

        [System.Runtime.Serialization.DataMember]
        public Guid ParentClusterID;

        [System.Runtime.Serialization.DataMember]
        public Guid ChildClusterTemplateID;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;        

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;
        
        [System.Runtime.Serialization.DataMember]
        public Guid ViewID;
    }
    
    /// <summary>
    /// Same shape as SUploadRequest without the stream fields, so serialization carries the whole
    /// request.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SUniqueRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public string ServerUniqueLogicAssemblyName;

        [System.Runtime.Serialization.DataMember]
        public string ServerUniqueLogicClassName;

        [System.Runtime.Serialization.DataMember]
        public string RequestName;

        [System.Runtime.Serialization.DataMember]
        public byte[] InternalParams;
        public object Params;

        [System.Runtime.Serialization.DataMember]
        public string ParamsTypeName;        
    }

    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SAssemblyRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public string AssemblyName;

        /// <summary>
        /// Nullable, so the request can be sent with no client date.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> AssemblyClientDate;

        /// <summary>
        /// Has no DataMember and stays local; the serialized request carries only the name, the
        /// client date and the search flag.
        /// </summary>
        public DateTime AssemblyRequiredDate; 

        [System.Runtime.Serialization.DataMember]
        public bool IsReferenceAssembliesSearch;
    }


    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SResourceRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public string ResourcePath;

        [System.Runtime.Serialization.DataMember]
        public SLink ResourceClusterID;

        [System.Runtime.Serialization.DataMember]
        public Guid ResourceAttributeTemplateID;

        [System.Runtime.Serialization.DataMember]
        public Guid ResourceDateAttributeTemplateID;

        /// <summary>
        /// Both dates are nullable and both travel, so either one can be left unset.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> ResourceClientDate;

        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> ResourceServerDate;
    }


    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SDraftClearRequest : SRequest
    {
        [System.Runtime.Serialization.DataMember]
        public Guid TemplateID;
    }    
    #endregion


    #region SResponse
    /// <summary>
    /// Base of every response; only RequestID is a DataMember.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SResponse
    {
        [System.Runtime.Serialization.DataMember]
        public Guid RequestID;
        /// <summary>
        /// Not serialized, so it is null after deserialization until set locally.
        /// </summary>
        public SRequest Request;

        /// <summary>
        /// Leaves RequestID unset; DataContractSerializer fills it from the stream without calling
        /// this constructor.
        /// </summary>
        public SResponse()
        {
        }

        public SResponse(Guid iRequestID)
        {
            RequestID = iRequestID;
        }
    }

    // Lists the response types the serializer may meet in Responses; a derived response missing
    // here makes serializing or reading a package throw.
    [System.Runtime.Serialization.KnownType(typeof(SResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SUploadResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SDownloadResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SAttributeValueGetResponse))]

    [System.Runtime.Serialization.KnownType(typeof(SMainViewGetResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SViewGetResponse))]

    [System.Runtime.Serialization.KnownType(typeof(SObjectCreateResponse))] 
    [System.Runtime.Serialization.KnownType(typeof(SObjectCopyResponse))] 
    [System.Runtime.Serialization.KnownType(typeof(SClusterCreateResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SObjectInsCreateResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterCopyResponse))]

    [System.Runtime.Serialization.KnownType(typeof(SDraftTransactionBeginResponse))]

    [System.Runtime.Serialization.KnownType(typeof(SObjectCreateViewGetResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SClusterCreateViewGetResponse))]

    [System.Runtime.Serialization.KnownType(typeof(SOperationExecuteResponse))]

    [System.Runtime.Serialization.KnownType(typeof(SUniqueResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SAssemblyResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SResourceResponse))]
    [System.Runtime.Serialization.KnownType(typeof(SServerExceptionResponse))]

    [System.Runtime.Serialization.KnownType(typeof(SLink))]
    
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SResponsesPackage
    {
        [System.Runtime.Serialization.DataMember]
        public System.Collections.Generic.List<SResponse> Responses;

        // Same empty-list default as SRequestsPackage, and likewise skipped on deserialization.
        public SResponsesPackage()
        {
            Responses = new System.Collections.Generic.List<SResponse>();
        }
    } 

    /// <summary>
    /// Length and Result have no DataMember, so a serialized download response carries only
    /// RequestID; the stream and its length exist only on the object in memory.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SDownloadResponse : SResponse
    {
        public System.Nullable<Int64> Length;
        public System.IO.Stream Result;

        public SDownloadResponse()
            : base()
        {
        }

        public SDownloadResponse(Guid iRequestID)
            : base(iRequestID)
        {
        }
    }

    /// <summary>
    /// ResultBody and ResultTypeName travel; Result is the local object form and is not serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class SUploadResponse : SResponse
    {
        [System.Runtime.Serialization.DataMember]
        public byte[] ResultBody;
        public object Result;

        [System.Runtime.Serialization.DataMember]
        public string ResultTypeName;

        public SUploadResponse()
            : base()
        {
        }

        /// <summary>
        /// Sets the byte body and type name but not Result, which stays null until set.
        /// </summary>
        public SUploadResponse(Guid iRequestID, byte[] iResult, string iResultTypeName)
            : base(iRequestID)
        {
            ResultBody = iResult;
            ResultTypeName = iResultTypeName;
        }
    }
    #endregion
}
