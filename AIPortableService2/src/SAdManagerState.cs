/*
 * Serializable ad manager state: a list of items, each describing an ad unit, plus three lists of
 * full-screen ad show, close and left timestamps. The constructor gives a new instance empty
 * lists, never null ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AIPortableService2
{    
    [DataContract(IsReference = true)]
    public class SAdManagerStateItem 
    {
        #region Поля

        [DataMember]
        public String AdUnitID;

        [DataMember]
        public String ItemType;

        [DataMember]
        public DateTime ItemDate;
        
        [DataMember]
        public String ItemParams;

        #endregion
    }

    [DataContract(IsReference = true)]
    public class SAdManagerState 
    {
        #region Конструктор

        /// <summary>
        /// DataContract deserialization does not run constructors, so these lists are only
        /// guaranteed for objects created with new.
        /// </summary>
        public SAdManagerState()
        {
            FullScreenShowTimestamps = new List<DateTime>();
            FullScreenCloseTimestamps = new List<DateTime>();
            FullScreenLeftTimestamps = new List<DateTime>();
            Items = new List<SAdManagerStateItem>();
        }

        #endregion
        #region Поля

        /// <summary>
        /// Order 100 places Items after the members that have no Order in serialized output.
        /// </summary>
        [DataMember(Order = 100)]
        public List<SAdManagerStateItem> Items;

        [DataMember]
        public List<DateTime> FullScreenShowTimestamps;

        [DataMember]
        public List<DateTime> FullScreenCloseTimestamps;

        [DataMember]
        public List<DateTime> FullScreenLeftTimestamps;

        #endregion

    }
}
