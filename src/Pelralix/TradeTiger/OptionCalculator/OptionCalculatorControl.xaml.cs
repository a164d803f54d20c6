/*
 * Computes Black-Scholes-Merton prices and Greeks for a call and a put on a dividend-paying share,
 * using six text inputs, and shows them as two rows in a list view. The Calculate button validates
 * the inputs and then runs CalCall and CalPut. Each of those re-reads the text boxes, writes the
 * shared numeric fields, rounds its results and appends a row to OptionCalResult. LoadValues fills
 * the inputs and runs the same pair without validation. Cal_S and Cal_N supply the normal
 * distribution, and caught exceptions go out through OnLogger.
 */
namespace Pelralix.TradeTiger.OptionCalculator
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Pelralix.TradeTiger.CustomMessageBox;

    public partial class OptionCalculatorControl : UserControl
    {
        /// <summary>
        /// Signature of OnClose, which the close button handler raises with no arguments.
        /// </summary>
        public delegate void OnCloseHandler();

        /// <summary>
        /// Signature of OnLogger; data carries the full exception text from any caught failure.
        /// </summary>
        public delegate void OnLoggerHanlder(object sender, string data);

        #region Class Variables

        /// <summary>
        /// d1 and d2 are shared by CalCall, CalPut and the click handler, and each one overwrites
        /// them; after a Calculate click they hold the values last set in btnCalculate_Click.
        /// </summary>
        private double d1;

        private double d2;

        /// <summary>
        /// Time to expiry in years (days divided by 365), set from the text box by every
        /// calculation method.
        /// </summary>
        private double dDaystoExp;

        private double dDidendenc;

        /// <summary>
        /// Inside CalCall and CalPut this holds the continuously compounded rate ln(1 + r); in
        /// btnCalculate_Click it holds the plain r = percent / 100.
        /// </summary>
        private double dInterest;

        private double dStockPrice;

        private double dStrikePrice;

        private double dVolatile;

        /// <summary>
        /// N(d1) and N(d2) from whichever method ran last; after Calculate that is CalPut, and the
        /// click handler reads them for finalvalue1 and finalvalue2.
        /// </summary>
        private double nD1;

        private double nD2;

        /// <summary>
        /// Rows bound to the list view: cleared before each run, then the call row and the put row
        /// are appended in that order.
        /// </summary>
        public List<OptionCalcItem> OptionCalResult = new List<OptionCalcItem>();

        public double finalvalue1;

        public double finalvalue2;

        /// <summary>
        /// Scratch results for the row being built; CalCall and CalPut each overwrite all six
        /// before adding their row, and CalCall's theta reuses vDelta.
        /// </summary>
        private double vDelta;

        private double vGamma;

        private double vRho;

        private double vTheta;

        private double vValue;

        private double vVega;

        #endregion Class Variables

        #region Constructor.

        public OptionCalculatorControl()
        {
            this.InitializeComponent();
            this.Cursor = Cursors.Arrow;
            // Drops the default right-click edit menu from each input box.
            this.txtStockPrice.ContextMenu = null;
            this.txtAnnualInterest.ContextMenu = null;
            this.txtAnnualInterest.ContextMenu = null;
            this.txtDaysToExpiration.ContextMenu = null;
            this.txtDividentYield.ContextMenu = null;
            this.txtStrikePrice.ContextMenu = null;
            this.txtVolatility.ContextMenu = null;
        }

        #endregion Constructor.

        #region Events.

        public event OptionCalculatorControl.OnCloseHandler OnClose;

        public event OptionCalculatorControl.OnLoggerHanlder OnLogger;

        #endregion Events.

        #region Private Methods.

        /// <summary>
        /// Passes a message to the OnLogger subscriber; with none attached the message is dropped.
        /// </summary>
        private void LogEvent(string sMsg)
        {
            if (this.OnLogger != null)
            {
                this.OnLogger(this, sMsg);
            }
        }

        /// <summary>
        /// Checks the inputs in screen order and stops at the first bad one with an error box,
        /// moving focus to that box; only when all pass does it compute and report.
        /// </summary>
        private void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.OptionCalResult.Clear();
                if (this.txtStockPrice.Text.Length == 0 || this.txtStockPrice.Text.Trim() == "0")
                {
                    CustomMessageBox.Show(Resource.E000, Global.Constants.AppName, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.First);
                    this.txtStockPrice.Focus();
                    return;
                }

                if (this.txtStrikePrice.Text.Length == 0 || this.txtStrikePrice.Text.Trim() == "0")
                {
                    CustomMessageBox.Show(Resource.E002, Global.Constants.AppName, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.First);
                    this.txtStrikePrice.Focus();
                    return;
                }

                if (this.txtDaysToExpiration.Text.Length == 0 || this.txtDaysToExpiration.Text.Trim() == "0")
                {
                    CustomMessageBox.Show(Resource.E004, Global.Constants.AppName, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.First);
                    this.txtDaysToExpiration.Focus();
                    return;
                }

                // Interest and dividend yield are only checked for blank, so zero is accepted for
                // both.
                if (this.txtAnnualInterest.Text.Length == 0)
                {
                    CustomMessageBox.Show(Resource.E005, Global.Constants.AppName, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.First);
                    this.txtAnnualInterest.Focus();
                    return;
                }

                // Volatility must also parse as a double; TryParse writes dVolatile, which the
                // percent conversion below overwrites.
                if (this.txtVolatility.Text.Length == 0 || this.txtVolatility.Text.Trim() == "0" || !double.TryParse(this.txtVolatility.Text, out this.dVolatile))
                {
                    CustomMessageBox.Show(Resource.E006, Global.Constants.AppName, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.First);
                    this.txtVolatility.Focus();
                    return;
                }

                if (this.txtDividentYield.Text.Length == 0)
                {
                    CustomMessageBox.Show(Resource.E007, Global.Constants.AppName, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.SetButtonFocus.First);
                    this.txtDividentYield.Focus();
                    return;
                }

                // --- Start to calculate.------------
                this.dStockPrice = Convert.ToDouble(this.txtStockPrice.Text);
                this.dStrikePrice = Convert.ToDouble(this.txtStrikePrice.Text);

                if (this.txtDaysToExpiration.Text == "0")
                {
                    this.dDaystoExp = 0;
                }
                else
                {
                    // Days become years: 73 days gives 73 / 365 = 0.2.
                    this.dDaystoExp = Convert.ToDouble(this.txtDaysToExpiration.Text) / 365;
                }

                // Percent inputs become fractions, e.g. a volatility of 25 gives 0.25; CalCall and
                // CalPut recompute these from the text boxes themselves.
                this.dVolatile = Convert.ToDouble(this.txtVolatility.Text) / 100;
                this.dInterest = Convert.ToDouble(this.txtAnnualInterest.Text) / 100;
                this.dDidendenc = Convert.ToDouble(this.txtDividentYield.Text) / 100;
                // CalCall runs before CalPut, so the list shows the call row first; each catches
                // its own exceptions, so a failure in one does not stop the other.
                this.CalCall();
                this.CalPut();

                // Overwrites d1 and d2 using the plain rate set above and no dividend term, which
                // differs from the d1 and d2 used inside CalCall and CalPut.
                this.d1 = (Math.Log(this.dStockPrice / this.dStrikePrice) + (this.dInterest + (Math.Pow(this.dVolatile, 2) / 2)) * this.dDaystoExp) / (this.dVolatile * Math.Pow(this.dDaystoExp, 0.5));
                this.d2 = (Math.Log(this.dStockPrice / this.dStrikePrice) + (this.dInterest - (Math.Pow(this.dVolatile, 2) / 2)) * this.dDaystoExp) / (this.dVolatile * Math.Pow(this.dDaystoExp, 0.5));
                // finalvalue1 and finalvalue2 combine these public fields with the nD1 and nD2
                // left by CalPut, which came from CalPut's own d1 and d2.
                this.finalvalue1 = (this.dStockPrice * this.nD1) - (this.dStrikePrice * Math.Exp(-(this.dInterest * this.dDaystoExp)) * this.nD2);
                this.finalvalue2 = (this.dStrikePrice * Math.Exp(-(this.dInterest * this.dDaystoExp)) * (1 - this.nD2)) - (this.dStockPrice * (1 - this.nD1));
                // Sends the raw text of five inputs (the strike price is not among them) to the
                // activity tracker; this happens only on a button click, not from LoadValues.
                Global.UAT.UATOptionCalc_Data cntupd = new Global.UAT.UATOptionCalc_Data();
                cntupd.Volatility = this.txtVolatility.Text;
                cntupd.AnnualInterest = this.txtAnnualInterest.Text;
                cntupd.DividentYield = this.txtDividentYield.Text;
                cntupd.DaysToExpire = this.txtDaysToExpiration.Text;
                cntupd.StockPrice = this.txtStockPrice.Text;
                Global.UAT.UserActivityTracking.SendToServer(cntupd);
            }
            catch (Exception ex)
            {
                this.LogEvent(ex.ToString());
            }
        }

        /// <summary>
        /// Reads all six text boxes itself, so it works without the click handler's parsing, which
        /// LoadValues relies on. It then computes the dividend-adjusted call value and Greeks and
        /// appends one rounded row.
        /// </summary>
        private void CalCall()
        {
            try
            {
                double x = 0;
                double x1 = 0;
                double x2 = 0;
                this.dStockPrice = Convert.ToDouble(this.txtStockPrice.Text);
                this.dStrikePrice = Convert.ToDouble(this.txtStrikePrice.Text);
                if (this.txtDaysToExpiration.Text == "0")
                {
                    this.dDaystoExp = 0;
                }
                else
                {
                    this.dDaystoExp = Convert.ToDouble(this.txtDaysToExpiration.Text) / 365;
                }

                this.dVolatile = Convert.ToDouble(this.txtVolatility.Text) / 100;
                // The annual percent becomes a continuously compounded rate: 10 gives ln(1.10) ≈
                // 0.0953.
                this.dInterest = Math.Log(1 + (Convert.ToDouble(this.txtAnnualInterest.Text) / 100));
                this.dDidendenc = Convert.ToDouble(this.txtDividentYield.Text) / 100;
                // x = ln(S/K), x1 = σ² and x2 = √T feed d1 = (x + (r − q + σ²/2)T)/(σ√T) and d2 =
                // d1 − σ√T; with S = 100, K = 100, r = 0.0953, q = 0, σ = 0.2 and T = 1, d1 ≈
                // 0.5765 and d2 ≈ 0.3765.
                x = Math.Log(this.dStockPrice / this.dStrikePrice);
                x1 = Math.Pow(this.dVolatile, 2);
                x2 = Math.Pow(this.dDaystoExp, 0.5);
                this.d1 = (x + ((this.dInterest - this.dDidendenc) + (x1 / 2)) * this.dDaystoExp) / (this.dVolatile * x2);
                this.d2 = (x + ((this.dInterest - this.dDidendenc) - (x1 / 2)) * this.dDaystoExp) / (this.dVolatile * x2);
                this.nD1 = Cal_N(this.d1);
                this.nD2 = Cal_N(this.d2);
                // Call value S·e^(−qT)·N(d1) − K·e^(−rT)·N(d2); with the numbers above, N(d1) ≈
                // 0.7179 and N(d2) ≈ 0.6467, giving about 71.79 − 90.91 × 0.6467 ≈ 12.99.
                this.vValue = (this.dStockPrice * Math.Exp(-1 * this.dDidendenc * this.dDaystoExp) * this.nD1) - (this.dStrikePrice * Math.Exp(-1 * this.dInterest * this.dDaystoExp) * this.nD2);
                this.vDelta = Math.Exp(-1 * this.dDidendenc * this.dDaystoExp) * this.nD1;
                // Theta is divided by 365 to give a change per calendar day; its middle term
                // reuses vDelta, which already includes e^(−qT).
                this.vTheta = ((-1 * (this.dStockPrice * (1 / Math.Sqrt((2 * Math.PI)) * Math.Exp(-1 * Math.Pow(this.d1, 2) / 2)) * this.dVolatile * Math.Exp(-1 * this.dDaystoExp * this.dDidendenc) / (2 * Math.Sqrt(this.dDaystoExp)))) + (this.dDidendenc * this.dStockPrice * this.vDelta) - (this.dInterest * this.dStrikePrice * Math.Exp(-1 * this.dInterest * this.dDaystoExp) * this.nD2)) / 365;
                // Gamma and vega share the standard normal density φ(d1) = e^(−d1²/2)/√(2π); vega
                // is divided by 100 so it reads per one volatility point.
                this.vGamma = (1 / Math.Sqrt((2 * Math.PI)) * Math.Exp(-1 * Math.Pow(this.d1, 2) / 2) * Math.Exp(-1 * this.dDaystoExp * this.dDidendenc)) / (this.dStockPrice * this.dVolatile * Math.Sqrt(this.dDaystoExp));
                this.vVega = (1 / Math.Sqrt((2 * Math.PI)) * Math.Exp(-1 * Math.Pow(this.d1, 2) / 2) * Math.Exp(-1 * this.dDaystoExp * this.dDidendenc) * this.dStockPrice * Math.Sqrt(this.dDaystoExp)) / 100;
                // Rho is likewise scaled per one percentage point of rate.
                this.vRho = this.dStrikePrice * this.dDaystoExp * Math.Exp(-1 * this.dInterest * this.dDaystoExp) * this.nD2 / 100;
                OptionCalcItem objcall = new OptionCalcItem();
                objcall.OptType = Resource.Calltype;
                // Each figure is formatted to two decimals with group separators and parsed back
                // under the current culture, so 1234.567 is stored as 1234.57.
                objcall.OptValue = Convert.ToDouble(this.vValue.ToString("#,###,###,##0.00"));
                objcall.Delta = Convert.ToDouble(this.vDelta.ToString("#,###,###,##0.00"));
                objcall.Theta = Convert.ToDouble(this.vTheta.ToString("#,###,###,##0.00"));
                objcall.Gamma = Convert.ToDouble(this.vGamma.ToString("#,###,###,##0.00"));
                objcall.Vega = Convert.ToDouble(this.vVega.ToString("#,###,###,##0.00"));
                objcall.Rho = Convert.ToDouble(this.vRho.ToString("#,###,###,##0.00"));
                this.OptionCalResult.Add(objcall);
                // Setting ItemsSource to null first makes the list view rebuild from the List,
                // which raises no change notifications of its own.
                this.lvOptionCalculator.ItemsSource = null;
                this.lvOptionCalculator.ItemsSource = this.OptionCalResult;
            }
            catch (Exception ex)
            {
                this.LogEvent(ex.ToString());
            }
        }

        /// <summary>
        /// Parses the inputs and computes d1 and d2 the same way CalCall does, then builds the put
        /// row from N(−d1) and N(−d2).
        /// </summary>
        private void CalPut()
        {
            try
            {
                this.dStockPrice = Convert.ToDouble(this.txtStockPrice.Text);
                this.dStrikePrice = Convert.ToDouble(this.txtStrikePrice.Text);
                double x = 0;
                double x1 = 0;
                double x2 = 0;
                if (this.txtDaysToExpiration.Text == "0")
                {
                    this.dDaystoExp = 0; 
                }
                else
                {
                    this.dDaystoExp = Convert.ToDouble(this.txtDaysToExpiration.Text) / 365;
                }

                this.dVolatile = Convert.ToDouble(this.txtVolatility.Text) / 100;
                this.dInterest = Math.Log(1 + (Convert.ToDouble(this.txtAnnualInterest.Text) / 100));
                this.dDidendenc = Convert.ToDouble(this.txtDividentYield.Text) / 100;
                x = Math.Log(this.dStockPrice / this.dStrikePrice);
                x1 = Math.Pow(this.dVolatile, 2);
                x2 = Math.Pow(this.dDaystoExp, 0.5);
                this.d1 = (x + ((this.dInterest - this.dDidendenc) + (x1 / 2)) * this.dDaystoExp) / (this.dVolatile * x2);
                this.d2 = (x + ((this.dInterest - this.dDidendenc) - (x1 / 2)) * this.dDaystoExp) / (this.dVolatile * x2);
                this.nD1 = Cal_N(this.d1);
                this.nD2 = Cal_N(this.d2);
                // d1dash is the dividend-discounted share term S·e^(−qT)·N(−d1); d2dash is N(−d2)
                // alone, which the value line multiplies by K and the discount factor cnt.
                double d1dash = this.dStockPrice * Math.Exp(-1 * this.dDidendenc * this.dDaystoExp) * Cal_N(-this.d1);
                double d2dash = Cal_N(-this.d2);
                double cnt = Math.Exp(-(this.dInterest * this.dDaystoExp));
                // Put value: K*e^(-rT)*N(-d2) - S*e^(-qT)*N(-d1). As for the call, the share
                // price carries the dividend discount.
                this.vValue = (this.dStrikePrice * cnt * d2dash) - d1dash;
                // Put delta e^(−qT)(N(d1) − 1) stays between −e^(−qT) and 0.
                this.vDelta = Math.Exp(-(this.dDidendenc * this.dDaystoExp)) * (this.nD1 - 1);
                // Put theta per day: the dividend term is subtracted and the rate term added, the
                // reverse of the call; the d1 and d2 here are the same fields.
                this.vTheta = (-1 * ((this.dStockPrice * (1 / Math.Sqrt((2 * Math.PI)) * Math.Exp(-1 * (Math.Pow(d1, 2) / 2))) * this.dVolatile * Math.Exp(-this.dDaystoExp * this.dDidendenc)) / (2 * Math.Sqrt(this.dDaystoExp))) - (this.dDidendenc * this.dStockPrice * Cal_N(-1 * d1) * Math.Exp(-1 * this.dDaystoExp * this.dDidendenc)) + (this.dInterest * this.dStrikePrice * Math.Exp(-1 * this.dInterest * this.dDaystoExp) * Cal_N(-1 * d2))) / 365;
                // Gamma and vega are computed exactly as for the call.
                this.vGamma = (1 / Math.Sqrt((2 * Math.PI)) * Math.Exp(-1 * Math.Pow(this.d1, 2) / 2) * Math.Exp(-1 * this.dDaystoExp * this.dDidendenc)) / (this.dStockPrice * this.dVolatile * Math.Sqrt(this.dDaystoExp));
                this.vVega = (1 / Math.Sqrt((2 * Math.PI)) * Math.Exp(-1 * Math.Pow(this.d1, 2) / 2) * Math.Exp(-1 * this.dDaystoExp * this.dDidendenc) * this.dStockPrice * Math.Sqrt(this.dDaystoExp)) / 100;
                // Put rho uses N(−d2), so it is negative, and it is scaled per one percentage
                // point.
                this.vRho = -1 * this.dStrikePrice * this.dDaystoExp * Math.Exp(-1 * this.dInterest * this.dDaystoExp) * Cal_N(-1 * this.d2) / 100;
                OptionCalcItem objcall = new OptionCalcItem();
                objcall.OptType = Resource.Puttype;
                objcall.OptValue = Convert.ToDouble(this.vValue.ToString("#,###,###,##0.00"));
                objcall.Delta = Convert.ToDouble(this.vDelta.ToString("#,###,###,##0.00"));
                objcall.Theta = Convert.ToDouble(this.vTheta.ToString("#,###,###,##0.00"));
                objcall.Gamma = Convert.ToDouble(this.vGamma.ToString("#,###,###,##0.00"));
                objcall.Vega = Convert.ToDouble(this.vVega.ToString("#,###,###,##0.00"));
                objcall.Rho = Convert.ToDouble(this.vRho.ToString("#,###,###,##0.00"));
                this.OptionCalResult.Add(objcall);
                this.lvOptionCalculator.ItemsSource = null;
                this.lvOptionCalculator.ItemsSource = this.OptionCalResult;
            }
            catch (Exception ex)
            {
                this.LogEvent(ex.ToString());
            }
        }

        /// <summary>
        /// Cumulative normal probability taken as Cal_S(x) − Cal_S(−99); Cal_S clamps −99 to 0, so
        /// the result equals Cal_S(x). Any exception yields 0.
        /// </summary>
        private static double Cal_N(double x)
        {
            try
            {
                double lower = -99;
                return Cal_S(x) - Cal_S(lower);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion Private Methods.

        #region User Action Methods.

        /// <summary>
        /// Empties every input and the result list and unbinds the list view; the computed fields
        /// keep their last values.
        /// </summary>
        public void ClearValues()
        {
            this.txtStockPrice.Text = string.Empty;
            this.txtStrikePrice.Text = string.Empty;
            this.txtDaysToExpiration.Text = string.Empty;
            this.txtAnnualInterest.Text = string.Empty;
            this.txtVolatility.Text = string.Empty;
            this.txtDividentYield.Text = string.Empty;
            this.OptionCalResult.Clear();
            this.lvOptionCalculator.ItemsSource = null;
        }

        /// <summary>
        /// Standard normal CDF by the series Φ(x) = 0.5 + (1/√(2π))·Σ (−1)^m x^(2m+1) /
        /// ((2m+1)·2^m·m!), where 0.3989422804 is 1/√(2π) and i holds m!.
        /// </summary>
        private static double Cal_S(double x)
        {
            try
            {
                // Beyond ±6.5 the series is skipped and the result is fixed at 0 or 1.
                if (x < -6.5)
                {
                    return 0;
                }

                if (x > 6.5)
                {
                    return 1;
                }

                double i = 1;
                double g = 0;
                double q;
                q = 1;
                int m = 0;
                // Terms are added until one is no larger than e^(−23) ≈ 1.03e−10 in size; at x = 0
                // the first term is already 0, so the loop runs once and the result is 0.5.
                while (Math.Abs(q) > Math.Exp(-23))
                {
                    q = 0.3989422804 * Math.Pow(-1, m) * Math.Pow(x, m) / (2 * m + 1) / Math.Pow(2, m) * Math.Pow(x, m + 1) / i;
                    g = g + q;
                    m = m + 1;
                    // Multiplying by the new m keeps i equal to m! for the next term: 1, 1, 2, 6,
                    // 24, and so on.
                    i = i * m;
                }

                g = g + 0.5;
                // Results under 1e−10 are set to 0.
                if (g < 0.0000000001)
                {
                    g = 0;
                }

                return g;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Fills price, strike and days from the caller and the other three inputs from Resource
        /// defaults, then runs CalCall and CalPut directly, with no validation and no activity
        /// report. Non-numeric text ends in each method's catch with a log entry.
        /// </summary>
        public void LoadValues(string StockPrice, string StrikePrice, string DaysToExpire)
        {
            try
            {
                this.txtStockPrice.Text = StockPrice;
                this.txtStrikePrice.Text = StrikePrice;
                this.txtDaysToExpiration.Text = DaysToExpire;
                this.txtAnnualInterest.Text = Resource.DefInterest;
                this.txtVolatility.Text = Resource.DefVolatility;
                this.txtDividentYield.Text = Resource.DefDidend;
                this.OptionCalResult.Clear();
                this.CalCall();
                this.CalPut();
            }
            catch (Exception ex)
            {
                this.LogEvent(ex.ToString());
            }
        }

        /// <summary>
        /// Raises OnClose if anyone has subscribed; the control does not hide or dispose itself
        /// here.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnClose != null)
            {
                this.OnClose();
            }
        }

        #endregion User Action Methods.

        /// <summary>
        /// Clears all merged dictionaries before adding the given one, so a previous theme is
        /// removed before the new one applies.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            UserControl control = (UserControl)this;
            control.Resources.MergedDictionaries.Clear();
            control.Resources.MergedDictionaries.Add(themeData);
        }

        #region Event Handlers.

        /// <summary>
        /// Each key handler passes the box's text, caret and selection length to AppFormat with an
        /// allowed range: 0–100 for the percentage inputs and 0–9999999 for the prices.
        /// </summary>
        private void txtDividentYield_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            AppFormat.NumericOnly(this.txtDividentYield.Text, this.txtDividentYield.CaretIndex, this.txtDividentYield.SelectionLength, e, 0, 100);
        }

        private void txtVolatility_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtAnnualInterest_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            AppFormat.NumericOnly(this.txtAnnualInterest.Text, this.txtAnnualInterest.CaretIndex, this.txtAnnualInterest.SelectionLength, e, 0, 100);
        }

        private void txtDaysToExpiration_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Days use NumericOnlyDT, which takes no selection length, with a range of 0 to 1825.
            AppFormat.NumericOnlyDT(this.txtDaysToExpiration.Text, this.txtDaysToExpiration.CaretIndex, e, 0, 1825);
        }

        private void txtStrikePrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            AppFormat.NumericOnly(this.txtStrikePrice.Text, this.txtStrikePrice.CaretIndex, this.txtStrikePrice.SelectionLength, e, 0, 9999999);
        }

        private void txtStockPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            AppFormat.NumericOnly(this.txtStockPrice.Text, this.txtStockPrice.CaretIndex, this.txtStockPrice.SelectionLength, e, 0, 9999999);
        }

        private void lvOptionCalculator_Drop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Shared focus handler; the as-cast skips senders that are not text boxes.
        /// </summary>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            var targetTexbox = sender as TextBox;
            if (targetTexbox != null)
            {
                AppFormat.SetFocusForTextbox(targetTexbox);
            }
        }

        #endregion Event Handlers.
    }
}
