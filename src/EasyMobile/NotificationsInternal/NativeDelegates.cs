/*
 * Declares the delegate type for native notification handlers, which receive their data as one
 * string.
 */
namespace EasyMobile.NotificationsInternal
{
    internal delegate void NativeNotificationHandler(string data);
}
