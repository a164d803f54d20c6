using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using System.Windows.Input;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;


namespace Pelralix.TradeTiger.Ignite
{
    /// <summary> This class is used to enter risk parameters for ignite. </summary>
    public partial class RiskPositionAnalyze : DependencyObject, INotifyPropertyChanged
    {
        #region Constructor
        /// <summary> Initializes a new instance of the Pelralix.TradeTiger.Ignite.RiskPositionAnalyze class. </summary>
        public RiskPositionAnalyze()
        {
            // Both commands take the owning window as their parameter, so the view must pass
            // itself as the command parameter for save and close to reach it.
            SaveCommand = new RelayCommand<Window>(btnSave_Clicked);
            CloseCommand = new RelayCommand<Window>(btnCancel_Clicked);
        }
        #endregion

        #region Methods
               
        #region Commands
        /// <summary> Clears the ignite dictionary. </summary>
        public void ClearIgniteDic()
        {
            // This clears the shared plan dictionary for every user of CmdIgnite, not just this
            // form, and then resets the bound fields.
            Pelralix.TradeTiger.Ignite.CmdIgnite.GetInstance().DicIgniteValues.Clear();
            CCBalance = 0;
            // TradingStyle becomes empty, so the Intraday-only recalculation in the property
            // callbacks stays off until a plan is loaded again.
            TradingStyle = string.Empty;
            RiskPerTradePercenrage = 0;
            RiskPerTradeRupees = 0;
            CapitalAllocation = 0;
        }

