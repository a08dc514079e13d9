// PLACEHOLDER
using System;

namespace NeatView.Misc
{
    public static class Win32
    {
        public enum WM { COPYDATA = 0x004A }

        public struct CopyDataStruct : IDisposable
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
            public void Dispose() { }
        }

        public static IntPtr LocalAlloc(int flag, int size) => IntPtr.Zero;

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CopyDataStruct lParam) => IntPtr.Zero;
    }
}
