/*
 * Empty marker attributes; PreserveAttribute carries two public boolean flags.
 */
using System;

namespace AIPortableService2
{
    public sealed class LinkerSafeAttribute : Attribute
    {
    }

    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