        /// <summary> Loads the data. </summary>
        /// <param name="planType"> Type of the plan. </param>
        /// <param name="userType"> Type of the user. </param>
        public void loadData(string planType, string userType)
        {
            try
            {
                RiskData riskData = null;
                this.IsReadOnlyText = false;
                this.SaveVisible = Visibility.Visible;
                // planName is kept because btnSave_Clicked looks the plan up again by this key
                // when saving.
                planName = planType;

                // An unknown plan type leaves every field as it was; only the read-only flag, the
                // save visibility and planName change.
                if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(planType))
                {
                    List<RiskData> lstRisk = CmdIgnite.GetInstance().DicIgniteValues[planType];
                    // With no user type the first entry of the plan is taken; otherwise the entry
                    // whose TradingStyle matches userType is used.
                    if (string.IsNullOrWhiteSpace(userType))
                    {
                        riskData = lstRisk.FirstOrDefault();
                    }
                    else
                    {
                        riskData = lstRisk.FirstOrDefault(riskdata => riskdata.TradingStyle == userType);
                    }

                    if (riskData == null)
                    {
                        this.RiskPerTradePercenrage = 0;
                        this.RiskPerTradeRupees = 0;
                        this.CapitalAllocation = 0;
                        this.BtnCaption = "Save";
                        return;
                    }

                    // TradingStyle is set before the balance and the risk values because the
                    // change callbacks only recalculate when it equals "Intraday".
                    this.TradingStyle = riskData.TradingStyle;
                    //set Cc balance from the plan row (the balance its record carries and Save writes back)
                    CCBalance = Constants.GetDouble(riskData.CCBalance);

                    // Entries that have never been saved as editable open with zeroed values
                    // instead of their stored ones.
                    if (riskData.IsEditable)
                    {
                        this.RiskPerTradePercenrage = Constants.GetDouble(riskData.RiskPerTradePercenrage);
                        this.RiskPerTradeRupees = Constants.GetDouble((riskData.RiskPerTradeRupees));
                        this.CapitalAllocation = Constants.GetDouble(Convert.ToString(riskData.CapitalAllocation));

                        this.BtnCaption = "Save";
                    }
                    else
                    {
                        this.RiskPerTradePercenrage = 0;
                        this.RiskPerTradeRupees = 0;
                        this.CapitalAllocation = 0;
                        this.BtnCaption = "Save";
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(null, ex);
            }
        }

        /// <summary> Loads the trade data. </summary>
        /// <param name="riskData"> Information describing the risk. </param>
        public void LoadTradeData(RiskData riskData)
        {
            if (riskData == null)
                return;
            // This view is display-only: the fields are read-only and the save button is hidden.
            this.IsReadOnlyText = true;
            this.SaveVisible = Visibility.Hidden;
            this.BtnCaption = "Save";
            this.TradingStyle = riskData.TradingStyle;
            CCBalance = Constants.GetDouble(riskData.CCBalance);
            this.RiskPerTradePercenrage = Constants.GetDouble(riskData.RiskPerTradePercenrage);
            this.RiskPerTradeRupees = Constants.GetDouble(Convert.ToString(riskData.RiskPerTradeRupees));
            this.CapitalAllocation = Constants.GetDouble(Convert.ToString(riskData.CapitalAllocation));
        }

        /// <summary> Btn save clicked. </summary>
        /// <param name="param"> The parameter. </param>
        public void btnSave_Clicked(Window param)
        {
            try
            {
                if (IsValidData(param))
                {
                    if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(planName))
                    {
                        // The entry is matched on TradingStyle, so the dialog must have been
                        // loaded with an existing entry; if none matches, dataValue is null, the
                        // assignment throws and the catch handler reports it.
                        RiskData dataValue = CmdIgnite.GetInstance().DicIgniteValues[planName].FirstOrDefault(item => item.TradingStyle == TradingStyle);

                        dataValue.CCBalance = _cCBalance.ToString();
                        dataValue.RiskPerTradePercenrage = Convert.ToString((this.RiskPerTradePercenrage));
                        dataValue.RiskPerTradeRupees = Convert.ToString((this.RiskPerTradeRupees));
                        dataValue.CapitalAllocation = Convert.ToDecimal((this.CapitalAllocation));
                        // Marking the entry editable lets later calls to loadData show the saved
                        // values instead of zeros.
                        dataValue.TradePlanEditable = true;
                        dataValue.IsEditable = true;
                    }
                    // Save runs even when planName is not in the dictionary, so it writes whatever
                    // the dictionary currently holds.
                    IgniteUtility.Reference.Serialize();

                    // The window closes with a true dialog result only after a successful save; a
                    // failed validation leaves it open.
                    WindowUtility.DialogResultClose(param, true);
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(null, ex);
            }
        }

        /// <summary> Validates the entered risk values. </summary>
        /// <param name="param"> The risk window. </param>
        /// <returns> True if the values are valid, false if not. </returns>
        private bool IsValidData(Window param)
        {
            // Focus is a bound dependency property; the view presumably moves keyboard focus to
            // the field named by this string.
            this.Focus = "RiskPerTradePercentage";
            // The window must be a RiskPositionAnalyzer, because the raw text of its boxes is read
            // to tell an empty box from a zero value.
            if (Convert.ToString(((RiskPositionAnalyzer)param).RiskPerTradePercenrage.Text) == string.Empty || this.RiskPerTradePercenrage < 0)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult status = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Incorrect value!", "Ignite", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                ((RiskPositionAnalyzer)param).RiskPerTradePercenrage.Text = "0";
                this.Focus = "RiskPertradeRupees";
                return false;
            }
            // An empty amount box or an empty capital box fails here with a message, so the
            // empty-capital check below never shows one.
            if (Convert.ToString(((RiskPositionAnalyzer)param).RiskPerTradeRupees.Text) == string.Empty || Convert.ToString(((RiskPositionAnalyzer)param).CapitalAllocation.Text) == string.Empty)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult status = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please enter correct value(s) in blank textbox(s).", "Ignite", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                this.Focus = "RiskPertradePercentage";
                return false;
            }

            if (Convert.ToString(((RiskPositionAnalyzer)param).CapitalAllocation.Text) == string.Empty)
            {
                this.Focus = "CapitalAllocationFocus";
                return false;
            }

            // Compares capital allocation with the risk amount in rupees, which must stay below
            // the capital.
            if (CapitalAllocation <= RiskPerTradeRupees)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult status = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Capital allocation is greater than Risk per Trade (Rs.)", "Ignite", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                this.Focus = "CapitalAllocationFocus";
                return false;
            }

