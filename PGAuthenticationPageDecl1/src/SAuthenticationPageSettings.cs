/*
 * Settings for an authentication page component: shared application data, a skin manager
 * reference, and a working mode that is None or one of three modes.
 */
namespace PGAuthenticationPageDecl1
{
  public class SAuthenticationPageSettings : AIPortableApplicationService1.AComponentSettings
  {
    public GarviViaCommonLogicDecl1.SApplicationData ApplicationData;
    public AuthenticationPageWorkingModesEnum WorkingMode;
    public AIPortableService2.SDynamicReference SkinManager;
  }

  public enum AuthenticationPageWorkingModesEnum
  {
    None,
    Authenticate,
    En32UserAdd,
    LinkUserToEn16,
    // Names the parts use for the members above.
    Authentication = Authenticate,
    /// <summary>
    /// Aliases share their target's value, so code cannot tell SendingVerificationCode apart from
    /// Authenticate.
    /// </summary>
    SendingVerificationCode = Authenticate,
    LinkedUserAdd = En32UserAdd,
    NewLinkedUserAdd = En32UserAdd,
    LinkUserTo = LinkUserToEn16,
  }
}
