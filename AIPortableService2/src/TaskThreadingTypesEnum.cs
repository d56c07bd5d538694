/*
 * Serializable choices for which thread a task runs on; AsyncLockFreeUnordered has AnyThread's
 * value, so the two compare equal.
 */
namespace AIPortableService2
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum TaskThreadingTypesEnum
    {
        /// <summary>
        /// None is zero, the default value of an unset field of this type.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        WorkerThread,
        [EnumMember]
        MainThread,
        [EnumMember]
        AnyThread,
        // Name a part uses for AnyThread.
        AsyncLockFreeUnordered = AnyThread
    }
}
