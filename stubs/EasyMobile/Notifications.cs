// Stand-in for EasyMobile's notification data types (EasyMobile.NotificationContent,
// LocalNotification, RemoteNotification, NotificationRequest, NotificationRepeat,
// NotificationsSettings), named by the vendored NotificationsInternal interfaces; no member of them
// is used.
namespace EasyMobile
{
    public class NotificationsSettings
    {
    }

    public class NotificationContent
    {
    }

    public class LocalNotification
    {
    }

    public class RemoteNotification
    {
    }

    public class NotificationRequest
    {
    }

    public enum NotificationRepeat
    {
    }
}
