/*
 * Returns the set of OAuth addresses that a sign-in flow needs for the chosen authentication
 * service, each parsed into SURLInfo by CURLLogic.URLInfoGet. A new SOAuthMetadata is filled by a
 * switch over the provider. Every case sets the start, redirect, end and info addresses and
 * UseTitle; Google alone also sets TokenURL, and Facebook alone sets SingOutURL. For Facebook and
 * Google, the redirect choice also depends on the runtime type and device information, so the same
 * provider can yield different metadata on different devices.
 */
using GalroRio;
using System;

namespace AIPortableService2
{
    public static class COAuthURLProvider
    {
        public static SOAuthMetadata OAuthMetadataGet(AuthenticationServicesEnum iProvider)
        {
            IExceptionHandle lclsExceptionHandle = null;
            object[,] lobjMethodParameters = new object[,] { { "iProvider", iProvider } };
            Type lclsExceptionSourceType = typeof(COAuthURLProvider);
            string lstrExceptionSourceMethod = "OAuthMetadataGet(AIPortableService2.AuthenticationServicesEnum)";
            SOAuthMetadata lclsResult = default;
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                // Тело метода

                lclsResult = new SOAuthMetadata();
                // Fields that a case does not set stay at their defaults, so callers must expect
                // TokenURL and SingOutURL to be unset for most providers.
                switch (iProvider)
                {
                    case AuthenticationServicesEnum.Facebook:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://m.facebook.com/dialog/oauth/");
                        lclsResult.SingOutURL = CURLLogic.URLInfoGet("https://m.facebook.com/logout.php");
                        // On a Windows Store runtime that is not a phone, both RedirectURL and
                        // EndURL are null. Every other Facebook case uses the login success page
                        // for both.
                        if (CExceptionService.RuntimeType.IsWindowsStore()
                            && CDeviceInformation.DeviceInformation.DeviceType != DeviceTypeEnum.Phone)
                        {
                            lclsResult.RedirectURL = null;
                            lclsResult.EndURL = lclsResult.RedirectURL;
                        }
                        else
                        {
                            lclsResult.RedirectURL = CURLLogic.URLInfoGet("https://m.facebook.com/connect/login_success.html");
                            lclsResult.EndURL = lclsResult.RedirectURL;
                        }
                        lclsResult.InfoURL = CURLLogic.URLInfoGet("https://graph.facebook.com/me/");
                        lclsResult.UseTitle = false;
                        break;

                    case AuthenticationServicesEnum.Google:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://accounts.google.com/o/oauth2/v2/auth");

                        // Order matters here. This first test picks a loopback redirect for WSAPMA
                        // phones whose OS version is unknown or below 10, for example 8.1. A
                        // WSAPMA phone at 10.0 fails this test and, not being Android or iOS,
                        // lands in the last branch. The null check comes before Major so that a
                        // missing version does not throw.
                        if (CExceptionService.RuntimeType == RuntimeTypesEnum.WSAPMA
                            && CDeviceInformation.DeviceInformation.DeviceType == DeviceTypeEnum.Phone
                            && (CDeviceInformation.DeviceInformation.OSVersion == null
                                || CDeviceInformation.DeviceInformation.OSVersion.Major < 10))
                        {
                            lclsResult.RedirectURL = CURLLogic.URLInfoGet("http://localhost");
                            lclsResult.EndURL = lclsResult.RedirectURL;
                            lclsResult.UseTitle = false;
                        }
                        else if (CExceptionService.RuntimeType == RuntimeTypesEnum.Android || CExceptionService.RuntimeType == RuntimeTypesEnum.iOS)
                        {
                            // The redirect is built from CApplication.Version.PackageName, so it
                            // differs per application. EndURL is the same value.
                            lclsResult.RedirectURL = CURLLogic.URLInfoGet(CApplication.Version.PackageName + ":/customtabs/oauth");
                            lclsResult.EndURL = lclsResult.RedirectURL;
                            lclsResult.UseTitle = false;
                        }
                        else
                        {
                            // This fallback is the only case where EndURL differs from
                            // RedirectURL, and the only one that sets UseTitle to true.
                            lclsResult.RedirectURL = CURLLogic.URLInfoGet("urn:ietf:wg:oauth:2.0:oob:auto");
                            lclsResult.EndURL = CURLLogic.URLInfoGet("https://accounts.google.com/o/oauth2/approval");
                            lclsResult.UseTitle = true;
                        }
                        // The token and user-info addresses are the same in every Google branch.
                        lclsResult.TokenURL = CURLLogic.URLInfoGet("https://oauth2.googleapis.com/token");
                        lclsResult.InfoURL = CURLLogic.URLInfoGet("https://openidconnect.googleapis.com/v1/userinfo");
                        break;

                    // This case and the ones after it use fixed addresses, with EndURL equal to
                    // RedirectURL and no token or sign-out address.
                    case AuthenticationServicesEnum.MailRu:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://connect.mail.ru/oauth/authorize/");
                        lclsResult.RedirectURL = CURLLogic.URLInfoGet("http://connect.mail.ru/oauth/success.html");
                        lclsResult.EndURL = lclsResult.RedirectURL;
                        lclsResult.InfoURL = CURLLogic.URLInfoGet("http://www.appsmail.ru/platform/api/");
                        lclsResult.UseTitle = false;
                        break;

                    case AuthenticationServicesEnum.Microsoft:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://login.live.com/oauth20_authorize.srf");
                        lclsResult.RedirectURL = CURLLogic.URLInfoGet("https://login.live.com/oauth20_desktop.srf");
                        lclsResult.EndURL = lclsResult.RedirectURL;

                        lclsResult.InfoURL = CURLLogic.URLInfoGet("https://apis.live.net/v5.0/me/");
                        lclsResult.UseTitle = false;
                        break;

                    case AuthenticationServicesEnum.Odnoklassniki:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://connect.ok.ru/oauth/authorize/");
                        lclsResult.RedirectURL = CURLLogic.URLInfoGet("http://api.ok.ru/blank.html");
                        lclsResult.EndURL = lclsResult.RedirectURL;
                        lclsResult.InfoURL = CURLLogic.URLInfoGet("https://api.ok.ru/fb.do");
                        lclsResult.UseTitle = false;
                        break;
                    case AuthenticationServicesEnum.VKontakte:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://oauth.vk.com/authorize/");
                        lclsResult.RedirectURL = CURLLogic.URLInfoGet("https://oauth.vk.com/blank.html");
                        lclsResult.EndURL = lclsResult.RedirectURL;
                        lclsResult.InfoURL = CURLLogic.URLInfoGet("https://api.vk.com/method/users.get");
                        lclsResult.UseTitle = false;
                        break;
                    case AuthenticationServicesEnum.Yandex:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://oauth.yandex.ru/authorize");
                        lclsResult.RedirectURL = CURLLogic.URLInfoGet("https://oauth.yandex.ru/verification_code");
                        lclsResult.EndURL = lclsResult.RedirectURL;
                        lclsResult.InfoURL = CURLLogic.URLInfoGet("https://login.yandex.ru/info");
                        lclsResult.UseTitle = false;
                        break;
                    case AuthenticationServicesEnum.Apple:
                        lclsResult.StartURL = CURLLogic.URLInfoGet("https://oauth.apple.com/authorize");
                        lclsResult.RedirectURL = CURLLogic.URLInfoGet("https://oauth.apple.com/verification_code");
                        lclsResult.EndURL = lclsResult.RedirectURL;
                        lclsResult.InfoURL = CURLLogic.URLInfoGet("https://login.apple.com/info");
                        lclsResult.UseTitle = false;
                        break;
                    default:
                        // Any enum value without a case is reported through SystemExceptionThrow
                        // together with the offending value. At this point lclsResult has already
                        // been created but none of its fields have been set.
                        CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора AuthenticationServicesEnum.", "iProvider", iProvider);
                        break;
                }
                // Завершение метода
            }
            catch (Exception ex)
            {
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
            return lclsResult;
        }
    }
}
