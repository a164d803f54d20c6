using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;
using Microsoft.Win32;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Linq;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.DataModel;
using System.Reflection;
using System.Xml.XPath;
using System.Drawing.Printing;
using DevExpress.Utils;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Appends one record to aa and fills in its user name and its
        /// AMarginPaymentBalanceForTheDay value. The record array is changed in place before it is
        /// added, so the caller's e.Records keeps the "0" substitutions. A failed cast of Records
        /// to object[] or a missing column goes to the catch. If that happens after Rows.Add, the
        /// new row stays in aa with its later cells unset.
        /// </summary>
        private void I(AdminReportResponse e)
        {
            try
            {
                int ii = 0;
                // Every element whose KillNull result is null or empty becomes the string "0". For
                // example {"C1", "", "5"} becomes {"C1", "0", "5"}.
                while (ii < ((object[])e.Records).Length)
                {
                    if (string.IsNullOrEmpty(Utility.KillNull(((object[])e.Records)[ii])))
                    {
                        ((object[])e.Records)[ii] = "0";
                    }
                    ii++;
                }
                // From here on, the added record is addressed as the last row of aa, Rows.Count -
                // 1.
                this.aa.Rows.Add((object[])e.Records);
                string userName = string.Empty;
                // The client code comes from the APremiumOption column of the new row, and the
                // name lookup below matches on it.
                string clientCode = Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["APremiumOption"]);
                // The client list stays locked for the whole scan. The first user whose ClientCode
                // equals the code exactly wins. With no match, userName stays empty and that empty
                // string is what gets written.
                lock (UserInfo.ClientList)
                {
                    foreach (AdminUserInfo user in UserInfo.ClientList)
                    {
                        if (clientCode == user.ClientCode)
                        {
                            userName = user.Name;
                            break;
                        }
                    }
                }
                // UserName is written only when aa has that column, so a table without it still
                // reaches the balance calculation.
                if (this.aa.Columns["UserName"] != null)
                {
                    this.aa.Rows[this.aa.Rows.Count - 1]["UserName"] = userName;
                }
                // Each local starts at 0.0 and KDbl writes through ref. Any value KDbl does not
                // set, and any optional column that is absent, therefore adds nothing to the sum.
                double margin = 0.0;
                double funding = 0.0;
                double futureCash = 0.0;
                double futureMargin = 0.0;
                double foTotalPayout = 0.0;
                double commodityFunding = 0.0;
                double commodityMargin = 0.0;
                double mcTotalPayout = 0.0;
                double neAddMargin = 0.0;
                double oeTotalPayout = 0.0;
                double pecMargin = 0.0;
                double nextDayPayment = 0.0;
                double resAddMargin = 0.0;
                double qecFunding = 0.0;
                double cFunding = 0.0;
                double futureFunding = 0.0;
                double secTotalPayout = 0.0;
                // The columns guarded by Contains are optional. AMargin, AFunding and the columns
                // from MCTotalPayout onward are read without a check, so a table lacking one of
                // them throws before the balance is written.
                if (this.aa.Columns.Contains("ANextDayPayment"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["ANextDayPayment"]), ref nextDayPayment);
                }
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["AMargin"]), ref margin);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["AFunding"]), ref funding);
                if (this.aa.Columns.Contains("GFutureCash"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["GFutureCash"]), ref futureCash);
                }
                if (this.aa.Columns.Contains("IFutureFunding"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["IFutureFunding"]), ref futureFunding);
                }
                if (this.aa.Columns.Contains("HFutureMargin"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["HFutureMargin"]), ref futureMargin);
                }
                if (this.aa.Columns.Contains("JFOTotalPayout"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["JFOTotalPayout"]), ref foTotalPayout);
                }
                if (this.aa.Columns.Contains("KCommodityMargin"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["KCommodityMargin"]), ref commodityMargin);
                }
                if (this.aa.Columns.Contains("LCommodityFunding"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["LCommodityFunding"]), ref commodityFunding);
                }
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["MCTotalPayout"]), ref mcTotalPayout);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["NEAddMargin"]), ref neAddMargin);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["OETotalPayout"]), ref oeTotalPayout);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["PECMargin"]), ref pecMargin);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["QECFunding"]), ref qecFunding);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["RESAddMargin"]), ref resAddMargin);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["CFunding"]), ref cFunding);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["SECTotalPayout"]), ref secTotalPayout);
                // When ca.SelectedIndex is 0, a positive SECTotalPayout is dropped from the sum,
                // while zero or negative values are kept.
                if (this.ca.SelectedIndex == 0 && secTotalPayout > 0.0)
                {
                    secTotalPayout = 0.0;
                }
                // The balance is all 17 values added together and passed to TruncateDecimal with
                // 2. Example: margin 100, funding -40 and SECTotalPayout 25, with everything else
                // 0. With ca.SelectedIndex 0 the sum is 60; with any other index it is 85.
                this.aa.Rows[this.aa.Rows.Count - 1]["AMarginPaymentBalanceForTheDay"] = Utility.TruncateDecimal(margin + funding + futureCash + futureMargin + foTotalPayout + commodityMargin + mcTotalPayout + nextDayPayment + neAddMargin + oeTotalPayout + pecMargin + futureFunding + qecFunding + resAddMargin + cFunding + secTotalPayout + commodityFunding, 2);
            }
            catch (Exception ex)
            {
                // This calls the string overload of L, which the argument type selects, with the
                // exception message and stack trace.
                L("AdminReportRep.I: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same record handling as I: blanks become "0", the array is appended to aa and UserName
        /// is filled from the client list. LAMarginPaymentBalanceforTheDay then receives the
        /// TruncateDecimal result, with 2, of six column values.
        /// </summary>
        private void J(AdminReportResponse e)
        {
            try
            {
                int ii = 0;
                while (ii < ((object[])e.Records).Length)
                {
                    if (string.IsNullOrEmpty(Utility.KillNull(((object[])e.Records)[ii])))
                    {
                        ((object[])e.Records)[ii] = "0";
                    }
                    ii++;
                }
                this.aa.Rows.Add((object[])e.Records);
                string clientCode = string.Empty;
                string userName = string.Empty;
                clientCode = Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["APremiumOption"]);
                lock (UserInfo.ClientList)
                {
                    foreach (AdminUserInfo user in UserInfo.ClientList)
                    {
                        if (clientCode == user.ClientCode)
                        {
                            userName = user.Name;
                            break;
                        }
                    }
                }
                // Unlike in I, UserName is written without a column check. If aa lacks the column,
                // the catch is reached with the new row already added and no balance written.
                this.aa.Rows[this.aa.Rows.Count - 1]["UserName"] = userName;
                double optionPayout = 0.0;
                double optionCash = 0.0;
                double aCash = 0.0;
                double aPayout = 0.0;
                double aMargin = 0.0;
                double aDelMargin = 0.0;
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["FGOptionPayout"]), ref optionPayout);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["FGOptionCash"]), ref optionCash);
                // HAMargin is the only optional column here. FGOptionPayout, FGOptionCash, IACash,
                // JAPayout and KADelMargin must exist.
                if (this.aa.Columns.Contains("HAMargin"))
                {
                    Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["HAMargin"]), ref aMargin);
                }
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["IACash"]), ref aCash);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["JAPayout"]), ref aPayout);
                Utility.KDbl(Utility.KillNull(this.aa.Rows[this.aa.Rows.Count - 1]["KADelMargin"]), ref aDelMargin);
                // Example: optionPayout 10, optionCash 5, aCash -3 and the rest 0 give 12 before
                // TruncateDecimal.
                this.aa.Rows[this.aa.Rows.Count - 1]["LAMarginPaymentBalanceforTheDay"] = Utility.TruncateDecimal(optionPayout + optionCash + aDelMargin + aPayout + aMargin + aCash, 2);
            }
            catch (Exception ex)
            {
                L("AdminReportRep.J: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends the normalized record to aa and sets its UserName to ba rather than looking it
        /// up; M behaves the same way.
        /// </summary>
        private void K(AdminReportResponse e)
        {
            try
            {
                int ii = 0;
                while (ii < ((object[])e.Records).Length)
                {
                    if (string.IsNullOrEmpty(Utility.KillNull(((object[])e.Records)[ii])))
                    {
                        ((object[])e.Records)[ii] = "0";
                    }
                    ii++;
                }
                this.aa.Rows.Add((object[])e.Records);
                this.aa.Rows[this.aa.Rows.Count - 1]["UserName"] = this.ba;
            }
            catch (Exception ex)
            {
                L("AdminReportRep.K: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Normalizes the record the same way and appends it to ah. No user name or balance is set
        /// for these rows.
        /// </summary>
        private void L(AdminReportResponse e)
        {
            try
            {
                int ii = 0;
                while (ii < ((object[])e.Records).Length)
                {
                    if (string.IsNullOrEmpty(Utility.KillNull(((object[])e.Records)[ii])))
                    {
                        ((object[])e.Records)[ii] = "0";
                    }
                    ii++;
                }
                this.ah.Rows.Add((object[])e.Records);
            }
            catch (Exception ex)
            {
                L("AdminReportRep.L: " + ex.Message + ex.StackTrace);
            }
        }

        private void M(AdminReportResponse e)
        {
            try
            {
                int ii = 0;
                while (ii < ((object[])e.Records).Length)
                {
                    if (string.IsNullOrEmpty(Utility.KillNull(((object[])e.Records)[ii])))
                    {
                        ((object[])e.Records)[ii] = "0";
                    }
                    ii++;
                }
                this.aa.Rows.Add((object[])e.Records);
                this.aa.Rows[this.aa.Rows.Count - 1]["UserName"] = this.ba;
            }
            catch (Exception ex)
            {
                L("AdminReportRep.M: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a title from the scrip code and exchange with ComposeTitle and passes this
        /// control, the code and the title to p. When p is null, nothing is composed or invoked.
        /// </summary>
        private void G(string scripCode, string exchange)
        {
            if (this.p != null)
            {
                string title = Utility.ComposeTitle(scripCode, exchange);
                this.p(this, scripCode, title);
            }
        }

        /// <summary>
        /// Returns whether an order type is allowed for the current user. Only "CoveredOrder" and
        /// "FlipOrder" are checked, so null or any other string returns true. For those two, a
        /// non-admin gets false. An admin in one of the three listed roles gets the permission for
        /// the exchange read from the AAccountcode cell of gv's focused row in dy. Any other role,
        /// or a cell that is not exactly "NSE" or "BSE", falls through to true.
        /// </summary>
        private bool apg(string orderType)
        {
            if (orderType != null)
            {
                if (orderType == "CoveredOrder")
                {
                    if (!UserInfo.IsAdmin)
                    {
                        return false;
                    }
                    string exchange;
                    switch (UserInfo.Role)
                    {
                        case Constants.User.Intern:
                            // Example: for an admin Intern whose focused cell holds "BSE", the
                            // result is AllowInternCoveredBse(). A cell holding "nse" matches
                            // neither comparison, so the method returns true.
                            exchange = Utility.KillNull(this.dy.GetCellValue(this.gv.FocusedRowHandle, "AAccountcode"));
                            if (exchange == "NSE")
                            {
                                return UserInfo.AllowInternCoveredNse();
                            }
                            if (exchange == "BSE")
                            {
                                return UserInfo.AllowInternCoveredBse();
                            }
                            break;
                        case Constants.User.ProfessionalTrader:
                            exchange = Utility.KillNull(this.dy.GetCellValue(this.gv.FocusedRowHandle, "AAccountcode"));
                            if (exchange == "NSE")
                            {
                                return UserInfo.AllowTraderCoveredNse();
                            }
                            if (exchange == "BSE")
                            {
                                return UserInfo.AllowTraderCoveredBse();
                            }
                            break;
                        case Constants.User.BrokerDealer:
                            exchange = Utility.KillNull(this.dy.GetCellValue(this.gv.FocusedRowHandle, "AAccountcode"));
                            if (exchange == "NSE")
                            {
                                return UserInfo.AllowBrokerDealerCoveredNse();
                            }
                            if (exchange == "BSE")
                            {
                                return UserInfo.AllowBrokerDealerCoveredBse();
                            }
                            break;
                    }
                }
                else if (orderType == "FlipOrder")
                {
                    if (!UserInfo.IsAdmin)
                    {
                        return false;
                    }
                    string exchange;
                    switch (UserInfo.Role)
                    {
                        case Constants.User.Intern:
                            exchange = Utility.KillNull(this.dy.GetCellValue(this.gv.FocusedRowHandle, "AAccountcode"));
                            if (exchange == "NSE")
                            {
                                return UserInfo.AllowInternFlipNse();
                            }
                            if (exchange == "BSE")
                            {
                                return UserInfo.AllowInternFlipBse();
                            }
                            break;
                        case Constants.User.ProfessionalTrader:
                            exchange = Utility.KillNull(this.dy.GetCellValue(this.gv.FocusedRowHandle, "AAccountcode"));
                            // ProfessionalTrader uses AllowTraderFlip for both exchanges, so the
                            // NSE and BSE branches give the same answer.
                            if (exchange == "NSE")
                            {
                                return UserInfo.AllowTraderFlip();
                            }
                            if (exchange == "BSE")
                            {
                                return UserInfo.AllowTraderFlip();
                            }
                            break;
                        case Constants.User.BrokerDealer:
                            exchange = Utility.KillNull(this.dy.GetCellValue(this.gv.FocusedRowHandle, "AAccountcode"));
                            if (exchange == "NSE")
                            {
                                return UserInfo.AllowBrokerDealerFlipNse();
                            }
                            if (exchange == "BSE")
                            {
                                return UserInfo.AllowBrokerDealerFlipBse();
                            }
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Enum-based form of the apg rules, with the exchange passed in. SquareOffCovered and
        /// StopLossCovered share the covered permissions, and FlipOrderCovered uses the flip
        /// permissions. Non-admins get false for these three types. Other order types, other roles
        /// and exchanges other than NSE and BSE return true, while an exception returns false.
        /// </summary>
        private bool C(AdvOrderType orderType, Exchange exchange)
        {
            try
            {
                switch (orderType)
                {
                    case AdvOrderType.SquareOffCovered:
                    case AdvOrderType.StopLossCovered:
                        if (!UserInfo.IsAdmin)
                        {
                            return false;
                        }
                        switch (UserInfo.Role)
                        {
                            case Constants.User.Intern:
                                if (exchange == Exchange.NSE)
                                {
                                    return UserInfo.AllowInternCoveredNse();
                                }
                                if (exchange == Exchange.BSE)
                                {
                                    return UserInfo.AllowInternCoveredBse();
                                }
                                break;
                            case Constants.User.ProfessionalTrader:
                                if (exchange == Exchange.NSE)
                                {
                                    return UserInfo.AllowTraderCoveredNse();
                                }
                                if (exchange == Exchange.BSE)
                                {
                                    return UserInfo.AllowTraderCoveredBse();
                                }
                                break;
                            case Constants.User.BrokerDealer:
                                if (exchange == Exchange.NSE)
                                {
                                    return UserInfo.AllowBrokerDealerCoveredNse();
                                }
                                if (exchange == Exchange.BSE)
                                {
                                    return UserInfo.AllowBrokerDealerCoveredBse();
                                }
                                break;
                        }
                        break;
                    case AdvOrderType.FlipOrderCovered:
                        if (!UserInfo.IsAdmin)
                        {
                            return false;
                        }
                        switch (UserInfo.Role)
                        {
                            case Constants.User.Intern:
                                if (exchange == Exchange.NSE)
                                {
                                    return UserInfo.AllowInternFlipNse();
                                }
                                if (exchange == Exchange.BSE)
                                {
                                    return UserInfo.AllowInternFlipBse();
                                }
                                break;
                            case Constants.User.ProfessionalTrader:
                                if (exchange == Exchange.NSE)
                                {
                                    return UserInfo.AllowTraderFlip();
                                }
                                if (exchange == Exchange.BSE)
                                {
                                    return UserInfo.AllowTraderFlip();
                                }
                                break;
                            case Constants.User.BrokerDealer:
                                if (exchange == Exchange.NSE)
                                {
                                    return UserInfo.AllowBrokerDealerFlipNse();
                                }
                                if (exchange == Exchange.BSE)
                                {
                                    return UserInfo.AllowBrokerDealerFlipBse();
                                }
                                break;
                        }
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                L("AdminReportRep.C: " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Turns a status text into display text. Spaces are removed, the result is parsed as a
        /// Constants.OrderCurrentType name, and the value's first DescriptionAttribute text is
        /// returned, or the value's name when it has none. Example: "Ab Cd" is parsed as "AbCd". On
        /// any exception the input comes back unchanged, spaces included, and a null input comes
        /// back as null.
        /// </summary>
        private static string api(string status)
        {
            try
            {
                // Enum.Parse here is case-sensitive and also accepts numeric text. A number with
                // no named member has no matching field, so GetField yields null, the next line
                // throws, and the catch returns the input.
                Enum value = (Constants.OrderCurrentType)Enum.Parse(typeof(Constants.OrderCurrentType), status.Replace(" ", ""));
                DescriptionAttribute[] customAttributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (customAttributes.Length != 0)
                {
                    return customAttributes[0].Description;
                }
                return value.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(null, "GetFormattedStatus" + ex.Message + ex.StackTrace);
                return status;
            }
        }

        /// <summary>
        /// Best-fits the AAccountcode, BReportDate and UserName columns of dy. Each is fitted only
        /// when present, so a layout lacking some of them does not throw.
        /// </summary>
        private void H()
        {
            try
            {
                if (this.dy.Columns["AAccountcode"] != null)
                {
                    this.dy.Columns["AAccountcode"].BestFit();
                }
                if (this.dy.Columns["BReportDate"] != null)
                {
                    this.dy.Columns["BReportDate"].BestFit();
                }
                if (this.dy.Columns["UserName"] != null)
                {
                    this.dy.Columns["UserName"].BestFit();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(null, "TradewiseRisk_IsActiveWindowChanged" + ex.Message + ex.StackTrace);
            }
        }
    }
}
