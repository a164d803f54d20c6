/*
 * Restores saved user settings from a binary-serialized file in the application data directory,
 * then upgrades the loaded object in place so an older file gains settings, market-watch columns
 * and keyboard shortcuts it lacks. The upgrade steps run in a fixed order on the deserialized
 * instance, because later steps can overwrite earlier ones, such as the full column resets. The
 * instance is then published through the shared reference field, its brushes are rebuilt from
 * stored colours, and its shortcuts are passed to ShortCutsMapping before the protobuf
 * deserializer starts. When the file is absent, or an exception reaches the outer handlers,
 * defaults come from LoadDefaultSettings and the protobuf deserializer is started there as well.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;


namespace Pelralix.TradeTiger.Global
{
	public partial class UserSettings
	{
        /// <summary>
        /// The file name is joined to GlobalCore.ApplicationDataDir by plain string concatenation,
        /// so that directory string must already end with a path separator for the file to sit
        /// inside it. Most null-valued nullable settings are read as "not present in this saved
        /// file" and are filled with defaults. The upgrade edits the deserialized object, while a
        /// few legacy beep fields are applied to the current instance instead.
        /// </summary>
        public void LoadConfiguration()
        {
            // Declared outside the try so that both catch blocks and the finally block can close
            // it; it stays null when the file does not exist or could not be opened.
            FileStream fileStream = null;
            try
            {

                // This existence check picks one of two routes: upgrading the saved file, or
                // building defaults from scratch.
                if (File.Exists(GlobalCore.ApplicationDataDir + "UserSettings.conf"))
                {
                    // Opening with only a FileMode requests read/write access, so a file that can
                    // be seen but not opened for writing throws here and falls to the general
                    // catch, which loads defaults.
                    fileStream = new FileStream(GlobalCore.ApplicationDataDir + "UserSettings.conf", FileMode.Open);

                    // Deserialize rebuilds the whole object graph from the stream. A corrupt or
                    // incompatible stream raises SerializationException, handled by the first
                    // catch. A root object of another type fails the cast with
                    // InvalidCastException, which reaches the general catch.
                    UserSettings userSettings = (UserSettings) new BinaryFormatter().Deserialize(fileStream);
                    // The saved selection is copied onto the current instance only when one was
                    // stored, so a null in the file keeps whatever value this instance already
                    // has.
                    if (userSettings.selectedCheckBox != null)
                    {
                        selectedCheckBox = userSettings.selectedCheckBox;                        
                    }
                    // A missing beep list in the saved file also clears the beep list on the
                    // current instance.
                    if (userSettings.lstBeepList == null)
                        LstBeepList = null;
                    ObservableCollection<SoundBeepType> lstBeepList_1 = this.LstBeepList;
                    // Either legacy flag set to true in the saved file, SoundOnTrade or
                    // BeepOnTrade, sends it through this conversion into the beep-list selection.
                    // For example, SoundOnTrade = true with BeepOnTrade = null enters the block,
                    // and both flags null skips it.
                    if ((userSettings.SoundOnTrade.HasValue && userSettings.SoundOnTrade.GetValueOrDefault() || userSettings.BeepOnTrade.HasValue && userSettings.BeepOnTrade.GetValueOrDefault()))
                    {
                        // Takes the first entry of the current instance's beep list. If that list
                        // is empty this yields null, and the dereference on the next line then
                        // throws into the general catch, which loads defaults.
                        SoundBeepType soundBeepType = lstBeepList.FirstOrDefault();
                        soundBeepType.IsChecked = true;
                        // A first entry named "Custom Beep Sound..." is pointed back at the
                        // default Windows beep when the old BeepOnTrade flag was set. Otherwise a
                        // stored SoundTitle becomes its path label, so SoundTitle "alert" gives
                        // "Custom Beep Sound | alert".
                        if (soundBeepType.Name == "Custom Beep Sound..." && userSettings.BeepOnTrade.HasValue && userSettings.BeepOnTrade.GetValueOrDefault())
                        {
                            soundBeepType.Path = "Default Windows Beep";
                        }
                        else if (!string.IsNullOrEmpty(userSettings.SoundTitle))
                        {
                            soundBeepType.Path = "Custom Beep Sound | " + userSettings.SoundTitle;
                        }
                        // Both legacy flags on the current instance are cleared once their meaning
                        // has moved into the beep list.
                        this.BeepEnable = false;
                        this.SoundOnTrade = false;
                        // The research-alert beep is moved onto the first list entry whose
                        // Location differs from the empty string; a null Location also passes this
                        // filter. If no entry qualifies, ElementAt(0) throws into the general
                        // catch.
                        if (this.BeepOnResAlert)
                        {
                            List<SoundBeepType> soundBeepTypesList = lstBeepList.Where(x=>x.Location != "").ToList<SoundBeepType>();
                            soundBeepTypesList.ElementAt(0).IsChecked = true;
                            soundBeepTypesList.ElementAt(0).Path = "Default Windows Beep";
                            this.BeepOnResAlert = false;
                        }
                        // SoundOnTrade on the saved object is cleared only when a title existed,
                        // while BeepOnTrade is always cleared. So a saved SoundOnTrade = true with
                        // no title stays true after this block.
                        if (!string.IsNullOrEmpty(userSettings.SoundTitle))
                        {
                            userSettings.SoundOnTrade = false;
                        }
                        userSettings.BeepOnTrade = false;
                    }
                    // A null AlertEmail is taken to mean the alert-channel group was never stored,
                    // so all three channels are switched on together. Any stored AlertSms or
                    // AlertShowPopup value is overwritten in that case.
                    if (!userSettings.AlertEmail.HasValue)
                    {
                        userSettings.AlertSms = true;
                        userSettings.AlertEmail = true;
                        userSettings.AlertShowPopup = true;
                    }
                    // Each of the following null checks fills one missing setting with its
                    // default, leaving any stored value, true or false, untouched.
                    if (!userSettings.isRptActive.HasValue)
                    {
                        userSettings.isRptActive = true;
                    }

                    if (!userSettings.IsHeckylDataOnLogIn.HasValue)
                    {
                        userSettings.IsHeckylDataOnLogIn = true;
                    }
                    if (!userSettings.EnableEventTimer.HasValue)
                    {
                        userSettings.EnableEventTimer = false;
                    }
                    if (!userSettings.NewsLinkInSingleBrow.HasValue)
                    {
                        userSettings.NewsLinkInSingleBrow = true;
                    }

                    // A null NwsPopupDuration marks the news-popup group as absent. The duration
                    // becomes 1, popups are enabled and the news beep is turned off, all in one
                    // step.
                    if (!userSettings.NwsPopupDuration.HasValue)
                    {
                        userSettings.NwsPopupDuration = 1;
                        userSettings.EnableNwsPopup = true;
                        userSettings.BeepOnNwsAlert = false;
                    }
                    // When a column with MWFields "DATE" is present, the column with MWFields "OC"
                    // is removed. The lookup yields null when no "OC" column exists, and Remove is
                    // called with that null.
                    if (userSettings.MktColumnCollection.Any(col => (col.MWFields == "DATE")))
                    {
                        MktWatchColumn col1 = userSettings.MktColumnCollection.FirstOrDefault(col => (col.MWFields == "OC"));
                        bool isremoved = userSettings.MktColumnCollection.Remove(col1);
                    }
                    // The "OI" column is added only when it is missing and
                    // GlobalCore.IsFnOEnabled() returns true. It is appended at the end with Width
                    // 57.
                    MktWatchColumn OIColumn = userSettings.MktColumnCollection.FirstOrDefault(col => (col.MWFields == "OI"));
                    if (OIColumn == null)
                    {
                        if (GlobalCore.IsFnOEnabled())
                        {
                            OIColumn = new MktWatchColumn();
                            OIColumn.Width = 57;
                            OIColumn.IsVisible = true;
                            OIColumn.MWFields = "OI";
                            OIColumn.ColumnHeaders = "OI";
                            userSettings.MktColumnCollection.Add(OIColumn);
                        }
                    }
                    // A missing "SYMBOL" column is inserted at index 2 rather than appended.
                    // Insert throws when the collection holds fewer than two columns, and that
                    // exception reaches the general catch.
                    MktWatchColumn SYMBOLColumn = userSettings.MktColumnCollection.FirstOrDefault(col => (col.MWFields == "SYMBOL"));
                    if (SYMBOLColumn == null)
                    {
                        SYMBOLColumn = new MktWatchColumn();
                        SYMBOLColumn.Width = 2;
                        SYMBOLColumn.IsVisible = true;
                        SYMBOLColumn.MWFields = "SYMBOL";
                        SYMBOLColumn.ColumnHeaders = "Name/Symbol";
                        userSettings.MktColumnCollection.Insert(2, SYMBOLColumn);
                    }

                    // This block has its own try so that a failure is logged and the remaining
                    // upgrade steps still run, instead of the whole load dropping to defaults.
                    try
                    {
                        // The "TIME" column is added for every application ID except COMM.
                        if (Constants.AppID != Constants.AppIDs.COMM)
						{
							var TIMEColumn = userSettings.MktColumnCollection.FirstOrDefault(col => (col.MWFields == "TIME"));
							if (TIMEColumn == null)
							{
								// The existing columns are snapshotted before the insert, so the
								// loop below walks only the original columns. Without the snapshot
								// the new TIME column, with Width 5, would be bumped as well.
								// ToList copies references, so the snapshot holds the same column
								// objects.
								BindingList<MktWatchColumn> liiiisss = new BindingList<MktWatchColumn>(userSettings.MktColumnCollection.ToList());
								TIMEColumn = new MktWatchColumn();
								TIMEColumn.Width = 5;
								TIMEColumn.IsVisible = true;
								TIMEColumn.MWFields = "TIME";
								TIMEColumn.ColumnHeaders = "Time";
								// TIME goes in at index 5 with Width 5. The loop then raises every
								// original column whose Width is 5 or more by one, for example 5→6
								// and 57→58, so no original column keeps the Width now given to
								// TIME.
								userSettings.MktColumnCollection.Insert(5, TIMEColumn);
								foreach (MktWatchColumn MWC in liiiisss)
								{
									if (MWC.Width >= 5)
									{
										// The column is found again in the live collection by
										// MWFields. When two columns share an MWFields value, the
										// first match is bumped once for each of them.
										var tempclm = userSettings.MktColumnCollection.FirstOrDefault(col => (col.MWFields == MWC.MWFields));
										if (tempclm != null)
											tempclm.Width = tempclm.Width + 1;
									}
								}
							}
						}
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed so the DIG step and the shortcut upgrades still
                        // run.
                        EventLogger.ExceptionLogging(GeneralEvents.Reference, null, ex.ToString());
                    }
                    try
                    {
                        // A missing "DIG" column is appended hidden, with Width 59.
                        var DIGColmn = userSettings.MktColumnCollection.FirstOrDefault(col => (col.MWFields == "DIG"));
                        if (DIGColmn == null)
                        {
                            DIGColmn = new MktWatchColumn();
                            DIGColmn.Width = 59;
                            DIGColmn.IsVisible = false;
                            DIGColmn.MWFields = "DIG";
                            DIGColmn.ColumnHeaders = "DIG";
                            userSettings.MktColumnCollection.Add(DIGColmn);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed for the same reason as the TIME step.
                        EventLogger.ExceptionLogging(GeneralEvents.Reference, null, ex.ToString());
                    }


                    // A null TickQryItm2Disp marks an older file lacking a whole group of
                    // settings, which are filled together here. This group also adds a Ctrl+F
                    // option-chain shortcut and replaces MktColumnCollection with
                    // MktWatchColumnCollection(), discarding the column changes made above.
                    if (!userSettings.TickQryItm2Disp.HasValue)
                    {
                        userSettings.TickQryItm2Disp = 100;
                        userSettings.DefaultLay = "";
                        userSettings.IsDefaultLay = false;
                        userSettings.ActnWtchItm2Dip = 100;
                        userSettings.DOCFItm2Dip = 100;
                        userSettings.optionChainRange = 20;
                        userSettings.IsNewOptionChainLayout = true;
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.MarketWatch,
                            ActionDescription = "Load Option Chain",
                            Action = Constants.ActionName.LoadOptionChain,
                            ModifierKey = ModifierKeys.Control,
                            Key = Key.F,
                            Shortcut = Key.F.ToString()
                        });
                        userSettings.BeepOnResAlert = false;
                        userSettings.ShowResearchAlert = false;
                        // The column collection is replaced after the column steps above, so on
                        // this route only the freshly built defaults survive.
                        userSettings.MktColumnCollection = MktWatchColumnCollection();
                    }
                    // Each shortcut block below adds its entry only when no existing Action
                    // contains the guard constant. Contains is a substring test, so an existing
                    // Action whose text merely includes the constant counts as present. A null
                    // Action throws and reaches the general catch.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Text)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Text",
                            Action = Constants.ActionName.Text,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.N,
                            Shortcut = "N"
                        });
                    }
                    // Presence is tested with AddPriceAlert while the entry written carries
                    // Addto_Price_Alert, so only the AddPriceAlert constant decides whether this
                    // block runs.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.AddPriceAlert)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Add to Price Alert",
                            Action = Constants.ActionName.Addto_Price_Alert,
                            ModifierKey = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.P,
                            Shortcut = Key.P.ToString()
                        });
                    }
                    // Key.Oem3 is the key the Shortcut text shows as "~", bound here with Shift.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Reset_AreaAdjustment)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Reset Area Adjustment",
                            Action = Constants.ActionName.Reset_AreaAdjustment,
                            ModifierKey = ModifierKeys.Shift,
                            Key = Key.Oem3,
                            Shortcut = "Shift + ( ~ )"
                        });
                    }
                    // The Alt-based graph tool shortcuts below each get their own guard, so a file
                    // missing only some of them gains just those.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.DemandZone)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Demand Zone",
                            Action = Constants.ActionName.DemandZone,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.D,
                            Shortcut = "Alt + D"
                        });
                    }

                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.SupplyZone)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Supply Zone",
                            Action = Constants.ActionName.SupplyZone,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.S,
                            Shortcut = "Alt + S"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Hide_Unhide_Tools)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Hide/Un-hide Tools",
                            Action = Constants.ActionName.Hide_Unhide_Tools,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.H,
                            Shortcut = "Alt + H"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Display_ToolBar)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Display Tool Bar",
                            Action = Constants.ActionName.Display_ToolBar,
                            ModifierKey = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.T,
                            Shortcut = "Alt + Ctrl + T"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.MeasureTool)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Measure Tool",
                            Action = Constants.ActionName.MeasureTool,
                            ModifierKey = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.M,
                            Shortcut = "Alt + Ctrl + M"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.FibArc)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Fib Arc",
                            Action = Constants.ActionName.FibArc,
                            ModifierKey = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.A,
                            Shortcut = "Alt + Ctrl + A"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.FibFan)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Fib Fan",
                            Action = Constants.ActionName.FibFan,
                            ModifierKey = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.F,
                            Shortcut = "Alt + Ctrl + F"
                        });
                    }
                    // The action constant is spelled FibonacciExtenssion, and the guard must use
                    // that exact spelling to find an existing entry.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.FibonacciExtenssion)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Fibonacci Extenssion",
                            Action = Constants.ActionName.FibonacciExtenssion,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.F,
                            Shortcut = "Alt + F"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Hide_UnHide_Studies)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Hide / Un-Hide Studies",
                            Action = Constants.ActionName.Hide_UnHide_Studies,
                            ModifierKey = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.H,
                            Shortcut = "Alt + H"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.CopyToMyAnalysis)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Copy To My Analysis",
                            Action = Constants.ActionName.CopyToMyAnalysis,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.C,
                            Shortcut = "Alt + C"
                        });
                    }
                    // Delete with no modifier is bound to Delete_ChartTool in the Graph module.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Delete_ChartTool)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Delete Chart Tool",
                            Action = Constants.ActionName.Delete_ChartTool,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.Delete,
                            Shortcut = "Delete"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.FibTime)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Fib Time",
                            Action = Constants.ActionName.FibTime,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.Z,
                            Shortcut = "Alt + Z"
                        });
                    }
                    // A newly added Rectangle Box entry already uses Alt+Ctrl+B, so the rebinding
                    // step below only affects entries carried over from the saved file.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.RectangleBox)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Rectangle Box",
                            Action = Constants.ActionName.RectangleBox,
                            ModifierKey = ModifierKeys.Alt | ModifierKeys.Control,
                            Key = Key.B,
                            Shortcut = "Alt + Ctrl + B"
                        });
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Pencil)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Pencil",
                            Action = Constants.ActionName.Pencil,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.F,
                            Shortcut = "Alt + F"
                        });
                    }
                    // A saved Rectangle Box bound to exactly Ctrl+Insert is moved to Alt+Ctrl+B,
                    // but only while no SmartSearch shortcut exists, which frees Ctrl+Insert for
                    // SmartSearch. This must run before the SmartSearch block, because once that
                    // entry is added the guard here no longer matches. A binding such as
                    // Ctrl+Shift+Insert fails the equality test and is left alone.
                    ShortCuts rectangle = userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.RectangleBox));
                    if (rectangle != null)
                    {
                        if (rectangle.ModifierKey == ModifierKeys.Control)
                        {
                            if (rectangle.Key == Key.Insert && userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.SmartSearch)) == null)
                            {
                                rectangle.ModifierKey = ModifierKeys.Alt | ModifierKeys.Control;
                                rectangle.Key = Key.B;
                                rectangle.Shortcut = "Alt + Ctrl + B";
                            }
                        }
                    }
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Pencil)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Pencil",
                            Action = Constants.ActionName.Pencil,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.F,
                            Shortcut = "Alt + F"
                        });
                    }
                    // SmartSearch is added in the General module on Ctrl+Insert, the binding
                    // released by the rectangle step above.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.SmartSearch)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Smart Search",
                            Action = Constants.ActionName.SmartSearch,
                            ModifierKey = ModifierKeys.Control,
                            Key = Key.Insert,
                            Shortcut = "Ctrl + Insert"
                        });
                    }
                    // From here on, the shared reference field and the local variable point to the
                    // same object. If a later step throws, reference already holds this partly
                    // upgraded object when the general catch runs.
                    reference = userSettings;
                    // Each brush is rebuilt from the A, R, G and B components of its stored Color,
                    // so the colour fields are the source the brushes follow on every load.
                    reference.UpColorBrush = new SolidColorBrush(Color.FromArgb(reference.UPColor.A, reference.UPColor.R, reference.UPColor.G, reference.UPColor.B));
                    reference.DownColorBrush = new SolidColorBrush(Color.FromArgb(reference.DownColor.A, reference.DownColor.R, reference.DownColor.G, reference.DownColor.B));
                    reference.DynamicUpColorBrush = new SolidColorBrush(Color.FromArgb(reference.DynamicUpColor.A, reference.DynamicUpColor.R, reference.DynamicUpColor.G, reference.DynamicUpColor.B));
                    reference.DynamicDownColorBrush = new SolidColorBrush(Color.FromArgb(reference.DynamicDownColor.A, reference.DynamicDownColor.R, reference.DynamicDownColor.G, reference.DynamicDownColor.B));

                    // An empty dynamicItems collection is replaced with defaultItemsCollection();
                    // a null collection would throw on Count instead.
                    if (reference.dynamicItems.Count == 0)
                    {
                        reference.dynamicItems = defaultItemsCollection();
                    }
                    // This check reads the column at index 32 by position. A collection with fewer
                    // than 33 columns throws ArgumentOutOfRangeException here, which reaches the
                    // general catch and loads defaults.
                    if (userSettings.MktColumnCollection.ElementAt(32).MWFields == "abr")
                        userSettings.MktColumnCollection.ElementAt(32).ColumnHeaders = "ALP";

                    // A collection without an "LPC" column is replaced entirely by
                    // MktWatchColumnCollection(), discarding the earlier column upgrades and the
                    // header rename just above.
                    if (!userSettings.MktColumnCollection.Any(col => (col.MWFields == "LPC")))
                    {
                        userSettings.MktColumnCollection = MktWatchColumnCollection();
                    }
                    // Both Ignite entries are added together, guarded only by IgniteBuy.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.IgniteBuy)) == null)
                    {
                        // The pre-increments place IgniteBuy right after the SoundOnTrade shortcut
                        // and IgniteSell right after IgniteBuy. For example, SoundOnTrade at 7
                        // puts them at 8 and 9. When SoundOnTrade is absent, FindIndex returns -1,
                        // so they land at 0 and 1.
                        int index = userSettings.ShortCutsColleciton.FindIndex(Position => (Position.Action == Constants.ActionName.SoundOnTrade));
                        userSettings.ShortCutsColleciton.Insert(++index, new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Ignite Buy",
                            Action = Constants.ActionName.IgniteBuy,
                            ModifierKey = ModifierKeys.Control,
                            Key = Key.F1,
                            Shortcut = Key.F1.ToString()
                        });
                        userSettings.ShortCutsColleciton.Insert(++index, new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Ignite Sell",
                            Action = Constants.ActionName.IgniteSell,
                            ModifierKey = ModifierKeys.Control,
                            Key = Key.F2,
                            Shortcut = Key.F2.ToString()
                        });
                    }
                    // Only the CashBracketOrderBuy guard decides whether this block runs, while
                    // the two entries written carry BracketBuy and BracketSell. Changing one
                    // constant without the others therefore changes when the pair is added.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.CashBracketOrderBuy)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Bracket Buy",
                            Action = Constants.ActionName.BracketBuy,
                            ModifierKey = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.F1,
                            Shortcut = Key.F1.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Bracket Sell",
                            Action = Constants.ActionName.BracketSell,
                            ModifierKey = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.F2,
                            Shortcut = Key.F2.ToString()
                        });
                    }
                    // The EMF shortcuts, Alt+F1 and Alt+F2, are added only when GlobalCore.IsEMF()
                    // returns true. Each has its own guard.
                    if (GlobalCore.IsEMF())
                    {
                        if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.EMFBuy)) == null)
                        {
                            userSettings.ShortCutsColleciton.Add(new ShortCuts
                            {
                                Module = Constants.TTModules.General,
                                ActionDescription = "EMF Buy",
                                Action = Constants.ActionName.EMFBuy,
                                ModifierKey = ModifierKeys.Alt,
                                Key = Key.F1,
                                Shortcut = Key.F1.ToString()
                            });
                        }
                        if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.EMFSell)) == null)
                        {
                            userSettings.ShortCutsColleciton.Add(new ShortCuts
                            {
                                Module = Constants.TTModules.General,
                                ActionDescription = "EMF Sell",
                                Action = Constants.ActionName.EMFSell,
                                ModifierKey = ModifierKeys.Alt,
                                Key = Key.F2,
                                Shortcut = Key.F2.ToString()
                            });
                        }
                    }
                    // The four shortcuts in this group are added only when GlobalCore.IsBBT_Plus()
                    // returns true. Each is guarded separately, so a file holding some of them
                    // gains only the missing ones.
                    if (GlobalCore.IsBBT_Plus())
                    {
                        if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.BBTPlus)) == null)
                        {
                            userSettings.ShortCutsColleciton.Add(new ShortCuts
                            {
                                Module = Constants.TTModules.General,
                                ActionDescription = "BBT +",
                                Action = Constants.ActionName.BBTPlus,
                                ModifierKey = ModifierKeys.Alt | ModifierKeys.Shift,
                                Key = Key.F1,
                                Shortcut = Key.F1.ToString()
                            });
                        }
                        if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.SBTPlus)) == null)
                        {
                            userSettings.ShortCutsColleciton.Add(new ShortCuts
                            {
                                Module = Constants.TTModules.General,
                                ActionDescription = "SBT +",
                                Action = Constants.ActionName.SBTPlus,
                                ModifierKey = ModifierKeys.Alt | ModifierKeys.Shift,
                                Key = Key.F2,
                                Shortcut = Key.F2.ToString()
                            });
                        }
                        if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.BBTPlusTsl)) == null)
                        {
                            // Key.D1 is the top-row digit key, and 1.ToString() gives the
                            // displayed Shortcut text "1"; the same pattern gives "2" for Key.D2.
                            userSettings.ShortCutsColleciton.Add(new ShortCuts
                            {
                                Module = Constants.TTModules.General,
                                ActionDescription = "BBT+ Tsl",
                                Action = Constants.ActionName.BBTPlusTsl,
                                ModifierKey = ModifierKeys.Alt | ModifierKeys.Shift,
                                Key = Key.D1,
                                Shortcut = 1.ToString()
                            });
                        }
                        if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.SBTPlusTsl)) == null)
                        {
                            userSettings.ShortCutsColleciton.Add(new ShortCuts
                            {
                                Module = Constants.TTModules.General,
                                ActionDescription = "SBT+ Tsl",
                                Action = Constants.ActionName.SBTPlusTsl,
                                ModifierKey = ModifierKeys.Alt | ModifierKeys.Shift,
                                Key = Key.D2,
				                Shortcut = 2.ToString()
			                });
                        }
                    }
                    // The guard constant CashBracketOrderBuy_Trailing differs from the
                    // BracketTrailingBuy and BracketTrailingSell actions written, so only that
                    // guard decides whether the pair is added. The pair uses Ctrl+Shift with 1 and
                    // 2.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.CashBracketOrderBuy_Trailing)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Bracket Trailing Buy",
                            Action = Constants.ActionName.BracketTrailingBuy,
                            ModifierKey = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.D1,
                            Shortcut = 1.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Bracket Trailing Sell",
                            Action = Constants.ActionName.BracketTrailingSell,
                            ModifierKey = ModifierKeys.Control | ModifierKeys.Shift,
                            Key = Key.D2,
                            Shortcut = 2.ToString()
                        });
                    }
                    // The CashPendingReport guard adds both cash report shortcuts together; the
                    // entries carry Cash_Pending_Report and Cash_FullyExecuted_Report.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.CashPendingReport)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Cash Pending Report",
                            Action = Constants.ActionName.Cash_Pending_Report,
                            ModifierKey = ModifierKeys.Shift,
                            Key = Key.P,
                            Shortcut = Key.P.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.General,
                            ActionDescription = "Cash FullyExecuted Report",
                            Action = Constants.ActionName.Cash_FullyExecuted_Report,
                            ModifierKey = ModifierKeys.Shift,
                            Key = Key.F,
                            Shortcut = Key.F.ToString()
                        });
                    }
                    // The Heikin_Ashi guard adds three graph shortcuts as one group, Heikin Ashi,
                    // Renko and Pitch Fork. A file that has the guard action but lacks the other
                    // two does not gain them.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Heikin_Ashi)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Heikin Ashi",
                            Action = Constants.ActionName.HeikinAshi,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.A,
                            Shortcut = Key.A.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Renko",
                            Action = Constants.ActionName.Renko,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.K,
                            Shortcut = Key.K.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Pitch Fork",
                            Action = Constants.ActionName.Pitch_Fork,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.P,
                            Shortcut = Key.P.ToString()
                        });
                    }
                    // Enhanced Candle Stick is added on the E key with no modifier.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.Enhanced_CandleStick)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Enhanced Candle Stick",
                            Action = Constants.ActionName.Enhanced_CandleStick,
                            ModifierKey = ModifierKeys.None,
                            Key = Key.E,
                            Shortcut = Key.E.ToString()
                        });
                    }
                    // The ChartBook guard adds all four chart-book shortcuts together, on
                    // Ctrl+Down, Alt+M, Alt+B and Shift+Q.
                    if (userSettings.ShortCutsColleciton.FirstOrDefault(x => x.Action.Contains(Constants.ActionName.ChartBook)) == null)
                    {
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Chart Book",
                            Action = Constants.ActionName.ChartBook,
                            ModifierKey = ModifierKeys.Control,
                            Key = Key.Down,
                            Shortcut = Key.Down.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Chart Book Menu",
                            Action = Constants.ActionName.ChartBook_Menu,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.M,
                            Shortcut = Key.M.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Chart Book Settings",
                            Action = Constants.ActionName.ChartBook_Settings,
                            ModifierKey = ModifierKeys.Alt,
                            Key = Key.B,
                            Shortcut = Key.B.ToString()
                        });
                        userSettings.ShortCutsColleciton.Add(new ShortCuts
                        {
                            Module = Constants.TTModules.Graph,
                            ActionDescription = "Current Chart Book",
                            Action = Constants.ActionName.Current_ChartBook,
                            ModifierKey = ModifierKeys.Shift,
                            Key = Key.Q,
                            Shortcut = Key.Q.ToString()
                        });
                    }
                    // ShortCutsMapping is given the object only after every shortcut addition and
                    // rebinding, so it receives the complete list.
                    ShortCutsMapping(userSettings);
                    // The protobuf deserializer starts only after the upgraded settings have been
                    // published to reference.
                    GlobalCore.StartProtobufDeserializer();
                }
                else
                {
                    // No saved file exists, so reference gets a fresh instance and
                    // LoadDefaultSettings supplies defaults before the protobuf deserializer
                    // starts.
                    reference = new UserSettings();
                    UserSettings userSettings = LoadDefaultSettings();
                    GlobalCore.StartProtobufDeserializer();
                }
            }
            catch (SerializationException ex)
            {
                // A corrupt or incompatible file is logged, and the stream is closed before the
                // defaults load. Closing it again in finally has no further effect.
                EventLogger.ExceptionLogging(GeneralEvents.Reference, null, ex.ToString());
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                UserSettings userSettings = LoadDefaultSettings();
                GlobalCore.StartProtobufDeserializer();
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null dereference or an index out of range in the
                // upgrade steps, is logged and answered with defaults. By this point reference may
                // already hold the partly upgraded object.
                EventLogger.ExceptionLogging(GeneralEvents.Reference, null, ex.ToString());
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                UserSettings userSettings = LoadDefaultSettings();
                GlobalCore.StartProtobufDeserializer();
            }
            finally
            {
                // Runs on every exit route, so the file is released even when a catch block itself
                // throws; closing a stream that is already closed has no further effect.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
	}
}
