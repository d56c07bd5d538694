/*
 * UCGraph settings: skin manager to create, item limit, maximum value, zero-skipping flag.
 */
using System;

using AIPortableService2;

namespace XAGraph2
{
    public class SGraphSettings
    {
        public SDynamicReference SkinManager;
        public Int32 MaxItems;
        public Int64 MaxValue;
        public Boolean SkipZeroValues;
    }
}
