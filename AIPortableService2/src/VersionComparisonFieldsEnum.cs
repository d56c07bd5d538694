/*
 * Bit flags naming the parts of a package version to compare; each member is its own power of two,
 * so PackageName | Major gives 0x3.
 */
namespace AIPortableService2
{
    #region Using Directives

    using System;
    using System.Runtime.Serialization;

    #endregion

    [DataContract]
    [Flags]
    public enum VersionComparisonFieldsEnum
    {
        /// <summary>
        /// Zero holds no bits, so HasFlag(None) is true for any value.
        /// </summary>
        [EnumMember]
        None = 0x0,
        [EnumMember]
        PackageName = 0x1,
        [EnumMember]
        Major = 0x2,
        [EnumMember]
        Minor = 0x4,
        [EnumMember]
        Build = 0x8,
        [EnumMember]
        Revision = 0x10
    }
}
