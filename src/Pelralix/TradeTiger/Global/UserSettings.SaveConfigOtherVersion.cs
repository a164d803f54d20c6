/*
 * Builds a default list of named control brushes, maps a key press to an action, and writes
 * settings objects to their own files under Global.UserSettingsFilePath with BinaryFormatter.
 * SaveConfiguration matches the given name against fixed file names, serializes one settings
 * singleton to a file of that same name, and catches errors instead of throwing. For most files it
 * records the outcome in a static saved flag. SaveAllConfiguration writes all these files except
 * the order blotter one, sending the dynamic report file through SaveConfiguration so its values
 * are also copied onto the UserSettings instance. Clone copies the settings through a serialize
 * and deserialize round trip, and DefaultDynamicRpt supplies the starting set of dynamic reports.
 */
namespace Pelralix.TradeTiger.Global
{
    using A;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows.Input;
    using System.Windows.Media;
    using Brush = System.Windows.Media.Brush;
    using Color = System.Drawing.Color;


    public partial class UserSettings
    {
        /// <summary>
        /// Returns a new list of seventeen ControlColor entries, each pairing a description string
        /// with a solid brush, in the order they are added below. On any exception the message is
        /// logged and null is returned, so callers must handle a null list as well as a filled one.
        /// </summary>
        public List<ControlColor> GetDefaultColors()
        {
            try
            {
                List<ControlColor> Controls = new List<ControlColor>();

                #region Default Colors

                // Each block assigns a new ControlColor to col before filling it, so every list
                // element is a distinct object. Without the new, the same instance would be added
                // again each time and every entry would end up with the last description and
                // brush.
                ControlColor col = new ControlColor();
                col.Description = VVD.A(98975);
                // Some entries take their System.Drawing color from helper calls rather than
                // literal RGB values; GetBrush converts both kinds in the same way.
                col.ColorB = GetBrush(VUH.A());
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(98996);
                col.ColorB = GetBrush(UFG.A());
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99019);
                // The three-argument System.Drawing Color.FromArgb sets alpha to 255, so the
                // literal entries are fully opaque; for example (192, 192, 255) becomes A=255,
                // R=192, G=192, B=255.
                col.ColorB = GetBrush(Color.FromArgb(192, 192, 255));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99032);
                col.ColorB = GetBrush(Color.FromArgb(192, 192, 0));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99063);
                col.ColorB = GetBrush(Color.FromArgb(255, 128, 0));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99072);
                col.ColorB = GetBrush(ZAG.A());
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99085);
                col.ColorB = GetBrush(AWF.A());
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99108);
                col.ColorB = GetBrush(Color.FromArgb(128, 128, 255));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99117);
                col.ColorB = GetBrush(UUH.A());
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99144);
                col.ColorB = GetBrush(Color.FromArgb(128, 64, 64));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(68971);
                col.ColorB = GetBrush(Color.FromArgb(255, 255, 192));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99169);
                col.ColorB = GetBrush(Color.FromArgb(0, 192, 0));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99192);
                col.ColorB = GetBrush(Color.FromArgb(255, 224, 192));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99213);
                col.ColorB = GetBrush(TUH.A());
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(91858);
                col.ColorB = GetBrush(Color.FromArgb(255, 192, 128));
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99236);
                col.ColorB = GetBrush(RUH.A());
                Controls.Add(col);

                col = new ControlColor();
                col.Description = VVD.A(99243);
                col.ColorB = GetBrush(QUH.A());
                Controls.Add(col);
                #endregion
                return Controls;
            }

            catch (Exception ex)
            {
                // Only ex.Message is logged, so the stack trace is not kept; execution then falls
                // through to the null return below.
                GeneralEvents.Reference.Log(this, ex.Message);
            }
            // Reached only after the catch; the normal path returns the filled list from inside
            // the try.
            return null;
        }

        #region Color reference
        /// <summary>
        /// Converts a System.Drawing color to a WPF SolidColorBrush by copying the four channel
        /// bytes unchanged. For example A=255, R=255, G=128, B=0 gives a brush with those same
        /// values, and a transparent input gives a transparent brush.
        /// </summary>
        private static Brush GetBrush(Color c)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
        }
        #endregion

        /// <summary>
        /// Resolves a key press in two stages. First, any entry in ShortCutsColleciton whose Key
        /// equals the pressed key wins, and when several share that key the first in collection
        /// order is used. Only when none matches do the built-in modifier and key combinations
        /// apply. The first stage compares only the Key property.
        /// </summary>
        public Constants.ActionName FetchActionName(ModifierKeys pressedModified, Key pressedKey, string LastFocussedWnd)
        {
            try
            {
                List<ShortCuts> listenshortcuts = ShortCutsColleciton.Where(pressedShortcut => pressedShortcut.Key.Equals(pressedKey)).ToList();
                if (listenshortcuts.Count > 0)
                {
                    // The stored ShortCut value is cast straight to Constants.ActionName, so it
                    // has to hold the underlying value of an ActionName member.
                    return (Constants.ActionName)(listenshortcuts.ElementAt(0)).ShortCut;
                }
                else
                {
                    switch (pressedModified)
                    {
                        case ModifierKeys.Control:
                            {
                                if (pressedKey == Key.I)
                                    return Constants.ActionName.Add_Scrip_Window;
                                else if (pressedKey == Key.F12)
                                    return Constants.ActionName.Blank_AdvanceWatchList;
                                break;
                            }
                        case ModifierKeys.Shift:
                            {
                                switch (pressedKey)
                                {
                                    case Key.OemPlus:
                                        // If the last focused window name equals either of two
                                        // fixed names, the key moves the graph instead of giving
                                        // an order action. Any other name, including null, gives
                                        // Buy, because comparing a null string with == is false
                                        // rather than an error.
                                        if (LastFocussedWnd == VVD.A(96851) || LastFocussedWnd == VVD.A(99254))
                                            return Constants.ActionName.ForwardGraph;
                                        else
                                            return Constants.ActionName.Buy;
                                    case Key.OemMinus:
                                        if (LastFocussedWnd == VVD.A(96851) || LastFocussedWnd == VVD.A(99254))
                                            return Constants.ActionName.BackwardGraph;
                                        else
                                            return Constants.ActionName.Sell;
                                }
                                // Reached for any Shift key other than OemPlus or OemMinus, which
                                // then falls through to the keypad checks.
                                break;
                            }
                        case ModifierKeys.Alt:
                            {
                                if (pressedKey == Key.F11)
                                    return Constants.ActionName.Client_Selection;
                                else if (pressedKey == Key.F1)
                                    return Constants.ActionName.EMFBuy;
                                else if (pressedKey == Key.F2)
                                    return Constants.ActionName.EMFSell;
                                else if (pressedKey == Key.F6)
                                    return Constants.ActionName.Admin_Position_Report;
                                else if (pressedKey == Key.A)
                                    return Constants.ActionName.AdminReport;
                                break;
                            }
                    }
                    // Key.Add and Key.Subtract are tested after the switch whatever the modifier,
                    // so a plain Add and Control+Add both give ForwardGraph or Buy, depending on
                    // the focused window. Each unbraced else binds to the nearest if.
                    if (pressedKey == Key.Add)
                        if (LastFocussedWnd == VVD.A(96851) || LastFocussedWnd == VVD.A(99254))
                            return Constants.ActionName.ForwardGraph;
                        else
                            return Constants.ActionName.Buy;
                    else if (pressedKey == Key.Subtract)
                        if (LastFocussedWnd == VVD.A(96851) || LastFocussedWnd == VVD.A(99254))
                            return Constants.ActionName.BackwardGraph;
                        else
                            return Constants.ActionName.Sell;
                }
                // Reached when no shortcut, modifier combination or keypad key matched.
                return Constants.ActionName.None;
            }
            catch (Exception)
            {
                // Any exception during the lookup ends in None, including the
                // ArgumentNullException that Where throws on a null collection. A key press
                // therefore never throws to the caller.
                return Constants.ActionName.None;
            }
        }

        /// <summary>
        /// Saves one settings file chosen by name. The argument is compared with each fixed file
        /// name in turn, and the matching branch serializes one singleton to the folder path joined
        /// with that same name. A null name, or a name that matches no branch, does nothing. Errors
        /// are caught in each branch. Most branches set their saved flag to false on failure, while
        /// the order blotter branch logs the message, so callers learn the outcome from those flags
        /// rather than from an exception.
        /// </summary>
        public static void SaveConfiguration(string fileName)
        {
            FileStream fs = null;
            if (fileName != null)
            {
                // The same string selects the branch and forms the file name appended to
                // Global.UserSettingsFilePath, so a caller must pass exactly that name.
                if (fileName == VVD.A(95013))      //General Settings
                {
                    try
                    {
                        // reference.A() runs before the directory check and the write, so its
                        // effect on the instance is part of what gets saved. If it throws, nothing
                        // is written and isGeneralSaved becomes false.
                        reference.A();
                        // Only this branch and the order blotter branch create the folder. In the
                        // others, a missing folder makes the FileStream constructor throw, and the
                        // branch records failure.
                        if (!Directory.Exists(Global.UserSettingsFilePath))
                            Directory.CreateDirectory(Global.UserSettingsFilePath);
                        // FileMode.Create truncates an existing file or creates a new one, so each
                        // save fully replaces the previous contents.
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95013)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            // BinaryFormatter needs the whole object graph reachable from the
                            // instance to be serializable; otherwise Serialize throws. By then the
                            // file has already been truncated or partly written.
                            bf.Serialize(fs, UserSettings.reference);
                            // The flag is set only after Serialize returns. A failure while the
                            // using block disposes and flushes the stream still reaches the catch
                            // and resets the flag to false.
                            isGeneralSaved = true;
                        }
                    }
                    catch (Exception)
                    {
                        isGeneralSaved = false;
                    }
                }
                else if (fileName == VVD.A(95186))      //Layout Settings
                {
                    // The layout, admin, market view, control color, alert, shortcut, ignite and
                    // research branches follow the same pattern with a different singleton and
                    // file name, and none of them creates the folder.
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95186)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, LayoutManager.Reference);
                            isLayOutSaved = true;
                        }
                    }
                    catch (Exception)
                    {
                        isLayOutSaved = false;
                    }
                }
                else if (fileName == VVD.A(95395))      //Admin Setting Saved
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95395)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, AdminSettings.Reference);
                            isAdminSaved = true;
                        }
                        // The log entry is built after the using block has closed the file,
                        // joining two Reference properties with fixed strings. If building it
                        // throws, the file is already written but isAdminSaved is still set to
                        // false.
                        GeneralEvents.Reference.Log(null, VVD.A(99299) + Reference.IsDynCashRptEnablePB + VVD.A(95521) + Reference.IsAdvanceOrderEnabled);
                    }
                    catch (Exception)
                    {
                        isAdminSaved = false;
                    }
                }
                else if (fileName == VVD.A(95568))      //MarketView Setting Saved
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95568)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, Settings.Reference);
                            isMktSaved = true;
                        }
                    }
                    catch (Exception)
                    {
                        isMktSaved = false;
                    }
                }
                else if (fileName == VVD.A(95652))      //Control Colors Setting Saved
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95652)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, ControlColors.Reference);
                            isNewsNEventsSaved = true;
                        }
                    }
                    catch (Exception)
                    {
                        isNewsNEventsSaved = false;
                    }
                }
                else if (fileName == VVD.A(95114))      //Dynamic Report Settings
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95114)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, DynamicReportSettings.Reference);
                            isDynamicRepSaved = true;
                            // After the report settings are written, their values are copied field
                            // by field onto the UserSettings instance to keep the two in step.
                            // These assignments run inside the using block, so a failure while
                            // copying also marks isDynamicRepSaved false even though the file was
                            // already written.
                            DynamicReportSettings DRS = DynamicReportSettings.Reference;
                            reference.DynamicUpColor = DRS.DynamicUpColor;
                            reference.DynamicDownColor = DRS.DynamicDownColor;
                            reference.DynamicTextFont = DRS.DynamicTextFont;
                            reference.ReportMainColor1 = DRS.ReportMainColor1;
                            reference.ReportMainColor2 = DRS.ReportMainColor2;
                            reference.ReportSubColor1 = DRS.ReportSubColor1;
                            reference.ReportSubColor2 = DRS.ReportSubColor2;

                            reference.DynamicRep = DRS.DynamicRep;
                            reference.CashLmt = DRS.CashLmt;
                            reference.CommLmt = DRS.CommLmt;
                            reference.CurrLmt = DRS.CurrLmt;
                            reference.CashOps = DRS.CashOps;
                            reference.FnoOps = DRS.FnoOps;
                            reference.CommOps = DRS.CommOps;
                            reference.CurrOps = DRS.CurrOps;
                            reference.CashMtm = DRS.CashMtm;
                            reference.FnoMtm = DRS.FnoMtm;
                            reference.CommMtm = DRS.CommMtm;
                            reference.CurrMtm = DRS.CurrMtm;
                            reference.CashBPl = DRS.CashBPl;
                            reference.FnoBpl = DRS.FnoBpl;
                            reference.CommBpl = DRS.CommBpl;
                            reference.CurrBpl = DRS.CurrBpl;

                            reference.UPDynaColor = DRS.UPDynaColor;
                            reference.DownDynaColor = DRS.DownDynaColor;
                            reference.TextDynFont = DRS.TextDynFont;

                            // The brushes are rebuilt from the colors copied just above, using the
                            // same channel-by-channel conversion as GetBrush. These lines must
                            // therefore follow the DynamicUpColor and DynamicDownColor
                            // assignments.
                            reference.DynamicUpColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(reference.DynamicUpColor.A, reference.DynamicUpColor.R, reference.DynamicUpColor.G, reference.DynamicUpColor.B));
                            reference.DynamicDownColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(reference.DynamicDownColor.A, reference.DynamicDownColor.R, reference.DynamicDownColor.G, reference.DynamicDownColor.B));
                            // An empty report list is replaced by the defaults from
                            // DefaultDynamicRpt. A null dynamicItems would throw on Count here and
                            // mark the save as failed.
                            if (reference.dynamicItems.Count == 0)
                                reference.dynamicItems = DefaultDynamicRpt();
                        }
                    }
                    catch (Exception)
                    {
                        isDynamicRepSaved = false;
                    }
                }
                else if (fileName == VVD.A(95044))      //Alert Settings
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95044)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, Alert.Reference);
                            isAlertSaved = true;

                        }
                    }
                    catch (Exception)
                    {
                        isAlertSaved = false;
                    }
                    finally
                    {
                        if (fs != null)
                            fs.Close();
                    }
                }
                else if (fileName == VVD.A(95215))      //ShortCuts Settings
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95215)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, ShortCutKeySender.Reference);
                            isShorcutsSaved = true;
                        }
                    }
                    catch (Exception)
                    {
                        isShorcutsSaved = false;
                    }
                }
                else if (fileName == VVD.A(95085))      //Ignite Settings
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95085)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, Ignite.Reference);
                            isIgniteSaved = true;
                        }
                    }
                    catch (Exception)
                    {
                        isIgniteSaved = false;
                    }
                }
                else if (fileName == VVD.A(95151))      //Research Settings
                {
                    try
                    {
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95151)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, IgniteSetting.Reference);
                            isResearchSaved = true;
                        }
                    }
                    catch (Exception)
                    {
                        isResearchSaved = false;
                    }
                }
                else if (fileName == VVD.A(95625))      //Order Blotter Settings
                {
                    try
                    {
                        // This branch creates the folder itself and has no saved flag; a failure
                        // only logs the exception message.
                        if (!Directory.Exists(Global.UserSettingsFilePath))
                            Directory.CreateDirectory(Global.UserSettingsFilePath);
                        using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95625)), FileMode.Create))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(fs, OrderBlotter.Reference);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Log(null, ex.Message);
                    }
                }
            }
        }

        #region SettingsClone
        /// <summary>
        /// Makes an independent copy by serializing this instance to a memory stream, rewinding it
        /// and deserializing. The rewind is needed because Serialize leaves the position at the
        /// end, where Deserialize would find no data. Any failure, such as a member that cannot be
        /// serialized, returns null rather than throwing.
        /// </summary>
        public UserSettings Clone()
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    binaryFormatter.Serialize(memoryStream, this);
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    return (UserSettings)binaryFormatter.Deserialize(memoryStream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Writes the settings files in a fixed order, each in its own try block, so one failure
        /// does not stop the others, and each block updates its saved flag. Nothing is written when
        /// Constants.SessionID is negative. Only the first block creates the settings folder, so
        /// the later blocks rely on it running first.
        /// </summary>
        public static void SaveAllConfiguration()
        {
            if (Constants.SessionID < 0)
            {
                return;
            }

            FileStream fs = null;

            //General Settings Saved
            try
            {
                // As in SaveConfiguration, Reference.A() runs before the general settings are
                // serialized, so its effect is included in the saved file.
                Reference.A();
                if (!Directory.Exists(Global.UserSettingsFilePath))
                    Directory.CreateDirectory(Global.UserSettingsFilePath);
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95013)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, UserSettings.reference);
                    isGeneralSaved = true;
                }
            }
            catch (Exception)
            {
                isGeneralSaved = false;
            }

            //Layout Settings Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95186)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, LayoutManager.Reference);
                    isLayOutSaved = true;
                }
            }
            catch (Exception)
            {
                isLayOutSaved = false;
            }

            //Admin Settings Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95395)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, AdminSettings.Reference);
                    isAdminSaved = true;
                }
                GeneralEvents.Reference.Log(null, VVD.A(99394) + Reference.IsDynCashRptEnablePB + VVD.A(95521) + Reference.IsAdvanceOrderEnabled);
            }
            catch (Exception)
            {
                isAdminSaved = false;
            }

            //MarketView Settings Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95568)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, Settings.Reference);
                    isMktSaved = true;
                }
            }
            catch (Exception)
            {
                isMktSaved = false;
            }

            //Control Colors Settings Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95652)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, ControlColors.Reference);
                    isNewsNEventsSaved = true;
                }
            }
            catch (Exception)
            {
                isNewsNEventsSaved = false;
            }

            //DynamicReport Settings Saved
            try
            {
                // The flag is set to true before the call. SaveConfiguration catches its own
                // errors and sets isDynamicRepSaved to false on failure, so the value left here
                // reflects that inner outcome. This catch only handles exceptions raised outside
                // that inner handler.
                isDynamicRepSaved = true;
                // Going through SaveConfiguration also copies the report values onto the
                // UserSettings instance and rebuilds the dynamic brushes, which the other blocks
                // here do not do.
                SaveConfiguration(VVD.A(95114));
            }
            catch (Exception)
            {
                isDynamicRepSaved = false;
            }

            //Alert Settings Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95044)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, Alert.Reference);
                    isAlertSaved = true;
                }
            }
            catch (Exception)
            {
                isAlertSaved = false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            //ShortCuts Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95215)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, ShortCutKeySender.Reference);
                    isShorcutsSaved = true;
                }
            }
            catch (Exception)
            {
                isShorcutsSaved = false;
            }

            //Ignite Settings Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95085)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, Ignite.Reference);
                    isIgniteSaved = true;
                }
            }
            catch (Exception)
            {
                isIgniteSaved = false;
            }

            //Research Settings Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95151)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, IgniteSetting.Reference);
                    isResearchSaved = true;
                }
            }
            catch (Exception)
            {
                isResearchSaved = false;
            }
            #region News N Event Saved
            try
            {
                using (fs = new FileStream(string.Concat(Global.UserSettingsFilePath, VVD.A(95652)), FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, ControlColors.Reference);
                    isNewsNEventsSaved = true;
                }
            }
            catch (Exception)
            {
                isNewsNEventsSaved = false;
            }
            #endregion
        }

        /// <summary>
        /// Builds the starting dynamic report list from the Segregation switches, tested in order
        /// so that only the first true one applies. All reports gives four entries numbered 0, 1, 2
        /// and 3; equity gives three numbered 0, 1 and 3; commodity gives one numbered 2. When no
        /// switch is set the list is empty, so the dynamic branch of SaveConfiguration would find
        /// it empty again after replacing an empty list.
        /// </summary>
        public static BindingList<DynamicReport> DefaultDynamicRpt()
        {
            // A new BindingList is built on every call, so a caller can change the returned list
            // without affecting later defaults.
            BindingList<DynamicReport> dynamicItems = new BindingList<DynamicReport>();
            if (Segregation.IsAllReportsEnabled)
            {
                DynamicReport CashRep = new DynamicReport();
                // Each report is given a string, a literal number and a true flag through three
                // separate helper calls, then added, so list order follows the order of these
                // blocks.
                WXH.A(CashRep, VVD.A(35402));
                VXH.A(CashRep, 0);
                UXH.A(CashRep, true);          //By Default Report should be visible or not
                dynamicItems.Add(CashRep);

                DynamicReport FnoRep = new DynamicReport();
                WXH.A(FnoRep, VVD.A(99497));
                VXH.A(FnoRep, 1);
                UXH.A(FnoRep, true);          //By Default Report should be visible or not
                dynamicItems.Add(FnoRep);

                DynamicReport CurrRep = new DynamicReport();
                WXH.A(CurrRep, VVD.A(99502));
                VXH.A(CurrRep, 2);
                UXH.A(CurrRep, true);          //By Default Report should be visible or not
                dynamicItems.Add(CurrRep);

                DynamicReport CommRep = new DynamicReport();
                WXH.A(CommRep, VVD.A(99521));
                VXH.A(CommRep, 3);
                UXH.A(CommRep, true);          //By Default Report should be visible or not
                dynamicItems.Add(CommRep);
            }
            else if (Segregation.IsEquityReportEnabled)
            {
                DynamicReport CashRep = new DynamicReport();
                WXH.A(CashRep, VVD.A(35402));
                VXH.A(CashRep, 0);
                UXH.A(CashRep, true);             //By Default Report should be visible or not
                dynamicItems.Add(CashRep);

                DynamicReport FnoRep = new DynamicReport();
                WXH.A(FnoRep, VVD.A(99497));
                VXH.A(FnoRep, 1);
                UXH.A(FnoRep, true);          //By Default Report should be visible or not
                dynamicItems.Add(FnoRep);

                DynamicReport CommRep = new DynamicReport();
                WXH.A(CommRep, VVD.A(99521));
                VXH.A(CommRep, 3);
                UXH.A(CommRep, true);          //By Default Report should be visible or not
                dynamicItems.Add(CommRep);
            }
            else if (Segregation.IsCommodityReportEnabled)
            {
                DynamicReport CommRep = new DynamicReport();
                WXH.A(CommRep, VVD.A(99502));
                VXH.A(CommRep, 2);
                UXH.A(CommRep, true);          //By Default Report should be visible or not
                dynamicItems.Add(CommRep);
            }
            return dynamicItems;
        }
    }
}
