/*
 * One graph entry; UCGraph sorts entries by Position and may drop zero Values.
 */
using System;

namespace XAGraph2
{
    public class SGraphItem
    {
        public Int32 Position;
        public Int64 Value;
    }
}
