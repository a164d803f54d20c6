/*
 * Part of a WPF order control that prepares its own state when constructed and then takes a theme
 * and an incremental quantity from outside. The constructor registers the logged-in user in a
 * shared disclaimer table, fills the jl combo box with four tagged items, creates nine empty
 * string lists and sets the date mask culture on js. Failures in the constructor, in C and in
 * ApplyTheme are passed to RaiseOnLogger rather than thrown.
 */
namespace Pelralix.TradeTiger.Order
{
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.LookUp;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;

    public partial class OrderControl : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        public OrderControl()
        {
            try
            {
                this.InitializeComponent();
                // Every new control starts with an incremental quantity of 1, and setting it here
                // already raises a change notification.
                this.IncreDisQty = 1L;
                // The table is shared across instances, so the check lets a second control for the
                // same login skip the add; Dictionary.Add would throw on a duplicate key.
                if (!OTDisclaimer.dicDisclaimer.ContainsKey(UserInfo.LoginID))
                {
                    OTDisclaimer.dicDisclaimer.Add(UserInfo.LoginID, false);
                }
                // The four items carry the tags "-1", "7", "0" and "1" in that order; only the
                // third shows text and it cannot be chosen.
                ComboBoxItem firstItem = new ComboBoxItem();
                firstItem.Tag = "-1";
                firstItem.Content = string.Empty;
                this.jl.Items.Add(firstItem);
                ComboBoxItem secondItem = new ComboBoxItem();
                secondItem.Tag = "7";
                secondItem.Content = string.Empty;
                this.jl.Items.Add(secondItem);
                ComboBoxItem thirdItem = new ComboBoxItem();
                thirdItem.Tag = "0";
                thirdItem.Content = "0";
                thirdItem.IsEnabled = false;
                this.jl.Items.Add(thirdItem);
                ComboBoxItem fourthItem = new ComboBoxItem();
                fourthItem.Tag = "1";
                fourthItem.Content = string.Empty;
                this.jl.Items.Add(fourthItem);
                // All nine lists begin empty rather than null.
                this.gy = new List<string>();
                this.gz = new List<string>();
                this.ha = new List<string>();
                this.hb = new List<string>();
                this.hc = new List<string>();
                this.hd = new List<string>();
                this.he = new List<string>();
                this.hf = new List<string>();
                this.hg = new List<string>();
                // The last assignment replaces the culture's whole date format, so the mask ends
                // up with a two-digit day, abbreviated month and four-digit year.
                CultureInfo provider = new CultureInfo(CultureInfo.CurrentCulture.Name);
                provider.DateTimeFormat.ShortDatePattern = "dd-MMM-yyyy";
                DateTimeFormatInfo info1 = new DateTimeFormatInfo();
                info1.ShortDatePattern = "dd-MMM-yyyy";
                provider.DateTimeFormat = info1;
                this.js.MaskCulture = provider;
                // Runs after all four items exist, so the item tagged "-1" is selected.
                this.jl.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                // Logging instead of rethrowing means a failed step leaves the control partly set
                // up but still usable.
                this.RaiseOnLogger(this, "OrderControl : " + exception.Message + " : " + exception.StackTrace);
            }
        }

        private void B()
        {
        }

        /// <summary>
        /// Builds a fresh square-off message window owned by the application's main window,
        /// replacing any earlier one held in oSqaureMsg.
        /// </summary>
        private void C()
        {
            try
            {
                this.oSqaureMsg = new SqaureMsg();
                this.oSqaureMsg.Title = "Square Off";
                this.oSqaureMsg.Owner = Application.Current.MainWindow;
            }
            catch (Exception exception)
            {
                this.RaiseOnLogger(this, "SqaureMsg : " + ((exception != null) ? exception.ToString() : null));
            }
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            try
            {
                // Clearing first keeps only one merged theme dictionary, so earlier themes do not
                // linger under the new one.
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(themeData);
            }
            catch (Exception exception)
            {
                this.RaiseOnLogger(this, "ApplyTheme : " + ((exception != null) ? exception.ToString() : null));
            }
        }

        public long IncreDisQty
        {
            get
            {
                return this.increDisQty;
            }
            set
            {
                this.increDisQty = value;
                this.RaisePropertyChanged("Accepted the Incremental qty");
            }
        }
    }
}
