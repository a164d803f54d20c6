/*
 * Three WPF multi-value converters pick a brush for option-chain cells by comparing a price with a
 * reference. ColorConverter compares two bound prices. CellColorConverter and
 * CellColorConverterGreeks compare a price with a value read from a DerivativeOptionChain row, and
 * the column code in the converter parameter picks the rule. Brushes live in static fields that
 * start null and are assigned in this class code only by each class's ReloadBrush. Each Convert
 * writes its parsed numbers into instance fields before using them, so those fields only ever hold
 * the latest call's numbers, and every ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using A;

namespace Pelralix.TradeTiger.OptionChain
{
    public class ColorConverter :IMultiValueConverter
    {
        /// <summary>
        /// Both prices are overwritten at the start of every comparison in Convert, so nothing
        /// carries over between calls.
        /// </summary>
        private float _ltp;
        private float _previousTradedPrice;
        /// <summary>
        /// Static, so every ColorConverter instance returns the same brush object, and it is null
        /// until ReloadBrush has assigned it.
        /// </summary>
        private static System.Windows.Media.Brush _boughtBrush;

        /// <summary>
        /// The CLR runs this once, before the first instance is created or a static member is used.
        /// </summary>
        static ColorConverter()
        {

            A.EIDB.A();
        }

        /// <summary>
        /// Looks the brush up again on each call, so later conversions pick up a new resource; a
        /// lookup result that is not a Brush leaves the field null through the as cast.
        /// </summary>
        public static void ReloadBrush()
        {
            _boughtBrush = A.KHDB.A(A.LHDB.A(), A.XZBB.A(18919)) as System.Windows.Media.Brush;
        }

        #region Multi Bindingconverter

        /// <summary>
        /// Expects values[0] as the current price and values[1] as the price to compare against.
        /// The parameter string selects one of two modes, and a parameter that matches neither mode
        /// falls through to the same result as the guards.
        /// </summary>
        public object Convert(object[] values, System.Type targetType, object parameter,
                              CultureInfo culture)
        {
            // values[1] is indexed here without a length test, so at least two values must be
            // bound.
            if (values[0] == null || values[0] == DependencyProperty.UnsetValue ||
                values[1] == DependencyProperty.UnsetValue)
                return A.JHCB.A();

            // A values[1] that is null (set, but empty) skips all comparisons and reaches the
            // final return.
            if (values.Length > 1 && values[1] != null)
            {
                _ltp = A.AIDB.A(A.DCCB.A(values[0]));
                _previousTradedPrice = A.AIDB.A(A.DCCB.A(values[1]));

                // A null paramString skips both modes.
                string paramString = A.HHCB.A(A.DCCB.A(parameter));

                if (paramString != null)
                {
                    // Direction mode: with a previous price of 100, an _ltp of 101.5 gives
                    // UpColorBrush, 99 gives DownColorBrush, and exactly 100 gives the JHCB.A()
                    // result.
                    if (A.SBCB.A(paramString, A.XZBB.A(18952)))
                    {
                        if (_ltp > _previousTradedPrice)
                        {
                            return A.VGCB.A().UpColorBrush;
                        }
                        if (_ltp < _previousTradedPrice)
                        {
                            return A.VGCB.A().DownColorBrush;
                        }
                        return A.JHCB.A();
                    }
                    else if (A.SBCB.A(paramString, XZBB.A(18957)))
                    {
                        // Change mode: the two comparisons together are true whenever the prices
                        // differ, so 101.5 against 100 returns NHDB.A(). Equal prices, or a NaN on
                        // either side (every comparison with NaN is false), fall through to
                        // _boughtBrush.
                        if (_ltp > _previousTradedPrice || _ltp < _previousTradedPrice)
                        {
                            return A.NHDB.A();
                        }

                        return _boughtBrush;
                    }

                }

            }
            // Reached for a null values[1], a null parameter string, or a parameter that matches
            // neither mode.
            return A.JHCB.A();



        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter,
                                    CultureInfo culture)
        {
            // Binding back is not supported; the null result gives the binding nothing to write
            // back.
            return null;
        }

        #endregion

    }

    /// <summary>
    /// Picks a foreground brush for an option-chain cell from three inputs. values[0] is the
    /// DerivativeOptionChain row, values[1] is a price parsed into _ltp, and an optional values[2]
    /// selects a sub-rule; the converter parameter gives the column code.
    /// </summary>
    public class CellColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// These six brushes are static and shared by every instance. CellColorConverterGreeks
        /// keeps its own separate set, loaded from the same keys.
        /// </summary>
        private static System.Windows.Media.Brush _upColorBrush;
        private static System.Windows.Media.Brush _downColorForeGround;
        private static System.Windows.Media.Brush _bestBidForeColor;
        private static System.Windows.Media.Brush _bestAskForeColor;
        private static System.Windows.Media.Brush _bidForeColor;
        private static System.Windows.Media.Brush _askForeColor;
        /// <summary>
        /// _ltp and _colIndex are reset at the start of each use in Convert, so no value leaks from
        /// one call into the next.
        /// </summary>
        private float _ltp;
        private int _colIndex;

        static CellColorConverter()
        {
            THDB.A();
        }

        /// <summary>
        /// Until this has run, every branch below that returns one of these fields returns null;
        /// calling it again swaps in freshly looked-up brushes for later conversions.
        /// </summary>
        public static void ReloadBrush()
        {
            _upColorBrush = KHDB.A(LHDB.A(), XZBB.A(18077)) as System.Windows.Media.Brush;
            _bidForeColor = KHDB.A(LHDB.A(), XZBB.A(18193)) as System.Windows.Media.Brush;
            _askForeColor = KHDB.A(LHDB.A(), XZBB.A(18220)) as System.Windows.Media.Brush;
            _downColorForeGround = KHDB.A(LHDB.A(), XZBB.A(18102)) as System.Windows.Media.Brush;
            _bestAskForeColor = KHDB.A(LHDB.A(), XZBB.A(18127)) as System.Windows.Media.Brush;
            _bestBidForeColor = KHDB.A(LHDB.A(), XZBB.A(18160)) as System.Windows.Media.Brush;
        }

        #region Multi Bindingconverter

        /// <summary>
        /// Returns null for a null or unset values[0], for a null parameter, for a parameter UBCB.A
        /// returns false on, or for a column code other than 1, 2, 11, 12, 100 and 101.
        /// </summary>
        public object Convert(object[] values, System.Type targetType, object parameter,
                              CultureInfo culture)
        {
            if (values[0] == null || values[0] == DependencyProperty.UnsetValue)
                return null;

            // A values[0] of another type leaves the row null. Codes 1 and 2 then return
            // _askForeColor, while the other codes still make their price checks but skip every
            // row comparison.
            DerivativeOptionChain derivativeOptionChain = values[0] as DerivativeOptionChain;
            // _ltp starts at 0 and changes only through the ref argument to VECB.A. A 0 sends most
            // codes straight to their default brush.
            _ltp = 0;
            if (values.Length > 1 && values[1] != null)
                VECB.A(DCCB.A(values[1]), ref _ltp);

            if (parameter != null)
            {
                // _colIndex is zeroed first, and if UBCB.A returns false the switch is skipped and
                // the method returns null.
                _colIndex = 0;
                if (A.UBCB.A(DCCB.A(parameter), ref _colIndex))
                {
                    switch (_colIndex)
                    {
                        // Code 1: when values[2] matches the key, the performance read through
                        // EWCB.A wins over the price. LongBuiltUp or ShortCovering give
                        // UpColorBrush, ShortBuiltUp or LongUnwinding give DownColorBrush, and any
                        // other performance falls through to the price rule.
                        case 1:
                            if (derivativeOptionChain != null)
                            {
                                if (values.Length > 2 && values[2] != null)
                                {
                                    if (JZCB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18282)))
                                    {
                                        // A null result from EWCB.A skips the performance switch
                                        // and goes straight to the price rule.
                                        if (EWCB.A(derivativeOptionChain) != null)
                                        {
                                            switch (UHDB.A(EWCB.A(derivativeOptionChain)))
                                            {
                                                case CallPutPerformance.LongBuiltUp:
                                                case CallPutPerformance.ShortCovering:
                                                    return VGCB.A().UpColorBrush;
                                                case CallPutPerformance.ShortBuiltUp:
                                                case CallPutPerformance.LongUnwinding:
                                                    return VGCB.A().DownColorBrush;
                                            }
                                        }
                                    }
                                }

                                // Price rule for code 1: with MWCB.A(row) at 100, an _ltp of 105
                                // returns _upColorBrush, 95 returns _downColorForeGround, and
                                // exactly 100 drops to _askForeColor.
                                if (_ltp == 0)
                                    return _askForeColor;

                                if (_ltp > MWCB.A(derivativeOptionChain))
                                    return _upColorBrush;
                                if (_ltp < MWCB.A(derivativeOptionChain))
                                    return _downColorForeGround;
                            }
                            return _askForeColor;
                        // Code 2 mirrors code 1, but it reads performance through DWCB.A, matches
                        // its own key and reverses the price rule: 105 against 100 returns
                        // _downColorForeGround and 95 returns _upColorBrush.
                        case 2:
                            if (derivativeOptionChain != null)
                            {
                                if (values.Length > 2 && values[2] != null)
                                    if (JZCB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18315)))
                                    {
                                        if (DWCB.A(derivativeOptionChain) != null)
                                        {
                                            switch (UHDB.A(DWCB.A(derivativeOptionChain)))
                                            {
                                                case CallPutPerformance.LongBuiltUp:
                                                case CallPutPerformance.ShortCovering:
                                                    return VGCB.A().UpColorBrush;
                                                case CallPutPerformance.ShortBuiltUp:
                                                case CallPutPerformance.LongUnwinding:
                                                    return VGCB.A().DownColorBrush;
                                            }
                                        }
                                    }
                                // A zero _ltp is tested only after the performance switch, so a
                                // matching performance still colours a cell that has no price.
                                if (_ltp == 0)
                                    return _askForeColor;
                                if (_ltp < MWCB.A(derivativeOptionChain))
                                    return _upColorBrush;
                                if (_ltp > MWCB.A(derivativeOptionChain))
                                    return _downColorForeGround;
                            }
                            return _askForeColor;
                        // Code 100 takes its direction from values[2]. The first key compares as
                        // code 1 does (higher is up), and the second as code 2 does (higher is
                        // down).
                        case 100:
                            if (_ltp == 0)
                                return _askForeColor;
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18346)))
                                {
                                    if (values[1] != null)
                                    {
                                        if (derivativeOptionChain != null)
                                            if (_ltp > MWCB.A(derivativeOptionChain))
                                                return _upColorBrush;
                                        if (derivativeOptionChain != null)
                                            if (_ltp < MWCB.A(derivativeOptionChain))
                                                return _downColorForeGround;
                                    }
                                    // Once the first key matches, the code returns here even when
                                    // no comparison fired, so the second key is tested only when
                                    // the first did not match.
                                    return _askForeColor;
                                }
                            // Second key: the comparisons are reversed, so 105 against 100 returns
                            // _downColorForeGround.
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18357)))
                                    if (values[1] != null)
                                    {
                                        if (derivativeOptionChain != null)
                                            if (_ltp < MWCB.A(derivativeOptionChain))
                                                return _upColorBrush;
                                        if (derivativeOptionChain != null)
                                            if (_ltp > MWCB.A(derivativeOptionChain))
                                                return _downColorForeGround;
                                    }
                            // Reached when the prices are equal under the second key, when the row
                            // or values[1] is null, or when neither key matches.
                            return _askForeColor;
                        // Code 101 follows code 100's key layout but returns the bid-side brushes.
                        // Under the first key a higher _ltp gives _bestAskForeColor and a lower
                        // one _bestBidForeColor, and the second key swaps them.
                        case 101:
                            if (_ltp == 0)
                                return _bidForeColor;
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18346)))
                                {
                                    if (values[1] != null)
                                    {
                                        if (derivativeOptionChain != null)
                                            if (_ltp > MWCB.A(derivativeOptionChain))
                                                return _bestAskForeColor;
                                        if (derivativeOptionChain != null)
                                            if (_ltp < MWCB.A(derivativeOptionChain))
                                                return _bestBidForeColor;
                                        // Equal prices, or a null row, give the plain bid brush
                                        // under either key.
                                        return _bidForeColor;
                                    }
                                    else
                                        return _bidForeColor;
                                }
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18357)))
                                {
                                    if (values[1] != null)
                                    {
                                        if (derivativeOptionChain != null)
                                            if (_ltp < MWCB.A(derivativeOptionChain))
                                                return _bestAskForeColor;
                                        if (derivativeOptionChain != null)
                                            if (_ltp > MWCB.A(derivativeOptionChain))
                                                return _bestBidForeColor;
                                        return _bidForeColor;
                                    }
                                    else
                                        return _bidForeColor;
                                }
                            return _bidForeColor;

                        // Code 12: when values[2] passes VHDB.A against the key and the
                        // performance read through DWCB.A is anything but None, NHDB.A() is
                        // returned before any price check. Otherwise a lower _ltp than MWCB.A(row)
                        // gives _bestAskForeColor and a higher one gives _bestBidForeColor.
                        case 12:
                            if (_ltp == 0)
                                return _bidForeColor;
                            // The price comparison sits inside this block, so a null or absent
                            // values[2] skips it and returns _bidForeColor.
                            if (values.Length > 2 && values[2] != null)
                            {
                                if (VHDB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18366)))
                                {
                                    if (derivativeOptionChain != null)
                                        if (DWCB.A(derivativeOptionChain) != null &&
                                            UHDB.A(DWCB.A(derivativeOptionChain)) != CallPutPerformance.None)
                                            return NHDB.A();
                                }
                                if (derivativeOptionChain != null)
                                    if (_ltp < MWCB.A(derivativeOptionChain))
                                        return _bestAskForeColor;
                                if (derivativeOptionChain != null)
                                    if (_ltp > MWCB.A(derivativeOptionChain))
                                        return _bestBidForeColor;
                            }
                            return _bidForeColor;
                        // Code 11 is code 12 with performance read through EWCB.A and the price
                        // rule reversed: 105 against 100 gives _bestAskForeColor and 95 gives
                        // _bestBidForeColor.
                        case 11:
                            if (_ltp == 0)
                                return _bidForeColor;
                            if (values.Length > 2 && values[2] != null)
                            {
                                // A None performance, or a null EWCB.A result, does not stop the
                                // price comparison below.
                                if (VHDB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18366)))
                                {
                                    if (derivativeOptionChain != null)
                                        if (EWCB.A(derivativeOptionChain) != null &&
                                            UHDB.A(EWCB.A(derivativeOptionChain)) != CallPutPerformance.None)
                                            return NHDB.A();
                                }
                                if (derivativeOptionChain != null)
                                    if (_ltp > MWCB.A(derivativeOptionChain))
                                        return _bestAskForeColor;
                                if (derivativeOptionChain != null)
                                    if (_ltp < MWCB.A(derivativeOptionChain))
                                        return _bestBidForeColor;
                            }
                            return _bidForeColor;
                    }
                }
            }
            // Reached for a null parameter, a parameter UBCB.A rejects, or an unlisted column
            // code.
            return null;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter,
                                    CultureInfo culture)
        {
            // Binding back is not supported; null is always returned.
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Uses the same column codes and brush keys as CellColorConverter, with three differences. The
    /// first guard does not test for UnsetValue, and codes 1 and 2 match values[2] against
    /// different keys. Code 100 also joins its values[1] and row null checks into one condition,
    /// which gives the same outcomes.
    /// </summary>
    public class CellColorConverterGreeks : IMultiValueConverter
    {
        private static System.Windows.Media.Brush _upColorBrush;
        private static System.Windows.Media.Brush _downColorForeGround;
        private static System.Windows.Media.Brush _bestBidForeColor;
        private static System.Windows.Media.Brush _bestAskForeColor;
        private static System.Windows.Media.Brush _bidForeColor;
        private static System.Windows.Media.Brush _askForeColor;
        /// <summary>
        /// _ltp and _colIndex are reset before use on each call, as in CellColorConverter.
        /// </summary>
        private float _ltp;
        private int _colIndex;
        static CellColorConverterGreeks()
        {
            WHDB.A();
        }

        /// <summary>
        /// Fills this class's own static copies from the six keys CellColorConverter uses, so
        /// reloading one class leaves the other's brushes unchanged.
        /// </summary>
        public static void ReloadBrush()
        {
            _upColorBrush = KHDB.A(LHDB.A(), XZBB.A(18077)) as System.Windows.Media.Brush;
            _bidForeColor = KHDB.A(LHDB.A(), XZBB.A(18193)) as System.Windows.Media.Brush;
            _askForeColor = KHDB.A(LHDB.A(), XZBB.A(18220)) as System.Windows.Media.Brush;
            _downColorForeGround = KHDB.A(LHDB.A(), XZBB.A(18102)) as System.Windows.Media.Brush;
            _bestAskForeColor = KHDB.A(LHDB.A(), XZBB.A(18127)) as System.Windows.Media.Brush;
            _bestBidForeColor = KHDB.A(LHDB.A(), XZBB.A(18160)) as System.Windows.Media.Brush;
        }

        #region Multi Bindingconverter

        public object Convert(object[] values, System.Type targetType, object parameter,
                              CultureInfo culture)
        {
            // An UnsetValue in values[0] passes this guard, and the as cast below then yields a
            // null row. Codes 1 and 2 therefore return _askForeColor where CellColorConverter
            // would return null.
            if (values[0] == null)
                return null;

            DerivativeOptionChain derivativeOptionChain = values[0] as DerivativeOptionChain;
            _ltp = 0;
            if (values.Length > 1 && values[1] != null)
                VECB.A(DCCB.A(values[1]), ref _ltp);

            if (parameter != null)
            {
                _colIndex = 0;
                if (A.UBCB.A(DCCB.A(parameter), ref _colIndex))
                {
                    switch (_colIndex)
                    {
                        // Code 1: the performance read through EWCB.A decides first when values[2]
                        // matches this class's key; otherwise a higher _ltp than MWCB.A(row) is up
                        // and a lower one is down.
                        case 1:
                            if (derivativeOptionChain != null)
                            {
                                if (values.Length > 2 && values[2] != null)
                                {
                                    if (JZCB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18389)))
                                    {
                                        if (EWCB.A(derivativeOptionChain) != null)
                                        {
                                            switch (UHDB.A(EWCB.A(derivativeOptionChain)))
                                            {
                                                case CallPutPerformance.LongBuiltUp:
                                                case CallPutPerformance.ShortCovering:
                                                    return VGCB.A().UpColorBrush;
                                                case CallPutPerformance.ShortBuiltUp:
                                                case CallPutPerformance.LongUnwinding:
                                                    return VGCB.A().DownColorBrush;
                                            }
                                        }
                                    }
                                }

                                // A zero _ltp gives _askForeColor only after the performance
                                // switch has had its chance.
                                if (_ltp == 0)
                                    return _askForeColor;

                                if (_ltp > MWCB.A(derivativeOptionChain))
                                    return _upColorBrush;
                                if (_ltp < MWCB.A(derivativeOptionChain))
                                    return _downColorForeGround;
                            }
                            return _askForeColor;
                        // Code 2: the performance is read through DWCB.A and the price rule is
                        // reversed, so 105 against 100 returns _downColorForeGround.
                        case 2:
                            if (derivativeOptionChain != null)
                            {
                                if (values.Length > 2 && values[2] != null)
                                    if (JZCB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18420)))
                                    {
                                        if (DWCB.A(derivativeOptionChain) != null)
                                        {
                                            switch (UHDB.A(DWCB.A(derivativeOptionChain)))
                                            {
                                                case CallPutPerformance.LongBuiltUp:
                                                case CallPutPerformance.ShortCovering:
                                                    return VGCB.A().UpColorBrush;
                                                case CallPutPerformance.ShortBuiltUp:
                                                case CallPutPerformance.LongUnwinding:
                                                    return VGCB.A().DownColorBrush;
                                            }
                                        }
                                    }
                                if (_ltp == 0)
                                    return _askForeColor;
                                if (_ltp < MWCB.A(derivativeOptionChain))
                                    return _upColorBrush;
                                if (_ltp > MWCB.A(derivativeOptionChain))
                                    return _downColorForeGround;
                            }
                            return _askForeColor;
                        // Code 100: once the first key matches, the result is decided here. Equal
                        // prices, a null values[1] or a null row give _askForeColor.
                        case 100:
                            if (_ltp == 0)
                                return _askForeColor;
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18346)))
                                {
                                    if (values[1] != null && derivativeOptionChain != null)
                                    {
                                        if (_ltp > MWCB.A(derivativeOptionChain))
                                            return _upColorBrush;
                                        if (_ltp < MWCB.A(derivativeOptionChain))
                                            return _downColorForeGround;
                                    }
                                    return _askForeColor;
                                }
                            // Second key, reversed comparison: 95 against 100 returns
                            // _upColorBrush.
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18357)))
                                    if (values[1] != null && derivativeOptionChain != null)
                                    {
                                        if (_ltp < MWCB.A(derivativeOptionChain))
                                            return _upColorBrush;
                                        if (_ltp > MWCB.A(derivativeOptionChain))
                                            return _downColorForeGround;
                                    }
                            return _askForeColor;
                        // Code 101 returns the bid-side brushes under the same key layout as code
                        // 100, with _bidForeColor for equal prices or missing inputs.
                        case 101:
                            if (_ltp == 0)
                                return _bidForeColor;
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18346)))
                                {
                                    if (values[1] != null)
                                    {
                                        if (derivativeOptionChain != null)
                                            if (_ltp > MWCB.A(derivativeOptionChain))
                                                return _bestAskForeColor;
                                        if (derivativeOptionChain != null)
                                            if (_ltp < MWCB.A(derivativeOptionChain))
                                                return _bestBidForeColor;
                                        return _bidForeColor;
                                    }
                                    else
                                        return _bidForeColor;
                                }
                            if (values.Length > 2)
                                if (LCDB.A(KKCB.A(DCCB.A(values[2])), XZBB.A(18357)))
                                {
                                    if (values[1] != null)
                                    {
                                        if (derivativeOptionChain != null)
                                            if (_ltp < MWCB.A(derivativeOptionChain))
                                                return _bestAskForeColor;
                                        if (derivativeOptionChain != null)
                                            if (_ltp > MWCB.A(derivativeOptionChain))
                                                return _bestBidForeColor;
                                        return _bidForeColor;
                                    }
                                    else
                                        return _bidForeColor;
                                }
                            return _bidForeColor;

                        // Code 12: a performance other than None read through DWCB.A returns
                        // NHDB.A() when values[2] passes VHDB.A; otherwise a lower _ltp gives
                        // _bestAskForeColor.
                        case 12:
                            if (_ltp == 0)
                                return _bidForeColor;
                            if (values.Length > 2 && values[2] != null)
                            {
                                if (VHDB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18366)))
                                {
                                    if (derivativeOptionChain != null)
                                        if (DWCB.A(derivativeOptionChain) != null &&
                                            UHDB.A(DWCB.A(derivativeOptionChain)) != CallPutPerformance.None)
                                            return NHDB.A();
                                }
                                if (derivativeOptionChain != null)
                                    if (_ltp < MWCB.A(derivativeOptionChain))
                                        return _bestAskForeColor;
                                if (derivativeOptionChain != null)
                                    if (_ltp > MWCB.A(derivativeOptionChain))
                                        return _bestBidForeColor;
                            }
                            return _bidForeColor;
                        // Code 11 reads the performance through EWCB.A, and a higher _ltp gives
                        // _bestAskForeColor.
                        case 11:
                            if (_ltp == 0)
                                return _bidForeColor;
                            if (values.Length > 2 && values[2] != null)
                            {
                                if (VHDB.A(HHCB.A(DCCB.A(values[2])), A.XZBB.A(18366)))
                                {
                                    if (derivativeOptionChain != null)
                                        if (EWCB.A(derivativeOptionChain) != null &&
                                            UHDB.A(EWCB.A(derivativeOptionChain)) != CallPutPerformance.None)
                                            return NHDB.A();
                                }
                                if (derivativeOptionChain != null)
                                    if (_ltp > MWCB.A(derivativeOptionChain))
                                        return _bestAskForeColor;
                                if (derivativeOptionChain != null)
                                    if (_ltp < MWCB.A(derivativeOptionChain))
                                        return _bestBidForeColor;
                            }
                            return _bidForeColor;
                    }
                }
            }

            // Reached for a null parameter, a parameter UBCB.A rejects, or an unlisted column
            // code.
            return null;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter,
                                    CultureInfo culture)
        {
            // Binding back is not supported; null is always returned.
            return null;
        }

        #endregion
    }
}
