/*
 * Declares the operations that a local notification backend provides: setup with settings and a
 * listener, scheduling at a date or after a delay (optionally repeating), asynchronous listing of
 * pending requests through a callback, and cancelling or clearing notifications.
 */
using System;

namespace EasyMobile.NotificationsInternal
{
    /// <summary>
    /// Internal interface for local notification clients.
    /// </summary>
    internal interface ILocalNotificationClient
    {
        void Init(NotificationsSettings settings, INotificationListener listener);
        bool IsInitialized();
        void ScheduleLocalNotification(string id, DateTime triggerDate, NotificationContent content);
        void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content);
        void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content, NotificationRepeat repeat);
        void GetPendingLocalNotifications(Action<NotificationRequest[]> callback);
        void CancelPendingLocalNotification(string id);
        void CancelAllPendingLocalNotifications();
        void RemoveAllDeliveredNotifications();
    }
}
