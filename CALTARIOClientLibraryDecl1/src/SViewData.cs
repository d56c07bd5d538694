/*
 * Data contracts describing a view as a tree, plus the filter settings that go with it. SViewData
 * points to a root SViewObjectData, whose root SViewClusterData nests child clusters and child
 * object data, so objects and clusters can alternate to any depth. Each cluster can also point
 * back to its parent. IsReference = true lets the serializer write such back pointers as
 * references instead of recursing. SLink is declared a known type where Object members may hold
 * it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CALTARIOClientLibraryDecl1
{
    #region Declarations

    /// <summary>
    /// None is declared first, so it has the value 0 and is what an unassigned field of this type
    /// holds.
    /// </summary>
    public enum AttributeStorageTypesEnum
    {
        None,
        Link,
        CommonScalar,
        BlobScalar,
        TextScalar,
        Unknown
    }

    /// <summary>
    /// As above, None is 0 and therefore the default.
    /// </summary>
    public enum ClusterMovingDirectionsEnum
    {
        None,
        Up,
        Down
    }

    #endregion

    #region Filter

    /// <summary>
    /// Filter state grouped by Guid. The constructor creates all seven collections empty, so
    /// instances built in code can take entries at once; deserialized instances get only what the
    /// stream carried.
    /// </summary>
    [KnownType(typeof(SLink))]
    [DataContract(IsReference = true)]
    public class SViewFilterSettings
    {
        [DataMember]
        public List<Guid> ViewClustersNoProcess;
        [DataMember]
        public Dictionary<Guid, SViewClusterFilterSettings> ViewClustersFilterSettings;
        [DataMember]
        public Dictionary<Guid, SViewClusterFilterSettings> DataPointsFilterSettings;
        [DataMember]
        public Dictionary<Guid, List<SLink>> ViewClusterDataPoints;
        /// <summary>
        /// Input parameters are stored as Object by Guid and by name; any runtime type placed here
        /// must be known to the serializer, and SLink is covered by the KnownType above.
        /// </summary>
        [DataMember]
        public Dictionary<Guid, Object> InputParamsByID;
        [DataMember]
        public Dictionary<String, Object> InputParamsByName;
        /// <summary>
        /// Each entry may nest further levels through SViewPredefinedDatapoint.NextLevel.
        /// </summary>
        [DataMember]
        public Dictionary<Guid, SViewPredefinedDatapoint> PredefinedDatapoints;

        public SViewFilterSettings()
        {
            ViewClustersFilterSettings = new Dictionary<Guid, SViewClusterFilterSettings>();
            DataPointsFilterSettings = new Dictionary<Guid, SViewClusterFilterSettings>();
            ViewClustersNoProcess = new List<Guid>();
            ViewClusterDataPoints = new Dictionary<Guid, List<SLink>>();
            InputParamsByID = new Dictionary<Guid, Object>();
            InputParamsByName = new Dictionary<String, Object>();
            PredefinedDatapoints = new Dictionary<Guid, SViewPredefinedDatapoint>();
        }
    }

    [DataContract(IsReference = true)]
    public class SViewClusterFilterSettings
    {
        [DataMember]
        public Guid ViewClusterID;
        [DataMember]
        public List<SViewClusterFilterElementSettings> FilterElements;

        public SViewClusterFilterSettings()
        {
            FilterElements = new List<SViewClusterFilterElementSettings>();
        }
    }

    [DataContract(IsReference = true)]
    public class SViewClusterFilterElementSettings
    {
        /// <summary>
        /// FilterSettings has no [DataMember]; only InternalFilterSettings and its type name are
        /// serialized, so FilterSettings is null on a received instance.
        /// </summary>
        public Object FilterSettings;
        [DataMember]
        public Byte[] InternalFilterSettings;
        [DataMember]
        public String InternalFilterSettingsTypeName;
    }

    #endregion

    [KnownType(typeof(SLink))]
    [DataContract(IsReference = true)]
    public class SViewData
    {
        [DataMember]
        public Guid ViewID;
        [DataMember]
        public String ViewName;
        [DataMember]
        public SViewObjectData RootObjectData;
    }

    [DataContract(IsReference = true)]
    public class SViewObjectData
    {
        [DataMember]
        public Guid ObjectTemplateID;
        [DataMember]
        public String ObjectTemplateName;
        [DataMember]
        public SViewClusterData RootCluster;

        public SViewObjectData()
        {
        }

        public SViewObjectData(Guid iObjectTemplateID, String iObjectTemplateName, SViewClusterData iRootCluster)
        {
            ObjectTemplateID = iObjectTemplateID;
            ObjectTemplateName = iObjectTemplateName;
            RootCluster = iRootCluster;
        }
    }

    [DataContract(IsReference = true)]
    public class SViewClusterData
    {
        [DataMember]
        public SLink ViewClusterID;
        [DataMember]
        public SLink ClusterTemplateID;
        [DataMember]
        public String ClusterTemplateName;
        [DataMember]
        public String ClusterName;
        [DataMember]
        public SLink DataPointID;
        [DataMember]
        public Dictionary<Guid, SViewAttributeData> Attributes;
        [DataMember]
        public List<SViewClusterData> ChildClusters;
        [DataMember]
        public List<SViewObjectData> ChildControls;
        /// <summary>
        /// ParentCluster points back up the tree. Together with a parent's ChildClusters it can
        /// form a cycle, which IsReference = true lets DataContractSerializer handle.
        /// </summary>
        [DataMember]
        public SViewClusterData ParentCluster;
        [DataMember]
        public Boolean IsInvalid;

        /// <summary>
        /// If iInitiateCollections is false, Attributes, ChildClusters and ChildControls stay null,
        /// so such callers must assign them before adding entries.
        /// </summary>
        public SViewClusterData(Boolean iInitiateCollections)
        {
            if (iInitiateCollections)
            {
                Attributes = new Dictionary<Guid, SViewAttributeData>();
                ChildClusters = new List<SViewClusterData>();
                ChildControls = new List<SViewObjectData>();
            }
        }

        /// <summary>
        /// Neither constructor sets DataPointID or IsInvalid; they stay null and false until
        /// assigned.
        /// </summary>
        public SViewClusterData(SLink iViewClusterID, SLink iClusterTemplateID, String iClusterTemplateName, String iClusterName, SViewClusterData iParentCluster, Boolean iInitiateCollections)
        {
            if (iInitiateCollections)
            {
                Attributes = new Dictionary<Guid, SViewAttributeData>();
                ChildClusters = new List<SViewClusterData>();
                ChildControls = new List<SViewObjectData>();
            }

            ViewClusterID = iViewClusterID;
            ClusterTemplateID = iClusterTemplateID;
            ClusterTemplateName = iClusterTemplateName;
            ClusterName = iClusterName;
            ParentCluster = iParentCluster;
        }
    }

    [DataContract(IsReference = true)]
    [KnownType(typeof(SLink))]
    public class SViewAttributeData
    {
        [DataMember]
        public Guid AttributeTemplateID;
        /// <summary>
        /// Value and ResourceDate are typed Object, so an SLink stored in either relies on this
        /// class's KnownType attribute.
        /// </summary>
        [DataMember]
        public Object Value;
        [DataMember]
        public SLink ResourceClusterID;
        [DataMember]
        public Guid ResourceAttributeTemplateID;
        [DataMember]
        public Object ResourceDate;
    }

    /// <summary>
    /// Recursive: NextLevel maps a Guid to another SViewPredefinedDatapoint. The constructor gives
    /// every level empty collections, but deserialized levels get only what the stream carried.
    /// </summary>
    [DataContract(IsReference = true)]
    public class SViewPredefinedDatapoint
    {
        [DataMember]
        public Guid ClusterID;
        [DataMember]
        public List<SLink> List;
        [DataMember]
        public Dictionary<SLink, List<SLink>> Dictionary;
        [DataMember]
        public List<SLink> NonOverridenParentDatapoints;
        [DataMember]
        public Dictionary<Guid, SViewPredefinedDatapoint> NextLevel;
        [DataMember]
        public bool StopOnThisLevel;

        public SViewPredefinedDatapoint()
        {
            List = new List<SLink>();
            Dictionary = new Dictionary<SLink, List<SLink>>();
            NonOverridenParentDatapoints = new List<SLink>();
            NextLevel = new Dictionary<Guid, SViewPredefinedDatapoint>();
        }
    }
}
