// Stand-in for Umeng analytics (Umeng.Analytics): no analytics server, so the session calls print
// "[analytics] umeng_session_start" / "umeng_session_end" / "umeng_kill_process".
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void onResume()
        {
            Console.WriteLine("[analytics] umeng_session_start");
        }

        public static void onPause()
        {
            Console.WriteLine("[analytics] umeng_session_end");
        }

        public static void onKillProcess()
        {
            Console.WriteLine("[analytics] umeng_kill_process");
        }
    }
}
