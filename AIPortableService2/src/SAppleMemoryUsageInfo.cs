using System.Runtime.Serialization;

namespace AIPortableService2
{
    /// <summary>
    /// .NET Compact Framework, .SL, Server. Контейнер, содержащий
    /// информацию об использовании памяти процессом
    /// </summary>
    [DataContract(IsReference = true)]
    public class SAppleMemoryUsageInfo
    {
        /// <summary>
        /// Полный размер памяти процесса, затребованный сборщиком мусора (KB)
        /// </summary>
        [DataMember]
        public long GCTotal;

        /// <summary>
        /// Объем виртуальной памяти процесса в килобайтах (в ОС «Яблофон» KB – число, кратное 4096).
        /// </summary>
        [DataMember]
        public long VirtualMemoryKB;

        /// <summary>
        /// Объем физической памяти процесса, находящейся в распоряжении ОС (KB)
        /// </summary>
        [DataMember]
        public long ResidentMemoryKB;

        /// <summary>
        /// A DataMember without Name uses the field name as its contract name, so renaming a field
        /// changes what the other side reads.
        /// </summary>
        [DataMember]
        public long SuspendCount;

        [DataMember]
        public long UserTime;

        [DataMember]
        public long SystemTime;

    }

    /// <summary>
    /// .NET Compact Framework, .SL, Server. Контейнер, содержащий
    /// информацию об использовании памяти процессом
    /// </summary>
    [DataContract(IsReference = true)]
    public class SStoreMemoryUsageInfo
    {
        /// <summary>
        /// With no Order set, the data contract serializer writes members alphabetically, so
        /// declaration order does not change the wire format.
        /// </summary>
        [DataMember]
        public ulong Usage;

        [DataMember]
        public ulong Limit;

        [DataMember]
        public string Level;

        /// <summary>
        /// Полный размер памяти процесса, затребованный сборщиком мусора (KB)
        /// </summary>
        [DataMember]
        public long GCTotal;

    }
}
