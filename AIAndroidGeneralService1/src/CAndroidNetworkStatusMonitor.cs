/*
 * Tracks Android network connectivity and raises a change event only when the status really
 * changes. The constructor reads the current status into menmState, creates a broadcast receiver,
 * subscribes to its change and error events, and registers it for connectivity broadcasts. On each
 * broadcast the status is read again and compared with menmState. NetworkStatusGet also updates
 * that cache. Dispose hands off to CExceptionService only when IsInitialized is true, and
 * ChildObjectsDispose unregisters and disposes the receiver.
 */
using System;
using GalroRio;
using AIPortableService2;
using Android.Content;
using Android.Net;

namespace AIAndroidGeneralService1;

public class CAndroidNetworkStatusMonitor : IPlatformSpecificNetworkStatusMonitor, IExceptionHandle, IDisposable,
    IChildObjectsDisposeMethod
{
    /// <summary>
    /// Set from outside; until it is true, Dispose does nothing.
    /// </summary>
    private bool mblnIsInitialized;
    private OnConnectionStatusChangedDelegate mdlgOnConnectionStatusChangedDelegate;
    private CNetworkStatusBroadcastReceiver mclsNetworkStatusBroadcastReceiver;
    /// <summary>
    /// The last status seen; the comparison base that suppresses repeated notifications of the same
    /// status.
    /// </summary>
    private NetworkStatusEnum menmState;

    public bool IsInitialized
    {
        get => mblnIsInitialized;
        set => mblnIsInitialized = value;
    }


    #region IDisposable Support

    public void Dispose()
    {
        if (mblnIsInitialized) CExceptionService.DisposeProcess(this);
    }

    #endregion

    #region Вызов события OnErrorOccurred

    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
    {
        OnErrorOccurred(this, iException);
    }

    #endregion

    #region IExceptionHandle Member

    public event OnErrorOccurredDelegate OnErrorOccurred;

    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
    {
        return OnErrorOccurred;
    }

    void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
        OnErrorOccurred += iOnErrorOccurredHandler;
    }

    void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
        OnErrorOccurred -= iOnErrorOccurredHandler;
    }

    #endregion

    #region Деструктор

    /// <summary>
    ///     Деструктор
    /// </summary>
    ~CAndroidNetworkStatusMonitor()
    {
        CExceptionService.DestructorProcess(this);
    }

    #endregion

    public CAndroidNetworkStatusMonitor()
    {
        // Reading the status before registering gives the first broadcast a real baseline to
        // compare against.
        menmState = InternalNetworkStatusGet();

        mclsNetworkStatusBroadcastReceiver = new CNetworkStatusBroadcastReceiver();

        mclsNetworkStatusBroadcastReceiver.OnConnectionStatusChanged +=
            mclsNetworkStatusBroadcastReceiver_OnConnectionStatusChanged;

        mclsNetworkStatusBroadcastReceiver.OnErrorOccurred += Handler_OnErrorOccurred;

        //register for network status updates
        Android.App.Application.Context.RegisterReceiver(mclsNetworkStatusBroadcastReceiver,
            new IntentFilter("android.net.conn.CONNECTIVITY_CHANGE"));
    }

    public static void Init()
    {
        CNetworkStatusMonitor.Init(new CAndroidNetworkStatusMonitor());
    }

    #region IPlatformSpecificNetworkStatusMonitor Member

    NetworkStatusEnum IPlatformSpecificNetworkStatusMonitor.NetworkStatusGet()
    {
        NetworkStatusEnum vblnReturn = default;

        vblnReturn = InternalNetworkStatusGet();

        // Updating the cache here means a later broadcast that reports this same status raises no
        // event.
        menmState = vblnReturn;

        return vblnReturn;
    }

    /// <summary>
    /// Handlers are kept in a private delegate field so that OnConnectionStatusChangedInvoke can
    /// check for subscribers and call them.
    /// </summary>
    event OnConnectionStatusChangedDelegate IPlatformSpecificNetworkStatusMonitor.OnConnectionStatusChanged
    {
        add => mdlgOnConnectionStatusChangedDelegate += value;
        remove => mdlgOnConnectionStatusChangedDelegate -= value;
    }

    #endregion

    //Получаем текущий статус
    private void mclsNetworkStatusBroadcastReceiver_OnConnectionStatusChanged()
    {
        NetworkStatusEnum venmState;

        venmState = InternalNetworkStatusGet();

        // WiFi followed by WiFi raises nothing; WiFi followed by no connection raises the event
        // once with DisConnected.
        if (venmState != menmState)
        {
            menmState = venmState;
            OnConnectionStatusChangedInvoke(menmState);
        }
    }

    private NetworkStatusEnum InternalNetworkStatusGet()
    {
        NetworkStatusEnum vblnReturn = default;

        var activeConnection =
            ((ConnectivityManager)Android.App.Application.Context.GetSystemService("connectivity"))
            .ActiveNetworkInfo;

        // A null active network is disconnected. Any connected or connecting type other than WiFi
        // counts as mobile data.
        if (activeConnection != null && activeConnection.IsConnectedOrConnecting)
        {
            if (activeConnection.Type == ConnectivityType.Wifi)
                vblnReturn = NetworkStatusEnum.ConnectedByWiFi;
            else
                vblnReturn = NetworkStatusEnum.ConnectedByMobileData;
        }
        else
        {
            vblnReturn = NetworkStatusEnum.DisConnected;
        }

        return vblnReturn;
    }

    private void OnConnectionStatusChangedInvoke(NetworkStatusEnum iState)
    {
        // Handlers run inside CodeInCompositeErrorExecute, with this monitor as the sender instead
        // of the receiver.
        if (mdlgOnConnectionStatusChangedDelegate != null)
            CExceptionService.CodeInCompositeErrorExecute(() =>
            {
                mdlgOnConnectionStatusChangedDelegate(this, iState);
            });
    }

    /// <summary>
    /// Receiver errors are passed on with this monitor as their source.
    /// </summary>
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
    }

    #region IChildObjectsDisposeMethod Member

    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
        // A failed unregister is added as a composite error element, so disposing the receiver and
        // clearing the field still happen.
        try
        {
            Android.App.Application.Context.UnregisterReceiver(mclsNetworkStatusBroadcastReceiver);
        }
        catch (Exception vException)
        {
            CExceptionService.CompositeExceptionElementAdd(vException);
        }

        CExceptionService.ObjectDispose(mclsNetworkStatusBroadcastReceiver);

        mclsNetworkStatusBroadcastReceiver = null;
    }

    #endregion
}
