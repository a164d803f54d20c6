/*
 * Resets groups of user preferences to fixed default values, one method per settings area: order
 * shortcut keys and quantities, Ignite alert and segment filters, the dynamic report's colours,
 * fonts and per-segment flags, alert-to-trade channels, and admin order options. Each method first
 * writes its values on the instance it is called on and then writes them on the shared static
 * UserSettings.reference, so both hold the defaults whether or not they are the same object. The
 * one exception is the dynamic report, where some flags on reference are only reset when
 * Segregation enables the matching reports. No method reads a value another one writes, so they
 * can be called in any order. The alias at the top makes a bare Color mean System.Drawing.Color,
 * because System.Windows.Media also defines a Color type.
 */
namespace Pelralix.TradeTiger.Global
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Media;
    using Color = System.Drawing.Color;

    public partial class UserSettings
    {
        /// <summary>
        /// Restores three order hotkeys as text key combinations and sets each cash quantity and
        /// derivative lot count to 1. The shortcut collection is replaced by a new empty list
        /// rather than cleared, so user-defined shortcuts are dropped, and any code still holding
        /// the earlier list keeps that old instance.
        /// </summary>
        public void ShorCutsDefaultSettings()
        {
            this.OrderKey1 = "ALT+B";
            this.OrderKey2 = "ALT+S";
            this.OrderKey3 = "ALT+X";
            this.OrderCashQty1 = 1;
            this.OrderCashQty2 = 1;
            this.OrderCashQty3 = 1;
            this.OrderDerLot1 = 1;
            this.OrderDerLot2 = 1;
            this.OrderDerLot3 = 1;
            this.ShortCutsColleciton = new List<ShortCuts>();
            
            // Mirrors the same defaults onto the shared reference instance. When this method runs
            // on that instance, the second block simply rewrites identical values.
            UserSettings.reference.OrderKey1 = "ALT+B";
            UserSettings.reference.OrderKey2 = "ALT+S";
            UserSettings.reference.OrderKey3 = "ALT+X";
            UserSettings.reference.OrderCashQty1 = 1;
            UserSettings.reference.OrderCashQty2 = 1;
            UserSettings.reference.OrderCashQty3 = 1;
            UserSettings.reference.OrderDerLot1 = 1;
            UserSettings.reference.OrderDerLot2 = 1;
            UserSettings.reference.OrderDerLot3 = 1;
            UserSettings.reference.ShortCutsColleciton = new List<ShortCuts>();
            

        }

        /// <summary>
        /// Sets Ignite alerts to a duration of 40, opacity 1 and beep on, and clears every pop-up
        /// disable flag. It switches off each call, level, position and monthly filter for every
        /// exchange segment, so after it runs no segment is selected in any Ignite category.
        /// </summary>
        public void IgniteDefaultSettings()
        {
            this.IgAlertDuration = 40;
            this.IgAlertOpacity = 1;
            this.IsBeepOnIgAlert = true;
            // The isDisabled flags are negative, so false here means the pop-up is allowed.
            this.isDisabledAllPopUp = false;
            this.isDisabledXltPopUp = false;
            this.isDisabledXltOptionPopUp = false;
            this.isDisabledTradeHunterPopUp = false;
            this.isIgniteCall = false;
            this.isIcIntraday = false;
            this.isIcInNse = false;
            this.isIcInNsefo = false;
            this.isIcInBse = false;
            this.isIcInNcdxfo = false;
            this.isIcInMcxfo = false;
            this.isIcInNseCurr = false;
            this.isIcInMcxCurr = false;
            this.isIcSwing = false;
            this.isIcSwNse = false;
            this.isIcSwNsefo = false;
            this.isIcSwBse = false;
            this.isIcSwNcdxfo = false;
            this.isIcSwMcxfo = false;
            this.isIcSwNseCurr = false;
            this.isIcSwMcxCurr = false;
            this.isIgniteLevel = false;
            this.isIlIntraday = false;
            this.isIlInNse = false;
            this.isIlInNsefo = false;
            this.isIlInBse = false;
            this.isIlInNcdxfo = false;
            this.isIlInMcxfo = false;
            this.isIlInNseCurr = false;
            this.isIlInMcxCurr = false;
            this.isIlSwing = false;
            this.isIlSwNse = false;
            this.isIlSwNsefo = false;
            this.isIlSwBse = false;
            this.isIlSwNcdxfo = false;
            this.isIlSwMcxfo = false;
            this.isIlSwNseCurr = false;
            this.isIlSwMcxCurr = false;
            this.isIpPos = false;
            this.isIpNse = false;
            this.isIpNsefo = false;
            this.isIpBse = false;
            this.isIpNcdxfo = false;
            this.isIpMcxfo = false;
            this.isIpNseCurr = false;
            this.isIpMcxCurr = false;

            // The monthly group and the second position group (names ending in 1) are reset in the
            // same way as the groups above.
            this.isIcMonthly = false;
            this.isMoNse = false;
            this.isMoBse = false;
            this.isMoNsefo = false;
            this.isMoNcdxfo = false;
            this.isMoMcxfo = false;
            this.isMoNseCurr = false;
            this.isMoMcxCurr = false;

            this.isIpPos1 = false;
            this.isIpNse1 = false;
            this.isIpNsefo1 = false;
            this.isIpBse1 = false;
            this.isIpNcdxfo1 = false;
            this.isIpMcxfo1 = false;
            this.isIpNseCurr1 = false;
            this.isIpMcxCurr1 = false;

            // The reference block matches the block above field for field, so a new Ignite setting
            // has to be added in both places to keep the two instances consistent.
            UserSettings.reference.IgAlertDuration = 40;
            UserSettings.reference.IgAlertOpacity = 1;
            UserSettings.reference.IsBeepOnIgAlert = true;
            UserSettings.reference.isDisabledAllPopUp = false;
            UserSettings.reference.isDisabledXltPopUp = false;
            UserSettings.reference.isDisabledXltOptionPopUp = false;
            UserSettings.reference.isDisabledTradeHunterPopUp = false;
            UserSettings.reference.isIgniteCall = false;
            UserSettings.reference.isIcIntraday = false;
            UserSettings.reference.isIcInNse = false;
            UserSettings.reference.isIcInNsefo = false;
            UserSettings.reference.isIcInBse = false;
            UserSettings.reference.isIcInNcdxfo = false;
            UserSettings.reference.isIcInMcxfo = false;
            UserSettings.reference.isIcInNseCurr = false;
            UserSettings.reference.isIcInMcxCurr = false;
            UserSettings.reference.isIcSwing = false;
            UserSettings.reference.isIcSwNse = false;
            UserSettings.reference.isIcSwNsefo = false;
            UserSettings.reference.isIcSwBse = false;
            UserSettings.reference.isIcSwNcdxfo = false;
            UserSettings.reference.isIcSwMcxfo = false;
            UserSettings.reference.isIcSwNseCurr = false;
            UserSettings.reference.isIcSwMcxCurr = false;
            UserSettings.reference.isIgniteLevel = false;
            UserSettings.reference.isIlIntraday = false;
            UserSettings.reference.isIlInNse = false;
            UserSettings.reference.isIlInNsefo = false;
            UserSettings.reference.isIlInBse = false;
            UserSettings.reference.isIlInNcdxfo = false;
            UserSettings.reference.isIlInMcxfo = false;
            UserSettings.reference.isIlInNseCurr = false;
            UserSettings.reference.isIlInMcxCurr = false;
            UserSettings.reference.isIlSwing = false;
            UserSettings.reference.isIlSwNse = false;
            UserSettings.reference.isIlSwNsefo = false;
            UserSettings.reference.isIlSwBse = false;
            UserSettings.reference.isIlSwNcdxfo = false;
            UserSettings.reference.isIlSwMcxfo = false;
            UserSettings.reference.isIlSwNseCurr = false;
            UserSettings.reference.isIlSwMcxCurr = false;
            UserSettings.reference.isIpPos = false;
            UserSettings.reference.isIpNse = false;
            UserSettings.reference.isIpNsefo = false;
            UserSettings.reference.isIpBse = false;
            UserSettings.reference.isIpNcdxfo = false;
            UserSettings.reference.isIpMcxfo = false;
            UserSettings.reference.isIpNseCurr = false;
            UserSettings.reference.isIpMcxCurr = false;

            UserSettings.reference.isIcMonthly = false;
            UserSettings.reference.isMoNse = false;
            UserSettings.reference.isMoBse = false;
            UserSettings.reference.isMoNsefo = false;
            UserSettings.reference.isMoNcdxfo = false;
            UserSettings.reference.isMoMcxfo = false;
            UserSettings.reference.isMoNseCurr = false;
            UserSettings.reference.isMoMcxCurr = false;

            UserSettings.reference.isIpPos1 = false;
            UserSettings.reference.isIpNse1 = false;
            UserSettings.reference.isIpNsefo1 = false;
            UserSettings.reference.isIpBse1 = false;
            UserSettings.reference.isIpNcdxfo1 = false;
            UserSettings.reference.isIpMcxfo1 = false;
            UserSettings.reference.isIpNseCurr1 = false;
            UserSettings.reference.isIpMcxCurr1 = false;
        }


        public void DynamicRepDefaultSettings()
        {
            //dyn Report
            this.DynamicUpColor = Color.FromArgb(255,0,255,0);
            // A WPF brush cannot take a System.Drawing.Color, so it is built from that colour's A,
            // R, G and B bytes. With FromArgb(255, 0, 255, 0), the brush is opaque pure green. The
            // colour must be assigned before this line because the brush reads it.
            this.DynamicUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(this.DynamicUpColor.A, this.DynamicUpColor.R, this.DynamicUpColor.G, this.DynamicUpColor.B));

            this.DynamicDownColor = Color.Red;
            this.DynamicDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(this.DynamicDownColor.A, this.DynamicDownColor.R, this.DynamicDownColor.G, this.DynamicDownColor.B));
           
            this.DynamicTextFont = new Font("Verdana", 11);
            this.ReportMainColor1 = Color.Red;
            this.ReportMainColor2 = Color.White;
            this.ReportSubColor1 = Color.BlueViolet;
            this.ReportSubColor2 = Color.LightGray;
            // A new empty BindingList replaces the report items and discards any configured
            // entries.
            this.dynamicItems = new BindingList<DynamicReport>();
            this.DynamicRep = true;
            this.CashLmt = true;
            this.CommLmt = true;
            this.CurrLmt = true;
            this.CashOps = false;
            this.FnoOps = false;
            this.CommOps = false;
            this.CurrOps = false;
            this.CashMtm = true;
            this.FnoMtm = true;
            this.CommMtm = true;
            this.CurrMtm = true;
            this.CashBPl = true;
            this.FnoBpl = true;
            this.CommBpl = true;
            this.CurrBpl = true;
            this.UPDynaColor = Color.GreenYellow;
            this.DownDynaColor = Color.Red;
            this.TextDynFont = new Font("Verdana", 10);

            // The reference brushes below read their colours from this instance, not from
            // reference. Both were set to the same values just above, so the resulting brushes
            // match.
            UserSettings.reference.DynamicUpColor = Color.FromArgb(255, 0, 255, 0);
            UserSettings.reference.DynamicUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(this.DynamicUpColor.A, this.DynamicUpColor.R, this.DynamicUpColor.G, this.DynamicUpColor.B));
            UserSettings.reference.DynamicDownColor = Color.Red;
            UserSettings.reference.DynamicDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(this.DynamicDownColor.A, this.DynamicDownColor.R, this.DynamicDownColor.G, this.DynamicDownColor.B));
            UserSettings.reference.DynamicTextFont = new Font("Verdana", 11);
            UserSettings.reference.ReportMainColor1 = Color.Red;
            UserSettings.reference.ReportMainColor2 = Color.White;
            UserSettings.reference.ReportSubColor1 = Color.BlueViolet;
            UserSettings.reference.ReportSubColor2 = Color.LightGray;
            UserSettings.reference.dynamicItems = new BindingList<DynamicReport>();
            UserSettings.reference.DynamicRep = true;

            // On this instance the equity, F&O and currency flags were reset unconditionally, but
            // on reference they are only reset when Segregation enables all reports or the equity
            // report. Otherwise reference keeps whatever values it had. For example, with only the
            // commodity report enabled, CashLmt on reference is left as it was, while CommLmt
            // becomes true in the next block.
            if ((Segregation.IsAllReportsEnabled || Segregation.IsEquityReportEnabled))
            {
                UserSettings.reference.CashLmt = true;
                UserSettings.reference.CurrLmt = true;
                UserSettings.reference.CashOps = false;
                UserSettings.reference.FnoOps = false;
                UserSettings.reference.CurrOps = false;
                UserSettings.reference.CashMtm = true;
                UserSettings.reference.FnoMtm = true;
                UserSettings.reference.CashBPl = true;
                UserSettings.reference.FnoBpl = true;
                UserSettings.reference.CurrBpl = true;
                UserSettings.reference.CurrMtm = true;
            }

            // Commodity flags follow the same pattern, gated by all reports or the commodity
            // report. When all reports are enabled, both blocks run.
            if (Segregation.IsAllReportsEnabled || Segregation.IsCommodityReportEnabled)
            {
                UserSettings.reference.CommLmt = true;
                UserSettings.reference.CommOps = false;
                UserSettings.reference.CommMtm = true;
                UserSettings.reference.CommBpl = true;
            }
            // These colours and the font are reset on reference regardless of the Segregation
            // checks above.
            UserSettings.reference.UPDynaColor = Color.GreenYellow;
            UserSettings.reference.DownDynaColor = Color.Red;
            UserSettings.reference.TextDynFont = new Font("Verdana", 10);
        }

        /// <summary>
        /// Turns on all three alert channels (email, pop-up and SMS) on both instances.
        /// </summary>
        public void AlertToTradeDefaultSettings()
        {
            this.AlertEmail = true;
            this.AlertShowPopup = true;
            this.AlertSms = true;

            UserSettings.reference.AlertEmail = true;
            UserSettings.reference.AlertShowPopup = true;
            UserSettings.reference.AlertSms = true;
        }

        /// <summary>
        /// Disables advance, pre- and admin orders, shows all trades and the F&amp;O turnover
        /// summary, turns CustID on and S2kID off, and sets IsDynCashRptEnablePB. The reference
        /// copy receives the same eight values.
        /// </summary>
        public void AdminDefaultSettings()
        {
            this.IsAdvanceOrderEnabled = false;
            this.IsPreOrderEnabled = false;
            this.IsAdminOrderEnabled = false;
            this.ShowAllTrades = true;
            this.CustID = true;
            this.S2kID = false;
            this.ShowFOTurnOverSummary = true;
            this.IsDynCashRptEnablePB = true;

            UserSettings.reference.IsAdvanceOrderEnabled = false;
            UserSettings.reference.IsPreOrderEnabled = false;
            UserSettings.reference.IsAdminOrderEnabled = false;
            UserSettings.reference.ShowAllTrades = true;
            UserSettings.reference.CustID = true;
            UserSettings.reference.S2kID = false;
            UserSettings.reference.ShowFOTurnOverSummary = true;
            UserSettings.reference.IsDynCashRptEnablePB = true;
        }
    }
}
