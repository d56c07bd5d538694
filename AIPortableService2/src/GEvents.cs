/*
 * Declares the callback signatures the service shares: appending a log record, reporting a network
 * status change, the full-screen and video ad lifecycle, and delivering resource data. Each ad
 * notification has two forms. The platform form passes the IAdManager that raised it, and
 * IAdManager's events use this form. The plain form carries only the ad unit ID and any extra
 * values.
 */
using System.Collections.Generic;

namespace AIPortableService2
{
public delegate void LogRecordAppend(string iData, bool iAppendMetadata);

public delegate void OnConnectionStatusChangedDelegate(IPlatformSpecificNetworkStatusMonitor iSender, NetworkStatusEnum iStatus);

public delegate void OnPlatformFullScreenAdOpenedDelegate(IAdManager iSender, string iAdUnitID);
public delegate void OnPlatformFullScreenAdClosedDelegate(IAdManager iSender, string iAdUnitID);
public delegate void OnPlatformFullScreenAdLeftApplicationDelegate(IAdManager iSender, string iAdUnitID);
public delegate void OnPlatformFullScreenAdLoadedDelegate(IAdManager iSender, string iAdUnitID);
/// <summary>
/// The load failure is the only ad notification that passes an int error code beside the ad unit
/// ID.
/// </summary>
public delegate void OnPlatformFullScreenAdFailedToLoadDelegate(IAdManager iSender, string iAdUnitID, int iErrorCode);
public delegate void OnPlatformAdVideoStartedDelegate(IAdManager iSender, string iAdUnitID);
/// <summary>
/// A rewarded video reports its reward as an amount plus a type string.
/// </summary>
public delegate void OnPlatformAdVideoRewardedDelegate(IAdManager iSender, string iAdUnitID, int iAmount, string iType);

public delegate void OnFullScreenAdOpenedDelegate(string iAdUnitID);
public delegate void OnFullScreenAdClosedDelegate(string iAdUnitID);
public delegate void OnFullScreenAdLeftApplicationDelegate(string iAdUnitID);
public delegate void OnFullScreenAdLoadedDelegate(string iAdUnitID);
public delegate void OnFullScreenAdFailedToLoadDelegate(string iAdUnitID, int iErrorCode);
public delegate void OnAdVideoStartedDelegate(string iAdUnitID);
public delegate void OnAdVideoRewardedDelegate(string iAdUnitID, int iAmount, string iType);

public delegate void ResourceDataReadyDelegate(object iClient, object iResourceID, object iResourceData);
/// <summary>
/// The batch form of ResourceDataReadyDelegate: the dictionary maps each resource ID to its data.
/// </summary>
public delegate void ResourcesDataReadyDelegate(object iClient, Dictionary<object, object> iResourcesData);
}
