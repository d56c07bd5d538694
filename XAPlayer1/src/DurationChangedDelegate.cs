/*
 * Duration-change handler signature; the duration is a nullable TimeSpan, so handlers must check
 * HasValue.
 */
using System;

namespace XAPlayer1 {
    public delegate void OnDurationChangedDelegate(object iSender, TimeSpan? iDuration);
}
