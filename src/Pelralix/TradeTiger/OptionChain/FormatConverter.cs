/*
 * Formats the number bound as values[1] for display. It picks one of three numeric paths, or
 * returns DCCB.A(values[1]) as it is, based on an optional format name in values[2] and, for one
 * path, on values[0]. A null values[0] yields an empty string; otherwise values[1] is always
 * converted before any format test, and the order of the tests decides which path wins.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System;
using A;

namespace Pelralix.TradeTiger.OptionChain
{
    public class FormatConverter : IMultiValueConverter
    {
        /// <summary>
        /// A field because BIDB.A and CIDB.A take it by ref; it is overwritten on every call.
        /// </summary>
        private double _doubleValuetemp;
        #region IMultiValueConverter Members

        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A null first value returns empty text without reading values[1].
            if (values[0] == null) return "";

            _doubleValuetemp = A.DIDB.A(A.DCCB.A(values[1]));
            string format = string.Empty;

            // format stays empty when fewer than three values are bound or values[2] is null or
            // unset. It becomes null when values[2] is not a string, because of the as cast.
            if (values.Count() > 2)
            {
                if (values[2] != null && values[2] != DependencyProperty.UnsetValue)
                {
                    format = values[2] as string;
                }
                // Either of these two keys returns DCCB.A(values[1]) directly and skips every
                // numeric path.
                if (!A.TACB.A(format) && (A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18470)) ||
                                          A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18499))))
                {
                    return A.DCCB.A(values[1]);
                }
            }

            // The values[0] tests are OR-ed outside the format check, so they select this path
            // even when format is empty or matches a key of the next branch. Because this branch
            // is tested first, it wins any overlap.
            if (!A.TACB.A(format) && (A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18526)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18545)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18564)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18583)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18600)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18615)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18632)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18649)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18666)) ||
                                      A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18681))) ||
                (A.JZCB.A(A.DCCB.A(values[0]), A.XZBB.A(5023)) ||
                 A.JZCB.A(A.DCCB.A(values[0]), A.XZBB.A(5028)) ||
                 A.JZCB.A(A.DCCB.A(values[0]), A.XZBB.A(6597)) ||
                 A.JZCB.A(A.DCCB.A(values[0]), A.XZBB.A(6582))))
            {
                return A.BIDB.A(ref _doubleValuetemp, A.XZBB.A(18694));
            }
            else if (!A.TACB.A(format) && (A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18707)) ||
                                           A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18730)) ||
                                           A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18765)) ||
                                           A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18816)) ||
                                           A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18837)) ||
                                           A.JZCB.A(A.HHCB.A(format), A.XZBB.A(18870))))
            {
                // Six further format keys go to CIDB.A, which takes no extra key.
                return A.CIDB.A(ref _doubleValuetemp);
            }
            // Default path for any other format, including an empty or null one when values[0]
            // matches none of the four keys above.
            return A.BIDB.A(ref _doubleValuetemp, A.XZBB.A(800));
        }

        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Binding back is not supported; every call throws.
            throw A.IHCB.A();
        }

        #endregion
    }
}
