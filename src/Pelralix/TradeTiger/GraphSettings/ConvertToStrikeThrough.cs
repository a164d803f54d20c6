/*
 * Implements a WPF multi-value converter whose forward conversion returns either DGM.A() or null.
 * The choice depends on a tool value in values[0] and a bool in values[1], and for EquiChannel and
 * TrailingStopLoss tools also on AlertList.SerializedAlerts matched against values[2] and
 * values[3]. Any exception is reported through DFK.A and gives null; ConvertBack only throws.
 */
using A;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace Pelralix.TradeTiger.GraphSettings
{
	public class ConvertToStrikeThrough : IMultiValueConverter
	{
		public ConvertToStrikeThrough()
		{
		}

		/// <summary>
		/// values[2] and values[3] are read only on the alert path; a shorter array, or a matched
		/// alert whose '$'-derived array has fewer than 18 elements, throws into the catch blocks
		/// and yields null.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			object obj;
            try
            {
                // A null tool value gives null before any other index is read.
                if (values[0] != null)
                {
                    string[] toolParts = JGK.A(EFK.A(values[0]), new char[] { '$'});
                    // Only element 0 of the '$'-derived array is used to pick the tool type.
                    Constants.ToolType enumValue = (Constants.ToolType)EGM.A(DRK.A(typeof(Constants.ToolType).TypeHandle), toolParts[0]);
                    // The cast throws if values[1] is not a boxed bool, which also ends in null.
                    bool flag = (bool)values[1];
                    // Only these two tool types consult alerts; every other type maps straight
                    // from the bool.
                    if (enumValue == Constants.ToolType.EquiChannel || enumValue == Constants.ToolType.TrailingStopLoss)
                    {
                        if (flag)
                        {
                            bool flag2 = false;
                            bool flag3 = false;
                            bool flag4 = false;
                            bool flag5 = false;
                            bool flag6 = false;
                            bool flag7 = false;
                            bool flag8 = false;
                            List<AlertList> list = HKK.A();
                            // First pass: an alert is collected when its element 0 matches either
                            // constant and TKK.A matches values[2]; DKK.A is called only while
                            // MBM.A on the list is false.
                            foreach (AlertList alert in AlertList.SerializedAlerts)
                            {
                                if (alert != null && HXL.A(alert) != null && (NFK.A(JGK.A(HXL.A(alert), new char[] { '$'})[0], REK.A(16140)) || NFK.A(JGK.A(HXL.A(alert), new char[] { '$'})[0], REK.A(16145))))
                                {
                                    if (alert != null && NFK.A(TKK.A(alert), EFK.A(values[2])))
                                    {
                                        if (!MBM.A(list, alert))
                                        {
                                            DKK.A(list, alert);
                                        }
                                    }
                                }
                            }
                            // Second pass: flags are never reset, so one matching alert is enough
                            // to set each.
                            foreach (AlertList alert2 in list)
                            {
                                // flag7 needs both a code of 7, 8 or 9 and the same element-17
                                // match that sets flag6.
                                if (GBM.A(alert2) == 7 || GBM.A(alert2) == 8 || GBM.A(alert2) == 9)
                                {
                                    if (NFK.A(JGK.A(HXL.A(alert2), new char[] { '$'})[17], REK.A(7695)))
                                    {
                                        flag7 = true;
                                    }
                                }
                                if (NFK.A(JGK.A(HXL.A(alert2), new char[] { '$'})[17], REK.A(16150)))
                                {
                                    flag2 = true;
                                }
                                if (NFK.A(JGK.A(HXL.A(alert2), new char[] { '$'})[17], REK.A(16153)))
                                {
                                    flag3 = true;
                                }
                                if (NFK.A(JGK.A(HXL.A(alert2), new char[] { '$'})[17], REK.A(16156)))
                                {
                                    flag4 = true;
                                }
                                if (NFK.A(JGK.A(HXL.A(alert2), new char[] { '$'})[17], REK.A(16159)))
                                {
                                    flag5 = true;
                                }
                                if (NFK.A(JGK.A(HXL.A(alert2), new char[] { '$'})[17], REK.A(7695)))
                                {
                                    flag6 = true;
                                }
                                if (GBM.A(alert2) == 10)
                                {
                                    flag8 = true;
                                }
                            }
                            // Flags 2 to 6 count only when values[3] matches their paired
                            // constant, while flags 7 and 8 ignore values[3]. Example: an alert
                            // with code 8 and the 7695 match sets flag6 and flag7, so DGM.A() is
                            // returned even if values[3] matches nothing. Every branch returns the
                            // same value, so the order of checks does not change the result.
                            if (flag2 && NFK.A(EFK.A(values[3]), REK.A(16162)))
                            {
                                return DGM.A();
                            }
                            if (flag3 && NFK.A(EFK.A(values[3]), REK.A(16179)))
                            {
                                return DGM.A();
                            }
                            if (flag4 && NFK.A(EFK.A(values[3]), REK.A(16194)))
                            {
                                return DGM.A();
                            }
                            if (flag5 && NFK.A(EFK.A(values[3]), REK.A(16213)))
                            {
                                return DGM.A();
                            }
                            if (flag6 && NFK.A(EFK.A(values[3]), REK.A(16250)))
                            {
                                return DGM.A();
                            }
                            if (flag7)
                            {
                                return DGM.A();
                            }
                            if (flag8)
                            {
                                return DGM.A();
                            }
                            // No qualifying flag, including an empty collected list, gives null.
                            obj = null;
                        }
                        else
                        {
                            obj = null;
                        }
                    }
                    else if (flag)
                    {
                        // For other tool types a true bool alone gives DGM.A().
                        obj = DGM.A();
                    }
                    else
                    {
                        obj = null;
                    }
                }
                else
                {
                    obj = null;
                }
            }
            catch (ArgumentException ex)
            {
                // Both handlers pass this converter and a prefixed exception text to DFK.A, then
                // return null, so the exception never reaches the binding.
                DFK.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, HFK.A(REK.A(16269), EFK.A(ex)));
                obj = null;
            }
            catch (Exception ex2)
            {
                DFK.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, HFK.A(REK.A(16269), EFK.A(ex2)));
                obj = null;
            }
            return obj;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// There is no reverse mapping; bindings must not write back through this converter.
			throw FGM.A();
		}
	}
}
