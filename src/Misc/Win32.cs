using System;
using System.Runtime.InteropServices;

namespace NeatView.Misc
{
    /// <summary>
    /// The few Win32 calls used to pass a string to another process through WM_COPYDATA.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Window message ids.
        /// </summary>
        public enum WM
        {
            COPYDATA = 0x004A
        }

        /// <summary>
        /// Same layout as the Win32 COPYDATASTRUCT. Dispose frees lpData with LocalFree, so only
        /// the sender that allocated it should dispose it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct : IDisposable
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;

            public void Dispose()
            {
                if (lpData != IntPtr.Zero)
                {
                    LocalFree(lpData);
                    lpData = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Allocates local memory; flag 0x0040 (LMEM_ZEROINIT) zeroes it.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LocalAlloc(int flag, nint size);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// Sends a message with a COPYDATASTRUCT and waits until the target window has handled it.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CopyDataStruct lParam);
    }
}
