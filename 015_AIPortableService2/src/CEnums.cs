using System;

namespace AIPortableService2
{
using System.Runtime.Serialization;


#region Enums

/// <summary>
/// Members take implicit values from 0. DataContract stores the member name, while protobuf-net and
/// Newtonsoft.Json by default store the number, so members must be neither renamed nor reordered.
/// </summary>
[DataContract]
public enum AuthenticationServicesEnum
{
[EnumMember]
None,
[EnumMember]
VKontakte,
[EnumMember]
Facebook,
[EnumMember]
Google,
[EnumMember]
Yandex,
[EnumMember]
Microsoft,
[EnumMember]
Odnoklassniki,
[EnumMember]
MailRu,
[EnumMember]
Apple,
}

/// <summary>
/// None = 0 makes the default value of this enum mean that no reason was set.
/// </summary>
public enum BackgroudTaskCompletedReasonsEnum
{
None = 0,
Completed,
Timeout,
Exception,
Stopped,
}

[DataContract]
public enum BitrateValueScalesEnum
{
[EnumMember]
None,
[EnumMember]
Kilo,
[EnumMember]
Mega,
[EnumMember]
Giga,
[EnumMember]
Tera,
[EnumMember]
Peta,
}

[DataContract]
public enum BitrateScaleTypesEnum
{
[EnumMember]
None,
/// <summary>
/// Multiplier for each scale step: Kilo is 1000 or 1024, Mega is 1,000,000 or 1,048,576.
/// </summary>
[EnumMember]
PowerOf1000,
[EnumMember]
PowerOf1024,
}

[DataContract]
public enum BitrateValueTypesEnum
{
[EnumMember]
None,
[EnumMember]
Bits,
[EnumMember]
Bytes,
}

public enum DeviceTypeEnum
{
None = 0,
Phone,
Tablet,
Desktop,
}

/// <summary>
/// Flags: each value is a separate bit and they combine, so Landscape | LandscapeFlipped is 5.
/// </summary>
[Flags]
public enum DisplayOrientationEnum
{
None = 0,
Landscape = 1,
Portrait = 2,
LandscapeFlipped = 4,
PortraitFlipped = 8,
}

[DataContract]
public enum FontStretchTypesEnum
{
[EnumMember]
None,
[EnumMember]
Undefined,
[EnumMember]
UltraCondensed,
[EnumMember]
ExtraCondensed,
[EnumMember]
Condensed,
[EnumMember]
SemiCondensed,
[EnumMember]
Normal,
[EnumMember]
SemiExpanded,
[EnumMember]
Expanded,
[EnumMember]
ExtraExpanded,
[EnumMember]
UltraExpanded,
}

[DataContract]
public enum GoogleProductPurchaseStatesEnum
{
[EnumMember]
None,
[EnumMember]
Unknown,
[EnumMember]
Purchased,
[EnumMember]
Cancelled,
}

[DataContract]
public enum GoogleSubscriptionCancellationReason
{
[EnumMember]
None,
[EnumMember]
Other,
[EnumMember]
User,
[EnumMember]
System,
}

[DataContract]
public enum HorizontalAlignmentTypesEnum
{
[EnumMember]
None,
[EnumMember]
Left,
[EnumMember]
Center,
[EnumMember]
Right,
}

[DataContract]
public enum InteractionTypesEnum
{
[EnumMember]
None,
[EnumMember]
Other,
[EnumMember]
Tap,
[EnumMember]
Scroll,
[EnumMember]
Navigate,
}

[DataContract]
public enum LineStackingStrategyTypesEnum
{
[EnumMember]
None,
[EnumMember]
MaxHeight,
[EnumMember]
BlockLineHeight,
[EnumMember]
BaselineToBaseline,
}

[DataContract]
public enum LocalizationLanguagesEnum
{
[EnumMember]
None,
[EnumMember]
Russian,
[EnumMember]
Italian,
[EnumMember]
Turkish,
[EnumMember]
Ukrainian,
[EnumMember]
Spanish,
}

public enum NetworkStatusEnum
{
None = 0,
Unknown,
ConnectedWifi,
ConnectedMobile,
Disconnected,
}

[DataContract]
public enum NotificationTypeEnum
{
[EnumMember]
None,
[EnumMember]
Reminder,
[EnumMember]
Promo,
}

public enum ProductConsumptionResultsEnum
{
None = 0,
OK,
ServerError,
PurchaseNotFound,
PurchaseReverted,
}

[DataContract]
public enum PrimitiveTypesEnum
{
[EnumMember]
None,
[EnumMember]
Int32,
[EnumMember]
Int64,
[EnumMember]
Boolean,
[EnumMember]
Double,
[EnumMember]
Guid,
[EnumMember]
Enum,
[EnumMember]
Complex,
[EnumMember]
ComplexReference,
}

[DataContract]
public enum RuntimeModesEnum
{
[EnumMember]
None,
[EnumMember]
Debug,
[EnumMember]
Release,
}

[DataContract]
public enum SerializationModesEnum
{
[EnumMember]
None,
[EnumMember]
DataContractXML,
[EnumMember]
DataContractBinary,
[EnumMember]
ProtoBufBinary,
[EnumMember]
ProtoBufBinary2,
[EnumMember]
JSON,
}

/// <summary>
/// Flags: both options together give 3, and None (0) means no option is set.
/// </summary>
[Flags]
[DataContract]
public enum SerializationOptionsEnum
{
[EnumMember]
None = 0,
[EnumMember]
ProtobufAllowNullsInLists = 1,
[EnumMember]
ProtobufDiscardCompatibility = 2,
}

public enum StorageTypesEnum
{
None = 0,
Installed,
Local,
Roaming,
Temp,
}

public enum StringCheckModesEnum
{
None = 0,
ClassName,
}

#endregion
}
