/*
 * List-wide settings: skin manager reference, enabled flag and odd/even row option.
 */
using AIPortableService2;
using System;
using System.Runtime.Serialization;

namespace XAListView1
{
    [DataContract(IsReference = true)]
    public class SListViewSettings
    {
        [DataMember]
        public SDynamicReference SkinManager;
        [DataMember]
        public Boolean IsEnabled;
        [DataMember]
        public Boolean OddEvenRows;

        public SListViewSettings()
        {
            // Default applies only on construction; DataContractSerializer does not run
            // constructors, so deserialized instances take IsEnabled from the data.
            IsEnabled = true;
        }
    }
}
