/*
 * Per-row record holding skin content, an enabled flag and a position, serialized as a data
 * contract that keeps object references.
 */
using System;
using System.Runtime.Serialization;

namespace XAListView1
{
    [DataContract(IsReference = true)]
    public class SItemData
    {
        [DataMember]
        public Object SkinData;
        [DataMember]
        public Boolean IsEnabled;
        [DataMember]
        public Int64 Position;
    }
}
