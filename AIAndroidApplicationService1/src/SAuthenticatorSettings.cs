/*
 * Sign-in configuration for one AuthenticationServicesEnum service, including its credentials and
 * a theme resource ID.
 */
using AIPortableService2;

namespace AIAndroidApplicationService1
  {
  public class SAuthenticatorSettings
    {
    public AuthenticationServicesEnum Service;
    public string ClientID;
    public string ClientSecret;

    public string SecretKey;
    public int ThemeResourceID;
    }
  }
