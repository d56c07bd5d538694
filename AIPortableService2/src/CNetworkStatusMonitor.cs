/*
 * Wraps a platform-specific network monitor behind static members. Init stores the monitor,
 * subscribes to its error and connection-change notifications, and starts a public IP lookup. Each
 * connection change triggers a new lookup and is then passed on to OnConnectionStatusChanged
 * subscribers. Each error goes to CExceptionService.HandleStatusSet and is then raised through
 * OnErrorOccurred. Init must run first, because NetworkStatusGet and the lookup read the monitor
 * it stores.
 */
using System;
using GalroRio;

namespace AIPortableService2
{
	public static class CNetworkStatusMonitor
	{
	 /// <summary>
	 /// Milliseconds allowed for each public IP request, so 3000 means three seconds.
	 /// </summary>
	 private const int PUBLIC_IP_TIMEOUT = 3000;

	 private static IPlatformSpecificNetworkStatusMonitor mclsPlatformSpecificNetworkStatusMonitor;

	 /// <summary>
	 /// Written by a background task and read by PublicIP; it stays null until a lookup succeeds,
	 /// and a failed lookup keeps the last value.
	 /// </summary>
	 private static string mstrPublicIP;

	 public static void Init(IPlatformSpecificNetworkStatusMonitor iPlatformSpecificNetworkStatusMonitor)
	 {
	  mclsPlatformSpecificNetworkStatusMonitor = iPlatformSpecificNetworkStatusMonitor;
	  mclsPlatformSpecificNetworkStatusMonitor.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
	  mclsPlatformSpecificNetworkStatusMonitor.OnConnectionStatusChanged += mclsPlatformSpecificNetworkStatusMonitor_OnConnectionStatusChanged;
	  PublicIPGet();
	 }

	 public static event OnConnectionStatusChangedDelegate OnConnectionStatusChanged;
	 public static event OnErrorOccurredDelegate OnErrorOccurred;

	 private static void Handler_OnErrorOccurred(object iSender, CException iException)
	 {
	  CExceptionService.HandleStatusSet(iException);
	 
	  OnErrorOccurredInvoke(mclsPlatformSpecificNetworkStatusMonitor, iException);
	 }

	 private static void mclsPlatformSpecificNetworkStatusMonitor_OnConnectionStatusChanged(IPlatformSpecificNetworkStatusMonitor iSender, NetworkStatusEnum iStatus)
	 {
	  PublicIPGet();
	  
	  OnConnectionStatusChangedInvoke(iSender, iStatus);
	 }

	 public static NetworkStatusEnum NetworkStatusGet()
	 {
	  NetworkStatusEnum lResult = NetworkStatusEnum.None;

	  lResult = mclsPlatformSpecificNetworkStatusMonitor.NetworkStatusGet();

	  return lResult;
	 }

	 public static string PublicIP
	 {get
	  {
	   string lResult = null;

	   lResult = mstrPublicIP;

	   return lResult;
	  }
	 }

	 private static void PublicIPGet()
	 {
	  NetworkStatusEnum lNetworkStatus = mclsPlatformSpecificNetworkStatusMonitor.NetworkStatusGet();
	  // A lookup is scheduled only for mobile, Wi-Fi or unknown status; for any other status the
	  // stored IP is left as it was.
	  if (lNetworkStatus == NetworkStatusEnum.ConnectedMobile ||
	  	  lNetworkStatus == NetworkStatusEnum.ConnectedWifi ||
	  	  lNetworkStatus == NetworkStatusEnum.Unknown)
	  {
	   CTask.NewTaskSchedule(() =>
	   {
	    try
	    {
	     // Any exception from this request is swallowed, so a failure only leaves the old value in
	     // place.
	     mstrPublicIP = CRequestManager.PublicIPGet(TimeSpan.FromMilliseconds(PUBLIC_IP_TIMEOUT));
	    }
	    catch { }
	   });
	  }
	 }

	 private static void OnErrorOccurredInvoke(IPlatformSpecificNetworkStatusMonitor iSender, CException iException)
	 {
	  // Nothing is invoked when there are no subscribers.
	  if (OnErrorOccurred != null)
	  {
	   CExceptionService.CodeInCompositeErrorExecute(() =>
								   {
	    OnErrorOccurred(mclsPlatformSpecificNetworkStatusMonitor, iException);
	   });
	  }
	 }

	 private static void OnConnectionStatusChangedInvoke(IPlatformSpecificNetworkStatusMonitor iSender, NetworkStatusEnum iStatus)
	 {
	  if (OnConnectionStatusChanged != null)
	  {
	   CExceptionService.CodeInCompositeErrorExecute(() =>
	     							 {
	    OnConnectionStatusChanged(iSender, iStatus);
	   });
	  }
	 }
	}
}
