/*
 * The binder returned by CService.OnBind holds a reference to the service, so an in-process client
 * can reach it through Service.
 */
using Android.Runtime;

namespace AIAndroidGeneralService1
{
    internal class CServiceBinder
        : Android.OS.Binder
    {
        public CServiceBinder(CService iService)
        {
            mclsService = iService;
        }

        public CService Service => mclsService;

        protected CService mclsService;
    }
}