            return true;
        }

        #endregion

        #region EventHandlers

        /// <summary> Handles the Clicked event of the btnCancel control. </summary>
        /// <param name="param"> The window to close. </param>
        public void btnCancel_Clicked(Window param)
        {
            try
            {
                // The three fields are set to 1 before closing; in Intraday mode each set also
                // fires the recalculation callbacks.
                this.RiskPerTradePercenrage = 1;
                this.CapitalAllocation = 1;
                this.RiskPerTradeRupees = 1;

                // The dialog result is set before Close is called.
                WindowUtility.DialogResultClose(param, false);
                WindowUtility.Close(param);
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(null, ex);
            }
        }

        /// <summary> Gets or sets the focus. </summary>
        /// <value> The focus. </value>
        public string Focus
        {
            get { return (string)GetValue(FocusProperty); }
            set { SetValue(FocusProperty, value); }
        }

        /// <summary> The focus property. </summary>
        public static readonly DependencyProperty FocusProperty =
            DependencyProperty.Register("Focus", // Property name
                typeof(string), // Property type...
                typeof(RiskPositionAnalyze), // ...and type of its owner
                new PropertyMetadata("RiskPerTradePercentage"));


        /// <summary> A wincow closing. </summary>
        /// <param name="obj"> The object to act on. </param>
        /// <returns> . </returns>
        public static string GetWincowClosing(DependencyObject obj)
        {
            return (string)obj.GetValue(WincowClosingProperty);
        }

        /// <summary> Gets or sets the Pelralix.TradeTiger.Ignite.RiskPositionAnalyze.WincowClosingProperty. </summary>
        /// <value> The wincow closing. </value>
        public static readonly DependencyProperty WincowClosingProperty =
            DependencyProperty.RegisterAttached("WincowClosing", typeof(string), typeof(RiskPositionAnalyze),
                new UIPropertyMetadata(null, ClosingPropertyChangedCallbackEvent));

        /// <summary> Sets the specified wincow. </summary>
        /// <param name="obj"> The object to act on. </param>
        /// <param name="value"> The value. </param>
        public static void SetWincowClosing(DependencyObject obj, string value)
        {
            obj.SetValue(WincowClosingProperty, value);
        }

        /// <summary> Callback, called when the closing property changed event is changed. </summary>
        /// <param name="d"> The dependency object. </param>
        /// <param name="e"> Dependency property changed event information. </param>
        private static void ClosingPropertyChangedCallbackEvent(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary> Wnd closing. </summary>
        /// <param name="sender"> Source of the event. </param>
        /// <param name="e"> Cancel event information. </param>
        private static void wnd_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary> Gets an activated. </summary>
        /// <param name="obj"> The object to act on. </param>
        /// <returns> . </returns>
        public static string GetActivated(DependencyObject obj)
        {
            return (string)obj.GetValue(ActivatedProperty);
        }

        /// <summary> The activated property. </summary>
        public static readonly DependencyProperty ActivatedProperty =
            DependencyProperty.RegisterAttached("Activated", typeof(string), typeof(RiskPositionAnalyzer),
                new UIPropertyMetadata(null, PropertyChangedCallbackEvent));

        /// <summary> Sets an activated. </summary>
        /// <param name="obj"> The object to act on. </param>
        /// <param name="value"> The value. </param>
        public static void SetActivated(DependencyObject obj, string value)
        {
            obj.SetValue(ActivatedProperty, value);
        }

        /// <summary> Callback, called when the property changed event is changed. </summary>
        /// <param name="d"> The dependency object. </param>
        /// <param name="e"> Dependency property changed event information. </param>
        private static void PropertyChangedCallbackEvent(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window wnd = d as Window;
            if (wnd != null)
            {
                // The handler is added and then removed again whenever the new value is not null,
                // so it stays attached only when the value is cleared to null.
                wnd.Activated += new EventHandler(wnd_Activated);
                if (e.NewValue != null)
                {
                    wnd.Activated -= new EventHandler(wnd_Activated);
                }
            }
        }

        /// <summary>
        /// Wnds the activated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void wnd_Activated(object sender, EventArgs e)
        {
            IInputElement element = FocusManager.GetFocusedElement((Window)sender);

        }

        /// <summary>
        /// Selecteds the text changed.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void SelectedTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = obj as TextBox;
            if (textBox != null)
            {
                // Handlers are attached only on the first non-null value, so changing the value
                // again never adds duplicates.
                if (e.OldValue == null)
                {
                    if (e.NewValue != null)
                    {
                        textBox.GotFocus += new RoutedEventHandler(tb_GotFocus);
                        textBox.KeyDown += new System.Windows.Input.KeyEventHandler(tb_KeyDown);
                    }
                }
            }
        }

        static void tb_KeyDown(object sender, KeyEventArgs e)
        {
            // Keystrokes in the attached boxes are passed through a number-only filter.
            Utility.NumericCheck(sender as TextBox, e);
        }

        /// <summary>
        /// Gets the selected text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static string GetSelectedText(DependencyObject obj)
        {
            return (string)obj.GetValue(SelectedTextProperty);
        }

        /// <summary>
        /// The selected text property.
        /// </summary>
        public static readonly DependencyProperty SelectedTextProperty =
            DependencyProperty.RegisterAttached("SelectedText", typeof(string), typeof(RiskPositionAnalyze),
                new UIPropertyMetadata(null, SelectedTextChanged));

        /// <summary>
        /// Sets the selected text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSelectedText(DependencyObject obj, string value)
        {
            obj.SetValue(SelectedTextProperty, value);
        }

        /// <summary>
        /// Tbs the got focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private static void tb_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Selecting all the text on focus lets a typed value replace the old one in a
                // single step.
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Tbs the selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private static void tb_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #endregion

        #region Property
        /// <summary>
        /// Gets or sets the risk per trade rupees.
        /// </summary>
        /// <value>
        /// The risk per trade rupees.
        /// </value>
        public double RiskPerTradeRupees
        {
            get { return (double)GetValue(RiskPerTradeRupeesProperty); }
            set { SetValue(RiskPerTradeRupeesProperty, value); }
        }

        /// <summary>
        /// The risk per trade rupees property.
        /// </summary>
        public static readonly DependencyProperty RiskPerTradeRupeesProperty =
                  DependencyProperty.Register("RiskPerTradeRupees", // Property name
                  typeof(double), // Property type...
                  typeof(RiskPositionAnalyze),// ...and type of its owner
                  new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, // default for property; source
                  new PropertyChangedCallback(RiskPerTradeRupees_Changed),
                  new CoerceValueCallback(RiskPerTradeRupeesToCoerceVal)), new ValidateValueCallback(RiskPerTradeRupeesPropertyVal));

        /// <summary>
        /// RPTRs the changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">Dependency property changed event information.</param>
        private static void RiskPerTradeRupees_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RiskPositionAnalyze humBugReports = d as RiskPositionAnalyze;
            if (humBugReports != null)
            {
                // Outside Intraday the amount and percentage are independent and nothing is
                // derived.
                if (humBugReports.TradingStyle == "Intraday")
                {
                    if (humBugReports.CCBalance > 0)
                    {
                        // Amount to percent: 500 rupees on a balance of 50,000 gives 500 * 100 /
                        // 50000 = 1.
                        humBugReports.RiskPerTradePercenrage = humBugReports.RiskPerTradeRupees * 100 / humBugReports.CCBalance;
                    }
                }
            }
        }
        /// <summary> Risk per trade rupees to coerce value. </summary>
        /// <param name="d"> The dependency object. </param>
        /// <param name="value"> The value. </param>
        /// <returns> An object. </returns>
        private static object RiskPerTradeRupeesToCoerceVal(DependencyObject d, object value)
        {
            double value_out;
            // Values that are not numbers or are negative are coerced to 0, so the amount never
            // goes below zero.
            if (double.TryParse(Convert.ToString(value), out value_out))
            {
                if (value_out >= 0)
                {
                    return value_out;
                }
            }
            return 0D;
        }

        /// <summary> Risk per trade rupees property validate. </summary>
        /// <param name="value"> The value. </param>
        /// <returns> True if it succeeds, false if it fails. </returns>
        private static bool RiskPerTradeRupeesPropertyVal(object value)
        {
            // This always returns true; validation never rejects a value here and coercion does
            // the work.
            double value_out;
            if (!double.TryParse(Convert.ToString(value), out value_out))
                return true;

            return true;
        }

        /// <summary>
        /// Gets or sets the risk per tradepercenrage.
        /// </summary>
        /// <value>
        /// The risk per tradepercenrage.
        /// </value>
        public double RiskPerTradePercenrage
        {
            get { return (double)GetValue(RiskPerTradePercenrageProperty); }
            set { SetValue(RiskPerTradePercenrageProperty, value); }
        }

        /// <summary>
        /// The risk per tradepercenrage property.
        /// </summary>
        public static readonly DependencyProperty RiskPerTradePercenrageProperty =
                  DependencyProperty.Register("RiskPerTradePercenrage", // Property name
                  typeof(double), // Property type...
                  typeof(RiskPositionAnalyze),// ...and type of its owner
                  new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, // default for property; source
                  new PropertyChangedCallback(RiskPerTradePercenrage_Changed),
                  new CoerceValueCallback(RiskPerTradePercenrageToCoerceVal)), new ValidateValueCallback(RiskPerTradePercenragePropertyVal));

        /// <summary>
        /// RPTPs the changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">Dependency property changed event information.</param>
        private static void RiskPerTradePercenrage_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RiskPositionAnalyze humBugReports = d as RiskPositionAnalyze;
            if (humBugReports != null)
            {
                if (humBugReports.TradingStyle == "Intraday")
                {
                    if (humBugReports.CCBalance > 0)
                    {
                        // Percent to amount: 1 percent of 50,000 gives 1 * 50000 / 100 = 500. This
                        // set fires the amount callback, which recomputes the same percentage;
                        // because the value does not change, the chain stops.
                        humBugReports.RiskPerTradeRupees = humBugReports.RiskPerTradePercenrage * humBugReports.CCBalance / 100;
                    }
                }
            }
        }
        /// <summary> Risk per trade percenrage to coerce value. </summary>
        /// <param name="d"> The dependency object. </param>
        /// <param name="value"> The value. </param>
        /// <returns> An object. </returns>
        private static object RiskPerTradePercenrageToCoerceVal(DependencyObject d, object value)
        {
            double value_out;
            // Unlike the amount, a negative percentage is kept; only values that are not numbers
            // become 0.
            if (double.TryParse(Convert.ToString(value), out value_out))
            {
                return value_out;
            }
            return 0D;
        }

        /// <summary> Risk per trade percenrage property validate. </summary>
        /// <param name="value"> The value. </param>
        /// <returns> True if it succeeds, false if it fails. </returns>
        private static bool RiskPerTradePercenragePropertyVal(object value)
        {
            double value_out;
            if (!double.TryParse(Convert.ToString(value), out value_out))
                return true;

            return true;
        }

        /// <summary>
        /// Gets or sets the capital allocation.
        /// </summary>
        /// <value>
        /// The capital allocation.
        /// </value>
        public double CapitalAllocation
        {
            get { return (double)GetValue(CapitalAllocationProperty); }
            set { SetValue(CapitalAllocationProperty, value); }
        }

        /// <summary>
        /// The capital allocation property.
        /// </summary>
        public static readonly DependencyProperty CapitalAllocationProperty =
                  DependencyProperty.Register("CapitalAllocation", // Property name
                  typeof(double), // Property type...
                  typeof(RiskPositionAnalyze),// ...and type of its owner
                  new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, // default for property; source
                  new PropertyChangedCallback(CapitalAllocation_Changed),
                  new CoerceValueCallback(CapitalAllocationToCoerceVal)), new ValidateValueCallback(CapitalAllocationPropertyVal));

        /// <summary>
        /// CAs the changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">Dependency property changed event information.</param>
        private static void CapitalAllocation_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RiskPositionAnalyze humBugReports = d as RiskPositionAnalyze;
            if (humBugReports != null)
            {
                if (humBugReports.TradingStyle == "Intraday")
                {
                    if (humBugReports.CCBalance > 0)
                    {
                        // A change in capital allocation only recalculates the amount from the
                        // current percentage; the capital value itself is not used.
                        humBugReports.RiskPerTradeRupees = humBugReports.RiskPerTradePercenrage * humBugReports.CCBalance / 100;
                        return;
                    }
                }
                // With no balance both risk values are cleared, whatever the trading style is.
                if (humBugReports.CCBalance == 0)
                {
                    humBugReports.RiskPerTradeRupees = 0;
                    humBugReports.RiskPerTradePercenrage = 0;
                }
            }
        }
        /// <summary> Capital allocation to coerce value. </summary>
        /// <param name="d"> The dependency object. </param>
        /// <param name="value"> The value. </param>
        /// <returns> An object. </returns>
        private static object CapitalAllocationToCoerceVal(DependencyObject d, object value)
        {
            double value_out;
            if (double.TryParse(Convert.ToString(value), out value_out))
            {
                if (value_out >= 0)
                {
                    return value_out;
                }
            }
            return 0D;
        }

        /// <summary> Capital allocation property validate. </summary>
        /// <param name="value"> The value. </param>
        /// <returns> True if it succeeds, false if it fails. </returns>
        private static bool CapitalAllocationPropertyVal(object value)
        {
            double value_out;
            // This is the only strict validator: a value that is not a number or is negative is
            // rejected, so SetValue throws instead of coercing.
            if (!double.TryParse(Convert.ToString(value), out value_out))
                return false;
            if (value_out >= 0)
                return true;
            return false;
        }
        #endregion
    }
#pragma warning restore 1591
}
