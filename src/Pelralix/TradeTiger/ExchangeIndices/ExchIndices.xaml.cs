/*
 * Shows a market index panel with index values and exchange status text, and recolors its labels
 * by the sign of the change figure. Index data enters through SetIdxNameValue, which rebinds the
 * grid on the UI thread and then reruns the sign-based coloring. Status strings enter through
 * UpdateEQMarketStatus, which sets text, text color and a shared status image. ApplyForeColor
 * swaps the neutral brush while leaving labels in the down color untouched. Errors are caught per
 * method and passed to the global logger or to the OnLogger event.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    public partial class ExchIndices : UserControl
    {
        public delegate void OnLoggerHandler(object sender,string s);

        private string _indexName;

        /// <summary>
        /// Pack URIs for the two status images chosen in tbStatus_TextInput.
        /// </summary>
        private string _redStatus = "TradeTiger;component/ExchangeIndices/Status_Red.png";

        private string _greenStatus = "TradeTiger;component/ExchangeIndices/Status_Green.png";

        /// <summary>
        /// Neutral label brush; starts white and is replaced by ApplyForeColor.
        /// </summary>
        private Brush _defaultFore = Brushes.White;

        /// <summary>
        /// Brush for a negative change; ApplyForeColor uses it to recognise labels it must not
        /// recolor.
        /// </summary>
        private Brush _upDownForeColor = PriceInfo.DownMove;

        public event OnLoggerHandler OnLogger;

        public string IndexName
        {
            get
            {
                return _indexName;
            }
            set
            {
                _indexName = value;
            }
        }
        /// <summary>
        /// InitializeComponent failures are logged rather than thrown, so the control is still
        /// created.
        /// </summary>
        public ExchIndices()
        {
            try
            {
                InitializeComponent();
                // Fills the panel with placeholder values before any real data arrives.
                InitialIndexValue();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogger(this, ex.ToString());
            }
        }
        public void InitialIndexValue()
        {
            try
            {
                ExchIndices exchIndices = this;
                MarketIndex index = new MarketIndex
                {
                    Open = "-",
                    Close = 0f,
                    Last = "-",
                    Low = 0f
                };
                exchIndices.SetIdxNameValue(index);
                // "-" never matches the Open status, so both exchange labels start with the
                // non-Open color and image.
                UpdateEQMarketStatus("-");
                UpdateFOMarketStatus("-");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogger(this, ex.Message + ex.StackTrace);
            }
        }
        public void SetIdxNameValue(MarketIndex index)
        {
            try
            {
                // Calls from a non-UI thread are queued with BeginInvoke and return before the
                // update runs, so exceptions inside the lambda escape this catch.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    MarketIndex index1 = index;

                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        // Clearing DataContext first forces bindings to refresh even when the same
                        // MarketIndex instance is passed again, since assigning an unchanged value
                        // raises no change notice.
                        grdIndexValues.DataContext = null;
                        grdIndexValues.DataContext = index1;
                        // Reapplies the sign-based coloring once the new data is bound.
                        tbPoints_TextInput(null, null);
                    }));
                }
                else
                {
                    grdIndexValues.DataContext = null;
                    grdIndexValues.DataContext = index;
                    tbPoints_TextInput(null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogger(this, ex.Message + ex.StackTrace);
            }
        }
        public void UpdateEQMarketStatus(string marketStatus)
        {
            try
            {
                // Both exchanges get the same status text.
                txtNSE_Status.Text = marketStatus;
                txtBSE_Status.Text = marketStatus;
                tbStatus_TextInput(txtNSE_Status, null);
                // Each call replaces the shared imgMarketStatus source, so the last call decides
                // the image; with identical text the outcome is the same.
                tbStatus_TextInput(txtBSE_Status, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogger(this, ex.Message);
            }
        }

        public void UpdateFOMarketStatus(string marketStatus)
        {
            try
            {
                // Only the text changes here; no coloring is applied.
                StatusOfFO.Text = marketStatus;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogger(this, ex.Message);
            }
        }
        /// <summary>
        /// Uses the down brush when the change text converts to a negative decimal, otherwise the
        /// neutral brush; for example "-0.45" gives the down brush and "0.30" the neutral one. All
        /// four change labels share the chosen brush.
        /// </summary>
        private void tbPoints_TextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                Brush foreground = (Brush)null;
                if (Utility.ToDecimal(tbLastUDPerSign.Text) < 0M)
                {
                    foreground = _upDownForeColor;
                }
                else
                {
                    foreground = _defaultFore;
                }
                tbPoints.Foreground = foreground;
                tbPrctValue.Foreground = foreground;
                tbLastUDPerSign.Foreground = foreground;
                lblDux.Foreground = foreground;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogger(this, ex.Message);
            }
        }
        private void tbFOStatus_TextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                TextBlock textBlock = (TextBlock)sender;
                // Open status text gets the unchanged-price brush, anything else white.
                if (textBlock.Text == Constants.Status.Open.ToString())
                {
                    textBlock.Foreground = PriceInfo.UnChange;
                }
                else
                {
                    textBlock.Foreground = Brushes.White;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger("Error in ExchIndices: " + ex.Message + ex.StackTrace);
            }
        }
        private void tbStatus_TextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                TextBlock textBlock = (TextBlock)sender;
                BitmapImage bitmapImage = new BitmapImage();
                // The same Open test chooses both the text color and which of the two images is
                // loaded.
                if (textBlock.Text == Constants.Status.Open.ToString())
                {
                    textBlock.Foreground = PriceInfo.UnChange;
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri(this._redStatus);
                    bitmapImage.EndInit();
                }
                else
                {
                    textBlock.Foreground = Brushes.White;
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri(this._greenStatus);
                    bitmapImage.EndInit();
                }
                imgMarketStatus.Source = (ImageSource)bitmapImage;
                imgMarketStatus.Margin = new Thickness(0.0, 0.0, 1.0, 2.0);
            }
            catch (Exception ex)
            {
                RaiseOnLogger("Error in ExchIndices: " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void RaiseOnLogger(string msg)
        {
            if (OnLogger != null)
            {
                this.OnLogger((object)this, msg);
            }
        }
        /// <summary>
        /// Stores the new neutral brush, then applies it only to labels not currently showing the
        /// down brush, so a negative move keeps its color until the next tbPoints_TextInput. The
        /// comparison is by reference, so only the exact _upDownForeColor instance is skipped.
        /// </summary>
        public void ApplyForeColor(Brush brush)
        {
            try
            {
                _defaultFore = brush;
                if (tbPoints.Foreground != _upDownForeColor)
                {
                    tbPoints.Foreground = _defaultFore;
                }
                if (tbPrctValue.Foreground != _upDownForeColor)
                {
                    tbPrctValue.Foreground = _defaultFore;
                }
                if (tbLastUDPerSign.Foreground != _upDownForeColor)
                {
                    tbLastUDPerSign.Foreground = _defaultFore;
                }
                if (lblDux.Foreground != _upDownForeColor)
                {
                    lblDux.Foreground = _defaultFore;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLogger(this, ex.ToString());
            }
        }
    }
}
