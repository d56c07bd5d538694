/*
 * Decides whether the device should be treated as being in phone mode, which here means a portrait
 * layout, from the current device information. The check is wrapped in the method-level exception
 * hooks from CExceptionService, which receive this class's type, the method name and any caught
 * exception.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using Xamarin.Forms;

namespace PGPortableUISettingsProvider2
{
    internal static class CCommon
    {
        public static bool IsPhoneMode()
        {
            IExceptionHandle _exceptionHandle = null;
            object[,] _parameters = null;
            var _concreteType = typeof(CCommon);
            var _methodName = "IsPhoneMode()";
            var _result = false;
            System.Exception _exception = null;
            CException _newException = null;
            CException _lastException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AI_PG000401_E, _exceptionHandle, _concreteType, _methodName, ref _newException);

                //
                //This means if the rect is : (Left,Top,Right,Bottom)
                //_DeviceInformation.PageRectLogicalPixels = (0,0,600,800)
                //The height > width so screen orientation is portrait
                //
                SDeviceInformation _DeviceInformation = CDeviceInformation.DeviceInformation;
                // Any one condition is enough, so a page of 600 by 800 counts as portrait even
                // when the orientation reports landscape.
                if ((_DeviceInformation.CurrentOrientation == DisplayOrientationEnum.Portrait) ||
                    (_DeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitDown) ||
                    (_DeviceInformation.PageRectLogicalPixels.Width < _DeviceInformation.PageRectLogicalPixels.Height))
                {
                    _result = true;
                }
            }
            catch (System.Exception _exc)
            {
                // The exception is held rather than rethrown, so the method then returns false.
                _exception = _exc;
            }

            // Runs after the try and catch in every case, with the caught exception or null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AI_PG000401_E, _exceptionHandle, _exception, _newException, _parameters, _lastException);

            return _result;
        }
    }
}
