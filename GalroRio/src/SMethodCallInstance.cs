/*
 * Record of a single call: its method profile, a timestamp and an accumulated duration.
 */
using System;

namespace GalroRio
{
    internal class SMethodCallInstance
    {
        public SMethodExecutionProfile Method;

        public DateTime Timestamp;

        public TimeSpan InternalCallsDuration;
    }
}
