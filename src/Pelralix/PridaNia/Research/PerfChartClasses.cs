/*
 * Supplies display data for a performance chart and colours its rows by comparing open and booked
 * values. PerfSummary carries four strings for one summary line. UpDownColorConverterRow is a WPF
 * multi-value converter: it uses the first bound value only as a null check, then reads the second
 * as an RsrchPerformanceResponse and returns the up colour, the down colour, null, or the
 * no-argument ColorBrushConverter.GetBrush() brush.
 */
using Pelralix.PridaNia.Global;
using System;
using System.Windows;
using System.Windows.Data;

namespace Pelralix.PridaNia.Research
{
    public class PerfSummary
    {
        string _caption;
        string _open;
        string _booked;
        string _all;

        public PerfSummary()
        {
        }
              
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        public string Open
        {
            get { return _open; }
            set { _open = value; }
        }

        public string Booked
        {
            get { return _booked; }
            set { _booked = value; }
        }
        public string All
        {
            get { return _all; }
            set { _all = value; }
        }
    }


    public class UpDownColorConverterRow : IMultiValueConverter
    {
        public UpDownColorConverterRow()
        {

        }


        public object Convert(object[] values, Type targetType, object parameter,

                               System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null first value returns before values[1] is touched, so the second binding is
                // not needed in that case.
                if (values[0] == null)
                {
                    return ColorBrushConverter.GetBrush();
                }
                else
                {
                    // The "as" cast yields null for any other type, which leads to the fallback
                    // brush below.
                    RsrchPerformanceResponse _data = values[1] as RsrchPerformanceResponse;
                    if (_data != null)
                    {
                        if (_data.Open > _data.Booked)
                        {
                            // Each colour channel is read by calling a method on the colour object
                            // and passing that same object back in.
                            return ColorBrushConverter.GetBrush(GlobalDeclarations.Instance.UPColor.GetRValue(GlobalDeclarations.Instance.UPColor),
                            GlobalDeclarations.Instance.UPColor.GetGValue(GlobalDeclarations.Instance.UPColor), GlobalDeclarations.Instance.UPColor.GetBValue(GlobalDeclarations.Instance.UPColor),
                            GlobalDeclarations.Instance.UPColor.GetAValue(GlobalDeclarations.Instance.UPColor));
                        }
                         // Equal values, such as Open 5 and Booked 5, fail both tests and return
                         // null, so the row gets no brush.
                         if (_data.Booked > _data.Open)
                        {
                            return ColorBrushConverter.GetBrush(GlobalDeclarations.Instance.DownColor.GetRValue(GlobalDeclarations.Instance.DownColor),
                                GlobalDeclarations.Instance.DownColor.GetGValue(GlobalDeclarations.Instance.DownColor), GlobalDeclarations.Instance.DownColor.GetBValue(GlobalDeclarations.Instance.DownColor),
                                GlobalDeclarations.Instance.DownColor.GetAValue(GlobalDeclarations.Instance.DownColor));
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return ColorBrushConverter.GetBrush();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an index error when fewer than two values are bound, is
                // logged and answered with the fallback brush.
                GlobalDeclarations.Instance.PrintExceptionLogMessages(GeneralEvents.Reference, GlobalDeclarations.Instance.CurrentMethod(), ex);
                return ColorBrushConverter.GetBrush();
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            // One brush is returned whatever targetTypes holds.
            return new object[] { ColorBrushConverter.GetBrush() };
        }
    }
}
