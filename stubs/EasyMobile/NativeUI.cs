// Stand-in for EasyMobile's native dialogs (EasyMobile.NativeUI): Alert prints "[alert] Title: message".
using System;

namespace EasyMobile
{
    public static class NativeUI
    {
        public static void Alert(string title, string message)
        {
            Console.WriteLine("[alert] " + title + ": " + message);
        }
    }
}
