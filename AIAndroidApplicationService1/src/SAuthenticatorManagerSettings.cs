/*
 * Settings for an authenticator manager: which predefined account services are acceptable, plus
 * per-service authenticator settings keyed by service. The constructor creates both collections
 * empty, so neither starts out null.
 */
using AIPortableService2;
using System.Collections.Generic;

namespace AIAndroidApplicationService1
  {
  public class SAuthenticatorManagerSettings
    {
    public List<AuthenticationServicesEnum> AcceptablePredefinedAccounts;

    public Dictionary<AuthenticationServicesEnum, SAuthenticatorSettings> AuthenticatorSettings;

    public SAuthenticatorManagerSettings()
      {
      this.AcceptablePredefinedAccounts = new List<AuthenticationServicesEnum>();
      this.AuthenticatorSettings = new Dictionary<AuthenticationServicesEnum, SAuthenticatorSettings>();
      }
    }
  }
