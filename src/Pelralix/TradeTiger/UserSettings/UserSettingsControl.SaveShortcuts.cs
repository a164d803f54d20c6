/*
 * Copies settings the user edited in this control into shared settings objects reached through
 * KGS. ChangeUserSettings pushes display colors, brushes, fonts and market-watch columns from ae
 * into MKTSettings and UserSettings. The shortcut and dynamic-report save paths read text boxes
 * and check boxes and write the same values to ae, to a section-specific settings object, and to
 * UserSettings. Each Set... method and ChangeUserSettings run their writes inside one try block,
 * so the first failing step stops the remaining writes and is only logged through GeneralEvents.
 * The shortcut and dynamic-report click handlers then show a confirmation and, when subscribed,
 * raise OnSettingsApplied with the KC.SettingsFile value for the saved section.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.ReportServices;
using KC = Pelralix.TradeTiger.Global.Constants;
using KGS = Pelralix.TradeTiger.Global;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Timers;
using System.Collections.Concurrent;
using SD = System.Drawing;
using DevExpress.Xpf.Core;
using System.Windows.Markup;
using System.Windows.Interop;

namespace Pelralix.TradeTiger.UserSettings
{
    public partial class UserSettingsControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Mirrors the appearance values held on ae into both MKTSettings and UserSettings, and
        /// rebuilds the matching SolidColorBrush objects from each color's channels. Writes happen
        /// in the order shown, so an exception partway through leaves the earlier settings changed
        /// and the later ones untouched.
        /// </summary>
        void ChangeUserSettings()
        {
            try
            {
                // Every setting below is written as a pair, MKTSettings then UserSettings, so
                // readers of either object see the same value. Adding a new setting means writing
                // both lines.
                KGS.MKTSettings.Reference.TextFont = ae.TextFont;
                KGS.UserSettings.Reference.TextFont = ae.TextFont;

                KGS.MKTSettings.Reference.UPColor = ae.UPColor;
                KGS.UserSettings.Reference.UPColor = ae.UPColor;
                // The brush is built from the color's four channels. For example, a color with
                // A=255, R=0, G=128, B=0 gives an opaque green brush. ae gets its brush refreshed
                // here too, so it matches the color just stored.
                ae.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.UPColor.A, ae.UPColor.R, ae.UPColor.G, ae.UPColor.B));
                // Each target gets its own new SolidColorBrush built from the same channels,
                // rather than one brush object shared by ae, MKTSettings and UserSettings.
                KGS.MKTSettings.Reference.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.UPColor.A, ae.UPColor.R, ae.UPColor.G, ae.UPColor.B));
                KGS.UserSettings.Reference.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.UPColor.A, ae.UPColor.R, ae.UPColor.G, ae.UPColor.B));

                KGS.MKTSettings.Reference.DownColor = ae.DownColor;
                KGS.UserSettings.Reference.DownColor = ae.DownColor;
                ae.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.DownColor.A, ae.DownColor.R, ae.DownColor.G, ae.DownColor.B));
                KGS.MKTSettings.Reference.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.DownColor.A, ae.DownColor.R, ae.DownColor.G, ae.DownColor.B));
                KGS.UserSettings.Reference.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.DownColor.A, ae.DownColor.R, ae.DownColor.G, ae.DownColor.B));

                KGS.MKTSettings.Reference.BackgroundColor = ae.BackgroundColor;
                KGS.UserSettings.Reference.BackgroundColor = ae.BackgroundColor;

                KGS.MKTSettings.Reference.TextColor = ae.TextColor;
                KGS.UserSettings.Reference.TextColor = ae.TextColor;

                // ToList takes a snapshot, and each target gets a new BindingList around it.
                // Adding or removing entries in ae.MktColumnCollection afterwards does not change
                // which columns the global lists hold. If ae.MktColumnCollection is null, ToList
                // throws, and the catch below logs it. In that case the pivot colors further down
                // are never written.
                KGS.MKTSettings.Reference.MktColumnCollection = new System.ComponentModel.BindingList<MktWatchColumn>(ae.MktColumnCollection.ToList());
                KGS.UserSettings.Reference.MktColumnCollection = new System.ComponentModel.BindingList<MktWatchColumn>(ae.MktColumnCollection.ToList());

                KGS.MKTSettings.Reference.TextFont = ae.TextFont;
                KGS.UserSettings.Reference.TextFont = ae.TextFont;

                ae.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.UPColor.A, ae.UPColor.R, ae.UPColor.G, ae.UPColor.B));
                KGS.MKTSettings.Reference.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.UPColor.A, ae.UPColor.R, ae.UPColor.G, ae.UPColor.B));
                KGS.UserSettings.Reference.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.UPColor.A, ae.UPColor.R, ae.UPColor.G, ae.UPColor.B));

                ae.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.DownColor.A, ae.DownColor.R, ae.DownColor.G, ae.DownColor.B));
                KGS.MKTSettings.Reference.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.DownColor.A, ae.DownColor.R, ae.DownColor.G, ae.DownColor.B));
                KGS.UserSettings.Reference.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.DownColor.A, ae.DownColor.R, ae.DownColor.G, ae.DownColor.B));

                KGS.MKTSettings.Reference.BackgroundColor = ae.BackgroundColor;
                KGS.UserSettings.Reference.BackgroundColor = ae.BackgroundColor;

                KGS.MKTSettings.Reference.TextColor = ae.TextColor;
                KGS.UserSettings.Reference.TextColor = ae.TextColor;

                // The pivot color and the three resistance and three support colors each follow
                // the same pattern: store the color in both settings objects, then build three
                // separate brushes from its A, R, G and B channels.
                KGS.MKTSettings.Reference.PivotColor = ae.PivotColor;
                KGS.UserSettings.Reference.PivotColor = ae.PivotColor;
                ae.PivotColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotColor.A, ae.PivotColor.R, ae.PivotColor.G, ae.PivotColor.B));
                KGS.MKTSettings.Reference.PivotColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotColor.A, ae.PivotColor.R, ae.PivotColor.G, ae.PivotColor.B));
                KGS.UserSettings.Reference.PivotColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotColor.A, ae.PivotColor.R, ae.PivotColor.G, ae.PivotColor.B));

                KGS.MKTSettings.Reference.PivotResistance1Color = ae.PivotResistance1Color;
                KGS.UserSettings.Reference.PivotResistance1Color = ae.PivotResistance1Color;
                ae.PivotResistance1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance1Color.A, ae.PivotResistance1Color.R, ae.PivotResistance1Color.G, ae.PivotResistance1Color.B));
                KGS.MKTSettings.Reference.PivotResistance1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance1Color.A, ae.PivotResistance1Color.R, ae.PivotResistance1Color.G, ae.PivotResistance1Color.B));
                KGS.UserSettings.Reference.PivotResistance1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance1Color.A, ae.PivotResistance1Color.R, ae.PivotResistance1Color.G, ae.PivotResistance1Color.B));

                KGS.MKTSettings.Reference.PivotResistance2Color = ae.PivotResistance2Color;
                KGS.UserSettings.Reference.PivotResistance2Color = ae.PivotResistance2Color;
                ae.PivotResistance2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance2Color.A, ae.PivotResistance2Color.R, ae.PivotResistance2Color.G, ae.PivotResistance2Color.B));
                KGS.MKTSettings.Reference.PivotResistance2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance2Color.A, ae.PivotResistance2Color.R, ae.PivotResistance2Color.G, ae.PivotResistance2Color.B));
                KGS.UserSettings.Reference.PivotResistance2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance2Color.A, ae.PivotResistance2Color.R, ae.PivotResistance2Color.G, ae.PivotResistance2Color.B));

                KGS.MKTSettings.Reference.PivotResistance3Color = ae.PivotResistance3Color;
                KGS.UserSettings.Reference.PivotResistance3Color = ae.PivotResistance3Color;
                ae.PivotResistance3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance3Color.A, ae.PivotResistance3Color.R, ae.PivotResistance3Color.G, ae.PivotResistance3Color.B));
                KGS.MKTSettings.Reference.PivotResistance3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance3Color.A, ae.PivotResistance3Color.R, ae.PivotResistance3Color.G, ae.PivotResistance3Color.B));
                KGS.UserSettings.Reference.PivotResistance3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotResistance3Color.A, ae.PivotResistance3Color.R, ae.PivotResistance3Color.G, ae.PivotResistance3Color.B));

                KGS.MKTSettings.Reference.PivotSupport1Color = ae.PivotSupport1Color;
                KGS.UserSettings.Reference.PivotSupport1Color = ae.PivotSupport1Color;
                ae.PivotSupport1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport1Color.A, ae.PivotSupport1Color.R, ae.PivotSupport1Color.G, ae.PivotSupport1Color.B));
                KGS.MKTSettings.Reference.PivotSupport1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport1Color.A, ae.PivotSupport1Color.R, ae.PivotSupport1Color.G, ae.PivotSupport1Color.B));
                KGS.UserSettings.Reference.PivotSupport1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport1Color.A, ae.PivotSupport1Color.R, ae.PivotSupport1Color.G, ae.PivotSupport1Color.B));

                KGS.MKTSettings.Reference.PivotSupport2Color = ae.PivotSupport2Color;
                KGS.UserSettings.Reference.PivotSupport2Color = ae.PivotSupport2Color;
                ae.PivotSupport2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport2Color.A, ae.PivotSupport2Color.R, ae.PivotSupport2Color.G, ae.PivotSupport2Color.B));
                KGS.MKTSettings.Reference.PivotSupport2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport2Color.A, ae.PivotSupport2Color.R, ae.PivotSupport2Color.G, ae.PivotSupport2Color.B));
                KGS.UserSettings.Reference.PivotSupport2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport2Color.A, ae.PivotSupport2Color.R, ae.PivotSupport2Color.G, ae.PivotSupport2Color.B));

                KGS.MKTSettings.Reference.PivotSupport3Color = ae.PivotSupport3Color;
                KGS.UserSettings.Reference.PivotSupport3Color = ae.PivotSupport3Color;
                ae.PivotSupport3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport3Color.A, ae.PivotSupport3Color.R, ae.PivotSupport3Color.G, ae.PivotSupport3Color.B));
                KGS.MKTSettings.Reference.PivotSupport3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport3Color.A, ae.PivotSupport3Color.R, ae.PivotSupport3Color.G, ae.PivotSupport3Color.B));
                KGS.UserSettings.Reference.PivotSupport3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ae.PivotSupport3Color.A, ae.PivotSupport3Color.R, ae.PivotSupport3Color.G, ae.PivotSupport3Color.B));

            }

            catch (System.Exception ex)
            {
                // The method name is concatenated directly onto the exception message with no
                // separator, followed by a space and the stack trace. For example, the log reads
                // "ChangeUserSettings()Object reference not set..." followed by the trace.
                KGS.GeneralEvents.Reference.LogException(this, string.Concat("ChangeUserSettings()", ex.Message, " ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Handles the shortcut tab's save button: copies the shortcut fields into the settings
        /// objects, confirms to the user, and then notifies any listener that the shortcut settings
        /// section changed.
        /// </summary>
        private void btnShorcutSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // SetShorcutsPropertysBind catches and logs its own exceptions, so this handler cannot
            // tell whether the copy succeeded. The confirmation and the OnSettingsApplied call
            // happen either way.
            SetShorcutsPropertysBind();
            System.Windows.MessageBox.Show(" Shortcut data was saved");
            // The OnSettingsApplied handler is optional. With no subscriber, the save only updates the in-memory
            // settings.
            if (OnSettingsApplied != null)
            {
                OnSettingsApplied(this, KC.SettingsFile.ShortcutSettings);
            }
        }

        /// <summary>
        /// Copies three order keys, three cash quantities and three derivative lot sizes from the
        /// text boxes, plus the shortcut collection. The targets are ae, ShorCutsSettings and
        /// UserSettings, in that order. Each numeric text is converted again for each target rather
        /// than converted once and reused.
        /// </summary>
        void SetShorcutsPropertysBind()
        {
            try
            {
                // Writes go to ae first. If a conversion fails partway, ae may already hold the
                // new keys while ShorCutsSettings and UserSettings keep their old values.
                ae.OrderKey1 = ed.Text;
                ae.OrderKey2 = ee.Text;
                ae.OrderKey3 = ef.Text;
                // Convert.ToInt32 on a string accepts whole numbers such as "25" → 25. It throws
                // FormatException for "", "abc" or "1.5", and OverflowException for values beyond
                // the int range such as "3000000000". Either exception jumps to the catch,
                // skipping every write after this point.
                ae.OrderCashQty1 = Convert.ToInt32(ej.Text);
                ae.OrderCashQty2 = Convert.ToInt32(ek.Text);
                ae.OrderCashQty3 = Convert.ToInt32(el.Text);
                ae.OrderDerLot1 = Convert.ToInt32(en.Text);
                ae.OrderDerLot2 = Convert.ToInt32(eo.Text);
                ae.OrderDerLot3 = Convert.ToInt32(ep.Text);

                KGS.ShorCutsSettings.Reference.OrderKey1 = ed.Text;
                KGS.ShorCutsSettings.Reference.OrderKey2 = ee.Text;
                KGS.ShorCutsSettings.Reference.OrderKey3 = ef.Text;
                KGS.ShorCutsSettings.Reference.OrderCashQty1 = Convert.ToInt32(ej.Text);
                KGS.ShorCutsSettings.Reference.OrderCashQty2 = Convert.ToInt32(ek.Text);
                KGS.ShorCutsSettings.Reference.OrderCashQty3 = Convert.ToInt32(el.Text);
                KGS.ShorCutsSettings.Reference.OrderDerLot1 = Convert.ToInt32(en.Text);
                KGS.ShorCutsSettings.Reference.OrderDerLot2 = Convert.ToInt32(eo.Text);
                KGS.ShorCutsSettings.Reference.OrderDerLot3 = Convert.ToInt32(ep.Text);
                // ToList gives ShorCutsSettings a new list with the current entries. Later
                // additions to or removals from ae.ShortCutsColleciton do not show up in this list
                // until the next save.
                KGS.ShorCutsSettings.Reference.ShortCutsColleciton = ae.ShortCutsColleciton.ToList();

                KGS.UserSettings.Reference.OrderKey1 = ed.Text;
                KGS.UserSettings.Reference.OrderKey2 = ee.Text;
                KGS.UserSettings.Reference.OrderKey3 = ef.Text;
                KGS.UserSettings.Reference.OrderCashQty1 = Convert.ToInt32(ej.Text);
                KGS.UserSettings.Reference.OrderCashQty2 = Convert.ToInt32(ek.Text);
                KGS.UserSettings.Reference.OrderCashQty3 = Convert.ToInt32(el.Text);
                KGS.UserSettings.Reference.OrderDerLot1 = Convert.ToInt32(en.Text);
                KGS.UserSettings.Reference.OrderDerLot2 = Convert.ToInt32(eo.Text);
                KGS.UserSettings.Reference.OrderDerLot3 = Convert.ToInt32(ep.Text);
                // UserSettings receives its own separate ToList copy, so its list and
                // ShorCutsSettings' list are different list objects holding the same entries.
                KGS.UserSettings.Reference.ShortCutsColleciton = ae.ShortCutsColleciton.ToList();
            }

            catch (System.Exception ex)
            {
                KGS.GeneralEvents.Reference.LogException(this, string.Concat("SetShorcutsPropertysBind()", ex.Message, " ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Handles the dynamic-report save button in the same way as the shortcut save. The
        /// confirmation appears and OnSettingsApplied is raised with DynamicReportSettings even if
        /// the copy below logged an exception.
        /// </summary>
        private void btnDynamicRepSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SetDynReportPropterysBind();
            System.Windows.MessageBox.Show(" Dynamic data was saved");
            if (OnSettingsApplied != null)
            {
                OnSettingsApplied(this, KC.SettingsFile.DynamicReportSettings);
            }
        }
        /// <summary>
        /// Reads the dynamic-report check boxes and the hotlist refresh text into ae,
        /// DynamicReportSettings and UserSettings. It also copies the report fonts, colors, the
        /// TrackBall value and the dynamic report items from ae. Finally it raises
        /// OnDynamicRptEnable only when the main report switch changed.
        /// </summary>
        void SetDynReportPropterysBind()
        {
            try
            {
                // IsChecked is a nullable bool. GetValueOrDefault turns the indeterminate state
                // (null) into false, so an indeterminate box is saved as off.
                ae.DynamicRep = fb.IsChecked.GetValueOrDefault();
                ae.CashLmt = fd.IsChecked.GetValueOrDefault();
                ae.CommLmt = fh.IsChecked.GetValueOrDefault();
                ae.CurrLmt = IB.IsChecked.GetValueOrDefault();
                ae.CashOps = fl.IsChecked.GetValueOrDefault();
                ae.FnoOps = fm.IsChecked.GetValueOrDefault();
                ae.CommOps = fo.IsChecked.GetValueOrDefault();
                ae.CurrOps = fp.IsChecked.GetValueOrDefault();
                ae.CashMtm = ff.IsChecked.GetValueOrDefault();
                ae.FnoMtm = fs.IsChecked.GetValueOrDefault();
                ae.CommMtm = fj.IsChecked.GetValueOrDefault();
                ae.CurrMtm = KB.IsChecked.GetValueOrDefault();
                ae.CashBPl = fe.IsChecked.GetValueOrDefault();
                ae.FnoBpl = fr.IsChecked.GetValueOrDefault();
                ae.CommBpl = fi.IsChecked.GetValueOrDefault();
                ae.CurrBpl = JB.IsChecked.GetValueOrDefault();
                // The refresh value is stored as raw text with no parsing or range check, so any
                // content of the text box, including an empty string, is saved as is.
                ae.HotlistAutoRefresh = ge.Text;



                // The same check-box states are read a second time for DynamicReportSettings. If a
                // box changed between the two reads, the objects could differ, although on the UI
                // thread this runs without interruption.
                KGS.DynamicReportSettings.Reference.DynamicRep = fb.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CashLmt = fd.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CommLmt = fh.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CurrLmt = IB.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CashOps = fl.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.FnoOps = fm.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CommOps = fo.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CurrOps = fp.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CashMtm = ff.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.FnoMtm = fs.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CommMtm = fj.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CurrMtm = KB.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CashBPl = fe.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.FnoBpl = fr.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CommBpl = fi.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.CurrBpl = JB.IsChecked.GetValueOrDefault();
                KGS.DynamicReportSettings.Reference.HotlistAutoRefresh = ge.Text;
                // Fonts, colors and TrackBall come from ae rather than from controls, so they
                // carry whatever ae held when the button was pressed.
                KGS.DynamicReportSettings.Reference.DynamicTextFont = ae.DynamicTextFont;
                KGS.DynamicReportSettings.Reference.UPDynaColor = ae.UPDynaColor;
                KGS.DynamicReportSettings.Reference.DownDynaColor = ae.DownDynaColor;
                KGS.DynamicReportSettings.Reference.DynamicDownColor = ae.DynamicDownColor;
                KGS.DynamicReportSettings.Reference.DynamicUpColor = ae.DynamicUpColor;
                KGS.DynamicReportSettings.Reference.TextDynFont = ae.TextDynFont;
                KGS.DynamicReportSettings.Reference.TrackBall = ae.TrackBall;
                KGS.DynamicReportSettings.Reference.ReportMainColor1 = ae.ReportMainColor1;
                KGS.DynamicReportSettings.Reference.ReportMainColor2 = ae.ReportMainColor2;
                KGS.DynamicReportSettings.Reference.ReportSubColor1 = ae.ReportSubColor1;
                KGS.DynamicReportSettings.Reference.ReportSubColor2 = ae.ReportSubColor2;


                // The previous enable state must be read before the write below overwrites it.
                // Otherwise the comparison further down would always see equal values and never
                // raise OnDynamicRptEnable.
                var lastRepEnable = KGS.UserSettings.Reference.DynamicRep;


                KGS.UserSettings.Reference.DynamicRep = fb.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CashLmt = fd.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CommLmt = fh.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CurrLmt = IB.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CashOps = fl.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.FnoOps = fm.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CommOps = fo.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CurrOps = fp.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CashMtm = ff.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.FnoMtm = fs.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CommMtm = fj.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CurrMtm = KB.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CashBPl = fe.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.FnoBpl = fr.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CommBpl = fi.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.CurrBpl = JB.IsChecked.GetValueOrDefault();
                KGS.UserSettings.Reference.HotlistAutoRefresh = ge.Text;
                KGS.UserSettings.Reference.DynamicTextFont = ae.DynamicTextFont;
                KGS.UserSettings.Reference.UPDynaColor = ae.UPDynaColor;
                KGS.UserSettings.Reference.DownDynaColor = ae.DownDynaColor;
                KGS.UserSettings.Reference.DynamicDownColor = ae.DynamicDownColor;
                KGS.UserSettings.Reference.DynamicUpColor = ae.DynamicUpColor;
                KGS.UserSettings.Reference.TextDynFont = ae.TextDynFont;
                KGS.UserSettings.Reference.TrackBall = ae.TrackBall;
                KGS.UserSettings.Reference.ReportMainColor1 = ae.ReportMainColor1;
                KGS.UserSettings.Reference.ReportMainColor2 = ae.ReportMainColor2;
                KGS.UserSettings.Reference.ReportSubColor1 = ae.ReportSubColor1;
                KGS.UserSettings.Reference.ReportSubColor2 = ae.ReportSubColor2;


                // Both targets get their own new BindingList over a ToList snapshot of
                // ae.dynamicItems. If ae.dynamicItems is null, the exception is thrown here, after
                // all the flags above are already stored, and the enable event below is skipped.
                KGS.DynamicReportSettings.Reference.dynamicItems = new System.ComponentModel.BindingList<DynamicReport>(ae.dynamicItems.ToList());
                KGS.UserSettings.Reference.dynamicItems = new System.ComponentModel.BindingList<DynamicReport>(ae.dynamicItems.ToList());

                // The event fires only on a change. Going from true to false, or false to true,
                // calls OnDynamicRptEnable once. Saving true over true, or false over false, does
                // not call it.
                if (OnDynamicRptEnable != null)
                {
                    if (lastRepEnable != KGS.UserSettings.Reference.DynamicRep)
                    {
                        OnDynamicRptEnable();
                    }
                }
            }

            catch (System.Exception ex)
            {
                // Same log format as the other catches: the method name joined directly to the
                // message, then a space and the stack trace.
                KGS.GeneralEvents.Reference.LogException(this, string.Concat("SetDynReportPropterysBind()", ex.Message, " ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Shows the confirmation after IgniteAutoSettings returns. Unlike the other two save
        /// buttons, it sends no settings-file notification to OnSettingsApplied.
        /// </summary>
        private void btnIgniteSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // There is no try block here, so an exception from SaveIgniteAlertData leaves this
            // handler before the message box is shown.
            SaveIgniteAlertData();
            System.Windows.MessageBox.Show(" Ignite data was saved");
        }
    }
}
