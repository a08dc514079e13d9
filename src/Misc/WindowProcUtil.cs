/*
 * Sends named messages to other running instances of a program by window handle. Names can be
 * registered in the main CustomChromeWindow's message window. Sending looks a name up there, falls
 * back to a system-wide ID from RegisterWindowMessage, and posts it without arguments. When a
 * parameter is given, the name and parameter travel together as "name:parameter" text in a
 * WM_COPYDATA message instead. Target windows are found per process: the main window handle, or a
 * window whose title contains "HiddenForm", searched among top-level windows and then among each
 * thread's windows.
 */
using NeatView.Controls;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace NeatView.Misc
{
    public static class WindowProcUtil
    {
        const uint GMEM_MOVEABLE = 0x0002;
        /// <summary>
        /// Any process that registers the same string in the same session gets the same ID, so
        /// sender and receiver agree on a number without sharing constants.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern uint RegisterWindowMessage(string lpString);  // 消除 CA1838 
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GlobalAlloc(uint uFlags, UIntPtr dwBytes);
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GlobalLock(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern bool GlobalUnlock(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GlobalFree(IntPtr hMem);
        /// <summary>
        /// 向主窗口的 CustomWndProc 注册自定义消息
        /// </summary>
        /// <param name="messages">自定义消息名称</param>
        public static void RegisterCustomMessages(params string[] messages)
        {
            // Does nothing when the main window is not a CustomChromeWindow.
            var mainWindow = Application.Current.MainWindow as CustomChromeWindow;
            mainWindow?.MsgWnd.RegisterCustomMessages(messages);
        }

        /// <summary>
        /// 获取已注册的自定义消息ID
        /// </summary>
        /// <param name="msg">自定义消息名称</param>
        private static int GetCustomMessageId(string msg)
        {
            var mainWindow = Application.Current.MainWindow as CustomChromeWindow;
            // -1 means "not found", both when there is no suitable main window or table and when
            // the name has no entry.
            if (mainWindow?.MsgWnd.CustomMessages == null) return -1;

            // Reverse lookup over the ID-to-name map; the first entry whose name matches gives the
            // ID.
            foreach (var kvp in mainWindow.MsgWnd.CustomMessages)
            {
                if (kvp.Value == msg)
                    return kvp.Key;
            }
            return -1;
        }

        /// <summary>
        /// 向指定窗口投递自定义消息，未注册的消息名称通过 RegisterWindowMessage 动态注册
        /// </summary>
        private static void SendCustomMessage(string msgName, IntPtr wndPtr)
        {
            int msgId = GetCustomMessageId(msgName);
            // A locally registered ID is used as is. Otherwise the system-wide ID is used, so a
            // receiver that registered the same name gets the same number.
            if (msgId == -1)
            {
                // 未注册则动态注册
                msgId = (int)RegisterWindowMessage(msgName);
            }

            // 发送消息
            PostMessage(wndPtr, (uint)msgId, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// 向第一个进程发送消息
        /// </summary>
        /// <param name="msg">发送的消息</param>
        /// <param name="processName">指定的进程</param>
        /// <returns>是否成功发送消息</returns>
        public static bool SendWndMessageToFirstProcess(string msg, string processName, string parameter = null)
        {
            // Picks the first process in the array from GetProcessesByName whose ID differs from
            // this one; that order is not tied to start time.
            int currentProcessId = Process.GetCurrentProcess().Id;
            // 排除当前进程
            var process = Process.GetProcessesByName(processName).FirstOrDefault(c => c.Id != currentProcessId);
            if (process != null)
            {
                var hwnd = process.MainWindowHandle;
                // A hidden or not yet created main window has no handle; the hidden message
                // window takes the message then, and with neither there is nothing to post to.
                if (hwnd == IntPtr.Zero)
                {
                    hwnd = FindHiddenWindow(process.Id);
                }
                if (hwnd == IntPtr.Zero)
                {
                    return false;
                }
                // With an argument, the name and argument are joined as "msg:parameter" and sent
                // through WM_COPYDATA instead of a registered message.
                if (string.IsNullOrEmpty(parameter))
                {
                    SendCustomMessage(msg, hwnd);
                }
                else
                {
                    // For msg "Open" and parameter "a.txt", the text sent is "Open:a.txt".
                    SendMessageWithParam(hwnd, msg + ":" + parameter);
                }
                // True means a window was found, not that the message was delivered.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 向所有进程发送消息
        /// </summary>
        /// <param name="msg">发送的消息</param>
        /// <param name="processName">指定的进程</param>
        /// <param name="parameter">命令行参数</param>
        /// <returns>是否成功发送消息</returns>
        public static bool SendWndMessageToAllProcesses(string msg, string processName, string parameter = null,bool includeOwnProcess = false)
        {
            int currentProcessId = Process.GetCurrentProcess().Id;
            var processes = Process.GetProcessesByName(processName);
            // With includeOwnProcess, this instance is messaged as well.
            var filteredProcesses = includeOwnProcess ? processes.ToList() : processes.Where(c => c.Id != currentProcessId).ToList();
            foreach (var process in filteredProcesses)
            {
                // Unlike the first-process variant, MainWindowHandle is not used: only a window
                // whose title contains "HiddenForm" is a target, looked for first among top-level
                // windows, then per thread.
                IntPtr hwnd = FindHiddenWindow(process.Id);
                if (hwnd == IntPtr.Zero)
                {
                    hwnd = FindHiddenThreadWindow(process.Id);
                }
                // Processes without such a window are skipped without any report.
                if (hwnd != IntPtr.Zero)
                {
                    if (string.IsNullOrEmpty(parameter))
                    {
                        SendCustomMessage(msg, hwnd);
                    }
                    else
                    {
                        SendMessageWithParam(hwnd, msg + ":" + parameter);
                    }
                }
            }

            // True when at least one process matched the name, whether or not a window was found
            // or messaged.
            return filteredProcesses.Any();
        }
        /// <summary>
        /// Callback shape for EnumWindows and EnumThreadWindows: returning false stops the
        /// enumeration, returning true continues it.
        /// </summary>
        delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Walks every top-level window and keeps those owned by processId. It returns the first
        /// one whose title contains "HiddenForm", or IntPtr.Zero if none does.
        /// </summary>
        static IntPtr FindHiddenWindow(int processId)
        {
            IntPtr foundWindow = IntPtr.Zero;
            // The lambda writes the match into the captured local and returns false to end the
            // walk early.
            EnumWindows((hWnd, lParam) =>
            {
                uint windowPid;
                GetWindowThreadProcessId(hWnd, out windowPid);
                if (windowPid == processId)
                {
                    // GetWindowText copies at most 255 characters into this buffer, so only the
                    // start of a longer title is searched.
                    var sb = new System.Text.StringBuilder(256);
                    GetWindowText(hWnd, sb, sb.Capacity);
                    if (sb.ToString().Contains("HiddenForm"))
                    {
                        foundWindow = hWnd;
                        return false;
                    }
                }
                return true;
            }, IntPtr.Zero);
            return foundWindow;
        }

        /// <summary>
        /// Same title test as FindHiddenWindow, but it enumerates the windows of each thread of the
        /// process in turn and stops at the first match.
        /// </summary>
        static IntPtr FindHiddenThreadWindow(int processId)
        {
            IntPtr foundWindow = IntPtr.Zero;

            // 获取目标进程
            var targetProcess = Process.GetProcessById(processId);

            // 遍历目标进程的所有线程
            foreach (ProcessThread thread in targetProcess.Threads)
            {
                // 遍历该线程的所有窗口
                EnumThreadWindows((uint)thread.Id, (hWnd, lParam) =>
                {
                    uint windowPid;
                    GetWindowThreadProcessId(hWnd, out windowPid);
                    if (windowPid == processId)
                    {
                        var sb = new System.Text.StringBuilder(256);
                        GetWindowText(hWnd, sb, sb.Capacity);
                        if (sb.ToString().Contains("HiddenForm"))
                        {
                            foundWindow = hWnd;
                            return false; // 找到窗口，停止枚举
                        }
                    }
                    return true; // 继续枚举
                }, IntPtr.Zero);

                if (foundWindow != IntPtr.Zero)
                    break; // 找到窗口，停止遍历线程
            }

            return foundWindow;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool EnumThreadWindows(uint dwThreadId, EnumWindowsProc lpEnumFunc, IntPtr lParam);
        /// <summary>
        /// 发送消息
        /// </summary>
        public static bool SendMessageWithParam(IntPtr targetHWnd, string args)
        {
            // Dispose runs in finally, so it runs whether SendMessage returns normally or throws.
            Win32.CopyDataStruct cds = new();
            try
            {
                // The size counts UTF-16 units plus one for a terminating zero: "Open:a.txt" has
                // 10 characters, giving 22 bytes.
                cds.cbData = (args.Length + 1) * 2;
                // 0x0040 is LMEM_ZEROINIT, so the memory starts zeroed and the last two bytes,
                // which the copy below does not touch, end the text with a zero.
                cds.lpData = Win32.LocalAlloc(0x0040, cds.cbData);
                System.Runtime.InteropServices.Marshal.Copy(args.ToCharArray(), 0, cds.lpData, args.Length);
                cds.dwData = (IntPtr)1;

                // The receiver reads the buffer during this call, so the buffer must stay valid
                // until the call returns, which is why it is released only afterwards.
                Win32.SendMessage(targetHWnd, (int)Win32.WM.COPYDATA, IntPtr.Zero, ref cds);
            }
            finally
            {
                cds.Dispose();
            }
            // The result is true whenever no exception was thrown; what the receiver returns is
            // not checked.
            return true;
        }
    }
}
