/*
 * Carries three independent public boolean flags, each false until set.
 */
namespace PGSettingsLogic1 {
    public class SFunctionalityTypeCheckResult {
        public bool Available;

        public bool StoreInformationReceived;

        public bool OnlyViewAdAvailable;
    }
}
