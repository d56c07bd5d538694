/*
 * Holds a device's display, orientation and identity data as a data contract for serialization.
 * Only the two final fields lack DataMember, so they are left out of serialized data;
 * DeviceInformationAdditionalParamsCalculate fills them from the page rectangle and pixel scale.
 */
using System;
using System.Runtime.Serialization;

namespace AIPortableService2
  {
  // -------------------------------------------------------
  [DataContractAttribute(IsReference = true)]
  public class SDeviceInformation
    {
    [DataMemberAttribute(Order = 100)]
    public Double? FontScale;

    /// <summary>
    /// Версия ОС устройства.
    /// </summary>
    [DataMemberAttribute(Order = 101)]
    public SVersion OSVersion;

    [DataMemberAttribute(Order = 102)]
    public Double? ScaleFactor;

    [DataMemberAttribute(Order = 103)]
    public Double StatusbarHeight;

    /// <summary>
    /// Members without an Order value are serialized before those with one, so these come ahead of
    /// the Order 100 to 103 fields.
    /// </summary>
    [DataMemberAttribute]
    public Double RawPixelsPerViewPixel;

    [DataMemberAttribute]
    public SSize ScreenSizePixels;

    [DataMemberAttribute]
    public SSize ScreenSizeLogicalPixels;

    [DataMemberAttribute]
    public SRect PageRectLogicalPixels;

    [DataMemberAttribute]
    public SSize ScreenSizeInches;

    [DataMemberAttribute]
    public Double ScreenDiagonalInches;

    [DataMemberAttribute]
    public DisplayOrientationEnum CurrentOrientation;

    [DataMemberAttribute]
    public DisplayOrientationEnum NativeOrientation;

    [DataMemberAttribute]
    public DeviceTypeEnum DeviceType;

    [DataMemberAttribute]
    public String FriendlyName;

    [DataMemberAttribute]
    public String ID;

    [DataMemberAttribute]
    public String OperatingSystem;

    [DataMemberAttribute]
    public String SystemManufacturer;

    [DataMemberAttribute]
    public String SystemProductName;

    [DataMemberAttribute]
    public String SystemSku;

    [DataMemberAttribute]
    public string SystemLanguage;

    /// <summary>
    /// Not serialized; set to 1 when the page size or pixel scale is not positive.
    /// </summary>
    public Double ScreenAspectRatio;

    public SSize PageSize;
    }
  }
