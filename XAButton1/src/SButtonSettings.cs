/*
 * Serializable button settings: a skin manager reference, the button type and the behaviour flags.
 */
using System.Runtime.Serialization;
using AIPortableService2;
using AIPortableApplicationService1;

namespace XAButton1
{
  /// <summary>
  /// IsReference keeps shared instances shared when they are serialized and read back.
  /// </summary>
  [DataContract (IsReference=true)]
  public class SButtonSettings
  { [DataMember]
    public SDynamicReference SkinManager;
    
    [DataMember]
    public ButtonTypesEnum ButtonType;
    [DataMember]
    public bool IsToggleButton;
    [DataMember]
    public bool IsRepeatableButton;
    [DataMember]
    public bool IsToggled;
    [DataMember]
    public bool IsEnabled;
    [DataMember]
    public bool IsManualToggling;

    /// <summary>
    /// New instances start enabled; deserialization skips this constructor.
    /// </summary>
    public SButtonSettings()
    { this.IsRepeatableButton=false;
      this.IsToggled=false;
      this.IsEnabled=true;
      this.IsManualToggling=false;
    }
  }
}
