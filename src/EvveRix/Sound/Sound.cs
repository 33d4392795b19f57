/*
 * A .wav file played through the device's PlaySound, without waiting for it to finish.
 */
using System;
using System.Runtime.InteropServices;

namespace EvveRix.Sound
{
    public class Sound
    {
        private const int SND_ASYNC = 0x0001;
        private const int SND_FILENAME = 0x00020000;

        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySound(string szSound, IntPtr hMod, int flags);

        private string m_fileName;

        public Sound(string fileName)
        {
            m_fileName = fileName;
        }

        public void Play()
        {
            WCE_PlaySound(m_fileName, IntPtr.Zero, SND_FILENAME | SND_ASYNC);
        }
    }
}
