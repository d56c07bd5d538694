/*
 * Holds execution profiles per thread, keyed by the Thread object, plus a Generation number; the
 * constructor starts with an empty map.
 */
using System.Collections.Generic;
using System.Threading;

namespace GalroRio
{
    internal class SExecutionProfile
    {
        public Dictionary<Thread, SThreadExecutionProfile> ThreadProfiles;

        public long Generation;

        public SExecutionProfile()
        {
            ThreadProfiles = new Dictionary<Thread, SThreadExecutionProfile>();
        }
    }
}
