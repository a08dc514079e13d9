using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using NeatView.Misc;

namespace NeatView.Controls
{
    /// <summary>
    /// Receives messages from other processes for a window: registered messages and WM_COPYDATA
    /// ("name:param") sent to the window itself or to a hidden top-level "HiddenForm" window,
    /// and raises CustomMessageReceived for them.
    /// </summary>
    public class CustomWndProc
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        private HwndSource _hiddenWindow;

        /// <summary>
        /// Hooks the window once its handle exists, and creates the hidden window then; the hidden
        /// window is disposed when the window closes.
        /// </summary>
        public CustomWndProc(Window window)
        {
            window.SourceInitialized += (s, e) =>
            {
                HwndSource.FromHwnd(new WindowInteropHelper(window).Handle).AddHook(WndProc);
                // WindowStyle 0: a top-level window without WS_VISIBLE, found by its title.
                _hiddenWindow = new HwndSource(new HwndSourceParameters("NeatView HiddenForm") { WindowStyle = 0 });
                _hiddenWindow.AddHook(WndProc);
            };
            window.Closed += (s, e) => _hiddenWindow?.Dispose();
        }

        /// <summary>
        /// Registered message ids and their names.
        /// </summary>
        public IDictionary<int, string> CustomMessages { get; } = new Dictionary<int, string>();

        /// <summary>
        /// Raised on the window's UI thread (the hooks run on its dispatcher) for a registered
        /// message, or for WM_COPYDATA with Parameter set to the text after the first ':'.
        /// </summary>
        public event EventHandler<CustomMessageArgs> CustomMessageReceived;

        /// <summary>
        /// Registers each name with RegisterWindowMessage, which gives the same id in every process.
        /// </summary>
        public void RegisterCustomMessages(params string[] names)
        {
            foreach (var name in names)
            {
                CustomMessages[(int)RegisterWindowMessage(name)] = name;
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (CustomMessages.TryGetValue(msg, out var name))
            {
                CustomMessageReceived?.Invoke(this, new CustomMessageArgs(name));
                handled = true;
            }
            else if (msg == (int)Win32.WM.COPYDATA)
            {
                // The data belongs to the sender (the system frees its copy), so it is not disposed.
                var cds = Marshal.PtrToStructure<Win32.CopyDataStruct>(lParam);
                var text = Marshal.PtrToStringUni(cds.lpData, Utils.GetByteArrayLength(cds.lpData) / 2);
                var parts = text.Split(new[] { ':' }, 2);
                CustomMessageReceived?.Invoke(this, new CustomMessageArgs(parts[0]) { Parameter = parts.Length > 1 ? parts[1] : null });
                handled = true;
                return (IntPtr)1;
            }
            return IntPtr.Zero;
        }
    }
}
