// Stand-in for Master Audio (DarkTonic.MasterAudio.MasterAudio): no audio device, so PlaySound
// prints "[sound] name".
using System;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType)
        {
            Console.WriteLine("[sound] " + sType);
        }
    }
}
