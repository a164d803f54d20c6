/*
 * Rebuilds the shared Constants.UserSettings instance from a series of binary-serialized files in
 * Constants.config_File_Path, one try block per file: general, alert, ignite, dynamic report,
 * research, layout, shortcut, admin, market watch, order popup and news settings. Each block
 * checks that its file exists and deserializes it with BinaryFormatter. It then patches gaps left
 * by older files with defaults and copies the result onto Constants.UserSettings, or calls the
 * matching ...ToDefault helper when the file is absent. A failure in one block is logged and the
 * next block still runs. Block order matters: the layout object is kept for the market watch
 * colour fallbacks, and later blocks read TickQryItm2Disp as the general block left it.
 */
using DevExpress.Xpf.Grid;
using FeedStructures;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Media;
using System.Configuration;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger.Global
{
    public partial class UserSettings
    {
        /// <summary>
        /// Loads every settings file into Constants.UserSettings, creating that instance first when
        /// it is null. Most writes target Constants.UserSettings, but the default helpers, the
        /// sound migration, MsgTitle and selectedCheckBox act on this instance, so both stay in
        /// step only when the caller is Constants.UserSettings itself. Each section catches and
        /// logs its own exceptions, so the caller gets no signal about which files failed.
        /// </summary>
        public void LoadAllConfiguration()
        {
            // One stream variable is shared by every section; each using block disposes it before
            // the next section opens its own file.
            FileStream fs = null;
            // Declared at method scope rather than inside the layout section so the market watch
            // section further down can fall back to its colours. It stays null when the layout
            // file is missing or fails to load, and the market watch fallbacks then skip those
            // assignments.
            LayOutSettings _layoutSettings = null;

            // Makes sure the shared target exists before any section writes to it. An existing
            // instance is reused, so any field that no file or default helper touches keeps
            // whatever it held before this call.
            if (Constants.UserSettings == null)
            {
                Constants.UserSettings = new UserSettings();
            }

            // General settings section. After deserializing, it takes one of three paths: a stored
            // InactiveMinites of zero discards the profile and resets it to defaults; any other
            // value copies the stored fields, filling gaps that older files lack; a missing file
            // goes straight to defaults.
            try
            {
                // Stays null when the file is missing; every later use of gRdr sits inside the
                // File.Exists branch.
                GeneralSettings gRdr = null;
                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.GenSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.GenSettingFile, FileMode.Open))
                    {
                        // The cast expects a GeneralSettings graph: another type raises
                        // InvalidCastException and a malformed stream raises
                        // SerializationException, both logged below. FileStream opened with only a
                        // FileMode asks for read and write access, so a read-only file also fails
                        // here and is logged the same way.
                        gRdr = (GeneralSettings)new BinaryFormatter().Deserialize(fs);
                    }
                    // Zero inactivity minutes is the value that triggers the reset. Only the reset
                    // and the dynamic font and colours run on this path; the null-marker checks
                    // and the sound migration after the else still run against the values in gRdr.
                    if (gRdr.InactiveMinites == 0)
                    {
                        // Resets this instance's profile fields; the dynamic report font and up
                        // and down colours are then set explicitly on Constants.UserSettings.
                        this.UpdateUserProfileToDefault();
                        Constants.UserSettings.DynamicTextFont = UtilityHelper.GetDefaultFont();
                        // Opaque pure green: alpha 255, red 0, green 255, blue 0.
                        Constants.UserSettings.DynamicUpColor = System.Drawing.Color.FromArgb(255, 0, 255, 0);
                        // The WPF brush copies the four channels of this instance's
                        // DynamicUpColor, which is the colour just assigned when this instance is
                        // Constants.UserSettings. Example: ARGB 255, 0, 255, 0 gives a brush with
                        // the same 255, 0, 255, 0.
                        Constants.UserSettings.DynamicUpColorBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(DynamicUpColor.A, DynamicUpColor.R, DynamicUpColor.G, DynamicUpColor.B));
                        Constants.UserSettings.DynamicDownColor = System.Drawing.Color.Red;
                        // Same conversion for the down colour; System.Drawing.Color.Red has ARGB
                        // 255, 255, 0, 0, and the brush is built from this instance's
                        // DynamicDownColor.
                        Constants.UserSettings.DynamicDownColorBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(DynamicDownColor.A, DynamicDownColor.R, DynamicDownColor.G, DynamicDownColor.B));
                    }
                    else
                    {
                        // A null TickQryItm2Disp marks a file saved before that field and several
                        // others existed. Each default is written both into gRdr and onto
                        // Constants.UserSettings, so the copies that follow read the defaults back
                        // instead of null gaps.
                        if (gRdr.TickQryItm2Disp == null)
                        {
                            gRdr.TickQryItm2Disp = 100;
                            // Example of a file missing these fields: it loads with
                            // TickQryItm2Disp 100, ActnWtchItm2Dip 200, empty DefaultLay and
                            // SoundTitle, beep off, option chain range 20 and the new option chain
                            // layout on.
                            Constants.UserSettings.TickQryItm2Disp = 100;
                            gRdr.DefaultLay = string.Empty;
                            Constants.UserSettings.DefaultLay = string.Empty;
                            gRdr.IsDefaultLay = false;
                            Constants.UserSettings.IsDefaultLay = false;
                            gRdr.ActnWtchItm2Dip = 200;
                            Constants.UserSettings.ActnWtchItm2Dip = 200;
                            gRdr.SoundTitle = string.Empty;
                            Constants.UserSettings.SoundTitle = string.Empty;
                            gRdr.BeepEnable = false;
                            Constants.UserSettings.BeepEnable = false;
                            gRdr.optionChainRange = 20;
                            Constants.UserSettings.optionChainRange = 20;
                            gRdr.IsNewOptionChainLayout = true;
                            Constants.UserSettings.IsNewOptionChainLayout = true;
                        }
                        // DOCFItm2Dip gets its own check because a file can hold the fields above
                        // yet still lack this one; its default is 5000.
                        if (gRdr.DOCFItm2Dip == null)
                        {
                            gRdr.DOCFItm2Dip = 5000;
                            Constants.UserSettings.DOCFItm2Dip = 5000;
                        }
                        // From here stored values are copied across. For fields patched above, the
                        // copy rewrites the default that was already assigned.
                        Constants.UserSettings.DefaultLay = gRdr.DefaultLay;
                        Constants.UserSettings.IsDefaultLay = gRdr.IsDefaultLay;
                        Constants.UserSettings.IndicesOnTop = gRdr.IndicesOnTop;
                        Constants.UserSettings.HideRibbon = gRdr.HideRibbon;
                        Constants.UserSettings.ShowWhatsNew = gRdr.ShowWhatsNew;
                        Constants.UserSettings.ActnWtchItm2Dip = gRdr.ActnWtchItm2Dip;
                        Constants.UserSettings.TickQryItm2Disp = gRdr.TickQryItm2Disp;
                        Constants.UserSettings.DOCFItm2Dip = gRdr.DOCFItm2Dip;
                        Constants.UserSettings.BeepOnTrade = gRdr.BeepOnTrade;
                        Constants.UserSettings.ShowTaskBar = gRdr.ShowTaskBar;
                        Constants.UserSettings.ShowMenuInMW = gRdr.ShowMenuInMW;
                        Constants.UserSettings.IsHeatMapSpecific = gRdr.IsHeatMapSpecific;
                        Constants.UserSettings.HeatMapUpdationInterval = gRdr.HeatMapUpdationInterval;
                        Constants.UserSettings.ShowDisclaimer = gRdr.ShowDisclaimer;
                        // IsInactiveMinitesDef is copied before the timeout so the branch below
                        // tests the stored flag.
                        Constants.UserSettings.IsInactiveMinitesDef = gRdr.IsInactiveMinitesDef;
                        // Rewrites one stored timeout: 600 minutes with the default flag off
                        // becomes 14400. Example: InactiveMinites 600 with IsInactiveMinitesDef
                        // false loads 14400; 600 with the flag true, or any other value such as
                        // 480, loads as stored. Zero never reaches this test because it takes the
                        // reset path above.
                        if (gRdr.InactiveMinites == 600 && gRdr.IsInactiveMinitesDef == false)
                        {
                            Constants.UserSettings.InactiveMinites = 14400;
                        }
                        else
                        {
                            // Any timeout other than the one rewritten above is kept as stored.
                            Constants.UserSettings.InactiveMinites = gRdr.InactiveMinites;
                        }
                        // Chart, best-five bid and grid line display flags are copied without
                        // checks.
                        Constants.UserSettings.ShowChart = gRdr.ShowChart;
                        Constants.UserSettings.ShowBest5Bid = gRdr.ShowBest5Bid;
                        Constants.UserSettings.GridHorzLines = gRdr.GridHorzLines;
                        Constants.UserSettings.IsDefaultLay = gRdr.IsDefaultLay;

                        Constants.UserSettings.optionChainRange = gRdr.optionChainRange;
                        Constants.UserSettings.IsNewOptionChainLayout = gRdr.IsNewOptionChainLayout;
                        Constants.UserSettings.isRptActive = gRdr.isRptActive;
                        // dicDisclaimer comes straight from the deserialized object, with no
                        // default applied when the file lacks it.
                        Constants.UserSettings.dicDisclaimer = gRdr.dicDisclaimer;
                        Constants.UserSettings.IsMsgScrollToEnd = gRdr.IsMsgScrollToEnd;

                        Constants.UserSettings.SoundOnTrade = gRdr.SoundOnTrade;
                        Constants.UserSettings.SoundTitle = gRdr.SoundTitle;

                        // An empty Version marks a file saved without version information. For
                        // such files, when UserHelper.User equals Constants.User.PowerBroker and
                        // optimised confirmation is stored off, it is switched on with a
                        // one-second interval; every other case keeps the stored pair. Example:
                        // empty Version, PowerBroker, stored false and 5 loads true and 1; a
                        // non-PowerBroker user with false and 5 keeps false and 5.
                        if (string.IsNullOrEmpty(gRdr.Version))
                        {
                            if (UserHelper.User == Constants.User.PowerBroker && gRdr.IsOptimisedConfirmation == false)
                            {
                                // Interval of one second goes with the forced switch-on.
                                Constants.UserSettings.IsOptimisedConfirmation = true;
                                Constants.UserSettings.OptimisedConfirmationInSecs = 1;
                            }
                            else
                            {
                                Constants.UserSettings.IsOptimisedConfirmation = gRdr.IsOptimisedConfirmation;
                                Constants.UserSettings.OptimisedConfirmationInSecs = gRdr.OptimisedConfirmationInSecs;
                            }
                        }
                        else
                        {
                            // Files that carry a Version always keep their stored confirmation
                            // pair, whatever the user type.
                            Constants.UserSettings.IsOptimisedConfirmation = gRdr.IsOptimisedConfirmation;
                            Constants.UserSettings.OptimisedConfirmationInSecs = gRdr.OptimisedConfirmationInSecs;
                        }

                        // The remaining display and confirmation flags are copied as stored,
                        // ending with the print-on-bottom flag that the next check may override.
                        Constants.UserSettings.IsTradeConfirmWindowActive = gRdr.IsTradeConfirmWindowActive;
                        Constants.UserSettings.ShowIndicatorInMW = gRdr.ShowIndicatorInMW;
                        Constants.UserSettings.ShowSeparateReportsWnd = gRdr.ShowSeparateReportsWnd;
                        Constants.UserSettings.IsShowDerExpiryType = gRdr.IsShowDerExpiryType;
                        Constants.UserSettings.DoNotShowMsgOrderConfirmation = gRdr.DoNotShowMsgOrderConfirmation;
                        Constants.UserSettings.IsPrintOnBottomMsgBoard = gRdr.IsPrintOnBottomMsgBoard;
                    }
                    // Runs on both the reset and the copy paths. A null marker means the file
                    // predates the print-on-bottom flag: when Constants.UserType.User equals
                    // Constants.UserType.PowerBroker the flag is turned on, and for every user the
                    // marker is set true in both gRdr and Constants.UserSettings. Other users keep
                    // the value already on Constants.UserSettings.
                    if (gRdr.IsPrintOnBottomMsgBoardExistInFile == null)
                    {
                        if (Constants.UserType.User == Constants.UserType.PowerBroker)
                        {
                            // The chained assignment sets the same true value in the deserialized
                            // object and in the shared settings.
                            Constants.UserSettings.IsPrintOnBottomMsgBoard = gRdr.IsPrintOnBottomMsgBoard = true;
                        }
                        Constants.UserSettings.IsPrintOnBottomMsgBoardExistInFile = gRdr.IsPrintOnBottomMsgBoardExistInFile = true;
                    }
                    // Catches files where the option chain layout flag is still null, including
                    // the reset path where the gap-filling block above never ran.
                    if (gRdr.IsNewOptionChainLayout == null)
                    {
                        gRdr.IsNewOptionChainLayout = true;
                        Constants.UserSettings.IsNewOptionChainLayout = true;
                    }

                    // Checking checkbox selection
                    if (null != gRdr.selectedCheckBox_General)
                        selectedCheckBox = gRdr.selectedCheckBox_General;
                    // The sound-beep collection of this instance supplies the entries the legacy
                    // trade flags are moved into.
                    ObservableCollection<SoundBeepType> lstBeepList = this.SoundBeepCollection;
                    // Migrates the legacy trade sound and beep flags into the collection when
                    // either is set. The first entry becomes the trade sound. Example: BeepOnTrade
                    // true and PlayType "Computer Beep" gives the title OnTrade.wav; SoundOnTrade
                    // true with SoundTitle alert.wav gives Constants.BeepPath followed by
                    // alert.wav. With no title and no beep match, the title is left unchanged.
                    if (gRdr.SoundOnTrade || gRdr.BeepOnTrade)
                    {
                        // The collection is expected to hold at least one entry here; the first
                        // one is treated as the trade entry.
                        var soundBeep = lstBeepList.FirstOrDefault();
                        soundBeep.OnTrade = true;
                        if (soundBeep.PlayType.Equals("Computer Beep") && gRdr.BeepOnTrade)
                            soundBeep.Title = "OnTrade.wav";
                        else if (string.IsNullOrEmpty(gRdr.SoundTitle) == false)
                            soundBeep.Title = Constants.BeepPath + gRdr.SoundTitle;

                        // Clears the legacy flags on this instance once their meaning has moved
                        // into the collection.
                        BeepEnable = false;
                        SoundOnTrade = false;
                        // Reads this instance's BeepOnResAlert, which is set before the research
                        // section below assigns Constants.UserSettings.BeepOnResAlert from its own
                        // file.
                        if (BeepOnResAlert)
                        {
                            // The first entry flagged IsBeepResAlert is also marked for trades
                            // with the OnTrade.wav title; at least one such entry must exist
                            // because the list is indexed at zero.
                            var lstResBeep = lstBeepList.Where(li => li.IsBeepResAlert).ToList();
                            lstResBeep[0].OnTrade = true;
                            lstResBeep[0].Title = "OnTrade.wav";
                            BeepOnResAlert = false;
                        }
                        // The deserialized flags are cleared as well: SoundOnTrade only when a
                        // title is stored, BeepOnTrade always. These changes live only in gRdr in
                        // memory; this method writes nothing back to disk.
                        if (string.IsNullOrEmpty(gRdr.SoundTitle) == false)
                        {
                            gRdr.SoundOnTrade = false;
                        }
                        gRdr.BeepOnTrade = false;
                    }
                    // Runs whether or not migration happened, so MsgTitle holds the stored title,
                    // which may be empty or null.
                    MsgTitle = gRdr.SoundTitle;
                }
                else
                {
                    // No general settings file: reset the profile and set the same font and
                    // dynamic colours as the zero-timeout path.
                    this.UpdateUserProfileToDefault();
                    Constants.UserSettings.DynamicTextFont = UtilityHelper.GetDefaultFont();
                    Constants.UserSettings.DynamicUpColor = System.Drawing.Color.FromArgb(255, 0, 255, 0);
                    Constants.UserSettings.DynamicUpColorBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(DynamicUpColor.A, DynamicUpColor.R, DynamicUpColor.G, DynamicUpColor.B));
                    Constants.UserSettings.DynamicDownColor = System.Drawing.Color.Red;
                    Constants.UserSettings.DynamicDownColorBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(DynamicDownColor.A, DynamicDownColor.R, DynamicDownColor.G, DynamicDownColor.B));

                    // With no file there is nothing to migrate, so PowerBroker-type users get the
                    // print-on-bottom flag straight away and the marker is set for everyone.
                    if (Constants.UserType.User == Constants.UserType.PowerBroker)
                    {
                        Constants.UserSettings.IsPrintOnBottomMsgBoard = true;
                    }
                    Constants.UserSettings.IsPrintOnBottomMsgBoardExistInFile = true;
                }
            }
            catch (SerializationException ee)
            {
                // A bad general file is logged and loading goes on; fields already copied before
                // the failure stay on Constants.UserSettings.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                // Any other failure, such as a failed cast, an IO error or an empty collection
                // during the sound migration, is logged the same way.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Alert settings section. It holds the three point-alert channels: email, popup and
            // SMS.
            try
            {
                AlertSettings aRdr = null;
                // Check if the settings file exists

                if (File.Exists(Constants.config_File_Path + Constants.AlertSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.AlertSettingFile, FileMode.Open))
                    {
                        // Same deserialize-and-cast pattern; a failure skips only the rest of this
                        // section.
                        aRdr = (AlertSettings)new BinaryFormatter().Deserialize(fs);
                    }
                    //For Points Alert
                    if (aRdr.AlertEmail == null)
                    {
                        // A null AlertEmail marks a file without point-alert preferences, and all
                        // three channels are switched on. Example: such a file loads SMS, email
                        // and popup all true, while a file with AlertEmail false keeps its stored
                        // values for all three.
                        aRdr.AlertSms = true;
                        aRdr.AlertEmail = true;
                        aRdr.AlertShowPopup = true;
                    }

                    // Copied after the fallback above, so the shared settings never receive the
                    // null marker from an older file.
                    Constants.UserSettings.AlertEmail = aRdr.AlertEmail;                    
                    Constants.UserSettings.AlertShowPopup = aRdr.AlertShowPopup;
                    Constants.UserSettings.AlertSms = aRdr.AlertSms;
                }
                else
                {
                    // No alert file: the values come from UpdateAlertSettingToDefault.
                    this.UpdateAlertSettingToDefault();
                }
            }
            catch (SerializationException ee)
            {
                // Alert failures are logged; sections after this one still run.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Ignite settings section: a straight field-by-field copy with no gap-filling or
            // overrides.
            try
            {
                IgniteSettings iSet = null;

                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.IgniteSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.IgniteSettingFile, FileMode.Open))
                    {
                        // A file of another type or a malformed stream ends this section at the
                        // cast or the deserialize and is logged below.
                        iSet = (IgniteSettings)new BinaryFormatter().Deserialize(fs);
                    }

                    //Ignite Settings
                    Constants.UserSettings.IgAlertDuration = iSet.IgAlertDuration;
                    // Opacity and duration are copied as stored, with no range check here.
                    Constants.UserSettings.IgAlertOpacity = iSet.IgAlertOpacity;
                    Constants.UserSettings.IsBeepOnIgAlert = iSet.IsBeepOnIgAlert;

                    // The popup-disable flags are copied independently; none of them overrides
                    // another in this method.
                    Constants.UserSettings.isDisabledAllPopUp = iSet.isDisabledAllPopUp;
                    Constants.UserSettings.isDisabledXltPopUp = iSet.isDisabledXltPopUp;
                    Constants.UserSettings.isDisabledXltOptionPopUp = iSet.isDisabledXltOptionPopUp;
                    Constants.UserSettings.isDisabledTradeHunterPopUp = iSet.isDisabledTradeHunterPopUp;

                    // The flags come in groups, each led by a switch such as isIgniteCall,
                    // isIcSwing, isIgniteLevel, isIlSwing, isIpPos or isIcMonthly and followed by
                    // one flag per segment; each is copied as stored, with no rule linking a
                    // switch to its segment flags.
                    Constants.UserSettings.isIgniteCall = iSet.isIgniteCall;
                    Constants.UserSettings.isIcIntraday = iSet.isIcIntraday;
                    Constants.UserSettings.isIcInNse = iSet.isIcInNse;
                    Constants.UserSettings.isIcInBse = iSet.isIcInBse;
                    Constants.UserSettings.isIcInNcdxfo = iSet.isIcInNcdxfo;
                    Constants.UserSettings.isIcInMcxfo = iSet.isIcInMcxfo;
                    Constants.UserSettings.isIcInNseCurr = iSet.isIcInNseCurr;
                    Constants.UserSettings.isIcInNsefo = iSet.isIcInNsefo;
                    Constants.UserSettings.isIcInMcxCurr = iSet.isIcInMcxCurr;

                    Constants.UserSettings.isIcSwing = iSet.isIcSwing;
                    Constants.UserSettings.isIcSwNse = iSet.isIcSwNse;
                    Constants.UserSettings.isIcSwBse = iSet.isIcSwBse;
                    Constants.UserSettings.isIcSwNcdxfo = iSet.isIcSwNcdxfo;
                    Constants.UserSettings.isIcSwMcxfo = iSet.isIcSwMcxfo;
                    Constants.UserSettings.isIcSwNseCurr = iSet.isIcSwNseCurr;
                    Constants.UserSettings.isIcSwNsefo = iSet.isIcSwNsefo;
                    Constants.UserSettings.isIcSwMcxCurr = iSet.isIcSwMcxCurr;

                    Constants.UserSettings.isIgniteLevel = iSet.isIgniteLevel;
                    Constants.UserSettings.isIlIntraday = iSet.isIlIntraday;
                    Constants.UserSettings.isIlInNse = iSet.isIlInNse;
                    Constants.UserSettings.isIlInBse = iSet.isIlInBse;
                    Constants.UserSettings.isIlInNcdxfo = iSet.isIlInNcdxfo;
                    Constants.UserSettings.isIlInMcxfo = iSet.isIlInMcxfo;
                    Constants.UserSettings.isIlInNseCurr = iSet.isIlInNseCurr;
                    Constants.UserSettings.isIlInNsefo = iSet.isIlInNsefo;
                    Constants.UserSettings.isIlInMcxCurr = iSet.isIlInMcxCurr;

                    Constants.UserSettings.isIlSwing = iSet.isIlSwing;
                    Constants.UserSettings.isIlSwNse = iSet.isIlSwNse;
                    Constants.UserSettings.isIlSwBse = iSet.isIlSwBse;
                    Constants.UserSettings.isIlSwNcdxfo = iSet.isIlSwNcdxfo;
                    Constants.UserSettings.isIlSwMcxfo = iSet.isIlSwMcxfo;
                    Constants.UserSettings.isIlSwNseCurr = iSet.isIlSwNseCurr;
                    Constants.UserSettings.isIlSwNsefo = iSet.isIlSwNsefo;
                    Constants.UserSettings.isIlSwMcxCurr = iSet.isIlSwMcxCurr;

                    Constants.UserSettings.isIpPos = iSet.isIpPos;
                    Constants.UserSettings.isIpNse = iSet.isIpNse;
                    Constants.UserSettings.isIpBse = iSet.isIpBse;
                    Constants.UserSettings.isIpNcdxfo = iSet.isIpNcdxfo;
                    Constants.UserSettings.isIpMcxfo = iSet.isIpMcxfo;
                    Constants.UserSettings.isIpNseCurr = iSet.isIpNseCurr;
                    Constants.UserSettings.isIpNsefo = iSet.isIpNsefo;
                    Constants.UserSettings.isIpMcxCurr = iSet.isIpMcxCurr;

                    Constants.UserSettings.isIcMonthly = iSet.isIcMonthly;
                    Constants.UserSettings.isMoNse = iSet.isMoNse;
                    Constants.UserSettings.isMoBse = iSet.isMoBse;
                    Constants.UserSettings.isMoNcdxfo = iSet.isMoNcdxfo;
                    Constants.UserSettings.isMoMcxfo = iSet.isMoMcxfo;
                    Constants.UserSettings.isMoNseCurr = iSet.isMoNseCurr;
                    Constants.UserSettings.isMoNsefo = iSet.isMoNsefo;
                    Constants.UserSettings.isMoMcxCurr = iSet.isMoMcxCurr;

                    //Position Page1 Settings
                    Constants.UserSettings.isIpPos1 = iSet.isIpPos1;
                    // A second set of position flags with a 1 suffix is kept separate from the set
                    // above and copied the same way.
                    Constants.UserSettings.isIpNse1 = iSet.isIpNse1;
                    Constants.UserSettings.isIpBse1 = iSet.isIpBse1;
                    Constants.UserSettings.isIpNsefo1 = iSet.isIpNsefo1;
                    Constants.UserSettings.isIpNcdxfo1 = iSet.isIpNcdxfo1;
                    Constants.UserSettings.isIpMcxfo1 = iSet.isIpMcxfo1;
                    Constants.UserSettings.isIpNseCurr1 = iSet.isIpNseCurr1;
                    Constants.UserSettings.isIpMcxCurr1 = iSet.isIpMcxCurr1;
                }
                else
                {
                    // No ignite file: UpdateIgniteSettingToDefault supplies the values.
                    this.UpdateIgniteSettingToDefault();
                }
            }
            catch (SerializationException ee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Dynamic report section. It runs after the general section, so when this file exists
            // its dynamic colours and font replace the ones the general section set.
            try
            {
                DynamicReportSettings dRdr = null;
                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.RepSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.RepSettingFile, FileMode.Open))
                    {
                        // The cast expects a DynamicReportSettings graph; failures are logged
                        // below and leave earlier dynamic defaults in place.
                        dRdr = (DynamicReportSettings)new BinaryFormatter().Deserialize(fs);
                    }
                    // Colours and font come straight from the file, overriding any defaults set
                    // earlier.
                    Constants.UserSettings.DynamicUpColor = dRdr.DynamicUpColor;
                    Constants.UserSettings.DynamicDownColor = dRdr.DynamicDownColor;
                    Constants.UserSettings.DynamicTextFont = dRdr.DynamicTextFont;
                    Constants.UserSettings.ReportMainColor1 = dRdr.ReportMainColor1;
                    Constants.UserSettings.ReportMainColor2 = dRdr.ReportMainColor2;
                    Constants.UserSettings.ReportSubColor1 = dRdr.ReportSubColor1;
                    Constants.UserSettings.ReportSubColor2 = dRdr.ReportSubColor2;
                    // DynamicRep is copied for every user, outside the segregation checks below.
                    Constants.UserSettings.DynamicRep = dRdr.DynamicRep;

                    // Equity, currency and FnO limits and report fields are copied only when
                    // Segregation allows all reports or equity reports; otherwise those fields
                    // keep their previous values on Constants.UserSettings.
                    if (Segregation.IsAllReportsEnabled || Segregation.IsEquityReportEnabled)
                    {
                        Constants.UserSettings.CashLmt = dRdr.CashLmt;
                        Constants.UserSettings.CurrLmt = dRdr.CurrLmt;
                        Constants.UserSettings.CashOps = dRdr.CashOps;
                        Constants.UserSettings.FnoOps = dRdr.FnoOps;
                        Constants.UserSettings.CurrOps = dRdr.CurrOps;
                        Constants.UserSettings.CashMtm = dRdr.CashMtm;
                        Constants.UserSettings.FnoMtm = dRdr.FnoMtm;
                        Constants.UserSettings.CurrMtm = dRdr.CurrMtm;
                        Constants.UserSettings.CashBPl = dRdr.CashBPl;
                        Constants.UserSettings.FnoBpl = dRdr.FnoBpl;
                        Constants.UserSettings.CurrBpl = dRdr.CurrBpl;
                    }
                    if (Segregation.IsAllReportsEnabled || Segregation.IsCommodityReportEnabled)
                    {
                        // Commodity fields follow the same rule with the commodity report flag, so
                        // a user with only commodity reports loads these four and none of the
                        // equity set.
                        Constants.UserSettings.CommLmt = dRdr.CommLmt;
                        Constants.UserSettings.CommOps = dRdr.CommOps;
                        Constants.UserSettings.CommMtm = dRdr.CommMtm;
                        Constants.UserSettings.CommBpl = dRdr.CommBpl;
                    }

                    // A second set of dynamic colour and font fields is copied separately from the
                    // first; no brush is built from it here.
                    Constants.UserSettings.UPDynaColor = dRdr.UPDynaColor;
                    Constants.UserSettings.DownDynaColor = dRdr.DownDynaColor;
                    Constants.UserSettings.TextDynFont = dRdr.TextDynFont;

                    // Brushes are rebuilt from the colours now on Constants.UserSettings, so they
                    // match the loaded file rather than the general-section defaults. Example: a
                    // stored up colour of ARGB 255, 0, 128, 0 gives a brush with the same four
                    // channels.
                    Constants.UserSettings.DynamicUpColorBrush
                        = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
                        Constants.UserSettings.DynamicUpColor.A, Constants.UserSettings.DynamicUpColor.R
                        , Constants.UserSettings.DynamicUpColor.G, Constants.UserSettings.DynamicUpColor.B));

                    // The down brush follows the same rule.
                    Constants.UserSettings.DynamicDownColorBrush
                        = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
                        Constants.UserSettings.DynamicDownColor.A, Constants.UserSettings.DynamicDownColor.R
                        , Constants.UserSettings.DynamicDownColor.G, Constants.UserSettings.DynamicDownColor.B));

                    // dynamicItems is not read from this file; an empty existing collection is
                    // refilled from ResetDynamicCollection and a non-empty one is left as it is.
                    if (Constants.UserSettings.dynamicItems.Count == 0)
                    {
                        Constants.UserSettings.dynamicItems = ResetDynamicCollection();
                    }
                }
                else
                {
                    // No report file: UpdateReportSettingToDefault supplies the values, and the
                    // dynamic colours from the general section stay in place unless that helper
                    // changes them.
                    this.UpdateReportSettingToDefault();
                }
            }
            catch (SerializationException ee)
            {
                // Report failures are logged and the research section still runs.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Research settings section: copies alert timing, call filters, product filters and
            // popup switches, then applies two overrides.
            try
            {
                ResearchSettings rRdr = null;
                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.ResSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.ResSettingFile, FileMode.Open))
                    {
                        // The cast expects a ResearchSettings graph; a mismatch or malformed
                        // stream is logged below.
                        rRdr = (ResearchSettings)new BinaryFormatter().Deserialize(fs);
                    }

                    //New Research filter settings  
                    Constants.UserSettings.ResAlertDuration = rRdr.ResAlertDuration;
                    Constants.UserSettings.ResAlertOpacity = rRdr.ResAlertOpacity;
                    // Highlight duration is copied with the alert duration and opacity,
                    // unvalidated.
                    Constants.UserSettings.ResHighlightDuration = rRdr.ResHighlightDuration;

                    //Cash call settings
                    Constants.UserSettings.CallBTST = rRdr.CallBTST;
                    // Cash call filters are copied one to one, one flag per call type.
                    Constants.UserSettings.CallDerivativeCall = rRdr.CallDerivativeCall;
                    Constants.UserSettings.CallIntraday = rRdr.CallIntraday;
                    Constants.UserSettings.CallMID = rRdr.CallMID;
                    Constants.UserSettings.CallMomentum = rRdr.CallMomentum;
                    Constants.UserSettings.CallPositional = rRdr.CallPositional;
                    Constants.UserSettings.CallSmartTrade = rRdr.CallSmartTrade;
                    Constants.UserSettings.CallSmartTrade250 = rRdr.CallSmartTrade250;
                    Constants.UserSettings.CallSmartTrade500 = rRdr.CallSmartTrade500;
                    Constants.UserSettings.CallSmartTradeMega = rRdr.CallSmartTradeMega;

                    //Derivative Product Description/Price Settings
                    Constants.UserSettings.DerWatDerIdea = rRdr.DerWatDerIdea;
                    Constants.UserSettings.DerWatPairTrade = rRdr.DerWatPairTrade;
                    Constants.UserSettings.DerWatDerIdeaLinear = rRdr.DerWatDerIdeaLinear;

                    //Commodity Product Description/Price Settings
                    Constants.UserSettings.CommInterCommSpread = rRdr.CommInterCommSpread;
                    Constants.UserSettings.CommIntraday = rRdr.CommIntraday;
                    Constants.UserSettings.CommMomentum = rRdr.CommMomentum;
                    Constants.UserSettings.CommDTC = rRdr.CommDTC;
                    Constants.UserSettings.CommPositional = rRdr.CommPositional;

                    //Scrip Grouping Option for MWView & ReportView on Research Window
                    Constants.UserSettings.MWScrip = rRdr.MWScrip;
                    // The grouping options for the watch view and the report view are copied
                    // separately.
                    Constants.UserSettings.ReportScrip = rRdr.ReportScrip;

                    //Disable all popups settings
                    Constants.UserSettings.DisableAllPopUp = rRdr.DisableAllPopUp;
                    Constants.UserSettings.ShowResearchAlert = rRdr.ShowResearchAlert;
                    Constants.UserSettings.EnableResearch = rRdr.EnableResearch;
                    // This assignment comes after the general section's sound migration has
                    // already read this instance's copy of the flag.
                    Constants.UserSettings.BeepOnResAlert = rRdr.BeepOnResAlert;

                    // The remaining call and currency filters are copied as stored; the currency
                    // ones can still be overridden by the popup switch below.
                    Constants.UserSettings.CallAlphaDelivery = rRdr.CallAlphaDelivery;
                    Constants.UserSettings.CallPremiumTechnicalView = rRdr.CallPremiumTechnicalView;
                    Constants.UserSettings.CurrPositional = rRdr.CurrPositional;
                    Constants.UserSettings.CurrDirectional = rRdr.CurrDirectional;
                    Constants.UserSettings.CurrSpecialResearch = rRdr.CurrSpecialResearch;
                    Constants.UserSettings.CurrCrossCurrency = rRdr.CurrCrossCurrency;
                    Constants.UserSettings.CurrOptions = rRdr.CurrOptions;
                    Constants.UserSettings.CurrOptionsStrategy = rRdr.CurrOptionsStrategy;
                    Constants.UserSettings.CurrSmartChart = rRdr.CurrSmartChart;
                    Constants.UserSettings.CurrIntraday = rRdr.CurrIntraday;
                    Constants.UserSettings.CurrMomentum = rRdr.CurrMomentum;

                    // DisableAllPopUp forces every currency research filter on, whatever the file
                    // stored. Example: DisableAllPopUp true with CurrOptions stored false loads
                    // CurrOptions true; with DisableAllPopUp false all nine stored values stand.
                    if (Constants.UserSettings.DisableAllPopUp)
                    {
                        Constants.UserSettings.CurrPositional = true;
                        Constants.UserSettings.CurrDirectional = true;
                        Constants.UserSettings.CurrSpecialResearch = true;
                        Constants.UserSettings.CurrCrossCurrency = true;
                        Constants.UserSettings.CurrOptions = true;
                        Constants.UserSettings.CurrOptionsStrategy = true;
                        Constants.UserSettings.CurrSmartChart = true;
                        Constants.UserSettings.CurrIntraday = true;
                        Constants.UserSettings.CurrMomentum = true;
                    }
                    // Reads TickQryItm2Disp as the general section left it; it is null only when
                    // neither the general file nor a default helper set it, and research alerts
                    // and their beep are then turned off.
                    if (Constants.UserSettings.TickQryItm2Disp == null)
                    {
                        Constants.UserSettings.ShowResearchAlert = false;
                        Constants.UserSettings.BeepOnResAlert = false;
                    }
                }
                else
                {
                    // No research file: AllRsearchSettingToDefault supplies the values.
                    this.AllRsearchSettingToDefault();
                }
            }
            catch (SerializationException ee)
            {
                // Research failures are logged; the overrides above are skipped if the failure
                // came first.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Layout settings section. The result is kept in the method-level _layoutSettings so
            // the market watch section can use its colours when its own are unset.
            try
            {

                if (File.Exists(Constants.config_File_Path + Constants.LayoutSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.LayoutSettingFile, FileMode.Open))
                    {
                        // A failed deserialize leaves _layoutSettings null, which switches off the
                        // market watch fallbacks.
                        _layoutSettings = (LayOutSettings)new BinaryFormatter().Deserialize(fs);
                    }
                    // Only a non-null object is copied.
                    if (_layoutSettings != null)
                    {
                        // The control colour list is taken as the whole collection from the file.
                        Constants.UserSettings.ControlColorCollection = _layoutSettings.ControlColorCollection;

                        var item = _layoutSettings.ControlColorCollection.FindIndex(i => i.ControlName == "UPDYNACOLOR1");

                        // The category flags from OpenEnded through Index are copied as stored.
                        Constants.UserSettings.OpenEnded = _layoutSettings.OpenEnded;
                        Constants.UserSettings.CloseEnded = _layoutSettings.CloseEnded;
                        Constants.UserSettings.Growth = _layoutSettings.Growth;
                        Constants.UserSettings.IncomeDividend = _layoutSettings.IncomeDividend;
                        Constants.UserSettings.Debt = _layoutSettings.Debt;
                        Constants.UserSettings.Equity = _layoutSettings.Equity;
                        Constants.UserSettings.EquityDebt = _layoutSettings.EquityDebt;
                        Constants.UserSettings.Gilt = _layoutSettings.Gilt;
                        Constants.UserSettings.FundofFunds = _layoutSettings.FundofFunds;
                        Constants.UserSettings.MoneyMarket = _layoutSettings.MoneyMarket;
                        Constants.UserSettings.FMP = _layoutSettings.FMP;
                        Constants.UserSettings.Taxplanning = _layoutSettings.Taxplanning;
                        Constants.UserSettings.ShortTerm = _layoutSettings.ShortTerm;
                        Constants.UserSettings.Diversified = _layoutSettings.Diversified;
                        Constants.UserSettings.Sector = _layoutSettings.Sector;
                        Constants.UserSettings.MIP = _layoutSettings.MIP;
                        Constants.UserSettings.Index = _layoutSettings.Index;
                    }
                }
                else
                {
                    // No layout file: UpdateLayOutSettingToDefault runs, and _layoutSettings stays
                    // null for the market watch section.
                    this.UpdateLayOutSettingToDefault();
                }
            }
            catch (SerializationException ee)
            {
                // Layout failures are logged; the market watch colour fallbacks then find
                // _layoutSettings null, or holding the object if the failure came after the
                // deserialize.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Shortcut section. Loads the saved shortcut list and brings it up to date in memory:
            // missing actions are appended with default keys, entries stored under PaintStudy_
            // action names are renamed or removed, and Segregation flags decide whether trading
            // shortcuts are added or dropped. Most additions check ActionName first, but a few
            // append a pair or group when only the first member is missing.
            try
            {
                ShorCutsSettings ShorCutsSettingsObj = null;
                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.ShorCutsFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.ShorCutsFile, FileMode.Open))
                    {
                        // The cast expects a ShorCutsSettings graph; on failure nothing below runs
                        // and the shared shortcut list is left as it was.
                        ShorCutsSettingsObj = (ShorCutsSettings)new BinaryFormatter().Deserialize(fs);
                    }

                    // First of many ensure-present checks: when no entry has the action name, a
                    // default is appended at the end of the list. These checks only add, so keys
                    // the user has rebound are kept.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Delete_ChartTool) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Delete",
                            ActionName = Constants.ActionName.Delete_ChartTool,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.Delete,
                            KeyString = "Delete"
                        });
                    // Text uses N alone with no modifier.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Text) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Add Text",
                            ActionName = Constants.ActionName.Text,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.N,
                            KeyString = "N"
                        });
                    // KeyString comes from Key.P.ToString(), which gives "P", the same form as the
                    // literal strings in neighbouring entries.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Addto_Price_Alert) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Add to Price Alert",
                            ActionName = Constants.ActionName.Addto_Price_Alert,
                            KeyModifier = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.P,
                            KeyString = Key.P.ToString()
                        });

                    // Shift plus the Oem3 key, with the backtick as its display string.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Reset_AreaAdjustment) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Reset Area Adjustment",
                            ActionName = Constants.ActionName.Reset_AreaAdjustment,
                            KeyModifier = ModifierKeys.Shift,
                            Key = Key.Oem3,
                            KeyString = "`"
                        });
                    //For---- Request No. :211
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.DemandZone) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Demand Zone",
                            ActionName = Constants.ActionName.DemandZone,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.D,
                            KeyString = "D"
                        });

                    // Demand and supply zones use Alt+D and Alt+S.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.SupplyZone) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Supply Zone",
                            ActionName = Constants.ActionName.SupplyZone,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.S,
                            KeyString = "S"
                        });

                    //For---- Request No. :212
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Hide_Unhide_Tools) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Hide/Unhide Tools",
                            ActionName = Constants.ActionName.Hide_Unhide_Tools,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.H,
                            KeyString = "Alt+H"
                        });

                    // Some Alt-based entries spell the whole combination in KeyString, such as
                    // Alt+Ctrl+T, while others hold only the key name.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Display_ToolBar) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Display ToolBar",
                            ActionName = Constants.ActionName.Display_ToolBar,
                            KeyModifier = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.T,
                            KeyString = "Alt+Ctrl+T"
                        });

                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Hide_UnHide_Studies) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Hide/Unhide Studies",
                            ActionName = Constants.ActionName.Hide_UnHide_Studies,
                            KeyModifier = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.H,
                            KeyString = "Alt+H"
                        });

                    //Fibonacci Extenssion
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.FibonacciExtenssion) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "FibonacciExtenssion",
                            ActionName = Constants.ActionName.FibonacciExtenssion,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.F,
                            KeyString = "Alt+F"
                        });


                    //Measuretool
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.MeasureTool) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "MeasureTool",
                            ActionName = Constants.ActionName.MeasureTool,
                            KeyModifier = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.M,
                            KeyString = "Alt+Ctrl+M"
                        });

                    //for Fib arc
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.FibArc) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "FibArc",
                            ActionName = Constants.ActionName.FibArc,
                            KeyModifier = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.A,
                            KeyString = "Alt+Ctrl+A"
                        });
                    //for Fib Fan
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.FibFan) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "FibFan",
                            ActionName = Constants.ActionName.FibFan,
                            KeyModifier = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.F,
                            KeyString = "Alt+F"
                        });

                    //for Fib Time zone
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.FibTime) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "FibTime",
                            ActionName = Constants.ActionName.FibTime,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.Z,
                            KeyString = "Alt+Z"
                        });
                    //for Rectangle Box
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.RectangleBox) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "RectangleBox",
                            ActionName = Constants.ActionName.RectangleBox,
                            KeyModifier = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.B,
                            KeyString = "Alt+Ctrl+B"
                        });

                    // Trailing bracket shortcuts depend on Segregation.IsBracketTslEnabled.
                    // Enabled with the buy entry missing: Ctrl+Shift+1 buy and Ctrl+Shift+2 sell
                    // are appended together. Enabled with the buy entry present: nothing changes.
                    // Disabled: both are looked up and removed.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.BracketTrailingBuy) == null && Segregation.IsBracketTslEnabled)
                    {
                        // Key holds D1, the top-row digit key, while KeyString is 1.ToString(),
                        // which gives "1".
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.General,
                            ActionDescription = "BracketTrailingBuy",
                            ActionName = Constants.ActionName.BracketTrailingBuy,
                            KeyModifier = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.D1,
                            KeyString = 1.ToString()
                        });

                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.General,
                            ActionDescription = "BracketTrailingSell",
                            ActionName = Constants.ActionName.BracketTrailingSell,
                            KeyModifier = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.D2,
                            KeyString = 2.ToString()
                        });
                    }
                    else if (!Segregation.IsBracketTslEnabled)
                    {
                        // With the feature off, removal is attempted for whatever the buy and sell
                        // lookups return.
                        ShorCutsSettings UC = ShorCutsSettingsObj;
                        ShortCuts TSL = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.BracketTrailingBuy);
                        var remove1 = UC.ShortCutsColleciton.Remove(TSL);

                        ShorCutsSettings UC1 = ShorCutsSettingsObj;
                        ShortCuts TSL1 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.BracketTrailingSell);
                        var remove2 = UC1.ShortCutsColleciton.Remove(TSL1);
                    }
                    // Alt+C copy shortcut, appended when missing.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.CopyToMyAnalysis) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "CopyToMyAnalysis",
                            ActionName = Constants.ActionName.CopyToMyAnalysis,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.C,
                            KeyString = "Alt+C"
                        });

                    // Entries saved under PaintStudy_ names are renamed in place to current action
                    // names, keeping their keys and modifiers. Example: a stored
                    // PaintStudy_CopyToMyAnalysis bound to Alt+C becomes CopyToMyAnalysis, still
                    // bound to Alt+C.
                    ShortCuts CI = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_CopyToMyAnalysis);
                    if (CI != null)
                        CI.ActionName = Constants.ActionName.CopyToMyAnalysis;

                    ShortCuts CTM = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Hide_Unhide_Tools);
                    if (CTM != null)
                        CTM.ActionName = Constants.ActionName.Hide_Unhide_Tools;

                    ShortCuts CTD = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Display_ToolBar);
                    if (CTD != null)
                        CTD.ActionName = Constants.ActionName.Display_ToolBar;

                    ShortCuts U4 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_FibonacciExtenssion);
                    if (U4 != null)
                        U4.ActionName = Constants.ActionName.FibonacciExtenssion;

                    ShortCuts U5 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Hide_UnHide_Studies);
                    if (U5 != null)
                        U5.ActionName = Constants.ActionName.Hide_UnHide_Studies;

                    // The trailing bracket renames run only when that feature is on.
                    if (Segregation.IsBracketTslEnabled)
                    {
                        ShortCuts U6 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_BracketTrailingBuy);
                        if (U6 != null)
                            U6.ActionName = Constants.ActionName.BracketTrailingBuy;

                        ShortCuts U7 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_BracketTrailingSell);
                        if (U7 != null)
                            U7.ActionName = Constants.ActionName.BracketTrailingSell;
                    }

                    // Ignite shortcuts: when enabled and IgniteBuy is missing, IgniteBuy on
                    // Ctrl+F1 and IgniteSell on Ctrl+F2 are inserted right after the HeikinAshi
                    // entry instead of being appended.
                    if (Segregation.IsIgniteEnabled)
                    {
                        if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.IgniteBuy) == null)
                        {
                            // FindIndex gives -1 when HeikinAshi is absent, so the pre-increment
                            // inserts at 0 and 1. Example: HeikinAshi at index 10 puts IgniteBuy
                            // at 11 and IgniteSell at 12, pushing the old entry at 11 to 13.
                            // HeikinAshi is only added further down, so in a list that lacks it
                            // the pair lands at the front.
                            int ICounter = ShorCutsSettingsObj.ShortCutsColleciton.FindIndex(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.HeikinAshi);
                            ShorCutsSettingsObj.ShortCutsColleciton.Insert(++ICounter, new ShortCuts()
                            {
                                ModuleName = Constants.TTModules.General,
                                ActionDescription = "Ignite Buy",
                                ActionName = Constants.ActionName.IgniteBuy,
                                KeyModifier = ModifierKeys.Control,
                                Key = Key.F1,
                                KeyString = Key.F1.ToString()
                            });

                            // The second pre-increment places sell directly after buy.
                            ShorCutsSettingsObj.ShortCutsColleciton.Insert(++ICounter, new ShortCuts()
                            {
                                ModuleName = Constants.TTModules.General,
                                ActionDescription = "Ignite Sell",
                                ActionName = Constants.ActionName.IgniteSell,
                                KeyModifier = ModifierKeys.Control,
                                Key = Key.F2,
                                KeyString = Key.F2.ToString()
                            });
                        }
                    }
                    else if (!Segregation.IsIgniteEnabled)
                    {
                        // With ignite off, only entries still named PaintStudy_IgniteBuy or
                        // PaintStudy_IgniteSell are removed; entries already under the current
                        // names stay.
                        ShortCuts I1 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_IgniteBuy);
                        if (I1 != null)
                        {
                            ShorCutsSettings ssm = ShorCutsSettingsObj;
                            var removeIgbuy = ssm.ShortCutsColleciton.Remove(I1);
                        }

                        ShortCuts I2 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_IgniteSell);
                        if (I2 != null)
                        {
                            ShorCutsSettings ssm1 = ShorCutsSettingsObj;
                            var removeIgSell = ssm1.ShortCutsColleciton.Remove(I2);
                        }
                    }
                    // Bracket shortcuts follow the ignite pattern but append Ctrl+Shift+F1 and
                    // Ctrl+Shift+F2 at the end; with the feature off, only the PaintStudy_ bracket
                    // entries are removed.
                    if (Segregation.IsBracketEnabled)
                    {
                        if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.BracketBuy) == null)
                        {
                            ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                            {
                                ModuleName = Constants.TTModules.General,
                                ActionDescription = "Bracket Buy",
                                ActionName = Constants.ActionName.BracketBuy,
                                KeyModifier = ModifierKeys.Control | ModifierKeys.Shift,
                                Key = Key.F1,
                                KeyString = Key.F1.ToString()
                            });

                            ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                            {
                                ModuleName = Constants.TTModules.General,
                                ActionDescription = "Bracket Sell",
                                ActionName = Constants.ActionName.BracketSell,
                                KeyModifier = ModifierKeys.Control | ModifierKeys.Shift,
                                Key = Key.F2,
                                KeyString = Key.F2.ToString()
                            });
                        }
                    }
                    else if (!Segregation.IsBracketEnabled)
                    {
                        ShortCuts O1 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_BracketBuy);
                        if (O1 != null)
                        {
                            ShorCutsSettings UC = ShorCutsSettingsObj;
                            var remove = UC.ShortCutsColleciton.Remove(O1);
                        }

                        ShortCuts O2 = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_BracketSell);
                        if (O2 != null)
                        {
                            ShorCutsSettings UC1 = ShorCutsSettingsObj;
                            var remove1 = UC1.ShortCutsColleciton.Remove(O2);
                        }
                    }
                    // Option chain: Ctrl+F in the market watch module is appended when enabled and
                    // missing; when disabled only a PaintStudy_LoadOptionChain entry is removed.
                    if (Segregation.IsOptionChainEnabled)
                    {
                        if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.LoadOptionChain) == null)
                            ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                            {
                                ModuleName = Constants.TTModules.MarketWatch,
                                ActionDescription = "Add Option Chain",
                                ActionName = Constants.ActionName.LoadOptionChain,
                                KeyModifier = ModifierKeys.Control,
                                Key = Key.F,
                                KeyString = Key.F.ToString()
                            });
                    }
                    else
                    {
                        ShortCuts OC = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_LoadOptionChain);

                        if (OC != null)
                        {

                            ShorCutsSettings UC = ShorCutsSettingsObj;
                            var remove = UC.ShortCutsColleciton.Remove(OC);
                        }
                    }

                    //New Heikin Ashi shortcutsettings
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.HeikinAshi) == null)
                    {
                        // Heikin Ashi and Renko are added as a pair when Heikin Ashi is missing,
                        // on A and K with no modifier.
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Heikin Ashi",
                            ActionName = Constants.ActionName.HeikinAshi,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.A,
                            KeyString = Key.A.ToString()
                        });
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Renko",
                            ActionName = Constants.ActionName.Renko,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.K,
                            KeyString = Key.K.ToString()
                        });
                    }
                    // Enhanced candlestick uses E with no modifier.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Enhanced_CandleStick) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Enhanced CandleStick",
                            ActionName = Constants.ActionName.Enhanced_CandleStick,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.E,
                            KeyString = Key.E.ToString()
                        });

                    //Pitch Fork
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Pitch_Fork) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Pitch Fork",
                            ActionName = Constants.ActionName.Pitch_Fork,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.P,
                            KeyString = Key.P.ToString()
                        });
                    // Same rename rule as above for the pitch fork entry.
                    ShortCuts PF = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Pitch_Fork);
                    if (PF != null)
                        PF.ActionName = Constants.ActionName.Pitch_Fork;

                    // Add in Chart Book shortcut key
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.ChartBook) == null)
                    {
                        // All four chart book shortcuts are appended together when ChartBook is
                        // missing: Ctrl+Down, Alt+M, Alt+B and Shift+Q.
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Load Next ChartBook",
                            ActionName = Constants.ActionName.ChartBook,
                            KeyModifier = ModifierKeys.Control,
                            Key = Key.Down,
                            KeyString = Key.Down.ToString()
                        });

                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Open ChartBook",
                            ActionName = Constants.ActionName.ChartBook_Menu,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.M,
                            KeyString = Key.M.ToString()
                        });

                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "ChartBook Setting",
                            ActionName = Constants.ActionName.ChartBook_Settings,
                            KeyModifier = ModifierKeys.Alt,
                            Key = Key.B,
                            KeyString = Key.B.ToString()
                        });

                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Current ChartBook",
                            ActionName = Constants.ActionName.Current_ChartBook,
                            KeyModifier = ModifierKeys.Shift,
                            Key = Key.Q,
                            KeyString = Key.Q.ToString()
                        });
                    }

                    //Pencil
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Pencil) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Pencil",
                            ActionName = Constants.ActionName.Pencil,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.F,
                            KeyString = "F"
                        });

                    // Order_Entry is dropped from every loaded list whenever present.
                    ShortCuts _ShorCutsOrderEntry = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Order_Entry);

                    if (_ShorCutsOrderEntry != null)
                    {
                        bool removeOrderEntry = ShorCutsSettingsObj.ShortCutsColleciton.Remove(_ShorCutsOrderEntry);
                    }
                    // The corporate action shortcut depends on the application. For
                    // Constants.AppIDs.COMM with a ConvertOrAlgo entry nothing is added. For any
                    // other application, Shift+A is appended when Adjust_Corp_Action is missing. A
                    // COMM application without ConvertOrAlgo fails both tests and also adds
                    // nothing.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.ConvertOrAlgo) != null && Constants.AppID == Constants.AppIDs.COMM)
                    {
                        var item = ShorCutsSettingsObj.ShortCutsColleciton.FindIndex(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Order_Entry);
                    }
                    else if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Adjust_Corp_Action) == null && Constants.AppID != Constants.AppIDs.COMM)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Adjust Corporate Action",
                            ActionName = Constants.ActionName.Adjust_Corp_Action,
                            KeyModifier = ModifierKeys.Shift,
                            Key = Key.A,
                            KeyString = Key.A.ToString()
                        });

                    // Order keys and derivative lot values are copied from the shortcut file for
                    // every user.
                    Constants.UserSettings.OrderKey1 = ShorCutsSettingsObj.OrderKey1;
                    Constants.UserSettings.OrderKey2 = ShorCutsSettingsObj.OrderKey2;
                    Constants.UserSettings.OrderKey3 = ShorCutsSettingsObj.OrderKey3;

                    Constants.UserSettings.OrderDerLot1 = ShorCutsSettingsObj.OrderDerLot1;
                    Constants.UserSettings.OrderDerLot2 = ShorCutsSettingsObj.OrderDerLot2;
                    Constants.UserSettings.OrderDerLot3 = ShorCutsSettingsObj.OrderDerLot3;

                    // Equity report shortcuts: cash pending on Shift+P and cash fully executed on
                    // Shift+F are appended as a pair when the pending one is missing. The cash
                    // quantities are copied only under these flags.
                    if (Segregation.IsAllReportsEnabled || Segregation.IsEquityReportEnabled)
                    {
                        if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Cash_Pending_Report) == null)
                        {
                            ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                            {
                                ModuleName = Constants.TTModules.General,
                                ActionDescription = "Cash Pending Report",
                                ActionName = Constants.ActionName.Cash_Pending_Report,
                                KeyModifier = ModifierKeys.Shift,
                                Key = Key.P,
                                KeyString = Key.P.ToString()
                            });

                            ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                            {
                                ModuleName = Constants.TTModules.General,
                                ActionDescription = "Cash Fully Executed Report",
                                ActionName = Constants.ActionName.Cash_FullyExecuted_Report,
                                KeyModifier = ModifierKeys.Shift,
                                Key = Key.F,
                                KeyString = Key.F.ToString()
                            });
                        }
                        // Outside these flags the cash quantities keep their previous values.
                        Constants.UserSettings.OrderCashQty1 = ShorCutsSettingsObj.OrderCashQty1;
                        Constants.UserSettings.OrderCashQty2 = ShorCutsSettingsObj.OrderCashQty2;
                        Constants.UserSettings.OrderCashQty3 = ShorCutsSettingsObj.OrderCashQty3;

                        // With equity reports on, legacy PaintStudy_ entries for cash and FnO
                        // pending and fully executed reports are each removed when found.
                        if (Segregation.IsEquityReportEnabled)
                        {
                            ShortCuts CashP = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Cash_Pending_Report);
                            if (CashP != null)
                            {
                                ShorCutsSettings sss = ShorCutsSettingsObj;
                                var removeIgSell = sss.ShortCutsColleciton.Remove(CashP);
                            }
                            ShortCuts CashF = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Cash_FullyExecuted_Report);
                            if (CashF != null)
                            {
                                ShorCutsSettings sss = ShorCutsSettingsObj;
                                var removeIgSell = sss.ShortCutsColleciton.Remove(CashF);
                            }
                            ShortCuts Fno_Pending = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_FnO_Pending_Report);
                            if (Fno_Pending != null)
                            {
                                ShorCutsSettings sss = ShorCutsSettingsObj;
                                var removeIgSell = sss.ShortCutsColleciton.Remove(Fno_Pending);
                            }
                            ShortCuts Fno_FullyExecuted = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_FnO_FullyExecuted_Report);
                            if (Fno_FullyExecuted != null)
                            {
                                ShorCutsSettings sss = ShorCutsSettingsObj;
                                var removeIgSell = sss.ShortCutsColleciton.Remove(Fno_FullyExecuted);
                            }
                        }
                    }
                    // With commodity reports on, nine legacy PaintStudy_ report entries are each
                    // removed when found; entries under current names are untouched.
                    if (Segregation.IsCommodityReportEnabled)
                    {
                        ShortCuts comPend = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Commodity_Pending_Report);
                        if (comPend != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove5 = sss.ShortCutsColleciton.Remove(comPend);
                        }
                        ShortCuts comFull = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Commodity_FullyExecuted_Report);
                        if (comFull != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove6 = sss.ShortCutsColleciton.Remove(comFull);
                        }
                        ShortCuts PendReq = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Pending_Rejected_Request_Report);
                        if (PendReq != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove8 = sss.ShortCutsColleciton.Remove(PendReq);
                        }
                        ShortCuts OpsTrade = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Ops_Trade_Summary);
                        if (OpsTrade != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove9 = sss.ShortCutsColleciton.Remove(OpsTrade);
                        }
                        ShortCuts OpsMtm = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Ops_MTM_Summary);
                        if (OpsMtm != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove10 = sss.ShortCutsColleciton.Remove(OpsMtm);
                        }
                        ShortCuts OpsBpl = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Ops_BPL_Summary);
                        if (OpsBpl != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove11 = sss.ShortCutsColleciton.Remove(OpsBpl);
                        }
                        ShortCuts ComTrade = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Comm_Trade_Summary_Report);
                        if (ComTrade != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove12 = sss.ShortCutsColleciton.Remove(ComTrade);
                        }
                        ShortCuts CommMtm = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Comm_MTM_Report);
                        if (CommMtm != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove13 = sss.ShortCutsColleciton.Remove(CommMtm);
                        }
                        ShortCuts CommBpl = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_Comm_Billwise_Pnl_Report);
                        if (CommBpl != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove14 = sss.ShortCutsColleciton.Remove(CommBpl);
                        }
                    }

                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Pencil) == null)
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.Graph,
                            ActionDescription = "Pencil",
                            ActionName = Constants.ActionName.Pencil,
                            KeyModifier = ModifierKeys.None,
                            Key = Key.F,
                            KeyString = "F"
                        });

                    // With SAM off, its PaintStudy_SAM entry is dropped; turning SAM on adds
                    // nothing here.
                    if (!Segregation.IsSAMEnabled)
                    {
                        ShortCuts SAM = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_SAM);
                        if (SAM != null)
                        {
                            ShorCutsSettings sss = ShorCutsSettingsObj;
                            var remove9 = sss.ShortCutsColleciton.Remove(SAM);
                        }
                    }
                    
                    // An existing SmtSearch entry bound to Ctrl+Insert moves to Ctrl+B, but only
                    // when the list has no PaintStudy_DsblOrdwnd entry. Example: Ctrl+Insert with
                    // no such entry becomes Ctrl+B; Ctrl+Insert with that entry present, or any
                    // other binding, is left alone.
                    ShortCuts smartsearch = ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.SmtSearch);
                    if (smartsearch != null)
                    {
                        if (smartsearch.KeyModifier == ModifierKeys.Control)
                        {
                            if (smartsearch.Key == Key.Insert)
                            {
                                if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.PaintStudy_DsblOrdwnd) == null)
                                {
                                    // Key and KeyString are changed together so the stored binding
                                    // and its display text stay the same.
                                    smartsearch.Key = System.Windows.Input.Key.B;
                                    smartsearch.KeyString = Key.B.ToString();
                                }
                            }
                        }
                    }


                    // Add Blank Row on Ctrl+B is created only when there is no SmtSearch entry;
                    // when SmtSearch exists, a missing Add Blank Row stays missing.
                    if (smartsearch == null && ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.AddBlankRow) == null)
                    {
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.MarketWatch,
                            ActionDescription = "Add Blank Row",
                            ActionName = Constants.ActionName.AddBlankRow,
                            KeyModifier = ModifierKeys.Control,
                            Key = Key.B,
                            KeyString = Key.B.ToString()
                        });
                    }
                    // Copy, paste and select rows use Ctrl+C, Ctrl+V and Ctrl+A in the market
                    // watch module, each appended only when missing.
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Copy_Row) == null)
                    {
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.MarketWatch,
                            ActionDescription = "Copy Row",
                            ActionName = Constants.ActionName.Copy_Row,
                            KeyModifier = ModifierKeys.Control,
                            Key = Key.C,
                            KeyString = Key.C.ToString()
                        });
                    }
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Paste_Row) == null)
                    {
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.MarketWatch,
                            ActionDescription = "Paste Row",
                            ActionName = Constants.ActionName.Paste_Row,
                            KeyModifier = ModifierKeys.Control,
                            Key = Key.V,
                            KeyString = Key.V.ToString()
                        });
                    }
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.Select_Deselect) == null)
                    {
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.MarketWatch,
                            ActionDescription = "Select/DeSelect",
                            ActionName = Constants.ActionName.Select_Deselect,
                            KeyModifier = ModifierKeys.Control,
                            Key = Key.A,
                            KeyString = Key.A.ToString()
                        });
                    }
                    //Smart Search
                    if (ShorCutsSettingsObj.ShortCutsColleciton.FirstOrDefault(_ShorCuts => _ShorCuts.ActionName == Constants.ActionName.SmartSearch) == null)
                    {
                        // SmartSearch is a separate action name from SmtSearch and is appended on
                        // Ctrl+Insert when missing.
                        ShorCutsSettingsObj.ShortCutsColleciton.Add(new ShortCuts()
                        {
                            ModuleName = Constants.TTModules.General,
                            ActionDescription = "Smart Search",
                            ActionName = Constants.ActionName.SmartSearch,
                            KeyModifier = ModifierKeys.Control,
                            Key = Key.Insert,
                            KeyString = Key.Insert.ToString()
                        });
                    }

                    // The merged list replaces the shared collection only after every adjustment,
                    // and SetBitarrayFor_Shortcut_with_Modifier is called after that assignment,
                    // once the new list is in place.
                    Constants.UserSettings.ShortCutsColleciton = ShorCutsSettingsObj.ShortCutsColleciton;
                    this.SetBitarrayFor_Shortcut_with_Modifier();
                }
                else
                {
                    // No shortcut file: defaults come from UpdateShortCutsToDefault, and none of
                    // the merging above applies.
                    this.UpdateShortCutsToDefault();
                }
            }
            catch (SerializationException ee)
            {
                // A failure anywhere in the merging skips the assignment above, so
                // Constants.UserSettings keeps its previous shortcut list.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Admin settings section: copies order permissions and IDs, then resolves two nullable
            // flags that default to true.
            try
            {
                AdminSettings aRdr = null;
                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.AdmnSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.AdmnSettingFile, FileMode.Open))
                    {
                        // The cast expects an AdminSettings graph; failures are logged and the
                        // permission flags keep their previous values.
                        aRdr = (AdminSettings)new BinaryFormatter().Deserialize(fs);
                    }

                    Constants.UserSettings.IsAdvanceOrderEnabled = aRdr.IsAdvanceOrderEnabled;
                    Constants.UserSettings.IsPreOrderEnabled = aRdr.IsPreOrderEnabled;
                    Constants.UserSettings.IsAdminOrderEnabled = aRdr.IsAdminOrderEnabled;
                    Constants.UserSettings.ShowAllTrades = aRdr.ShowAllTrades;
                    // Customer and S2k identifiers are copied as stored.
                    Constants.UserSettings.CustID = aRdr.CustID;
                    Constants.UserSettings.S2kID = aRdr.S2kID;
                    // A null ShowFOTurnOverSummary loads as true; a stored true or false is kept.
                    Constants.UserSettings.ShowFOTurnOverSummary = aRdr.ShowFOTurnOverSummary == null ? true : aRdr.ShowFOTurnOverSummary;
                    // For files without a Version, IsDynCashRptEnablePB always ends up true: null
                    // or false take the first branch, and true passes through the second. Files
                    // with a Version keep a stored false and turn only null into true. Example:
                    // empty Version with stored false loads true; Version set with stored false
                    // loads false.
                    if (string.IsNullOrEmpty(aRdr.Version))
                    {
                        if (aRdr.IsDynCashRptEnablePB == null || aRdr.IsDynCashRptEnablePB == false)
                        {
                            Constants.UserSettings.IsDynCashRptEnablePB = true;
                        }
                        else
                        {
                            Constants.UserSettings.IsDynCashRptEnablePB = aRdr.IsDynCashRptEnablePB == null ? true : aRdr.IsDynCashRptEnablePB;
                        }
                    }
                    else
                    {
                        Constants.UserSettings.IsDynCashRptEnablePB = aRdr.IsDynCashRptEnablePB == null ? true : aRdr.IsDynCashRptEnablePB;
                    }
                }
                else
                {
                    // No admin file: UpdateAdminSettingToDefault supplies the values.
                    this.UpdateAdminSettingToDefault();
                }
                // Logged whether the values came from the file or from the default helper; an
                // exception earlier in the try skips this line.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, "IsDynCashRptEnablePB" + Constants.UserSettings.IsDynCashRptEnablePB + " ,IsAdvanceOrderEnabled " + Constants.UserSettings.IsAdvanceOrderEnabled);
            }
            catch (SerializationException ee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Market watch section. It cleans up the stored column list and falls back to default
            // columns when the list is unusable. Three marker columns are then removed and Index
            // renumbered from 0, before each colour is resolved against the file, then the layout
            // file, then a named default.
            try
            {
                MKTSettings mRdr = null;
                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.MktSettingFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.MktSettingFile, FileMode.Open))
                    {
                        // The cast expects an MKTSettings graph; failures are logged and the
                        // previous columns and colours remain.
                        mRdr = (MKTSettings)new BinaryFormatter().Deserialize(fs);
                    }

                    MktWatchColumn mktLegend;
                    // Removes only the first blank column; Any and FirstOrDefault find the same
                    // entry.
                    if (mRdr.MktColumnCollection.Any(i => i.IsBlankColumn == true))
                    {                     
                        mktLegend = mRdr.MktColumnCollection.FirstOrDefault(i => i.IsBlankColumn == true);                       
                        bool removeblank = mRdr.MktColumnCollection.Remove(mktLegend);
                    }
                    MktWatchColumn ibpct;  
                    // Removes the first column named IBPCT.
                    if (mRdr.MktColumnCollection.Any(i => i.ColumnName == "IBPCT"))
                    {                        
                        ibpct = mRdr.MktColumnCollection.FirstOrDefault(i => i.ColumnName == "IBPCT");
                        bool removeblank = mRdr.MktColumnCollection.Remove(ibpct);
                    }
                    // The legend column is kept only for PowerBroker-type users. Missing and
                    // PowerBroker: a visible legend column with Index 57 is appended. Present and
                    // another user type: it is removed. Its Index is reassigned later by the
                    // renumbering pass.
                    MktWatchColumn mktLegend1 = mRdr.MktColumnCollection.FirstOrDefault(i => i.ColumnName == Constants.MWLegendColumnName);
                    if (mktLegend1 == null)
                    {
                        if (Constants.UserType.PowerBroker == Constants.UserType.User)
                        {
                            mktLegend1 = new MktWatchColumn()
                            {
                                Index = 57,
                                Visible = true,
                                ColumnName = Constants.MWLegendColumnName,
                                Header = Constants.MWLegendColumnName
                            };
                            mRdr.MktColumnCollection.Add(mktLegend1);
                        }                       
                    }
                    if (mktLegend1 != null)
                    {
                        if (Constants.UserType.PowerBroker != Constants.UserType.User)
                        {
                            bool removeblank = mRdr.MktColumnCollection.Remove(mktLegend1);
                        }
                    }
                    // BESTTBQTY is inserted at position 2 when missing; the list must already hold
                    // at least two columns for Insert to accept that position.
                    MktWatchColumn mktBestTBQty = mRdr.MktColumnCollection.FirstOrDefault(i => i.ColumnName == "BESTTBQTY");
                    if (mktBestTBQty == null)
                    {
                        MktWatchColumn mktbsttBqty = new MktWatchColumn()
                        {
                            Index = 2,
                            Visible = true,
                            ColumnName = "BESTTBQTY",
                            Header = "BEST"
                        };
                        mRdr.MktColumnCollection.Insert(2, mktbsttBqty);
                    }
                    MktWatchColumn mktBestTBP = mRdr.MktColumnCollection.FirstOrDefault(i => i.ColumnName == "BESTTBP");                    
                    // BESTTBP goes in at position 5, and every column with Index 5 or more whose
                    // header is not BEST, looked up again by ColumnName, has its Index raised by
                    // one. Example: Index 7 becomes 8. The renumbering pass below reassigns all
                    // indices anyway. Errors here are logged locally so the section continues.
                    if (mktBestTBP == null)
                    {
                        try
                        {
                            BindingList<MktWatchColumn> existingColumns = new BindingList<MktWatchColumn>(mRdr.MktColumnCollection);
                            MktWatchColumn mktbsttBP = new MktWatchColumn()
                            {
                                Index = 5,
                                Visible = true,
                                ColumnName = "BESTTBP",
                                Header = "BEST"
                            };
                            mRdr.MktColumnCollection.Insert(5, mktbsttBP);
                            foreach (MktWatchColumn column in existingColumns)
                            {
                                if (column.Index >= 5 && column.Header != "BEST")
                                {
                                    MktWatchColumn shifted = mRdr.MktColumnCollection.FirstOrDefault(c => c.ColumnName == column.ColumnName);
                                    if (shifted != null)
                                        shifted.Index = shifted.Index + 1;
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
                        }
                    }                    
                    try
                    {
                        // LUTIME is appended hidden with Index 59 when missing; its own try keeps
                        // a failure from ending the section.
                        MktWatchColumn mktLUTime =mRdr.MktColumnCollection.FirstOrDefault(i => i.ColumnName == "LUTIME");
                        if (mktLUTime == null)
                        {
                            mktLUTime = new MktWatchColumn()
                            {
                                Index = 59,
                                Visible = false,
                                ColumnName = "LUTIME",
                                Header = "LUTIME"
                            };
                            mRdr.MktColumnCollection.Add(mktLUTime);
                        }
                    }
                    catch (Exception ee)
                    {
                        Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
                    }

                    // Reads TickQryItm2Disp as the general section left it; while it is still
                    // null, the whole stored column list is replaced by
                    // GetRemovedIndicesDefaultValues.
                    if (Constants.UserSettings.TickQryItm2Disp == null)
                    {
                        mRdr.MktColumnCollection = this.GetRemovedIndicesDefaultValues();
                    }
                    // Position 32 is read by index, so the list needs at least 33 columns here; a
                    // shorter list throws and the outer catch logs it, skipping the rest of this
                    // section. A header equal to Constants.WatchToolGrpHeader at that position is
                    // renamed CONTITMNEW.
                    if (mRdr.MktColumnCollection[32].Header == Constants.WatchToolGrpHeader)
                    {
                        mRdr.MktColumnCollection[32].Header = "CONTITMNEW";
                    }
                    // A list with no CONTITMNEW header anywhere is replaced by the default
                    // columns.
                    if (!mRdr.MktColumnCollection.Any(i => i.Header == "CONTITMNEW"))
                    {
                        mRdr.MktColumnCollection = this.GetRemovedIndicesDefaultValues();
                    }

                    // Finds the first CONTITMNEW column and removes it. With no match Counter ends
                    // equal to Count, so nothing is removed; a match at position 0 is also kept
                    // because of the Counter > 0 test. Example: CONTITMNEW at position 32 removes
                    // that entry and shifts later columns up one.
                    int Counter = 0;
                    foreach (MktWatchColumn UserItem in mRdr.MktColumnCollection)
                    {
                        if (UserItem.Header == "CONTITMNEW")
                        {
                            break;
                        }
                        Counter++;
                    }
                    if (Counter > 0)
                    {
                        if (Counter < mRdr.MktColumnCollection.Count)
                            mRdr.MktColumnCollection.RemoveAt(Counter);
                    }

                    // Same scan-and-remove for the first SERIES header, on the list already
                    // shortened above.
                    Counter = 0;
                    foreach (MktWatchColumn UserItem in mRdr.MktColumnCollection)
                    {
                        if (UserItem.Header == "SERIES")
                        {
                            break;
                        }
                        Counter++;
                    }
                    if (Counter > 0)
                    {
                        if (Counter < mRdr.MktColumnCollection.Count)
                            mRdr.MktColumnCollection.RemoveAt(Counter);
                    }

                    // And for the first STRNME header.
                    Counter = 0;
                    foreach (MktWatchColumn UserItem in mRdr.MktColumnCollection)
                    {
                        if (UserItem.Header == "STRNME")
                        {
                            break;
                        }
                        Counter++;
                    }
                    if (Counter > 0)
                    {
                        if (Counter < mRdr.MktColumnCollection.Count)
                            mRdr.MktColumnCollection.RemoveAt(Counter);
                    }

                    // Renumbers Index to match list position after all inserts and removals.
                    // Example: five remaining columns get Index 0 to 4 in list order, so the 57
                    // and 59 given to new columns above are replaced.
                    int RowCounter = 0;
                    foreach (MktWatchColumn ulItem in mRdr.MktColumnCollection)
                    {
                        ulItem.Index = RowCounter++;
                    }

                    // The column list is stored before the colours are resolved; a later colour
                    // failure does not undo it.
                    Constants.UserSettings.MktColumnCollection = mRdr.MktColumnCollection;
                    // A colour whose alpha, red and green are all zero counts as unset; blue is
                    // not checked. Example: ARGB 0, 0, 0, 255 counts as unset, while opaque black
                    // 255, 0, 0, 0 is used as stored. Unset colours fall back to the layout file;
                    // with no layout object nothing is assigned and the previous value and brush
                    // remain.
                    if (mRdr.UPColor.A == 0 && mRdr.UPColor.R == 0 && mRdr.UPColor.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            Constants.UserSettings.UPColor = _layoutSettings.UPColor;
                            Constants.UserSettings.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_layoutSettings.UPColor.A, _layoutSettings.UPColor.R, _layoutSettings.UPColor.G, _layoutSettings.UPColor.B));
                        }
                    }
                    else
                    {
                        Constants.UserSettings.UPColor = mRdr.UPColor;
                        Constants.UserSettings.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.UPColor.A, mRdr.UPColor.R, mRdr.UPColor.G, mRdr.UPColor.B));
                    }
                    // The down colour and its brush follow the same rule.
                    if (mRdr.DownColor.A == 0 && mRdr.DownColor.R == 0 && mRdr.DownColor.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            Constants.UserSettings.DownColor = _layoutSettings.DownColor;
                            Constants.UserSettings.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(_layoutSettings.DownColor.A, _layoutSettings.DownColor.R, _layoutSettings.DownColor.G, _layoutSettings.DownColor.B));
                        }
                    }
                    else
                    {
                        Constants.UserSettings.DownColor = mRdr.DownColor;
                        Constants.UserSettings.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.DownColor.A, mRdr.DownColor.R, mRdr.DownColor.G, mRdr.DownColor.B));
                    }

                    // Background colour uses the same test but has no brush.
                    if (mRdr.BackgroundColor.A == 0 && mRdr.BackgroundColor.R == 0 && mRdr.BackgroundColor.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            Constants.UserSettings.BackgroundColor = _layoutSettings.BackgroundColor;
                        }
                    }
                    else
                    {
                        Constants.UserSettings.BackgroundColor = mRdr.BackgroundColor;
                    }

                    // Text colour and font travel together: the font comes from whichever source
                    // supplied the colour.
                    if (mRdr.TextColor.A == 0 && mRdr.TextColor.R == 0 && mRdr.TextColor.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            Constants.UserSettings.TextColor = _layoutSettings.TextColor;
                            Constants.UserSettings.TextFont = _layoutSettings.TextFont;
                        }
                    }
                    else
                    {
                        Constants.UserSettings.TextColor = mRdr.TextColor;
                        Constants.UserSettings.TextFont = mRdr.TextFont;
                    }


                    // Pivot colours add a third level: when the layout colour is unset too,
                    // Crimson is used and also written into _layoutSettings. The brush is then
                    // built from whatever Constants.UserSettings holds, even when _layoutSettings
                    // is null.
                    if (mRdr.PivotColor.A == 0 && mRdr.PivotColor.R == 0 && mRdr.PivotColor.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            if (_layoutSettings.PivotColor.A == 0 && _layoutSettings.PivotColor.R == 0 && _layoutSettings.PivotColor.G == 0)
                                Constants.UserSettings.PivotColor = _layoutSettings.PivotColor = System.Drawing.Color.Crimson;


                            // Copies the layout value in both cases, which by now is Crimson when
                            // the layout colour was unset.
                            Constants.UserSettings.PivotColor = _layoutSettings.PivotColor;
                        }
                        Constants.UserSettings.PivotColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotColor.A, Constants.UserSettings.PivotColor.R, Constants.UserSettings.PivotColor.G, Constants.UserSettings.PivotColor.B));
                    }
                    else
                    {
                        Constants.UserSettings.PivotColor = mRdr.PivotColor;
                        Constants.UserSettings.PivotColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.PivotColor.A, mRdr.PivotColor.R, mRdr.PivotColor.G, mRdr.PivotColor.B));
                    }

                    // Resistance 1 follows the pivot pattern with Indigo as the default.
                    if (mRdr.PivotResistance1Color.A == 0 && mRdr.PivotResistance1Color.R == 0 && mRdr.PivotResistance1Color.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            if (_layoutSettings.PivotResistance1Color.A == 0 && _layoutSettings.PivotResistance1Color.R == 0 && _layoutSettings.PivotResistance1Color.G == 0)
                                Constants.UserSettings.PivotResistance1Color = _layoutSettings.PivotResistance1Color = System.Drawing.Color.Indigo;


                            Constants.UserSettings.PivotResistance1Color = _layoutSettings.PivotResistance1Color;
                        }
                        Constants.UserSettings.PivotResistance1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotResistance1Color.A, Constants.UserSettings.PivotResistance1Color.R, Constants.UserSettings.PivotResistance1Color.G, Constants.UserSettings.PivotResistance1Color.B));
                    }
                    else
                    {
                        Constants.UserSettings.PivotResistance1Color = mRdr.PivotResistance1Color;
                        Constants.UserSettings.PivotResistance1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.PivotResistance1Color.A, mRdr.PivotResistance1Color.R, mRdr.PivotResistance1Color.G, mRdr.PivotResistance1Color.B));
                    }

                    // Resistance 2 follows the same pattern with Sienna.
                    if (mRdr.PivotResistance2Color.A == 0 && mRdr.PivotResistance2Color.R == 0 && mRdr.PivotResistance2Color.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            if (_layoutSettings.PivotResistance2Color.A == 0 && _layoutSettings.PivotResistance2Color.R == 0 && _layoutSettings.PivotResistance2Color.G == 0)
                                Constants.UserSettings.PivotResistance2Color = _layoutSettings.PivotResistance2Color = System.Drawing.Color.Sienna;


                            Constants.UserSettings.PivotResistance2Color = _layoutSettings.PivotResistance2Color;
                        }
                        Constants.UserSettings.PivotResistance2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotResistance2Color.A, Constants.UserSettings.PivotResistance2Color.R, Constants.UserSettings.PivotResistance2Color.G, Constants.UserSettings.PivotResistance2Color.B));
                    }
                    else
                    {
                        Constants.UserSettings.PivotResistance2Color = mRdr.PivotResistance2Color;
                        Constants.UserSettings.PivotResistance2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.PivotResistance2Color.A, mRdr.PivotResistance2Color.R, mRdr.PivotResistance2Color.G, mRdr.PivotResistance2Color.B));
                    }

                    // Resistance 3 follows the same pattern with PaleVioletRed.
                    if (mRdr.PivotResistance3Color.A == 0 && mRdr.PivotResistance3Color.R == 0 && mRdr.PivotResistance3Color.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            if (_layoutSettings.PivotResistance3Color.A == 0 && _layoutSettings.PivotResistance3Color.R == 0 && _layoutSettings.PivotResistance3Color.G == 0)
                                Constants.UserSettings.PivotResistance3Color = _layoutSettings.PivotResistance3Color = System.Drawing.Color.PaleVioletRed;


                            Constants.UserSettings.PivotResistance3Color = _layoutSettings.PivotResistance3Color;
                        }
                        Constants.UserSettings.PivotResistance3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotResistance3Color.A, Constants.UserSettings.PivotResistance3Color.R, Constants.UserSettings.PivotResistance3Color.G, Constants.UserSettings.PivotResistance3Color.B));
                    }
                    else
                    {
                        Constants.UserSettings.PivotResistance3Color = mRdr.PivotResistance3Color;
                        Constants.UserSettings.PivotResistance3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.PivotResistance3Color.A, mRdr.PivotResistance3Color.R, mRdr.PivotResistance3Color.G, mRdr.PivotResistance3Color.B));
                    }

                    // Support 1 follows the same pattern with DarkGreen.
                    if (mRdr.PivotSupport1Color.A == 0 && mRdr.PivotSupport1Color.R == 0 && mRdr.PivotSupport1Color.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            if (_layoutSettings.PivotSupport1Color.A == 0 && _layoutSettings.PivotSupport1Color.R == 0 && _layoutSettings.PivotSupport1Color.G == 0)
                                Constants.UserSettings.PivotSupport1Color = _layoutSettings.PivotSupport1Color = System.Drawing.Color.DarkGreen;


                            Constants.UserSettings.PivotSupport1Color = _layoutSettings.PivotSupport1Color;
                        }
                        Constants.UserSettings.PivotSupport1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotSupport1Color.A, Constants.UserSettings.PivotSupport1Color.R, Constants.UserSettings.PivotSupport1Color.G, Constants.UserSettings.PivotSupport1Color.B));
                    }
                    else
                    {
                        Constants.UserSettings.PivotSupport1Color = mRdr.PivotSupport1Color;
                        Constants.UserSettings.PivotSupport1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.PivotSupport1Color.A, mRdr.PivotSupport1Color.R, mRdr.PivotSupport1Color.G, mRdr.PivotSupport1Color.B));
                    }

                    // Support 2 uses DarkOliveGreen as its default but assigns it only to
                    // Constants.UserSettings, leaving _layoutSettings at its unset value.
                    if (mRdr.PivotSupport2Color.A == 0 && mRdr.PivotSupport2Color.R == 0 && mRdr.PivotSupport2Color.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            if (_layoutSettings.PivotSupport2Color.A == 0 && _layoutSettings.PivotSupport2Color.R == 0 && _layoutSettings.PivotSupport2Color.G == 0)
                                Constants.UserSettings.PivotSupport2Color = System.Drawing.Color.DarkOliveGreen;
                            else
                                Constants.UserSettings.PivotSupport2Color = _layoutSettings.PivotSupport2Color;
                        }
                        Constants.UserSettings.PivotSupport2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotSupport2Color.A, Constants.UserSettings.PivotSupport2Color.R, Constants.UserSettings.PivotSupport2Color.G, Constants.UserSettings.PivotSupport2Color.B));
                    }
                    else
                    {
                        Constants.UserSettings.PivotSupport2Color = mRdr.PivotSupport2Color;
                        Constants.UserSettings.PivotSupport2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.PivotSupport2Color.A, mRdr.PivotSupport2Color.R, mRdr.PivotSupport2Color.G, mRdr.PivotSupport2Color.B));
                    }

                    // Support 3 follows the support 2 form with Red as its default.
                    if (mRdr.PivotSupport3Color.A == 0 && mRdr.PivotSupport3Color.R == 0 && mRdr.PivotSupport3Color.G == 0)
                    {
                        if (_layoutSettings != null)
                        {
                            if (_layoutSettings.PivotSupport3Color.A == 0 && _layoutSettings.PivotSupport3Color.R == 0 && _layoutSettings.PivotSupport3Color.G == 0)
                                Constants.UserSettings.PivotSupport3Color = System.Drawing.Color.Red;
                            else
                                Constants.UserSettings.PivotSupport3Color = _layoutSettings.PivotSupport3Color;
                        }
                        Constants.UserSettings.PivotSupport3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotSupport3Color.A, Constants.UserSettings.PivotSupport3Color.R, Constants.UserSettings.PivotSupport3Color.G, Constants.UserSettings.PivotSupport3Color.B));
                    }
                    else
                    {
                        Constants.UserSettings.PivotSupport3Color = mRdr.PivotSupport3Color;
                        Constants.UserSettings.PivotSupport3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(mRdr.PivotSupport3Color.A, mRdr.PivotSupport3Color.R, mRdr.PivotSupport3Color.G, mRdr.PivotSupport3Color.B));
                    }
                }
                else
                {
                    // No market watch file: default columns and fixed colours are set: black
                    // background, white text, Indigo up, Red down and the same pivot defaults as
                    // the fallbacks above, with a brush built for each up, down and pivot colour.
                    Constants.UserSettings.MktColumnCollection = this.GetRemovedIndicesDefaultValues();
                    Constants.UserSettings.BackgroundColor = System.Drawing.Color.Black;
                    Constants.UserSettings.TextColor = System.Drawing.Color.White;
                    Constants.UserSettings.UPColor = System.Drawing.Color.Indigo;
                    Constants.UserSettings.UpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.UPColor.A, Constants.UserSettings.UPColor.R, Constants.UserSettings.UPColor.G, Constants.UserSettings.UPColor.B));
                    Constants.UserSettings.DownColor = System.Drawing.Color.Red;
                    Constants.UserSettings.DownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.DownColor.A, Constants.UserSettings.DownColor.R, Constants.UserSettings.DownColor.G, Constants.UserSettings.DownColor.B));
                    Constants.UserSettings.PivotResistance3Color = System.Drawing.Color.PaleVioletRed;
                    Constants.UserSettings.PivotResistance2Color = System.Drawing.Color.Sienna;
                    Constants.UserSettings.PivotResistance1Color = System.Drawing.Color.Indigo;
                    Constants.UserSettings.PivotColor = System.Drawing.Color.Crimson;
                    Constants.UserSettings.PivotSupport1Color = System.Drawing.Color.DarkGreen;
                    Constants.UserSettings.PivotSupport2Color = System.Drawing.Color.DarkOliveGreen;
                    Constants.UserSettings.PivotSupport3Color = System.Drawing.Color.Red;
                    // Brushes are built after all seven pivot colours are assigned, each from the
                    // value now on Constants.UserSettings.
                    Constants.UserSettings.PivotResistance3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotResistance3Color.A, Constants.UserSettings.PivotResistance3Color.R, Constants.UserSettings.PivotResistance3Color.G, Constants.UserSettings.PivotResistance3Color.B));
                    Constants.UserSettings.PivotResistance2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotResistance2Color.A, Constants.UserSettings.PivotResistance2Color.R, Constants.UserSettings.PivotResistance2Color.G, Constants.UserSettings.PivotResistance2Color.B));
                    Constants.UserSettings.PivotResistance1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotResistance1Color.A, Constants.UserSettings.PivotResistance1Color.R, Constants.UserSettings.PivotResistance1Color.G, Constants.UserSettings.PivotResistance1Color.B));
                    Constants.UserSettings.PivotSupport3ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotSupport3Color.A, Constants.UserSettings.PivotSupport3Color.R, Constants.UserSettings.PivotSupport3Color.G, Constants.UserSettings.PivotSupport3Color.B));
                    Constants.UserSettings.PivotSupport2ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotSupport2Color.A, Constants.UserSettings.PivotSupport2Color.R, Constants.UserSettings.PivotSupport2Color.G, Constants.UserSettings.PivotSupport2Color.B));
                    Constants.UserSettings.PivotSupport1ColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotSupport1Color.A, Constants.UserSettings.PivotSupport1Color.R, Constants.UserSettings.PivotSupport1Color.G, Constants.UserSettings.PivotSupport1Color.B));
                    Constants.UserSettings.PivotColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Constants.UserSettings.PivotColor.A, Constants.UserSettings.PivotColor.R, Constants.UserSettings.PivotColor.G, Constants.UserSettings.PivotColor.B));
                }
            }
            catch (SerializationException ee)
            {
                // Market watch failures are logged; anything assigned before the failure, such as
                // the column list, stays in place.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // Order popup message section. IsShowDPSRMsg goes to both
            // OrderPopupMessageSetting.Instance and Constants.UserSettings; the FOAMO and sell
            // credit flags go only to the singleton.
            try
            {
                OrderPopupMsgSetting aRdr = null;
                // Check if the settings file exists
                if (File.Exists(Constants.config_File_Path + Constants.OrderPopupMsgFile))
                {
                    // Reading file from disk
                    using (fs = new FileStream(Constants.config_File_Path + Constants.OrderPopupMsgFile, FileMode.Open))
                    {
                        // The cast expects an OrderPopupMsgSetting graph; failures leave the
                        // singleton and the shared flag unchanged.
                        aRdr = (OrderPopupMsgSetting)new BinaryFormatter().Deserialize(fs);
                    }
                    OrderPopupMessageSetting.Instance.IsShowDPSRMsg = aRdr.IsShowDPSRMsg;
                    Constants.UserSettings.IsShowDPSRMsg = aRdr.IsShowDPSRMsg;
                    OrderPopupMessageSetting.Instance.IsShowFOAMOOrderMsg = aRdr.IsShowFOAMOOrderMsg;
                    OrderPopupMessageSetting.Instance.IsShowSellCreditMsg = aRdr.IsShowSellCreditMsg;
                }
                else
                {
                    // No file: all three flags are set false, IsShowDPSRMsg on
                    // Constants.UserSettings and the other two on the singleton.
                    Constants.UserSettings.IsShowDPSRMsg = false;
                    OrderPopupMessageSetting.Instance.IsShowFOAMOOrderMsg = false;
                    OrderPopupMessageSetting.Instance.IsShowSellCreditMsg = false;
                }
            }
            catch (SerializationException ee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
            // News and events section: view, sort order, colours and font for the AN and FNA
            // groups, copied as stored.
            try
            {
            NewsNEventsSettings nRdr = null;
            // Check if the settings file exists
            if (File.Exists(Constants.config_File_Path + Constants.NwsEvntsSettingFile))
            {
                // Reading file from disk
                using (fs = new FileStream(Constants.config_File_Path + Constants.NwsEvntsSettingFile, FileMode.Open))
                {
                    // The cast expects a NewsNEventsSettings graph; a mismatch or malformed stream
                    // is logged below.
                    nRdr = (NewsNEventsSettings)new BinaryFormatter().Deserialize(fs);
                }
                Constants.UserSettings.AN_ViewbyTime = nRdr.AN_ViewbyTime;
                Constants.UserSettings.AN_ViewbyPer = nRdr.AN_ViewbyPer;
                Constants.UserSettings.AN_Sortorder = nRdr.AN_Sortorder;
                Constants.UserSettings.FNA_ViewbyTime = nRdr.FNA_ViewbyTime;
                Constants.UserSettings.FNA_ViewbyPer = nRdr.FNA_ViewbyPer;
                Constants.UserSettings.FNA_Sortorder = nRdr.FNA_Sortorder;
                Constants.UserSettings.ANUPColor = nRdr.ANUPColor;
                Constants.UserSettings.ANDownColor = nRdr.ANDownColor;
                Constants.UserSettings.ANTextColor = nRdr.ANTextColor;
                Constants.UserSettings.ANBackgroundColor = nRdr.ANBackgroundColor;
                Constants.UserSettings.ANTextFont = nRdr.ANTextFont;
                // Only the up and down colours get brushes, built from the channels just read; the
                // text and background colours are stored as System.Drawing colours only.
                Constants.UserSettings.ANUpColorBrush
                    = new SolidColorBrush(System.Windows.Media.Color.FromArgb(nRdr.ANUPColor.A, nRdr.ANUPColor.R, nRdr.ANUPColor.G, nRdr.ANUPColor.B));

                Constants.UserSettings.ANDownColorBrush
                    = new SolidColorBrush(System.Windows.Media.Color.FromArgb(nRdr.ANDownColor.A, nRdr.ANDownColor.R, nRdr.ANDownColor.G, nRdr.ANDownColor.B));
            }
            else
            {
                // No news file: UpdateNewsNEventSettingToDefault supplies the values.
                this.UpdateNewsNEventSettingToDefault();
            }
            }
            catch (SerializationException ee)
            {
                // Last section; after its catch the method returns with whatever each section
                // managed to load.
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(ee));
            }
            catch (Exception eee)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, null, ExceptionUtility.FormatException(eee));
            }
        }
    }
}
