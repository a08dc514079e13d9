// PLACEHOLDER
using System;
using System.Collections.Generic;
using System.Windows;
using NeatView.Misc;

namespace NeatView.Controls
{
    public class CustomWndProc
    {
        public CustomWndProc(Window window) { }

        public IDictionary<int, string> CustomMessages { get; } = new Dictionary<int, string>();

        public event EventHandler<CustomMessageArgs> CustomMessageReceived;

        public void RegisterCustomMessages(params string[] names) { }
    }
}
