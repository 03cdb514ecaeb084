using System;

namespace EasyMobile.NotificationsInternal
{
    /// <summary>
    /// All native notification implementations must assign the event handlers of this interface.
    /// </summary>
    internal interface INotificationListener
    {
        event Action<LocalNotification> LocalNotificationOpened;
        event Action<RemoteNotification> RemoteNotificationOpened;

        string Name { get; }
        /// <summary>
        /// Separate handlers for notifications that arrive while the app is in the foreground and
        /// in the background.
        /// </summary>
        NativeNotificationHandler NativeNotificationFromForegroundHandler { get; }
        NativeNotificationHandler NativeNotificationFromBackgroundHandler { get; }
    }
}
