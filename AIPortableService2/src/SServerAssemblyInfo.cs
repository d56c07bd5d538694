using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace AIPortableService2
{
    /// <summary>
    /// .NET Compact Framework, .SL, Server. Контейнер, содержащий
    /// информацию о сборке на стороне сервера
    /// </summary>
    [DataContract(IsReference = true)]
    public class SServerAssemblyInfo : IEquatable<SServerAssemblyInfo>, IComparable<SServerAssemblyInfo>
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string FilePath;

        [DataMember]
        public List<SServerAssemblyInfo> References;

        [DataMember]
        public List<SServerAssemblyInfo> ImplicitReferences;

        [DataMember]
        public bool GlobalAssemblyCache;

        [DataMember]
        public DateTime LastModificationDate;

        [DataMember]
        public string TargetFramework;

        public AssemblyName OriginalName;


        public SServerAssemblyInfo()
        {
            this.References = new List<SServerAssemblyInfo>();
            this.ImplicitReferences = new List<SServerAssemblyInfo>();
        }

        public bool Equals(SServerAssemblyInfo iOther)
        {
            bool lblnResult = false;

            if (iOther != null)
            {
                lblnResult = CComparer.Equals(this.Name, iOther.Name);
            }

            return lblnResult;
        }
        public override int GetHashCode()
        {
            int lintResult = 0;
            if (this.Name != null)
                lintResult = this.Name.GetHashCode();
            return lintResult;
        }

        public override bool Equals(object iOther)
        {
            bool lblnResult = false;

            if (iOther != null)
            {
                if (iOther is SServerAssemblyInfo)
                {
                    SServerAssemblyInfo lstructOther = (SServerAssemblyInfo)iOther;
                    lblnResult = Equals(lstructOther);
                }
            }

            return lblnResult;
        }
        /// <summary>
        /// Оператор ==
        /// </summary>
        public static bool operator ==(SServerAssemblyInfo iX, SServerAssemblyInfo iY)
        {
            return CComparer.Equals(iX, iY);
        }
        /// <summary>
        /// Оператор !=
        /// </summary>
        public static bool operator !=(SServerAssemblyInfo iX, SServerAssemblyInfo iY)
        {
            return !CComparer.Equals(iX, iY);
        }
        public int CompareTo(SServerAssemblyInfo iOther)
        {
            return this.Name.CompareTo(iOther.Name);
        }
    }
}
