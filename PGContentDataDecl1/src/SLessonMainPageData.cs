/*
 * Main-page data for one lesson: ID, name, description, position, a nullable number and an exam
 * flag, plus optional price, trial and missing-content fields. The nullable booleans have three
 * states, so null is distinct from false. The Order 100 to 102 members are serialized after all
 * the others.
 */
using System;
using AIPortableService2;


using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SLessonMainPageData
    {
        [DataMember(Order = 100)]
        public Nullable<Int64> InternalCurrencyPrice;
        [DataMember(Order = 101)]
        public Nullable<Boolean> IsTrial;
        [DataMember(Order = 102)]
        public Nullable<Boolean> IsContentMissing;

        [DataMember]
        public SGuid ID;
        [DataMember]
        public String Name;
        [DataMember]
        public String Description;
        [DataMember]
        public Int64 Position;
        
        [DataMember]
        public Nullable<Int64> Number;
        [DataMember]
        public Boolean IsRequiredForExam;
    }
}
