/*
 * Renderer contract for a player: it applies settings, runs script text, and raises page-loaded
 * (URL) and script-notify (string result) events.
 */
namespace XAPlayer1 {
    public delegate void OnScriptNotifyDelegate(object iSender, string iJSONResult);
    public delegate void OnPageLoadedDelegate(object iSender, string iUrl);

    public interface IPlayerRenderer {
        event OnPageLoadedDelegate OnPageLoaded;
        event OnScriptNotifyDelegate OnScriptNotify;

        void SettingsApply(SPlayerSettings iSettings);
        void JavascriptExecute(string iScript);
    }
}
