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
// Services the parts name that have no member above.
[EnumMember]
Email = 9,
[EnumMember]
AnonymousInSocialNetwork = 10,
[EnumMember]
Twitter = 11,
[EnumMember]
HyperText = 12,
[EnumMember]
Pinterest = 13,
[EnumMember]
XMLFile = 14,
[EnumMember]
YouTube = 15,
// Names the parts use for the services above.
Unknown = None,
VK = VKontakte,
Vk = VKontakte,
VkCom = VKontakte,
GoogleOpenID = Google,
OK = Odnoklassniki,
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
// Names the parts use for the reasons above.
CompleteByTask = Completed,
Success = Completed,
NotExecutedByTimeout = Timeout,
OnException = Exception,
Cancel = Stopped,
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
// Device kinds the parts name that have no member above.
Console = 4,
Television = 5,
// Name the parts use for Phone.
Portable = Phone,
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
// Device lying flat (no display orientation above).
FaceUp = 16,
FaceDown = 32,
// Names the parts use for the orientations above.
Horizontal = Landscape,
LANDSCAPE = Landscape,
LandscapeLeft = Landscape,
Vertical = Portrait,
PortraitUp = Portrait,
HorizontalFlipped = LandscapeFlipped,
LANDSCAPE2 = LandscapeFlipped,
LandscapeRight = LandscapeFlipped,
ReverseLandscape = LandscapeFlipped,
VerticalFlipped = PortraitFlipped,
InvertedPortrait = PortraitFlipped,
PortraitDown = PortraitFlipped,
PortraitUpsideDown = PortraitFlipped,
ReversePortrait = PortraitFlipped,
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
// Names the parts use for a control that fills the width between its offsets; the position
// logic places such a control like Left (its width already fills the container).
Fill = Left,
Stretch = Left,
Strech = Left,
// Anchored to both sides: a control that fills the width sits as with Left, and one of fixed width
// (a toolbar, a button) keeps its right offset (the callers give it one).
LeftAndRight = Right,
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
// Names the parts use for the interactions above.
Tapped = Tap,
ControlsManipulation = Navigate,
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
// Names the parts use for the languages above.
RU = Russian,
IT = Italian,
UK = Ukrainian,
ES = Spanish,
}

public enum NetworkStatusEnum
{
None = 0,
Unknown,
ConnectedWifi,
ConnectedMobile,
Disconnected,
// Names the parts use for the states above.
ConnectedByWiFi = ConnectedWifi,
ConnectedByMobileData = ConnectedMobile,
DisConnected = Disconnected,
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
// Names the parts use for the types above.
Simple = Reminder,
SpecialOffer = Promo,
}

public enum ProductConsumptionResultsEnum
{
None = 0,
OK,
ServerError,
PurchaseNotFound,
PurchaseReverted,
// Names the parts use for the results above.
Successed = OK,
Monitoring = ServerError,
Canceled = PurchaseNotFound,
}

/// <summary>
/// State of a purchased product (SProductLicenseInfo.PurchaseState); the members are the names
/// the store uses.
/// </summary>
[DataContract]
public enum ProductPurchaseStatesEnum
{
[EnumMember]
None = 0,
[EnumMember]
Куплен = 1,
[EnumMember]
Востановлен = 2,
[EnumMember]
ПробныйПериод = 3,
[EnumMember]
Завершён = 4,
[EnumMember]
Отложен = 5,
[EnumMember]
Отклонён = 6,
[EnumMember]
ОжиданиеПлатежа = 7,
[EnumMember]
Неизвестно = 8,
[EnumMember]
Возвращён = 9,
[EnumMember]
Покупаемый = 10,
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
// Modes of a designer or a desktop test run, which the app never sets.
[EnumMember]
Design = 3,
[EnumMember]
TestDesktop = 4,
// Names the parts use for the modes above.
DemonstrationMode = Debug,
Development = Debug,
Application = Release,
Client = Release,
NORMAL = Release,
OnPlatform = Release,
Production = Release,
RUNTIME = Release,
DesignTime = Design,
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
// Names the parts use for the modes above.
Data = DataContractXML,
DataContract = DataContractXML,
DataContractSerialization = DataContractXML,
FastBinaryLcw = DataContractXML,
ProtoBuf = ProtoBufBinary,
ProtobufSerialization = ProtoBufBinary,
ProtoBuf2 = ProtoBufBinary2,
Protobuf2Serialization = ProtoBufBinary2,
Protocore = ProtoBufBinary2,
SerializationBufferMemory = ProtoBufBinary2,
МассивБайт = ProtoBufBinary2,
Пакет = ProtoBufBinary2,
Json = JSON,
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
// A storage outside the device (named by the startup page, read by nobody).
Internet = 5,
// Names the parts use for the storages above.
Application = Installed,
Zalroria = Installed,
ApplicationStorage = Local,
External = Local,
ILocalFileStorageService = Local,
Private = Local,
Regular = Local,
Specific = Local,
Безопасное = Local,
Локальное = Local,
Isolated = Roaming,
Temporary = Temp,
}

public enum StringCheckModesEnum
{
None = 0,
ClassName,
}

#endregion
}
