/*
 * A WPF user control that shows one market index. It colours the index's point and change text
 * blocks by the value's sign and shows one of two images for market status. InitialIndexValue
 * binds placeholder data. SetIdxNameValue takes each live MarketIndex from any thread, rebinds it
 * on the UI thread and then recolours. ApplyForeColor swaps the brush used for non-negative values
 * but leaves blocks painted with the negative colour alone. Most failures go to the rolling
 * logger; status-image failures go to OnLogger subscribers instead.
 */
using Pelralix.TradeTiger.Tools;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.ExchangeIndices
{
    using Logger = Pelralix.TradeTiger.Global.IPLogger;

    /// <summary>
    /// Interaction logic for CURRIndices.xaml
    /// </summary>
    public partial class CURRIndices : UserControl
    {
        /// <summary>
        /// Loads the XAML elements, then applies the current language's translations; a failure in
        /// either is logged with its stack trace rather than thrown.
        /// </summary>
        public CURRIndices()
        {
            try
            {
                this.InitializeComponent();
                LangTranslator.LanguageChanged(this);
            }
            catch (Exception ex)
            {
                Logger.LogRollingData(GeneralEvents.Reference,this,ex.StackTrace); 
            }
        }

        string indexName;

        /// <summary>
        /// UpdateMarketStatus passes these strings to new Uri: the first for open status, the
        /// second for any other status.
        /// </summary>
        String _indexName = "Label.ToolTip.1.25",
             _marketStatus = "ucDisable.ImageTooltip.1";

        /// <summary>
        /// Foreground paints non-negative values and is replaced by ApplyForeColor. ChangeColor
        /// paints negative values and also marks the blocks ApplyForeColor must not repaint.
        /// </summary>
        Brush Foreground = IndicesHelper.decreaseBrush, ChangeColor = IndicesHelper.lockBrush;

        /// <summary>
        /// This Name the index for customization.
        /// </summary>
        public string IndexName
        {
            get
            {
                return indexName;
            }
            set
            {
                indexName = value;
            }
        }
        public delegate void OnLoggerHandler(object sender, string s);

        /// <summary>
        /// Carries text messages about UpdateMarketStatus failures to subscribers.
        /// </summary>
        public event OnLoggerHandler OnLogger;
        /// <summary>
        /// Sets the whole control's DataContext to a placeholder with zero points, while
        /// SetIdxNameValue sets LayoutRoot's DataContext.
        /// </summary>
        public void InitialIndexValue()
        {
            try
            {
                MarketIndex mdx = new MarketIndex();
                mdx.IndexName = "Label.ToolTip.1.25";
                mdx.Points = 0.0f;
                mdx.PointPer = "ucDisable.ImageTooltip.1";
                this.DataContext = mdx;
            }
            catch (Exception ex)
            {
                Logger.LogRollingData(GeneralEvents.Reference, this, Utilities.GetMethodName(ex) + Utilities.ReturnUserControlName(ex));
            }
        }

        /// <summary>
        /// This method add value to index name
        /// </summary>
        /// <param name="index"></param>
        public void SetIdxNameValue(MarketIndex index)
        {
            try
            {
                // On a feed thread the rebind and recolour are queued on the UI thread, so the
                // method returns before the display changes; on the UI thread both run at once.
                if (Dispatcher.CheckAccess() != true)
                {
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            LayoutRoot.DataContext = null;  // DataContext should be make null for proper updation
                            LayoutRoot.DataContext = index;
                            // Recolouring after the rebind reads the newly bound tbPoints text;
                            // the null arguments are fine because the handler uses neither.
                            tbPoints_TextInput(null, null);
                        }));
                    }
                }
                else
                {
                    LayoutRoot.DataContext = null;     // DataContext should be make null for proper updation
                    LayoutRoot.DataContext = index;
                    tbPoints_TextInput(null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.LogRollingData(GeneralEvents.Reference, this, Utilities.GetMethodName(ex) + Utilities.ReturnUserControlName(ex));
            }
        }

        private void tbPoints_TextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                Brush sbd = null;
                // Example: "-0.25" gives ChangeColor for all four blocks, while "0" or "1.5" gives
                // Foreground. Text that is not a decimal throws, is logged and leaves the colours
                // unchanged.
                if (Convert.ToDecimal(tbPoints.Text) < Decimal.Zero)
                {
                    sbd = ChangeColor;
                }
                else
                {
                    sbd = Foreground;
                }

                tbChange.Foreground=sbd;
                tbChange_Per.Foreground=sbd;
                tbChangeMargin.Foreground=sbd;
                tbPoints.Foreground = sbd;
            }
            catch (Exception ex)
            {
                Logger.LogRollingData(GeneralEvents.Reference, this, Utilities.GetMethodName(ex));
            }
        }

        public void UpdateMarketStatus(string status)
        {
            try
            {
                BitmapImage bitmap = new BitmapImage();
                // Only a status equal to the name of Constants.Status.O selects the first image;
                // any other value, null included, selects the second.
                if (status == Constants.Status.O.ToString())
                {
                    bitmap.BeginInit();
                    bitmap.UriSource = new Uri(_indexName);
                    bitmap.EndInit();
                }
                else
                {
                    bitmap.BeginInit();
                    bitmap.UriSource = new Uri(_marketStatus);
                    bitmap.EndInit();
                }
                chkMarketImg.Source = bitmap;
                chkMarketImg.Margin = new Thickness(0, 0, 1, 2);            // Adjusting images in center from left
            }
            catch (Exception ex)
            {
                // With no OnLogger subscriber attached, this message is dropped.
                RaiseOnLogger("UpdateMarketStatus: " + Utilities.GetMethodName(ex) + Utilities.ReturnUserControlName(ex));
            }
        }

        public void RaiseOnLogger(string msg)
        {
            if (OnLogger != null)
                OnLogger(this, msg);
        }

        public void ApplyForeColor(System.Windows.Media.Brush brush)
        {
            try
            {
                Foreground = brush;
                // The comparison is by reference: blocks holding the ChangeColor instance keep it,
                // and the others take the new brush, which later recolours also use for
                // non-negative values.
                if (tbChange.Foreground != ChangeColor)
                    tbChange.Foreground = Foreground;

                if (tbChange_Per.Foreground != ChangeColor)
                    tbChange_Per.Foreground = Foreground;

                if (tbChangeMargin.Foreground != ChangeColor)
                    tbChangeMargin.Foreground = Foreground;

                if (tbPoints.Foreground != ChangeColor)
                    tbPoints.Foreground = Foreground;
            }
            catch (Exception ex)
            {
                Logger.LogRollingData(GeneralEvents.Reference, this, ex.StackTrace);
            }
        }
    }
}
