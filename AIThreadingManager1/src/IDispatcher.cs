/*
 * Contract for posting actions asynchronously and checking caller thread access.
 */
using System;

namespace AIThreadingManager1
{
    public interface IDispatcher
    {
        void BeginInvoke(Action iAction);
        bool CheckAccess();
    }
}
