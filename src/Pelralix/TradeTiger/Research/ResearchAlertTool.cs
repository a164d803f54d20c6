/*
 * Research alert items are kept in an observable list and shown one at a time in a single pop-up
 * window, which is built lazily on the WPF parent dispatcher and reused until it closes.
 * DisplayText adds or finds the incoming item, shows it, and plays the checked research sound. In
 * similar-alert mode it first collects the list positions of items with the same scrip name.
 * indexCounter is the position in the full list, and symIndexCounter is the position inside
 * symIndexList. The pop-up's next and previous handlers walk the filtered list in similar-alert
 * mode and the full list otherwise. AddResCall merges items without showing them, and
 * ResetPopUpList empties the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using System.Threading;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Each construction stores the new object as the static Reference, so Reference returns
    /// whichever instance was built last, or null before any.
    /// </summary>
    public class ResearchAlertTool
    {
        #region Event handlers
        public delegate void OnEditPopUpSettingsHandler();
        /// <summary>
        /// Raised when the pop-up raises its own OnEditPopUpSettings; objResearchPopUp_OnEditClick
        /// forwards it and does nothing when there are no subscribers.
        /// </summary>
        public event OnEditPopUpSettingsHandler OnEditPopUpSettings;
        #endregion

        /// <summary>
        /// Null whenever no window exists; the Closed handler and CloseWindow both reset it so the
        /// next CreateWin builds a fresh window.
        /// </summary>
        private MainForm objResearchPopUp = null;
        /// <summary>
        /// Every add, insert and clear of this collection happens under a lock on the collection
        /// itself; the navigation handlers read it without that lock.
        /// </summary>
        private ObservableCollection<ResearchPopUpItem> lstResearchPopUpText = new ObservableCollection<ResearchPopUpItem>();
        /// <summary>
        /// Position in lstResearchPopUpText of the item currently shown, or -1 before any item has
        /// been displayed.
        /// </summary>
        private int indexCounter = -1;
        private bool isShowSimilarAlerts;
        /// <summary>
        /// Positions in lstResearchPopUpText whose ScripName matches the scrip passed to
        /// DisplayText, in the order the parallel query returned them; empty outside similar-alert
        /// mode.
        /// </summary>
        private List<int> symIndexList = new List<int>();
        /// <summary>
        /// Position inside symIndexList of the shown item; -1 when similar-alert mode is off or the
        /// shown index is not in the list.
        /// </summary>
        private int symIndexCounter = -1;
        private static ResearchAlertTool _instance;

        public ResearchAlertTool()
        {
            _instance = this;
        }

        public static ResearchAlertTool Reference
        {
            get
            {
                return _instance;
            }
        }

        #region create & close win
        /// <summary>Shows the research pop-up (the ShowResearchPopUp action of its hosts).</summary>
        public void ShowWindow() { CreateWin(); }

        void CreateWin()
        {
            try
            {
                // The window is created and shown on the WPF parent's dispatcher, so callers may
                // come from any thread. The later showAlertType calls on objResearchPopUp happen outside
                // this delegate.
                object squigglyVariable1 = Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    // Only the first call, or the first after a close, builds the window and wires
                    // its handlers; later calls just show the existing window.
                    if (objResearchPopUp == null)
                    {
                        objResearchPopUp = new MainForm();
                        objResearchPopUp.Closing += objResearchPopUp_Closing;
                        // The handlers are attached crosswise: txtNext calls
                        // imgPrevRes_MouseUp, which moves to a higher index, and txtPrevious moves
                        // to a lower one.
                        objResearchPopUp.txtNext.MouseUp += imgPrevRes_MouseUp;
                        objResearchPopUp.txtPrevious.MouseUp += imgNextRes_MouseUp;
                        // Clearing the field on Closed is what lets a closed window be rebuilt
                        // instead of reused.
                        objResearchPopUp.Closed += objResearchPopUp_Closed;
                        objResearchPopUp.OnEditPopUpSettings += objResearchPopUp_OnEditClick;
                        objResearchPopUp.Show();
                    }
                    else
                    {
                        objResearchPopUp.Show();
                    }
                });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "ResearchAlertTool::CreateWin===>" + ex.Message + "StackTrace:" + ex.StackTrace);
            }
        }

        private void objResearchPopUp_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Steps back one entry in symIndexList and shows that item, stopping at the first entry.
        /// For example, with symIndexList [2, 5, 7] and symIndexCounter 2, the counter becomes 1
        /// and item 5 is shown. Reaching entry 0 disables and greys the clicked text block;
        /// otherwise it is re-enabled.
        /// </summary>
        private void btnNextResearch_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (symIndexCounter <= 0)
            {
                return;
            }
            symIndexCounter--;
            indexCounter = symIndexList[symIndexCounter];
            CreateWin();
            SetText();
            objResearchPopUp.showAlertType(lstResearchPopUpText[indexCounter], lstResearchPopUpText.Count, indexCounter);
            TextBlock textblock = sender as TextBlock;
            if (symIndexCounter <= 0)
            {
                if (textblock != null)
                {
                    textblock.IsEnabled = false;
                    // "PopUp.Preview" is the brush for a disabled arrow and "PopUp.NextPreview"
                    // the brush for an enabled one; the result is null if the resource is not
                    // found.
                    textblock.Foreground = Application.Current.TryFindResource("PopUp.Preview")as Brush;
                }
                return;
            }
            if (textblock != null)
            {
                textblock.IsEnabled = true;
                textblock.Foreground = Application.Current.TryFindResource("PopUp.NextPreview") as Brush;
            }
        }

        /// <summary>
        /// Mirrors btnNextResearch_MouseUp in the other direction: it moves one entry forward in
        /// symIndexList and disables the clicked text block once the last entry is reached.
        /// </summary>
        private void btnPreviousResearch_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (symIndexCounter >= symIndexList.Count-1)
            {
                return;
            }
            symIndexCounter++;
            indexCounter = symIndexList[symIndexCounter];
            CreateWin();
            SetText();
            objResearchPopUp.showAlertType(lstResearchPopUpText[indexCounter], lstResearchPopUpText.Count, indexCounter);
            TextBlock textblock = sender as TextBlock;
            if (symIndexCounter >= symIndexList.Count-1)
            {
                if (textblock != null)
                {
                    textblock.IsEnabled = false;
                    textblock.Foreground = Application.Current.TryFindResource("PopUp.Preview") as Brush;
                }
            }
            else
            {
                if (textblock != null)
                {
                    textblock.IsEnabled = true;
                    textblock.Foreground = Application.Current.TryFindResource("PopUp.NextPreview") as Brush;
                }
            }
        }

        private void objResearchPopUp_OnEditClick()
        {
            if (OnEditPopUpSettings != null)
                OnEditPopUpSettings();
        }

        /// <summary>
        /// When CloseWindow runs here, the field still refers to the window that raised Closed; the
        /// field is then cleared again.
        /// </summary>
        private void objResearchPopUp_Closed(object sender, EventArgs e)
        {
            CloseWindow();
            objResearchPopUp = null;
        }

        /// <summary>
        /// Attached to txtPrevious. In similar-alert mode it defers to btnNextResearch_MouseUp and
        /// passes the sender on so that text block can be disabled. Otherwise it moves one item
        /// back in the full list and does nothing at index 0.
        /// </summary>
        private void imgNextRes_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isShowSimilarAlerts)
            {
                btnNextResearch_MouseUp(sender, null);
                return;
            }
            if (indexCounter <= 0)
            {
                return;
            }
            // Only reached with similar-alert mode already off, so this just discards any leftover
            // symIndexList state.
            ResetResearchValues();
            indexCounter--;
            CreateWin();
            SetText();
            objResearchPopUp.showAlertType(lstResearchPopUpText[indexCounter], lstResearchPopUpText.Count, indexCounter);
        }

        /// <summary>
        /// Attached to txtNext; it moves forward through the full list up to its last item, or
        /// defers to btnPreviousResearch_MouseUp in similar-alert mode.
        /// </summary>
        private void imgPrevRes_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isShowSimilarAlerts)
            {
                btnPreviousResearch_MouseUp(sender, null);
                return;
            }
            if (indexCounter >= lstResearchPopUpText.Count - 1)
            {
                return;
            }
            ResetResearchValues();
            indexCounter++;
            CreateWin();
            SetText();
            objResearchPopUp.showAlertType(lstResearchPopUpText[indexCounter], lstResearchPopUpText.Count, indexCounter);
        }
        #endregion

        #region Display Text
        /// <summary>
        /// Similar-alert state is cleared on every call. If isShowSimilarAlerts is true but
        /// scripName is null or empty, the item is neither added nor shown, yet the sound below
        /// still plays.
        /// </summary>
        public void DisplayText(ResearchPopUpItem popUpItem, bool isShowSimilarAlerts,string scripName)
        {

            try
            {
                ResetResearchValues();
                if (isShowSimilarAlerts)
                {
                    if (!string.IsNullOrEmpty(scripName))
                    {
                        this.isShowSimilarAlerts = isShowSimilarAlerts;
                        lock (lstResearchPopUpText)
                        {
                            // The match list is built before the incoming item is added, so it
                            // holds positions of existing items only; IndexOf gives the first
                            // position of each match.
                            List<int> lstSymIndex = lstResearchPopUpText.AsParallel().Where(e => e.ScripName.Equals(scripName.ToString().Trim())).Select(e => lstResearchPopUpText.IndexOf(e)).ToList();
                            if (lstSymIndex != null)
                            {
                                symIndexList.AddRange(lstSymIndex);
                            }
                        }
                        if (symIndexList.Count > 0)
                        {
                            // AddAndDisplayCall, called next, replaces this value with the
                            // position of the shown index in symIndexList.
                            symIndexCounter = symIndexList.Count;
                        }
                        AddAndDisplayCall(popUpItem);
                    }
                }
                else
                {
                    AddAndDisplayCall(popUpItem);
                }

                // The first checked beep entry of type "Research" decides the sound. "System Beep"
                // plays a 500 Hz tone for 500 ms. Any other title is split on '_' and its second
                // part names a file under Sound\Alert in the startup path, so "Alert_chime.wav"
                // gives "chime.wav". A title without '_' throws here, and the catch below logs it.
                if (Global.UserSettings.Reference.lstBeepList != null && Global.UserSettings.Reference.lstBeepList.Count() > 0)
                {
                    var objSoundBeep = Global.UserSettings.Reference.lstBeepList.FirstOrDefault(e => e.Type == "Research" && e.IsChecked);
                    if (objSoundBeep != null)
                    {
                        if (objSoundBeep.Title == "System Beep")
                        {
                            Console.Beep(500, 500);
                        }
                        else
                        {
                            string[] fileName = objSoundBeep.Title.Split(new char[] { '_' });
                            string filePath = Constants.StartUpApplicationPath + @"\Sound\Alert\" + fileName[1];
                            if (File.Exists(filePath))
                            {
                                // SoundPlayer.Play plays on another thread, so DisplayText returns
                                // without waiting for the sound.
                                System.Media.SoundPlayer simpleSound = new System.Media.SoundPlayer(filePath);
                                simpleSound.Play();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "ResearchAlertTool::DisplayText===>" + ex.Message + "StackTrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Merges an item into the list without showing the window; a null item is ignored.
        /// </summary>
        public void AddResCall(ResearchPopUpItem popUpItem)
        {
                if (popUpItem != null)
                    UpdateResearchPopUp(popUpItem);
        }

        /// <summary>
        /// A new item whose CreatedDate text, after trimming, matches an existing item is inserted
        /// at that item's position, so it is shown in its place. For example, with three items and
        /// a match at 1, the new item takes index 1 and the old one moves to 2. A new item with no
        /// match is appended and shown last. An item already in the list is shown at its current
        /// index.
        /// </summary>
        private void AddAndDisplayCall(ResearchPopUpItem popUpItem)
        {
            try
            {
                lock (lstResearchPopUpText)
                {
                    if (!lstResearchPopUpText.Contains(popUpItem))
                    {
                            var datePreview = lstResearchPopUpText.AsParallel().FirstOrDefault(rpi => rpi.CreatedDate.ToString().Trim() == popUpItem.CreatedDate.ToString().Trim());
                            if (datePreview == null)
                            {
                                this.lstResearchPopUpText.Add(popUpItem);
                                indexCounter = lstResearchPopUpText.Count - 1;
                            }
                            else
                            {
                                var index = lstResearchPopUpText.IndexOf(datePreview);
                                lstResearchPopUpText.Insert(index, popUpItem);
                                indexCounter = index;
                            }
                    }
                    else
                    {
                        indexCounter = lstResearchPopUpText.IndexOf(popUpItem);
                    }
                }

                // The window must exist before SetPopUpConfig and SetText, which use
                // objResearchPopUp directly.
                CreateWin();
                SetPopUpConfig();
                SetText();
                symIndexCounter = symIndexList.IndexOf(indexCounter);
                objResearchPopUp.showAlertType(popUpItem, lstResearchPopUpText.Count, indexCounter);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.SendLog(this, "ResearchAlertTool::AddAndDisplayCall===>" + "ExceptionMessage:" + exp.Message);
            }
        }

        //to switch between all expiry and visiblity
        private void SetText()
        {
            try
            {
                // The similar-alert element is Visible in similar-alert mode and Hidden otherwise.
                if (isShowSimilarAlerts)
                {
                    objResearchPopUp.showAlertType(Visibility.Visible);
                }                
                else
                {
                    objResearchPopUp.showAlertType(Visibility.Hidden);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorLog(MethodBase.GetCurrentMethod().Name, ex);
            }

        }
        /// <summary>
        /// Only the similar-alert state is cleared; indexCounter and the item list are left as they
        /// are.
        /// </summary>
        private void ResetResearchValues()
        {
            try
            {
                isShowSimilarAlerts = false;
                symIndexList.Clear();
                symIndexCounter = -1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorLog(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        //call by overwrite
        private void UpdateResearchPopUp(ResearchPopUpItem popUpItem)
        {
            try
            {
                lock (lstResearchPopUpText)
                {
                    if (!lstResearchPopUpText.Contains(popUpItem))
                    {
                        // Unlike AddAndDisplayCall, the dates are compared untrimmed, and a match
                        // only receives the new Message instead of the item being inserted;
                        // nothing is displayed.
                        var datePreview = lstResearchPopUpText.FirstOrDefault(rpi => rpi.CreatedDate.ToString() == popUpItem.CreatedDate.ToString());
                        if (datePreview == null)
                        {
                            lstResearchPopUpText.Add(popUpItem);
                        }
                        else
                        {
                            datePreview.Message = popUpItem.Message;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.SendLog(this, "ResearchAlertTool::UpdateResearchPopUp===>" + "ExceptionMessage:" + exp.Message);
            }
        }
        #endregion

        #region Pop Up Config & Flush

        /// <summary>
        /// The settings are floored at 0.5 opacity and 5 seconds; HideAfter is in milliseconds, so
        /// a duration of 3 becomes 5 and then 5000. With no window open, the resulting exception is
        /// caught and logged.
        /// </summary>
        public void SetPopUpConfig()
        {
            try
            {
                int waitInterval = Global.UserSettings.Reference.ResAlertDuration;
                double opacity = Global.UserSettings.Reference.ResAlertOpacity;
                if (opacity < 0.5)
                {
                    opacity = 0.5;
                }
                if (waitInterval < 5)
                {
                    waitInterval = 5;
                }
                objResearchPopUp.AnimationDuration = 2000;
                objResearchPopUp.HideAfter = (waitInterval * 1000);
                objResearchPopUp.Opacity = opacity;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorLog(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Only the items are removed; indexCounter and symIndexList keep their values.
        /// </summary>
        public void ResetPopUpList()
        {
            try
            {
                lock (lstResearchPopUpText)
                {
                    lstResearchPopUpText.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorLog(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region Close window
        public void CloseWindow()
        {
            try
            {
                // Closing runs on the dispatcher thread that owns the window, and the null check
                // makes a second call do nothing.
                object squigglyVariable1 = Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    if (objResearchPopUp != null)
                    {
                        objResearchPopUp.Close();
                        objResearchPopUp = null;
                    }
                });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorLog(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
