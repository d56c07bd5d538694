/*
 * UCSvgView calls the single method SettingsChanged with the settings object it has just stored.
 */
namespace XASvgView1
{
    public interface ISvgViewRenderer
    {
        void SettingsChanged(SSvgViewSettings iSettings);
    }
}
