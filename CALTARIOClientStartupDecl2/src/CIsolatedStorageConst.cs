/*
 * Names storage groups with string keys and supplies two fixed Guid entry suffixes. The suffixes
 * are static readonly because C# allows no Guid constants, so they are created when the type
 * initializes.
 */
using System;

namespace CALTARIOClientStartupDecl2
{
    public static class CIsolatedStorageConst
        {
        // Group Keys
        public const string GROUPKEY_SYSTEMASSEMBLY = @"SystemAssemblies";
        public const string GROUPKEY_ASSEMBLY = @"Assemblies";
        public const string GROUPKEY_RESOURCE = @"Resources";
        public const string GROUPKEY_DEFAULT_USER_SETTINGS = @"DefaultUser";
        
        // Entry keys
        public static readonly Guid ASSEMBLYDATE_SUFFIX = new Guid("{249C38C6-F2B1-407f-A261-2ECFE47845D8}");
        public static readonly Guid ASSEMBLYBODY_SUFFIX = new Guid("{878CF84F-FC89-4b02-A3EA-4C6CA473F477}");

        }
}
