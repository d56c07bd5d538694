/*
 * Data contracts derived from SResponse that carry a result alongside the request ID. Each class
 * pairs a parameterless constructor with one that passes the request ID to the base constructor
 * before filling its own fields. IsReference = true makes DataContractSerializer write an object
 * that is shared once and refer back to it afterwards, which keeps shared or cyclic parts of
 * SViewData intact. Payloads of unknown type either travel as byte arrays next to a type name
 * string or as plain Object members. Fields without [DataMember] never leave the process that set
 * them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CALTARIOClientLibraryDecl1
{
    /// <summary>
    /// Carries view data together with serialized parameters (Params as bytes, with ParamsTypeName
    /// naming their type) and the location of the view class: assembly name, class name, assembly
    /// timestamp and the list of referenced assemblies.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SMainViewGetResponse : SResponse
    {
        [DataMember]
        public SViewData ViewData;
        [DataMember]
        public String ParamsTypeName;
        [DataMember]
        public Byte[] Params;
        [DataMember]
        public String ViewAssemblyName;
        [DataMember]
        public String ViewClassName;
        [DataMember]
        public DateTime ViewAssemblyDate;
        [DataMember]
        public List<SAssemblyInfo> ReferenceAssemblies;

        /// <summary>
        /// DataContractSerializer does not run constructors when deserializing, so this empty list
        /// helps only instances built in code; a received instance holds whatever the stream
        /// carried, or null if the member was absent.
        /// </summary>
        public SMainViewGetResponse()
        {
            ReferenceAssemblies = new List<SAssemblyInfo>();
        }

        /// <summary>
        /// ReferenceAssemblies is not a parameter and always starts empty here, so callers add
        /// referenced assemblies after construction.
        /// </summary>
        public SMainViewGetResponse(Guid iRequestID, SViewData iViewData, String iParamsTypeName, Byte[] iParams, String iViewAssemblyName, String iViewClassName, DateTime iViewAssemblyDate)
            : base(iRequestID)
        {
            ViewData = iViewData;
            ParamsTypeName = iParamsTypeName;
            Params = iParams;
            ViewAssemblyName = iViewAssemblyName;
            ViewClassName = iViewClassName;
            ViewAssemblyDate = iViewAssemblyDate;
            ReferenceAssemblies = new List<SAssemblyInfo>();
        }
    }

    /// <summary>
    /// Lighter variant of the main view reply that holds only the view data, without parameters or
    /// assembly details.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SViewGetResponse : SResponse
    {
        [DataMember]
        public SViewData ViewData;

        public SViewGetResponse()
        {
        }

        public SViewGetResponse(Guid iRequestID, SViewData iViewData)
            : base(iRequestID)
        {
            ViewData = iViewData;
        }
    }

    /// <summary>
    /// Create and copy replies for objects share one shape: a single SLink identifying the object.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SObjectCreateResponse : SResponse
    {
        [DataMember]
        public SLink ObjectID;

        public SObjectCreateResponse()
        {
        }

        public SObjectCreateResponse(Guid iRequestID, SLink iObjectID)
            : base(iRequestID)
        {
            ObjectID = iObjectID;
        }
    }

    [DataContract(IsReference = true)]
    public class SObjectCopyResponse : SResponse
    {
        [DataMember]
        public SLink ObjectID;

        public SObjectCopyResponse()
        {
        }

        public SObjectCopyResponse(Guid iRequestID, SLink iObjectID)
            : base(iRequestID)
        {
            ObjectID = iObjectID;
        }
    }

    /// <summary>
    /// The cluster create, object-instance create and cluster copy replies all return only a
    /// cluster SLink; SObjectInsCreateResponse carries a ClusterID, not an object ID.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SClusterCreateResponse : SResponse
    {
        [DataMember]
        public SLink ClusterID;

        public SClusterCreateResponse()
        {
        }

        public SClusterCreateResponse(Guid iRequestID, SLink iClusterID)
            : base(iRequestID)
        {
            ClusterID = iClusterID;
        }
    }

    [DataContract(IsReference = true)]
    public class SObjectInsCreateResponse : SResponse
    {
        [DataMember]
        public SLink ClusterID;

        public SObjectInsCreateResponse()
        {
        }

        public SObjectInsCreateResponse(Guid iRequestID, SLink iClusterID)
            : base(iRequestID)
        {
            ClusterID = iClusterID;
        }
    }

    [DataContract(IsReference = true)]
    public class SClusterCopyResponse : SResponse
    {
        [DataMember]
        public SLink ClusterID;

        public SClusterCopyResponse()
        {
        }

        public SClusterCopyResponse(Guid iRequestID, SLink iClusterID)
            : base(iRequestID)
        {
            ClusterID = iClusterID;
        }
    }

    /// <summary>
    /// Returns only the Guid of the transaction; there is no SLink here.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SDraftTransactionBeginResponse : SResponse
    {
        [DataMember]
        public Guid TransactionID;

        public SDraftTransactionBeginResponse()
        {
        }

        public SDraftTransactionBeginResponse(Guid iRequestID, Guid iTransactionID)
            : base(iRequestID)
        {
            TransactionID = iTransactionID;
        }
    }

    /// <summary>
    /// Bundles the new object's SLink with its view data in one reply.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SObjectCreateViewGetResponse : SResponse
    {
        [DataMember]
        public SLink ObjectID;
        [DataMember]
        public SViewData ViewData;

        public SObjectCreateViewGetResponse()
        {
        }

        public SObjectCreateViewGetResponse(Guid iRequestID, SLink iObjectID, SViewData iViewData)
            : base(iRequestID)
        {
            ObjectID = iObjectID;
            ViewData = iViewData;
        }
    }

    /// <summary>
    /// Combines the cluster SLink, its view data and a transaction Guid, so one reply serves what
    /// would otherwise take several.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SClusterCreateViewGetResponse : SResponse
    {
        [DataMember]
        public SLink ClusterID;
        [DataMember]
        public SViewData ViewData;
        [DataMember]
        public Guid TransactionID;

        public SClusterCreateViewGetResponse()
        {
        }

        public SClusterCreateViewGetResponse(Guid iRequestID, SLink iClusterID, SViewData iViewData, Guid iTransactionID)
            : base(iRequestID)
        {
            ClusterID = iClusterID;
            ViewData = iViewData;
            TransactionID = iTransactionID;
        }
    }

    [DataContract(IsReference = true)]
    public class SOperationExecuteResponse : SResponse
    {
        [DataMember]
        public Byte[] ResultBody;
        /// <summary>
        /// Result has no [DataMember], so it is never serialized; on a received instance it stays
        /// null until code on that side assigns it. The constructor sets only ResultBody and
        /// ResultTypeName.
        /// </summary>
        public Object Result;
        [DataMember]
        public String ResultTypeName;

        public SOperationExecuteResponse()
        {
        }

        public SOperationExecuteResponse(Guid iRequestID, Byte[] iResult, String iResultTypeName)
            : base(iRequestID)
        {
            ResultBody = iResult;
            ResultTypeName = iResultTypeName;
        }
    }

    /// <summary>
    /// Same layout and serialization rules as SOperationExecuteResponse: bytes plus type name on
    /// the wire, Result kept local.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SUniqueResponse : SResponse
    {
        [DataMember]
        public Byte[] ResultBody;
        public Object Result;
        [DataMember]
        public String ResultTypeName;

        public SUniqueResponse()
        {
        }

        public SUniqueResponse(Guid iRequestID, Byte[] iResult, String iResultTypeName)
            : base(iRequestID)
        {
            ResultBody = iResult;
            ResultTypeName = iResultTypeName;
        }
    }

    [DataContract(IsReference = true)]
    public class SAttributeValueGetResponse : SResponse
    {
        /// <summary>
        /// Unlike the byte-array replies, the value is serialized as a plain Object, so its runtime
        /// type must be known to DataContractSerializer or serialization throws.
        /// </summary>
        [DataMember]
        public Object Result;

        public SAttributeValueGetResponse()
        {
        }

        public SAttributeValueGetResponse(Guid iRequestID, Object iResult)
            : base(iRequestID)
        {
            Result = iResult;
        }
    }

    [DataContract(IsReference = true)]
    public class SAssemblyResponse : SResponse
    {
        [DataMember]
        public Byte[] AssemblyBody;
        /// <summary>
        /// The assembly bytes travel with their timestamp; ReferenceAssemblies starts empty in both
        /// constructors and is filled afterwards.
        /// </summary>
        [DataMember]
        public DateTime AssemblyDate;
        [DataMember]
        public List<SAssemblyInfo> ReferenceAssemblies;

        public SAssemblyResponse()
        {
            ReferenceAssemblies = new List<SAssemblyInfo>();
        }

        public SAssemblyResponse(Guid iRequestID, Byte[] iAssemblyBody, DateTime iAssemblyDate)
            : base(iRequestID)
        {
            AssemblyBody = iAssemblyBody;
            AssemblyDate = iAssemblyDate;
            ReferenceAssemblies = new List<SAssemblyInfo>();
        }
    }

    [DataContract(IsReference = true)]
    public class SResourceResponse : SResponse
    {
        /// <summary>
        /// ResourceBody is typed Object, so the same known-type rule as for attribute values
        /// applies to whatever is stored here.
        /// </summary>
        [DataMember]
        public Object ResourceBody;
        [DataMember]
        public DateTime ResourceDate;

        public SResourceResponse()
        {
        }

        public SResourceResponse(Guid iRequestID, Object iResourceBody, DateTime iResourceDate)
            : base(iRequestID)
        {
            ResourceBody = iResourceBody;
            ResourceDate = iResourceDate;
        }
    }

    [DataContract(IsReference = true)]
    public class SServerExceptionResponse : SResponse
    {
        /// <summary>
        /// The exception travels only as a byte array; this contract records no type name beside
        /// it.
        /// </summary>
        [DataMember]
        public Byte[] Binary;

        public SServerExceptionResponse()
        {
        }

        public SServerExceptionResponse(Guid iRequestID, Byte[] iBinary)
            : base(iRequestID)
        {
            Binary = iBinary;
        }
    }
}
