/*
 * Static helpers shared across the application: owner wiring for WPF windows, text-to-number
 * conversions that fall back to zero, mappings between exchange and scrip name spellings, market
 * end-time lookup, and a reflection-based equality check. State lives in static fields that are
 * initialized when the type first loads; ParentForm and WPFParent must be assigned from outside
 * before the owner helpers have any effect. Every conversion, mapping and comparison method
 * catches its own exceptions, logs them through GeneralEvents.Reference.logEvents, and returns a
 * default value instead of throwing. The window helpers and PopUpParent have no such guard.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Contains general utility functions.
    /// </summary>
    public static partial class Utility
    {
        #region Public Members

        /// <summary>
        /// WinForms form whose native handle SetOwnerForWindow uses as the Win32 owner; while it is
        /// null that method leaves windows unowned.
        /// </summary>
        public static System.Windows.Forms.Form ParentForm;
        /// <summary>
        /// Assigned as the WPF Owner by SetOwnerForWPFWindow, so while it is null that call clears
        /// any existing owner.
        /// </summary>
        public static System.Windows.Window WPFParent;
        /// <summary>
        /// Backing field for PopUpParent; stays null until the getter first runs and is never reset
        /// by that getter.
        /// </summary>
        private static System.Windows.Window baseWindow = null;
        private static CXceed xceedZip;
        private static TimeSpan timeDifference;
        /// <summary>
        /// Three-letter abbreviations run together in calendar order, so month m starts at index (m
        /// - 1) * 3: "Jan" at 0, "Jun" at 15, "Dec" at 33.
        /// </summary>
        private const string MonthNames = "JanFebMarAprMayJunJulAugSepOctNovDec";
        /// <summary>
        /// Resolved once during type initialization. FindSystemTimeZoneById throws when the id is
        /// not installed, and that would fail the whole type initializer. Field initializers in a
        /// file run in textual order, so this must stay above DFTdtPingTime, which reads it.
        /// </summary>
        private static TimeZoneInfo marketTimeZone = TimeZoneInfo.FindSystemTimeZoneById(global::A.VVD.A(36361));
        /// <summary>
        /// The Unix epoch expressed in the market time zone; the unspecified-kind DateTime is
        /// treated as UTC by ConvertTimeFromUtc.
        /// </summary>
        public static DateTime DFTdtPingTime = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(1970, 1, 1), marketTimeZone);
        /// <summary>
        /// Formatted once at type initialization, so it is a snapshot of Constants.ExchangeTime
        /// from that moment and does not follow later changes.
        /// </summary>
        public static string mffsMonth = Constants.ExchangeTime.ToString(global::A.VVD.A(2774));
        /// <summary>
        /// Thirteen entries with a blank at index 0, so a month number 1 to 12 indexes the array
        /// directly without subtracting one.
        /// </summary>
        public static string[] sMonth = new string[]
        {
            "",
            global::A.VVD.A(107960),
            global::A.VVD.A(107967),
            global::A.VVD.A(107974),
            global::A.VVD.A(107981),
            global::A.VVD.A(107988),
            global::A.VVD.A(107995),
            global::A.VVD.A(108002),
            global::A.VVD.A(108009),
            global::A.VVD.A(108016),
            global::A.VVD.A(108023),
            global::A.VVD.A(108030),
            global::A.VVD.A(108037)
        };
        public static string[] sSipDate;
        public static string sEndDate = string.Empty;
        public static int sStoreCurrentDate;
        public static string sStoreCurrentMonth = string.Empty;
        public static string sStoreCurrentYear = string.Empty;
        private static List<string> primaryList = new List<string>();
        private static List<string> secondaryList = new List<string>();
        private static Dictionary<string, string[]> arrayLookup = new Dictionary<string, string[]>();
        private static List<ProxySet> primaryProxies = new List<ProxySet>();
        private static List<ProxySet> secondaryProxies = new List<ProxySet>();
        private static Dictionary<string, Dictionary<string, string>> nestedLookup = new Dictionary<string, Dictionary<string, string>>();
        private static int counter;

        /// <summary>
        /// Gets the current popup parent <see cref="Window"/>.
        /// </summary>
        public static System.Windows.Window PopUpParent
        {
            // Lazily creates one hidden helper window and returns that same instance on every
            // later call. WPF windows must be created on an STA UI thread, so the first get has to
            // happen there.
            get
            {
                if (baseWindow == null)
                {
                    //create the Window
                    baseWindow = new System.Windows.Window();
                    //Size it off-screen so it won't be visible
                    baseWindow.Top = -100;
                    // Placing a 1x1 window at -100,-100 keeps it off the visible desktop while it
                    // still exists as a real, shown window.
                    baseWindow.Left = -100;
                    baseWindow.Height = 1;
                    baseWindow.Width = 1;
                    baseWindow.WindowStyle = WindowStyle.ToolWindow;
                    baseWindow.CenterInParent();
                    // Show is required because WPF rejects a Window as another window's Owner
                    // until it has been shown at least once.
                    baseWindow.Show();
                }
                return baseWindow;
            }
        }

        /// <summary>
        /// Sets the owner for the input <see cref="Window"/>.
        /// </summary>
        /// <param name="window">The <see cref="Window"/> to set the owner.</param>
        public static void SetOwnerForWindow(Window window)
        {
            // WindowInteropHelper lets a WPF window take a native owner handle, which is how a
            // WinForms form can own it. The helper is built even when no form is set, but Owner is
            // only assigned when one exists.
            WindowInteropHelper wHelper = new WindowInteropHelper(window);
            if (ParentForm != null)
            {
                // Owned windows stay above their owner and minimize with it. Reading Handle on a
                // form whose handle has not been created yet makes WinForms create it.
                wHelper.Owner = ParentForm.Handle;
            }
        }

        /// <summary>
        /// Sets the owner for the input <see cref="Window"/>.
        /// </summary>
        /// <param name="window">The <see cref="Window"/> to set the owner.</param>
        public static void SetOwnerForWPFWindow(Window window)
        {
            // A null WPFParent clears the owner. A non-null WPFParent must already have been
            // shown, or WPF throws when Owner is set.
            window.Owner = WPFParent;
        }

        /// <summary>
        /// Sets the owner for the input <see cref="UserControl"/>.
        /// </summary>
        /// <param name="userControl">The <see cref="UserControl"/> to set the owner.</param>
        public static void SetOwnerForWindowUC(UserControl userControl)
        {
            // Goes through the Win32-handle path with ParentForm, not through WPFParent, so hosted
            // user controls follow the WinForms owner.
            SetOwnerForWindow(userControl.GetHostingWindow());
        }

        /// <summary>
        /// returns a decimal as converted into LAKHS value.
        /// </summary>
        /// <param name="param">The decimal value to be converted to Lakhs</param>
        /// <returns>th converted value of the input param</returns>
        public static decimal DecimalInLakhs(string param, int dec)
        {
            // A null param makes Trim throw; the catch logs it and the method returns 0.0 from the
            // last line. A blank or whitespace param returns 0.00 without logging.
            decimal num = new decimal();
            try
            {
                num = 0.00M;

                if (param.Trim().Length == 0)
                {
                    return num;
                }
                // The value is parsed with the current culture, formatted with a format built from
                // fixed text followed by dec, then parsed again, so the result carries whatever
                // precision that format keeps. If either parse fails, TryParse leaves num at zero,
                // and that unscaled zero is returned.
                if (decimal.TryParse(param, out num) && decimal.TryParse(num.ToString(global::A.VVD.A(100220) + dec.ToString()), out num))
                {
                    // Scales by 100,000: if "2.5" comes through the round trip unchanged, the
                    // result is 250000.
                    num = num * 100000.00M; return num;
                }
                return num;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, exception.ToString());
            }
            // decimal(0, 0, 0, false, 1) is zero with scale 1, that is 0.0. It differs from the
            // blank-input result only in scale, which shows up when the value is printed.
            return new decimal(0, 0, 0, false, 1);
        }

        /// <summary>
        /// Gets the full form of the specified Instrument Short name
        /// </summary>
        /// <param name="IMShortName">The input Instrument Short Name</param>
        /// <returns>A <see cref="String"/>, full from of the specified short name</returns>
        public static string GetIMFullName(string IMShortName)
        {
            string res;
            try
            {
                res = string.Empty;
                // Matching uses the trimmed, current-culture upper-cased text, so case and
                // surrounding spaces are ignored. A null input throws here and ends in the catch
                // with string.Empty, the same result as an unmatched name.
                string shortName = IMShortName.Trim().ToUpper();
                if (shortName == global::A.VVD.A(100223))
                {
                    res = global::A.VVD.A(100260);
                }
                else if (shortName == global::A.VVD.A(100232))
                {
                    res = global::A.VVD.A(100299);
                }
                else if (shortName == global::A.VVD.A(100239))
                {
                    res = global::A.VVD.A(100310);
                }
                else if (shortName == global::A.VVD.A(100246))
                {
                    res = global::A.VVD.A(100317);
                }
                else if (shortName == global::A.VVD.A(100253))
                {
                    res = global::A.VVD.A(100328);
                }
                else
                {
                    res = string.Empty;
                }

                return res;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.logEvents(null, ex.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the input string to float value with upto 2 digits after decimals.
        /// </summary>
        /// <param name="param">The input string to convert</param>
        /// <param name="dec">No of digits after decimal</param>
        /// <returns>The converted <see cref="Float"/> value of the input string</returns>
        public static float ConvertToFloat2(string param, int dec)
        {
            try
            {
                float num;
                num = 0.0f;
                // Null and empty input are checked before Trim, so unlike
                // ConvertToDecimal2(string) a null here returns 0 without going through the catch.
                if (string.IsNullOrEmpty(param))
                {
                    return num;
                }
                if (param.Trim().Length == 0)
                {
                    return num;
                }
                // A failed parse sets num to 0 through the out parameter, so unparsable text
                // returns 0.
                if (float.TryParse(param, out num))
                {
                    // The second TryParse result is ignored; if it fails, num becomes 0.
                    // Round-tripping through text with the dec-based format gives the nearest
                    // float to the formatted digits, which float usually cannot hold exactly.
                    float.TryParse(num.ToString(global::A.VVD.A(100220) + dec.ToString()), out num);
                    return num;
                }
                return num;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, exception.ToString());
            }
            return 0.0f;
        }

        /// <summary>
        /// Converts the input string to Decimal value with upto 2 digits after decimals.
        /// </summary>
        /// <param name="param">The input string to convert</param>
        /// <param name="dec">No of digits after decimal</param>
        /// <returns>The converted <see cref="Decimal"/> value of the input string</returns>
        public static decimal ConvertToDecimal2(string param, int dec)
        {
            decimal num = new decimal();
            try
            {
                num = 0.00M;

                // There is no null guard, so a null param throws on Trim and returns the 0.00 from
                // the last line after logging.
                if (param.Trim().Length == 0)
                {
                    return num;
                }
                if (decimal.TryParse(param, out num))
                {
                    // Same format-and-reparse step as ConvertToFloat2. If the reparse fails, its
                    // return value is ignored and num is left at 0.
                    decimal.TryParse(num.ToString(global::A.VVD.A(100220) + dec.ToString()), out num);
                    return num;
                }
                return num;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, exception.ToString());
            }
            // Zero with scale 2 (0.00), matching the scale of the blank-input result above.
            return new decimal(0, 0, 0, false, 2);
        }

        /// <summary>
        /// Converts the input string to Decimal value with upto 2 digits after decimals.
        /// </summary>
        /// <param name="param">The input string to convert</param>
        /// <param name="dec">No of digits after decimal</param>
        /// <returns>The converted <see cref="Decimal"/> value of the input string</returns>
        public static decimal ConvertToDecimal2(decimal param, int dec)
        {
            decimal num = new decimal();
            try
            {
                num = 0.00M;

                // Only the format round trip is applied to an already-decimal value; a failed
                // reparse leaves 0.
                decimal.TryParse(param.ToString(global::A.VVD.A(100220) + dec.ToString()), out num);
                return num;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, exception.ToString());
            }
            return new decimal(0, 0, 0, false, 2);
        }

        /// <summary>
        /// This method converts the input string to numeric value.
        /// </summary>
        /// <param name="param">The input string</param>
        /// <returns>null or valid converted value</returns>
        public static int ConvertToInt(string param)
        {
            try
            {
                if (param == null)
                {
                    return 0;
                }
                int result = 0;
                if (param.Trim().Length == 0)
                {
                    return result;
                }
                // int.TryParse with default styles accepts only an optional sign and digits (plus
                // surrounding white space), so "12.5", "1,000" and values beyond Int32 fail here
                // and move to the fallback.
                if (int.TryParse(param, out result))
                {
                    return result;
                }
                else if (param.Contains(global::A.VVD.A(26921)))
                {
                    // Every occurrence of a fixed token is removed and Convert.ToInt32 is tried
                    // again. A FormatException or OverflowException from that call goes to the
                    // catch and yields 0. When the token is absent, result still holds the 0
                    // written by the failed TryParse: "3000000000" returns 0.
                    result = Convert.ToInt32(param.Replace(global::A.VVD.A(26921), Constants.EmptyString));
                }
                return result;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, exception.ToString());
            }
            return 0;
        }

        /// <summary>
        /// This method converts the input string to numeric value.
        /// </summary>
        /// <param name="param">The input string</param>
        /// <returns>converted long value</returns>
        public static long ConvertToLong(string param)
        {
            try
            {
                long result = 0;
                // No null check here: a null param throws on Trim, is logged, and returns 0.
                if (param.Trim().Length == 0)
                {
                    return result;
                }
                if (long.TryParse(param, out result))
                {
                    return result;
                }
                else if (param.Contains(global::A.VVD.A(26921)))
                {
                    // Same token-stripping fallback as ConvertToInt, but parsing to Int64.
                    result = Convert.ToInt64(param.Replace(global::A.VVD.A(26921), Constants.EmptyString));
                }
                return result;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, exception.ToString());
            }
            return 0;
        }

        /// <summary>
        /// Converts the input string to float value
        /// </summary>
        /// <param name="param">The input string to convert</param>
        /// <returns>The converted <see cref="Float"/> value of the input string</returns>
        public static float ConvertToFloat(string param)
        {
            try
            {
                float num;
                num = 0.0f;

                if (string.IsNullOrEmpty(param))
                {
                    return num;
                }
                if (param.Trim().Length == 0)
                {
                    return num;
                }
                // The success flag is not consulted; a failed parse leaves num at 0 via the out
                // parameter. Default float styles allow exponents and thousands separators, so
                // "1e3" gives 1000 and "abc" gives 0.
                bool result = float.TryParse(param, out num);
                return num;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, exception.ToString());
            }
            return 0.0f;
        }

        /// <summary>
        /// Converts the input exchange value to float value
        /// </summary>
        /// <param name="exchCode">The exchange of the value</param>
        /// <param name="value">The input value to convert</param>
        /// <returns>The converted <see cref="Float"/> value</returns>
        public static float ConvertToFloat(ExchangeCode exchCode, long value)
        {
            float finalRate = 0f;

            try
            {
                // A null mapping skips the switch and returns 0.
                Exchange? exchType = ConvertToInternalExchange(exchCode);

                if (exchType != null)
                {
                    switch (exchType)
                    {
                        // NSE-family values are scaled by 10,000 and all others by 100. For
                        // example, 1234500 on NSE and 12345 elsewhere both give 123.45. The long
                        // is converted to float before dividing, so values above about 2^24 lose
                        // low-order digits.
                        case Exchange.NSE:
                        case Exchange.NSEFO:
                        case Exchange.NSECD:
                        case Exchange.NSEMF:
                            finalRate = value / 10000f;
                            break;
                        default:
                            finalRate = value / 100f;
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(100335) + ex.ToString());
            }
            // After an exception finalRate is still 0, so callers cannot tell a failure from a
            // real zero.
            return finalRate;
        }

        /// <summary>
        /// method to get the scrip name for the derivative exchange
        /// </summary>
        /// <param name="scripName"></param>
        /// <returns></returns>
        public static string GetScripNameInDerivative(string scripName)
        {
            string result = string.Empty;

            try
            {
                // Comparisons are exact and case-sensitive on the untrimmed input. Unmatched
                // input, including null, is returned as given.
                if (scripName == Constants.NIFTYBANK)
                {
                    result = global::A.VVD.A(13990);
                }
                else if (scripName == Constants.NIFTYMID50)
                {
                    result = Constants.NIFTYMIDCAP50;
                }
                else if (scripName == Constants.NIFTYFINSERVICE)
                {
                    result = global::A.VVD.A(14009);
                }
                else if (scripName == Constants.NIFTYMIDSELECT)
                {
                    result = Constants.MIDCPNIFTY;
                }
                else
                {
                    result = scripName;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(99872) + ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// method to get the scrip name for the Equity Scrips
        /// </summary>
        /// <param name="scripName"></param>
        /// <returns></returns>
        public static string GetScripNameInEquity(string scripName)
        {
            string result = string.Empty;
            // Trimming runs before the try block, so an exception thrown here is not caught by
            // this method.
            string scripNameTrim = scripName.ToTrimmedString();

            try
            {
                // The first three branches reverse the first three branches of
                // GetScripNameInDerivative by comparing against the same values.
                if (scripNameTrim == global::A.VVD.A(13990))
                {
                    result = Constants.NIFTYBANK;
                }
                else if (scripNameTrim == Constants.NIFTYMIDCAP50)
                {
                    result = Constants.NIFTYMID50;
                }
                else if (scripNameTrim == global::A.VVD.A(14009))
                {
                    result = Constants.NIFTYFINSERVICE;
                }
                else
                {
                    // The original, untrimmed input is returned, so an unmatched name with padding
                    // keeps its spaces.
                    result = scripName;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(100016) + ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// method to get the exchange code from string exchange
        /// 1... means exchange 1 and so on
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public static string GetReverseExchageCode(string exchange)
        {
            try
            {
                // Each check maps several accepted spellings of an exchange to one code. The ==
                // comparisons cannot throw on null, so the catch is practically unreachable.
                if (exchange == global::A.VVD.A(9347) || exchange == global::A.VVD.A(20480) || exchange == global::A.VVD.A(99771))
                {
                    return global::A.VVD.A(9337);
                }
                if (exchange == global::A.VVD.A(9352) || exchange == global::A.VVD.A(20498) || exchange == global::A.VVD.A(99758))
                {
                    return global::A.VVD.A(9342);
                }
                if (exchange == global::A.VVD.A(70491) || exchange == global::A.VVD.A(20527))
                {
                    return global::A.VVD.A(8799);
                }
                if (exchange == global::A.VVD.A(8804) || exchange == global::A.VVD.A(20542))
                {
                    return global::A.VVD.A(8804);
                }
                if (exchange == global::A.VVD.A(9357) || exchange == global::A.VVD.A(20509))
                {
                    return global::A.VVD.A(9357);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(99784) + ex.ToString());
            }
            // Unmatched input, including null, is returned unchanged, whereas GetExchangeShortName
            // returns an empty string for the same case.
            return exchange;
        }

        /// <summary>
        /// This is a utility function to convert style as provided by the user
        /// (a lowecased string) to a <see cref="DashStyle"/> in .NET.
        /// </summary>
        /// <param name="tempstr2">Style of the line as string</param>
        /// <returns><see cref="DashStyle"/> corresponding to the input string</returns>
        public static DashStyle GetDashStyleFromString(string tempstr2)
        {
            DashStyle dashStyle = DashStyle.Solid;
            try
            {
                // Matching is exact and case-sensitive. Null and any unrecognized text produce the
                // System.Drawing (GDI+) DashStyle.Solid.
                if (tempstr2 == global::A.VVD.A(49583))
                {
                    dashStyle = DashStyle.Dash;
                }
                else if (tempstr2 == global::A.VVD.A(99666))
                {
                    dashStyle = DashStyle.DashDot;
                }
                else if (tempstr2 == global::A.VVD.A(99681))
                {
                    dashStyle = DashStyle.DashDotDot;
                }
                else if (tempstr2 == global::A.VVD.A(99702))
                {
                    dashStyle = DashStyle.Dot;
                }
                else
                {
                    dashStyle = DashStyle.Solid;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(99709) + exception.ToString());
            }
            return dashStyle;
        }

        /// <summary>
        /// method to get the exchange shortname.
        /// it gets the first character of the exchange.
        /// for Bse it will give S. and for NSE it will give N.
        /// for Bse Derivative it will give BF. and NSE Derivative it will gve NF
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public static string GetExchangeShortName(string exchange)
        {
            string result = "";
            try
            {
                // Input is trimmed before matching. Each group accepts several spellings and
                // returns one short form, and any other input leaves result as the empty string.
                string exchangeName = exchange.ToTrimmedString();
                if (exchangeName == global::A.VVD.A(20473) || exchangeName == global::A.VVD.A(70461) || exchangeName == global::A.VVD.A(9337))
                {
                    result = global::A.VVD.A(9337);
                }
                else if (exchangeName == global::A.VVD.A(20491) || exchangeName == global::A.VVD.A(70476) || exchangeName == global::A.VVD.A(9342))
                {
                    result = global::A.VVD.A(9342);
                }
                else if (exchangeName == global::A.VVD.A(20498) || exchangeName == global::A.VVD.A(99758) || exchangeName == global::A.VVD.A(9352))
                {
                    result = global::A.VVD.A(9352);
                }
                else if (exchangeName == global::A.VVD.A(99771) || exchangeName == global::A.VVD.A(20480) || exchangeName == global::A.VVD.A(9347))
                {
                    result = global::A.VVD.A(9347);
                }
                else if (exchangeName == global::A.VVD.A(20509) || exchangeName == global::A.VVD.A(9357))
                {
                    result = global::A.VVD.A(9357);
                }
                else if (exchangeName == global::A.VVD.A(8804) || exchangeName == global::A.VVD.A(20542))
                {
                    result = global::A.VVD.A(8804);
                }
                else if (exchangeName == global::A.VVD.A(8799) || exchangeName == global::A.VVD.A(20527))
                {
                    result = global::A.VVD.A(8799);
                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(99784) + ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Method to get the market end time based on the exchange
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public static int GetMarketEndTime(string exchange, string date = "", bool isPrePostTime = true)
        {
            int time = 0;

            try
            {
                // Only these two exchange codes use the special-day table and the two override
                // flags; every other exchange takes its close time straight from
                // Constants.FTDataFeedMarketCloseTime.
                if (exchange == global::A.VVD.A(9337) || exchange == global::A.VVD.A(9342))
                {
                    // int.MaxValue is larger than any time-of-day value the parsing below can
                    // produce. It is chosen only when both the WillDisableFTechLive result and
                    // isPrePostTime are true.
                    if (WillDisableFTechLive() && isPrePostTime)
                    {
                        time = int.MaxValue;
                    }
                    else if (!string.IsNullOrEmpty(date))
                    {
                        // The special-day list is chosen by exchange, and each code maps to its
                        // own cash segment through ConvertToInternalExchange.
                        List<SpecialDaysData> temp = new List<SpecialDaysData>();

                        if (exchange == global::A.VVD.A(9337))
                        {
                            temp = GetSpecialDays(ConvertToInternalExchange(Constants.ExCode.NseCash));
                        }
                        else if (exchange == global::A.VVD.A(9342))
                        {
                            temp = GetSpecialDays(ConvertToInternalExchange(Constants.ExCode.BseCash));
                        }

                        // The first entry whose Date text exactly equals date wins, so date must
                        // use the same string format as SpecialDaysData.Date.
                        foreach (SpecialDaysData x in temp)
                        {
                            if (x.Date == date)
                            {
                                // Hours and minutes become seconds, and any seconds part is
                                // ignored. An EndTime of "15:30" or "15:30:45" gives 15*3600 +
                                // 30*60 = 55800.
                                time = Convert.ToInt32(x.EndTime.Split(new char[] { ':' })[0]) * 3600 + Convert.ToInt32(x.EndTime.Split(new char[] { ':' })[1]) * 60;
                                break;
                            }
                        }

                        // Zero means no entry matched or the matched end time parsed to midnight;
                        // both fall back to 55800, the value "15:30" produces above.
                        if (time == 0)
                        {
                            time = 55800;
                        }
                    }
                    else if (!WillDisableFTechLive())
                    {
                        // Reached only when date is empty and WillDisableFTechLive returns false.
                        // With an empty date, WillDisableFTechLive true and isPrePostTime false,
                        // no branch sets time, and 0 is returned.
                        time = Constants.FTDataFeedMarketCloseTime(exchange);
                    }
                }
                else
                {
                    time = Constants.FTDataFeedMarketCloseTime(exchange);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(100143) + ex.ToString());

                // After logging, a failed special-day lookup or a malformed EndTime falls back to
                // the exchange's standard close time.
                time = Constants.FTDataFeedMarketCloseTime(exchange);
            }

            return time;
        }

        /// <summary>
        /// compares the value of two object properties
        /// </summary>
        public static bool IsEqualObject<T1, T2>(T1 obj1, T2 obj2, params string[] skipProps)
        {
            try
            {
                // Runtime types are compared; T1 and T2 only affect the static signature. A null
                // obj1 or obj2 throws on GetType and ends in the catch, returning false.
                if (obj1.GetType() != obj2.GetType())
                {
                    return false;
                }

                // Both objects have the same runtime type here, so both arrays list the same
                // properties in the same order and index i pairs matching properties.
                PropertyInfo[] props = obj1.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                PropertyInfo[] props2 = obj2.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                // Types without public instance properties are compared through their public
                // fields in the else branch instead.
                if (props.Length != 0)
                {
                    if (props.Length == 0 || props2.Length == 0 || props.Length != props2.Length)
                    {
                        return false;
                    }
                    for (int i = 0; i < props.Length; i++)
                    {
                        object prop1 = props[i].GetValue(obj1, null);
                        object prop2 = props2[i].GetValue(obj2, null);
                        // Skip names are matched case-insensitively and apply only at this level;
                        // recursive calls pass no skip list.
                        if (!skipProps.Contains(props[i].Name, StringComparer.OrdinalIgnoreCase))
                        {
                            // Two nulls count as equal and one null as unequal, so the branches
                            // below can assume both values are non-null.
                            if (prop1 == null && prop2 == null)
                            {
                                continue;
                            }
                            else if ((prop1 == null && prop2 != null) || (prop1 != null && prop2 == null))
                            {
                                return false;
                            }

                            // Order matters: the collection checks come before the general class
                            // check because lists, dictionaries and arrays are classes too.
                            var type = props[i].PropertyType;

                            //comparing List<T>,IEnumerable<T>
                            if (type.IsGenericType && (type.GetGenericTypeDefinition().Equals(typeof(List<>)) ||
                                                       type.GetGenericTypeDefinition().Equals(typeof(IEnumerable<>))))
                            {
                                // Counts must match, and then element j is compared. A property
                                // declared as IEnumerable<T> that does not implement IList fails
                                // the cast and the result is false.
                                IList propList1 = (IList)props[i].GetValue(obj1, null);
                                IList propList2 = (IList)props2[i].GetValue(obj2, null);
                                if (propList1.Count != propList2.Count)
                                {
                                    return false;
                                }
                                for (int j = 0; j < propList1.Count; j++)
                                {
                                    if (propList2.Count > 0)
                                    {
                                        // Elements are compared by recursing into IsEqualObject,
                                        // so each element pair goes through the same
                                        // property-or-field comparison.
                                        if (!IsEqualObject(propList1[j], propList2[j]))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                            //comparing Dictonary<TKey,TValue>
                            else if (type.IsGenericType &&
                                     type.GetGenericTypeDefinition().Equals(typeof(Dictionary<,>)))
                            {
                                // Both values are non-null here and are cast to the non-generic
                                // IDictionary, which Dictionary<,> implements.
                                IDictionary dicProp1 = (IDictionary)props[i].GetValue(obj1, null);
                                IDictionary dicProp2 = (IDictionary)props2[i].GetValue(obj2, null);

                                // Counts must match and every key of the first must exist in the
                                // second. Pairs where either value is null are skipped.
                                var first = dicProp1.Count;
                                if (first != dicProp2.Count)
                                {
                                    return false;
                                }
                                foreach (DictionaryEntry entry in dicProp1)
                                {
                                    if (!dicProp2.Contains(entry.Key))
                                    {
                                        return false;
                                    }
                                    var a = entry.Value;
                                    var b = dicProp2[entry.Key];
                                    if (a != null && b != null)
                                    {
                                        if (!IsEqualObject(a, b))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                            //comparing Array
                            else if (type.IsArray)
                            {
                                // Arrays of any element type are copied to object[]. Value-type
                                // elements compare with Equals.
                                Array arr1 = props[i].GetValue(obj1, null) as Array;
                                Array arr2 = props2[i].GetValue(obj2, null) as Array;
                                object[] aprop1 = arr1 == null ? null : arr1.Cast<object>().ToArray();
                                object[] aprop2 = arr2 == null ? null : arr2.Cast<object>().ToArray();
                                //length of both aprop1 & aprop2 always equals,by this

                                if (aprop1 != null && aprop2 != null)
                                {
                                    if (aprop1.Length != aprop2.Length)
                                    {
                                        return false;
                                    }
                                    for (int j = 0; j < aprop1.Length; j++)
                                    {
                                        // The element type is judged from the first array's
                                        // element. Value types use boxed Equals, and anything else
                                        // recurses.
                                        if (aprop1[j] is ValueType ? !aprop1[j].Equals(aprop2[j]) : !IsEqualObject(aprop1[j], aprop2[j]))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                            //comparing ICollection
                            else if (typeof(ICollection).IsAssignableFrom(type))
                            {
                                // Any property whose type implements ICollection is cast to IList,
                                // indexed pairwise after a count check, and compared by recursion.
                                // Pairs with a null on either side are skipped.
                                IList cp1 = (IList)props[i].GetValue(obj1, null);
                                IList cp2 = (IList)props2[i].GetValue(obj2, null);
                                if (cp1.Count != cp2.Count)
                                {
                                    return false;
                                }
                                for (int j = 0; j < cp1.Count; j++)
                                {
                                    object a = cp1[j];
                                    object b = cp2[j];
                                    if (a != null && b != null)
                                    {
                                        if (!IsEqualObject(a, b))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }

                            //comparing refrence type
                            else if (type.IsClass && type != typeof(string))
                            {
                                // Any other class-typed property recurses, comparing the nested
                                // objects member by member.
                                if (IsEqualObject(props[i].GetValue(obj1, null), props2[i].GetValue(obj2, null)))
                                {
                                    continue;
                                }
                                return false;
                            }
                            //comparing string type
                            else if (props[i].PropertyType == typeof(string))
                            {
                                // Strings compare ordinally and ignore case, so "ABC" equals
                                // "abc".
                                if (string.Compare(props[i].GetValue(obj1, null) as string,
                                                   props[i].GetValue(obj2, null) as string,
                                                   StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    continue;
                                }
                                return false;
                            }
                            //comparing value type
                            else if (!prop1.Equals(prop2))
                            {
                                // Value types and interface-typed properties reach this branch and
                                // compare with boxed Equals.
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // GetFields without binding flags returns public instance and public static
                    // fields alike, so static fields take part in the comparison.
                    FieldInfo[] fields1 = obj1.GetType().GetFields();
                    FieldInfo[] fields2 = obj2.GetType().GetFields();
                    if (fields1.Length != 0)
                    {
                        if (fields1.Length == 0 || fields2.Length == 0 || fields1.Length != fields2.Length)
                        {
                            return false;
                        }
                        for (int i = 0; i < fields1.Length; i++)
                        {
                            object prop1 = fields1[i].GetValue(obj1);
                            object prop2 = fields2[i].GetValue(obj2);

                            //comparing refrence type
                            if (fields1[i].FieldType.IsClass && fields1[i].FieldType.Assembly.FullName == obj1.GetType().Assembly.FullName)
                            {
                                if (IsEqualObject(fields1[i].GetValue(obj1), fields2[i].GetValue(obj2)))
                                {
                                    continue;
                                }
                                return false;
                            }
                            //comparing string type
                            else if (fields1[i].FieldType == typeof(string))
                            {
                                if (string.Compare(fields1[i].GetValue(obj1) as string,
                                                   fields2[i].GetValue(obj2) as string,
                                                   StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    continue;
                                }
                                return false;
                            }
                            //comparing value type
                            else if (!prop1.Equals(prop2))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.logEvents(null, global::A.VVD.A(99829) + ex.ToString());
                return false;
            }
            // Reached when no member differs, including for types with neither public properties
            // nor public fields, which therefore always compare equal.
            return true;
        }

        #endregion Public Members
    }
}
