/*
 * Holds per-thread state: its identity, a cancel flag and two events, both created signaled.
 */
using System;
using System.Threading;

namespace AIThreadingManager1
{
    public class SThread
    {

        public int ThreadID;
        public String Name;
        public Object Thread;
        public AutoResetEvent TaskEvent;
        public Boolean Cancel;
        public bool IsWaitingForMainThreadCompletion;
        public ManualResetEvent WorkThreadFinishedEvent;

        public SThread()
        {
            WorkThreadFinishedEvent = new ManualResetEvent(true);
            // Starts set, so the first wait passes at once and then resets it.
            TaskEvent = new AutoResetEvent(true);
        }

    }
}
