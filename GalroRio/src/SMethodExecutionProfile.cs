/*
 * Per-method statistics in data-contract form. The MethodBase ID has no DataMember attribute and
 * is left out of serialized output, so MethodName is the only identity that survives
 * serialization. Each duration kind has a maximum and a total, FinishedCount is a long counter,
 * and FirstEnter and LastExit are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace GalroRio
{
    [DataContract(IsReference = true)]
    public class SMethodExecutionProfile
    {
        #region MethodID

        // ID метода - не сериализуемое значение

        public System.Reflection.MethodBase ID;

        #endregion
        #region MethodName

        [DataMember]
        public String MethodName;

        #endregion
        #region FirstEnter

        [DataMember]
        public System.DateTime? FirstEnter;

        #endregion
        #region LastExit

        [DataMember]
        public System.DateTime? LastExit;

        #endregion
        #region InclusiveDurationMax

        [DataMember]
        public System.TimeSpan InclusiveDurationMax;

        #endregion
        #region InclusiveDurationTotal

        [DataMember]
        public System.TimeSpan InclusiveDurationTotal;

        #endregion
        #region ExclusiveDurationMax

        [DataMember]
        public System.TimeSpan ExclusiveDurationMax;

        #endregion
        #region ExclusiveDurationTotal

        [DataMember]
        public System.TimeSpan ExclusiveDurationTotal;

        #endregion
        #region FinishedCount

        [DataMember]
        public long FinishedCount;

        #endregion
    }
}
