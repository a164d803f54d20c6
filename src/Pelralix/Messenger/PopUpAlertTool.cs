using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Shows contacts' status changes in the corner pop-up window for a few seconds each; a click
    /// on a line is handed on as the contact's service and login name.
    /// </summary>
    public class PopUpAlertTool
    {
        public delegate void OnClickHandler(string im, string loginName);
        public event OnClickHandler OnClick;

        WndPopUp popUp;

        public void DisplayText(PopupItem item)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (popUp == null)
                {
                    popUp = new WndPopUp();
                    popUp.OnClick += (im, loginName) => { if (OnClick != null) OnClick(im, loginName); };
                    popUp.Closed += delegate { popUp = null; };
                    popUp.Show();
                }
                WndPopUp shown = popUp;
                Grid line = shown.AddItem(item);
                DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
                timer.Tick += delegate { timer.Stop(); shown.Remove(line); };
                timer.Start();
            }));
        }
    }
}
