/*
 * Describes versioned files: each file has a name, a version and a size. A group carries its own
 * version and maps string keys to file entries. The key is stored apart from SFileData.Name, and
 * nothing here keeps the two equal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SFileData
    {
        [DataMember]
        public String Name; // use slash.
        [DataMember]
        public Int64 Version;
        [DataMember]
        public Int64 Size;
    }

    [DataContract(IsReference = true)]
    public class SFilesGroupData
    {
        [DataMember]
        public Int64 Version;
        [DataMember]
        public Dictionary<String, SFileData> Files;

        public SFilesGroupData()
        {
            Files = new Dictionary<String, SFileData>();
        }
    }
}
