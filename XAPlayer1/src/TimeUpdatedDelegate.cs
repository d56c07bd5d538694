/*
 * Time-update handler signature, passing the sender and the current position as a TimeSpan.
 */
using System;

namespace XAPlayer1 {
    public delegate void OnTimeUpdatedDelegate(object iSender, TimeSpan iPosition);
}
