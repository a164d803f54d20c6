/*
 * Keeps the cbFilter combo box, the relative-strength grid and the discard-scrip panel in step
 * with the control's selection state, and declares five static events that handlers attach to for
 * every instance at once. The switch methods read the Selective string and the _position flag to
 * decide which cbFilter items are enabled and which one is selected, and they record unlisted
 * names in c_string and pc_string. UpdateRSGridList then uses c_string and the same flag to pick
 * the PC or C tab and pass freshly fetched selective RSI rows to LoadModern. It can reset
 * _position to false, which changes the branch the switch methods take on their next call.
 * SubscribeDiscardScrip works on the breadth tab's view model: it either fills the discard scrip
 * from the DISCARD_SCRIPS market watch or hands over to ConsumerRSDiscard.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// Relative Strenth window.
    /// </summary>
    public partial class UCRelativeStrength : UserControl
    {
        #region EventsAndDelegates

        /// <summary>
        /// Event to Invoke Graph Event.
        /// </summary>
        public static event OnInvokeGraphHandler InvokeGraph;

        /// <summary>
        /// Event to Initiate Request..
        /// </summary>
        public static event OnTradeCalculatorHandler InvokeTradeCalculator;

        /// <summary>
        /// Event to Initiate Request..
        /// </summary>
        public static event OnSubscriptionHandler InvokeSubscriptionRequest;

        /// <summary>
        ///  Event to Initiate Request..
        /// </summary>
        public static event OnFeedRequestHanlder SendFeedRequest;

        /// <summary>
        ///  Event to Initiate Request..
        /// </summary>
        public static event OnAddToMWandSaveScripListHandler InvokeAddToMWandSaveScripList;

        #endregion Events and Delegates

        #region Methods


        /// <summary>
        /// Select index based on selectivity
        /// </summary>
        /// <param name="index1">Index1</param>
        /// <param name="index2">Index2</param>
        private void SwitchIndex(string index1, string index2)
        {
            // Selective is compared as a string, so only the exact values "false" and "true" do
            // anything here. Any other value, including one with different casing, leaves the
            // combo box and the populate state untouched, and a null Selective throws.
            if (Selective.Equals("false"))
            {
                // Needs a current selection that is a ComboBoxItem. Its Name is the key looked up
                // in IndexData.
                string indexname = (string)((ComboBoxItem)cbFilter.SelectedItem).Name;
                // First throws InvalidOperationException when no IndexData entry has this
                // IndexName, so the item names and the loaded index list must match. The parent
                // name, not the item name, decides the branch below.
                SERVERINDEXNAME = this._objData.IndexData.First(e1 => e1.IndexName.Equals(indexname)).ParentIndexName;

                // For the three market-wide parents (entire market, all commodity, current
                // commodity), the caller's two index names are passed through unchanged. For any
                // other parent, only the parent name is used, with an empty second index.
                if (SERVERINDEXNAME.Equals(Constants.AllIndexnames.ENTIRE_MARKET))
                {
                    // Each branch clears _producerConsumerIndex1 before its populate call, so no
                    // earlier value carries over into the repopulated list.
                    _producerConsumerIndex1 = null;
                    IndexComboBoxPopulate(index1, index2);
                }
                else if (SERVERINDEXNAME.Equals(Constants.AllIndexnames.ALL_COMMODITY))
                {
                    _producerConsumerIndex1 = null;
                    IndexComboBoxPopulate(index1, index2);
                }
                else if (SERVERINDEXNAME.Equals(Constants.AllIndexnames.CURRENT_COMMODITY))
                {
                    _producerConsumerIndex1 = null;
                    IndexComboBoxPopulate(index1, index2);
                }
                else
                {
                    _producerConsumerIndex1 = null;
                    IndexComboBoxPopulate(SERVERINDEXNAME, "");
                }
            }
            else if (Selective.Equals("true"))
            {
                // _position picks between two layouts of the first ten cbFilter items. False
                // enables items 0 to 8 and disables 9; true disables 0 to 2 and enables 3 to 9.
                // cbFilter must hold at least ten items, each a ComboBoxItem, or the casts below
                // fail.
                if (this._position == false)
                {
                    (cbFilter.Items[0] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[1] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[2] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[3] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[4] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[5] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[6] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[7] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[8] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[9] as ComboBoxItem).IsEnabled = false;


                    // Maps the current name to an item: ALLSCRIPS to 0, NIFTY to 3, NIFTY JUNIOR
                    // to 4, NEW-NIFTY12 to 5, SENSEX to 6, SENSEX30 to 7 and SENSEX50 to 8.
                    // Setting IsSelected changes the combo box's selection, which can run its
                    // selection-change handlers.
                    if (_objTTICommon.CurrentSelectedDmdWon == "ALLSCRIPS")
                    {
                        (cbFilter.Items[0] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "NIFTY")
                    {
                        (cbFilter.Items[3] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "NIFTY JUNIOR")
                    {
                        (cbFilter.Items[4] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "NEW-NIFTY12")
                    {
                        (cbFilter.Items[5] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "SENSEX")
                    {
                        (cbFilter.Items[6] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "SENSEX30")
                    {
                        (cbFilter.Items[7] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "SENSEX50")
                    {
                        (cbFilter.Items[8] as ComboBoxItem).IsSelected = true;
                    }
                    //For All Index in current Dmd Won
                    else
                    {
                        // Any other name is kept in c_string, which UpdateRSGridList uses as its
                        // lookup key, and the list falls back to item 0.
                        c_string = _objTTICommon.CurrentSelectedDmdWon;
                        (cbFilter.Items[0] as ComboBoxItem).IsSelected = true;
                    }
                }
                else
                {
                    (cbFilter.Items[0] as ComboBoxItem).IsEnabled = false;
                    (cbFilter.Items[1] as ComboBoxItem).IsEnabled = false;
                    (cbFilter.Items[2] as ComboBoxItem).IsEnabled = false;
                    (cbFilter.Items[3] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[4] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[5] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[6] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[7] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[8] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[9] as ComboBoxItem).IsEnabled = true;
                    // Item 0 is disabled in this layout, so ALLSCRIPS selects item 3, the same as
                    // NIFTY. The other names map to items 4 to 8, as in the branch above.
                    if (_objTTICommon.AllSelectedDmdWon == "ALLSCRIPS")
                    {
                        (cbFilter.Items[3] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "NIFTY")
                    {
                        (cbFilter.Items[3] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "NIFTY JUNIOR")
                    {
                        (cbFilter.Items[4] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "NEW-NIFTY12")
                    {
                        (cbFilter.Items[5] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "SENSEX")
                    {
                        (cbFilter.Items[6] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "SENSEX30")
                    {
                        (cbFilter.Items[7] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "SENSEX50")
                    {
                        (cbFilter.Items[8] as ComboBoxItem).IsSelected = true;
                    }
                    //For All Index in All Period
                    else
                    {
                        if (_objTTICommon.AllSelectedDmdWon != "ALLSCRIPS" && _objTTICommon.AllSelectedDmdWon != "NIFTY" && _objTTICommon.AllSelectedDmdWon != "NIFTY JUNIOR" && _objTTICommon.AllSelectedDmdWon != "NEW-NIFTY12" && _objTTICommon.AllSelectedDmdWon != "SENSEX" && _objTTICommon.AllSelectedDmdWon != "SENSEX30" && _objTTICommon.AllSelectedDmdWon != "SENSEX50")
                        {
                            // An unlisted name is stored in both pc_string and c_string, and item
                            // 9, which is enabled only in this layout, is selected.
                            pc_string = _objTTICommon.AllSelectedDmdWon;
                            c_string = _objTTICommon.AllSelectedDmdWon;
                            (cbFilter.Items[9] as ComboBoxItem).IsSelected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This mehtod will be call when exchange change 
        /// </summary>
        /// <param name="index1"></param>
        /// <param name="index2"></param>
        private void SwitchIndex1(string index1, string index2)
        {
            // Same structure as SwitchIndex, but the else branch takes every Selective value other
            // than "false", not only "true".
            if (Selective.Equals("false"))
            {
                string indexname = (string)((ComboBoxItem)cbFilter.SelectedItem).Name;
                // Same lookup as in SwitchIndex: it throws if the selected item's Name has no
                // IndexData entry.
                SERVERINDEXNAME = this._objData.IndexData.First(e1 => e1.IndexName.Equals(indexname)).ParentIndexName;

                _producerConsumerIndex1 = null;
                // Unlike SwitchIndex, this passes the parent name to IndexComboBoxPopulate1
                // whatever it is, with no special case for the market-wide parents.
                IndexComboBoxPopulate1(SERVERINDEXNAME);
            }
            else
            {
                // Enables and selects items exactly as SwitchIndex does for the same _position,
                // CurrentSelectedDmdWon and AllSelectedDmdWon values.
                if (this._position == false)
                {
                    (cbFilter.Items[0] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[1] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[2] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[3] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[4] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[5] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[6] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[7] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[8] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[9] as ComboBoxItem).IsEnabled = false;


                    if (_objTTICommon.CurrentSelectedDmdWon == "ALLSCRIPS")
                    {
                        (cbFilter.Items[0] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "NIFTY")
                    {
                        (cbFilter.Items[3] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "NIFTY JUNIOR")
                    {
                        (cbFilter.Items[4] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "NEW-NIFTY12")
                    {
                        (cbFilter.Items[5] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "SENSEX")
                    {
                        (cbFilter.Items[6] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "SENSEX30")
                    {
                        (cbFilter.Items[7] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.CurrentSelectedDmdWon == "SENSEX50")
                    {
                        (cbFilter.Items[8] as ComboBoxItem).IsSelected = true;
                    } //For All Index in current Dmd Won
                    else
                    {
                        // As in SwitchIndex, an unlisted current name goes to c_string and item 0
                        // is selected.
                        c_string = _objTTICommon.CurrentSelectedDmdWon;
                        (cbFilter.Items[0] as ComboBoxItem).IsSelected = true;
                    }
                }
                else
                {
                    (cbFilter.Items[0] as ComboBoxItem).IsEnabled = false;
                    (cbFilter.Items[1] as ComboBoxItem).IsEnabled = false;
                    (cbFilter.Items[2] as ComboBoxItem).IsEnabled = false;
                    (cbFilter.Items[3] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[4] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[5] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[6] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[7] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[8] as ComboBoxItem).IsEnabled = true;
                    (cbFilter.Items[9] as ComboBoxItem).IsEnabled = true;
                    // ALLSCRIPS again maps to item 3, because items 0 to 2 are disabled when
                    // _position is true.
                    if (_objTTICommon.AllSelectedDmdWon == "ALLSCRIPS")
                    {
                        (cbFilter.Items[3] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "NIFTY")
                    {
                        (cbFilter.Items[3] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "NIFTY JUNIOR")
                    {
                        (cbFilter.Items[4] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "NEW-NIFTY12")
                    {
                        (cbFilter.Items[5] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "SENSEX")
                    {
                        (cbFilter.Items[6] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "SENSEX30")
                    {
                        (cbFilter.Items[7] as ComboBoxItem).IsSelected = true;
                    }
                    else if (_objTTICommon.AllSelectedDmdWon == "SENSEX50")
                    {
                        (cbFilter.Items[8] as ComboBoxItem).IsSelected = true;
                    } //For All Index in All Period
                    else
                    {
                        if (_objTTICommon.AllSelectedDmdWon != "ALLSCRIPS" && _objTTICommon.AllSelectedDmdWon != "NIFTY" && _objTTICommon.AllSelectedDmdWon != "NIFTY JUNIOR" && _objTTICommon.AllSelectedDmdWon != "NEW-NIFTY12" && _objTTICommon.AllSelectedDmdWon != "SENSEX" && _objTTICommon.AllSelectedDmdWon != "SENSEX30" && _objTTICommon.AllSelectedDmdWon != "SENSEX50")
                        {
                            // Unlisted names set both pc_string and c_string and select item 9.
                            pc_string = _objTTICommon.AllSelectedDmdWon;
                            c_string = _objTTICommon.AllSelectedDmdWon;
                            (cbFilter.Items[9] as ComboBoxItem).IsSelected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update RS Grid List by FilterIndex and FilterSector
        /// </summary>
        /// <param name="_filterIndex">_filterIndex</param>
        /// <param name="_filterSector">_filterSector</param>
        private void UpdateRSGridList(string _filterIndex, string _filterSector)
        {
            //For Current Demand Won
            // if flag is GEN there is no need to db storage otherwise storing in data base we have to storage.
            string vFlag = "GEN";
            
            // The PC block runs only when _position is set and the filter index is in PCIndex;
            // otherwise _position is forced to false right after it. For example, _position true
            // with an index found only in C_select clears _position and loads the C tab, while
            // _position true with an index in PCIndex loads the PC tab. The reset persists and
            // also changes the layout SwitchIndex picks next time.
            if (this._position && _objTTICommon.PCIndex.Contains(_filterIndex))
            {
                //To Check Full Period is there or not.If not returns null Entity
                CDWPCINDICES CDWPCIndices = this._objData.DemandOfWon_PC_Indices.Find(c_string);

                // Find is keyed by c_string, which the switch methods set, not by _filterIndex. A
                // null result also leads into this branch.
                if (CDWPCIndices == null || vFlag == "GEN")
                {
                    CDWPCIndices = new CDWPCINDICES();
                    CDWPCIndices.RSData = new List<CDWPCINDICES_CHILD>();

                    // Inside this block _position is true, so the ID is always "PC~" plus the
                    // index; for example, "NIFTY" gives "PC~NIFTY".
                    CDWPCIndices.DMDWONINDICES_ID = this._position == false ? "STC~"+_filterIndex : "PC~"+_filterIndex;
                    CDWPCIndices.RSINDEXID = _filterIndex;

                    // With vFlag at GEN, the selective list is set to a new empty list whatever
                    // Selective holds.
                    if (Selective.Equals("true") || vFlag == "GEN")
                        CDWPCIndices.RSDataSelective = new List<CDWPCINDICES_CHILD>();

                    // Rows are fetched again on every call for this index and sector pair.
                    IList<RSIDataSelective> dataSelective = this._objData.GetSelectiveRSIData(_filterIndex, _filterSector);
                    if (Selective.Equals("false"))
                    {
                        // Both Selective paths pass the same rows to LoadModern with the PC tab
                        // option and 0. They differ only in the RSDataSelective assignment, which
                        // runs only when vFlag is not GEN.
                        LoadModern(dataSelective, SaveDataSource.NEW_KeyValue, IndexTabOptions.PC, 0);
                    }
                    else
                    {
                        if (vFlag != "GEN")
                            CDWPCIndices.RSDataSelective = dataSelective;
                        LoadModern(dataSelective, SaveDataSource.NEW_KeyValue, IndexTabOptions.PC, 0);
                    }                    
                }
                else
                {
                    //To get already Exist List
                    IList<RSIDataSelective> dataSelective = this._objData.GetSelectiveRSIData(_filterIndex, _filterSector);
                    LoadModern(dataSelective, SaveDataSource.NEW_KeyValue, IndexTabOptions.PC, 0);
                }
            }
            else this._position = false;

            // The C block is skipped when the PC tab was just loaded, because _position is then
            // still true. At most one of the two blocks runs per call, and if the index is in
            // neither PCIndex nor C_select, nothing is loaded.
            if (!this._position && _objTTICommon.C_select.Contains(_filterIndex))
            {
                //To Check Full Period is there or not.If not returns null Entity
                CDWPCINDICES CDWPCIndices = this._objData.DemandOfWon_PC_Indices.Find(c_string);

                if (CDWPCIndices == null || vFlag == "GEN")
                {
                    CDWPCIndices = new CDWPCINDICES();
                    CDWPCIndices.RSData = new List<CDWPCINDICES_CHILD>();
                    // Here _position is false, so the ID is always "STC~" plus the index; for
                    // example, "SENSEX" gives "STC~SENSEX".
                    CDWPCIndices.DMDWONINDICES_ID = this._position == false ? "STC~"+_filterIndex : "PC~"+_filterIndex;
                    CDWPCIndices.RSINDEXID = _filterIndex;

                    if (Selective.Equals("true") || vFlag == "GEN")
                        CDWPCIndices.RSDataSelective = new List<CDWPCINDICES_CHILD>();

                    // Same fresh fetch as in the PC block, with the rows passed to LoadModern
                    // under the C tab option.
                    IList<RSIDataSelective> dataSelective = this._objData.GetSelectiveRSIData(_filterIndex, _filterSector);
                    if (Selective.Equals("false"))
                    {
                        LoadModern(dataSelective, SaveDataSource.NEW_KeyValue, IndexTabOptions.C,0);
                    }
                    else
                    {
                        if (vFlag != "GEN")
                            CDWPCIndices.RSDataSelective = dataSelective;
                        LoadModern(dataSelective, SaveDataSource.NEW_KeyValue, IndexTabOptions.C,0);
                    }                    
                }
                else
                {
                    //To get already Exist List
                    IList<RSIDataSelective> dataSelective = this._objData.GetSelectiveRSIData(_filterIndex, _filterSector);
                    LoadModern(dataSelective, SaveDataSource.NEW_KeyValue, IndexTabOptions.C, 0);
                }
            }
        }

        /// <summary>
        /// To Subscribe Discard Scrip Grid.
        /// This method uses to show the Discard Scrip in Grid.
        /// </summary>
        public void SubscribeDiscardScrip()
        {
            // Works only on the breadth tab that is currently shown; if its content is not a
            // BreadthTabRSUserControl, the method does nothing.
            BreadthTabRSUserControl tabRSUserControl = this._objTTICommon.ObjIBreadthData.ObjTabCntrlBreadth.SelectedContent as BreadthTabRSUserControl;
            if (tabRSUserControl != null)
            {
                var BreadthTabRSViewModel = tabRSUserControl.DataContext as BreadthTabRSViewModel;
                // The view model must be a BreadthTabRSViewModel, since it is used without a
                // check. A discard scrip is filled in only while Discardscrip is null; once it is
                // set, the work passes to ConsumerRSDiscard instead.
                if (BreadthTabRSViewModel.Discardscrip == null)
                {
                    // Only the first entry of the DISCARD_SCRIPS market watch is used. An empty
                    // list leaves Discardscrip null, turns the discard controls on and sets
                    // _location to "DC".
                    IList<MarketWatchItem> objMWItem = _objData.GetMarketWatchItem(Constants.MWName.DISCARD_SCRIPS);
                    if (objMWItem.Count != 0)
                    {
                        // ALREADYEXIST records whether that first entry is already in the default
                        // market watch group. It is passed to GetScripDetailsForDiscards and also
                        // drives the visibility flags below.
                        ALREADYEXIST = AlreadyExistInMarketWatch(this._objTTICommon.ObjIDefaultMWGroup.GroupItemDetailsList, objMWItem[0]);

                        // The scrip code, token and exchange segment of the first entry identify
                        // the scrip, and LastTraded takes its LTP.
                        BreadthTabRSViewModel.Discardscrip = _objTTICommon.ObjScripData.GetScripDetailsForDiscards(objMWItem[0].ScripCode, objMWItem[0].Token, objMWItem[0].ExchangeSegment, ALREADYEXIST);
                        BreadthTabRSViewModel.LastTraded = objMWItem[0].LTP;
                        // Both discard flags start false; the already-exists branch turns
                        // EnableDiscarded back on.
                        BreadthTabRSViewModel.ImgenableDiscarded = false;
                        BreadthTabRSViewModel.EnableDiscarded = false;
                        // _location marks which path ran: "Dis" when a discard entry was found,
                        // "DC" when the list was empty.
                        _location = "Dis";

                        // The visibility values are the strings "True" and "False" from
                        // Boolean.TrueString and Boolean.FalseString, not bools. Aleady_Visible is
                        // "False" in both branches; only Check_Visible, Disable_Discarded and
                        // EnableDiscarded differ.
                        if (ALREADYEXIST)
                        {
                            BreadthTabRSViewModel.Check_Visible = Boolean.TrueString;
                            BreadthTabRSViewModel.Aleady_Visible = Boolean.FalseString;
                            BreadthTabRSViewModel.Disable_Discarded = true;
                            BreadthTabRSViewModel.EnableDiscarded = true;
                        }
                        else
                        {
                            BreadthTabRSViewModel.Check_Visible = Boolean.FalseString;
                            BreadthTabRSViewModel.Aleady_Visible = Boolean.FalseString;
                            BreadthTabRSViewModel.Disable_Discarded = false;
                        }
                    }
                    else
                    {
                        // With no discard entry, Discardscrip stays null, so the next call checks
                        // the market watch again instead of going to ConsumerRSDiscard.
                        BreadthTabRSViewModel.ImgenableDiscarded = true;
                        BreadthTabRSViewModel.EnableDiscarded = true;
                        _location = "DC";
                    }
                }
                else
                {
                    // Reached on any call after a discard scrip has been set on this view model.
                    ConsumerRSDiscard();
                }
                // Whichever branch ran, the same control is assigned back as the tab's selected
                // content.
                this._objTTICommon.ObjIBreadthData.ObjTabCntrlBreadth.SelectedContent = tabRSUserControl;
            }
        }
        #endregion Methods
    }
}
