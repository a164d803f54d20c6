/*
 * Picks a per-exchange status icon for a multi-binding whose first value is the exchange code and
 * whose second is the market status. Each call builds a new BitmapImage, screens both inputs, then
 * a switch on the exchange code chooses one of two relative asset paths: the green "_GN" one when
 * the status counts as open, the red "_RD" one otherwise. Only the MCX and NCDEX branches accept
 * pre-open as open. Any exception is caught and logged, and the image is returned in whatever
 * state it reached.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Returns an empty, uninitialised BitmapImage when either input is missing or the exchange is
    /// not listed.
    /// </summary>
    public class ExchToImageConveter : IMultiValueConverter
    {
        public ExchToImageConveter() { }
        /// <summary>
        /// values[0] is read as the exchange code and values[1] as the status. Both are compared as
        /// text via Convert.ToString, so any object whose string form matches a case label works,
        /// not only strings.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The image is created before any check so every exit path, including the catch, has
            // an object to return, and each evaluation hands the binding a different instance.
            BitmapImage img = new BitmapImage();
            // A values array with fewer than two items throws on indexing; that lands in the catch
            // below and the empty image is returned.
            try
            {
                // Nulls are screened out here, but DependencyProperty.UnsetValue is not; it
                // reaches the switch as its text form and, matching no label, takes the default
                // branch.
                if (values[0] != null)
                {
                    if ((values[1] != null))
                    {
                        // Empty strings are rejected too, so "" for either value also yields the
                        // uninitialised image.
                        if (!string.IsNullOrEmpty(System.Convert.ToString(values[0]))
                            && (!string.IsNullOrEmpty(System.Convert.ToString(values[1]))))
                        {
                            {
                                // Matching is exact and case-sensitive: "NSE" selects the NSE
                                // icons while "nse" or "NSE " falls to default.
                                switch (System.Convert.ToString(values[0]))
                                {
                                     // MCX and NCDEX treat both open and pre-open as open.
                                     case "MCX" :
                                        {
                                            // UriSource must be set between BeginInit and EndInit.
                                            img.BeginInit();
                                            // Traced example: ("MCX", the pre-open status) passes
                                            // this test and loads MCX_GN.png, while ("NSE", the
                                            // pre-open status) fails the NSE test below and loads
                                            // NSE_RD.png.
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen || System.Convert.ToString(values[1]) == Constants.MarketStatusPreOpen)
                                            {
                                                // The path is relative, so each name here must match
                                                // a file under Assets exactly, including its casing
                                                // and the _GN or _RD suffix.
                                                img.UriSource = new Uri(@"Assets/MCX_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/MCX_RD.png", UriKind.Relative);
                                            }
                                            // After EndInit the instance counts as initialised and
                                            // its UriSource is not changed again, so each branch
                                            // sets it exactly once inside the Begin/End pair.
                                            img.EndInit();
                                            break;
                                        }
                                      case "NCDEX":
                                        {
                                            img.BeginInit();
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen || System.Convert.ToString(values[1]) == Constants.MarketStatusPreOpen)
                                            {
                                                img.UriSource = new Uri(@"Assets/NCDEX_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/NCDEX_RD.png", UriKind.Relative);
                                            }
                                            img.EndInit();
                                            break;
                                        }
                                      // NSE and the exchanges after it count only open as green,
                                      // so pre-open shows the red icon.
                                      case "NSE":
                                        {
                                            img.BeginInit();
                                            // Any status text other than the open constant,
                                            // including an unrecognised or misspelled one, picks
                                            // the red icon here.
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen)
                                            {
                                                img.UriSource = new Uri(@"Assets/NSE_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/NSE_RD.png", UriKind.Relative);
                                            }
                                            img.EndInit();
                                            break;
                                        }
                                      // NSECURR and NSEFO are keys separate from NSE, each with
                                      // its own asset pair. A new exchange needs its own case and
                                      // _GN/_RD files; without one it falls to default and shows
                                      // no icon.
                                      case "NSECURR":
                                        {
                                            img.BeginInit();
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen)
                                            {
                                                img.UriSource = new Uri(@"Assets/NSECURR_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/NSECURR_RD.png", UriKind.Relative);
                                            }
                                            img.EndInit();
                                            break;
                                        }
                                      case "NSEFO":
                                        {
                                            img.BeginInit();
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen)
                                            {
                                                img.UriSource = new Uri(@"Assets/NSEFO_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/NSEFO_RD.png", UriKind.Relative);
                                            }
                                            img.EndInit();
                                            break;
                                        }
                                      // BSE and BSEFO follow the same open-only rule as NSE.
                                      case "BSE":
                                        {
                                            img.BeginInit();
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen)
                                            {
                                                img.UriSource = new Uri(@"Assets/BSE_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/BSE_RD.png", UriKind.Relative);
                                            }
                                            img.EndInit();
                                            break;
                                        }
                                      case "BSEFO":
                                        {
                                            img.BeginInit();
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen)
                                            {
                                                img.UriSource = new Uri(@"Assets/BSEFO_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/BSEFO_RD.png", UriKind.Relative);
                                            }
                                            img.EndInit();
                                            break;
                                        }
                                      // The asset name uses "MCXCurr", whose casing differs from
                                      // the exchange key.
                                      case "MCXCURR":
                                        {
                                            img.BeginInit();
                                            if (System.Convert.ToString(values[1]) == Constants.MarketStatusOpen)
                                            {
                                                img.UriSource = new Uri(@"Assets/MCXCurr_GN.png", UriKind.Relative);
                                            }
                                            else
                                            {
                                                img.UriSource = new Uri(@"Assets/MCXCurr_RD.png", UriKind.Relative);
                                            }
                                            img.EndInit();
                                            break;
                                        }
                                      // An unlisted exchange skips BeginInit, so the image stays
                                      // empty.
                                      default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The log call names this converter as the source and carries the exception text
                // and stack trace. Execution then continues to the return, so the binding never
                // sees the exception.
                GeneralEvents.Reference.LogError("ExchToImageConveter", ex.Message + " StackTrace " + ex.StackTrace);
            }
            return img;
        }
        /// <summary>
        /// Only source-to-target conversion is supported; a binding that tries to write a value
        /// back gets NotSupportedException.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
