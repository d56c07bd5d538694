/*
 * Applies an application settings object, passed untyped, to the notification side.
 */
namespace AIPortableService2
{
public interface INotificationApplication
{
void SettingsApply(object iApplicationSettings);
}
}
