/*
 * Seeked handler signature, passing the sender and the position as a non-nullable TimeSpan.
 */
using System;

namespace XAPlayer1 {
    public delegate void OnSeekedDelegate(object iSender, TimeSpan iPosition);
}
