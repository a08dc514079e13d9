/*
 * Event data carrying a fixed message identifier and an optional, settable parameter string.
 */
namespace NeatView.Misc
{
    using System;

    public class CustomMessageArgs : EventArgs
    {
        public CustomMessageArgs(string messageId)
        {
            MessageId = messageId;
        }

        public string MessageId { get;  }
        public string Parameter { get; set; }
    }
}
