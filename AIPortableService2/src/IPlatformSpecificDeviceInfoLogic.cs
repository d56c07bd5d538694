/*
 * Exposes device information, and DeviceInformationRefresh updates it.
 */
namespace AIPortableService2
{
public interface IPlatformSpecificDeviceInfoLogic
{
SDeviceInformation DeviceInformation { get; }
void DeviceInformationRefresh();
}
}
