/*
 * Carries one queued action with its run options and its outcome, and is created with an
 * unsignaled finish event and a snapshot of the current stack.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AIThreadingManager1
{
    public class SCodeInfo
    {
        public Object Owner;
        public Action Code;
        public Boolean Synchronous;
        public Boolean ExceptionHandlingInWorkerThread;
        public ManualResetEvent FinishEvent;
        public long ClientManagedThreadID;
        public Exception Exception;
        public Guid? AggregatableTaskID;
        public String StackTrace;
        public Task Task;

        public SCodeInfo(Object iOwner, Action iCode, Boolean iSynchronous, Boolean iExceptionHandlingInWorkerThread, long iManagedThreadID)
        {
            Owner = iOwner;
            Code = iCode;
            Synchronous = iSynchronous;
            ExceptionHandlingInWorkerThread = iExceptionHandlingInWorkerThread;
            // Starts unsignaled, so any waiter blocks until the event is set.
            FinishEvent = new ManualResetEvent(false);
            ClientManagedThreadID = iManagedThreadID;
            // Recorded once when the object is built, on the constructing thread.
            StackTrace = GalroRio.CExceptionService.CurrentStackStringViewGet();
        }

    }

}
