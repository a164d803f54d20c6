using System;
using System.Windows.Forms;

namespace Pelralix.Messenger
{
    /// <summary>The messenger's icon in the notification area; a double click is handed on.</summary>
    public class ExtendNotifyIcon : IDisposable
    {
        public delegate void DoubleClickHandler();
        public event DoubleClickHandler DoubleClick;

        public NotifyIcon targetNotifyIcon;

        public ExtendNotifyIcon()
        {
            targetNotifyIcon = new NotifyIcon { Visible = true };
            targetNotifyIcon.DoubleClick += delegate { if (DoubleClick != null) DoubleClick(); };
        }

        public void Dispose()
        {
            targetNotifyIcon.Visible = false;
            targetNotifyIcon.Dispose();
        }
    }
}
