/*
 * Provides extension methods that run focus, text selection and visibility changes on the
 * dispatcher thread that owns a WPF control, plus three plain data-holder classes for server
 * settings, index codes and contract expiries. Each extension method wraps its single UI call in
 * Dispatcher.Invoke, so it can be called from a background thread and returns only after the UI
 * thread has run the action. The data classes keep no shared state and impose no call order, and
 * each property shown reads or writes its private backing field directly.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Net.NetworkInformation;
using System.ServiceModel;


namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Focus is requested on the owner thread because WPF controls throw when touched from
        /// another thread. The bool result of Focus is discarded, so a caller cannot tell whether
        /// focus was actually taken.
        /// </summary>
        public static void SetFocus(this Control ctl)
        {
            ctl.Dispatcher.Invoke(new Action(() => ctl.Focus()));
        }

        /// <summary>
        /// Selects the whole text of the box on its owner thread, so a following keystroke replaces
        /// the existing input rather than adding to it.
        /// </summary>
        public static void SelectInput(this TextBox textBox)
        {
            textBox.Dispatcher.Invoke(new Action(() => textBox.SelectAll()));
        }

        /// <summary>
        /// A false flag collapses the control rather than hiding it, so it gives up its layout
        /// space and neighbouring elements move into the gap.
        /// </summary>
        public static void SetControlVisibility(this Control control, bool isvisible)
        {
            control.Dispatcher.Invoke(new Action(() =>
            {
                if (isvisible)
                {
                    control.Visibility = Visibility.Visible;
                }
                else
                {
                    control.Visibility = Visibility.Collapsed;
                }
            }));
        }
    }

    public partial class ProxySet
    {
        #region "Variables"

        private string serverip;
        private string ussertype;
        private string servertype;
        private string servername;
        private string portprimary;
        /// <summary>
        /// False by default until a caller sets IsAttempted, so a newly created ProxySet starts as
        /// not yet tried.
        /// </summary>
        private bool attempted;
        #endregion

        #region "Properties"

        public string UserType
        {
            get
            {
                return ussertype;
            }
            set
            {
                ussertype = value;
            }
        }

        public string ServerType
        {
            get
            {
                return servertype;
            }
            set
            {
                servertype = value;
            }
        }

        public string ServerName
        {
            get
            {
                return servername;
            }
            set
            {
                servername = value;
            }
        }

        public string ServerIP
        {
            get
            {
                return serverip;
            }
            set
            {
                serverip = value;
            }
        }

        /// <summary>
        /// The port is held as text, so any conversion to a number and any validation fall to
        /// whoever reads the value.
        /// </summary>
        public string PortPrimary
        {
            get
            {
                return portprimary;
            }
            set
            {
                portprimary = value;
            }
        }

        public bool IsAttempted
        {
            get
            {
                return attempted;
            }
            set
            {
                attempted = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Groups an exchange name, index name, display name and code as four independent strings. No
    /// property checks or derives from another, and all start as null.
    /// </summary>
    public class IndexCode
    {
        #region "Variables"

        private string exchangename;
        private string indexname;
        private string displayname;
        private string code;

        #endregion

        #region "Properties"

        public string ExchangeName
        {
            get
            {
                return exchangename;
            }

            set
            {
                exchangename = value;
            }
        }

        public string IndexName
        {
            get
            {
                return indexname;
            }

            set
            {
                indexname = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayname;
            }

            set
            {
                displayname = value;
            }
        }

        public string Code
        {
            get
            {
                return code;
            }

            set
            {
                code = value;
            }
        }

        #endregion

    }

    /// <summary>
    /// Pairs an expiry date with a month index and a text form of the expiry. The three are set
    /// separately, so nothing keeps them consistent with each other.
    /// </summary>
    public class ExpiryInfo
    {
        #region "Variables"

        /// <summary>
        /// If never assigned, it stays DateTime.MinValue, the default for a DateTime field.
        /// </summary>
        private DateTime expirydate;
        /// <summary>
        /// Defaults to 0 when never assigned, and the class places no range on it.
        /// </summary>
        private int monthindex;
        private string expiry;

        #endregion

        #region "Properties"

        public DateTime ExpiryDate
        {
            get
            {
                return expirydate;
            }
            set
            {
                expirydate = value;
            }
        }

        public int MonthIndex
        {
            get
            {
                return monthindex;
            }

            set
            {
                monthindex = value;
            }
        }

        public string Expiry
        {
            get
            {
                return expiry;
            }

            set
            {
                expiry = value;
            }
        }

        #endregion

    }

}
