namespace XAWebView2
{
  /// <summary>
  /// Display settings handed to UCWebView.SettingsApply.
  /// </summary>
  public class SWebViewSettings
  {
    #region Variables

    /// <summary>
    /// True, if font scaling is necessary.
    /// </summary>
    public bool FontScaling;

    /// <summary>
    /// Background color of WebView2.
    /// </summary>
    public uint BackgroundColor;

    #endregion

    #region Construction, initializacion and destruction
    #region Construction and destruction

    /// <summary>
    /// Leaves FontScaling false and BackgroundColor zero until the caller sets them.
    /// </summary>
    public SWebViewSettings()
    {
      #region Variables

      #endregion
    }

    #endregion
    #endregion
  }
}
