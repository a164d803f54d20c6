using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    // GraphDataHolder's visible-window members (StartRecord, SetStartRecord, both setDataRecordIndexer, ZoomIn, ZoomOut,
    // MoveRight, MoveLeft): nothing calls them, and this file is not compiled.
    public partial class GraphDataHolder
    {
        /// <summary>
        /// Same as assigning StartRecord, including the stack save.
        /// </summary>
        public void SetStartRecord(int sRecord)
        {
            this.StartRecord = sRecord;
        }
        /// <summary>
        /// Sets the start and end record after the interval was changed.
        /// </summary>
        /// <param name="noOfTickDisplayed_PrevInterval">Count no of tick dislpayed before day interval was changed</param>
        public void setDataRecordIndexer(int noOfTickDisplayed_PrevInterval)
        {
            try
            {
                // Does nothing when there is no base data or when data plus reserved space is
                // empty, so the old window stays.
                if (parentContainer.ChartBaseData != null)
                {
                    if (parentContainer.ChartBaseData.Count + this.ReservedTickSpace > 0)
                    {
                        //Case when number of tick available is less than count displayed before changing time interval
                        if (parentContainer.ChartBaseData.Count + this.ReservedTickSpace < noOfTickDisplayed_PrevInterval)
                        {
                            this.StartRecord = 0;
                            // With data 8 and reserved 2 against 30 shown before, the window
                            // becomes 0..9 and shows everything.
                            this.EndRecord = parentContainer.ChartBaseData.Count + this.ReservedTickSpace - 1;
                        }
                        else
                        {
                            //Case when tick count is more than count displayed before changing time interval
                            this.EndRecord = parentContainer.ChartBaseData.Count + this.ReservedTickSpace - 1;
                            // Keeps the previous visible width anchored at the right edge: with
                            // data 98, reserved 2 and 30 shown before, end 99 and start 69.
                            this.StartRecord = this.EndRecord - noOfTickDisplayed_PrevInterval;
                            if (this.StartRecord < 0 || this.StartRecord > this.EndRecord)
                            {
                                // Each write above saves to the stack, so a clamped start pushes a
                                // second entry.
                                this.StartRecord = 0;
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {


                // Failures are only logged, and the window may be left half updated.
                ErrorLogger.LogDebug(GeneralEvents.Reference, this, ex.Message + Constants.MethodSeperator_SingleColon + ex.StackTrace);
            }


        }
        public void setDataRecordIndexer(bool isFromTemplate = false)
        {
            try
            {
                if (parentContainer!=null)
                {
                    if (parentContainer.ChartBaseData != null)
                    {
                        if (parentContainer.ChartBaseData.Count > 0)
                        {
                            // The end always moves to the last data record plus the reserved
                            // future space when data exists.
                            this.EndRecord = parentContainer.ChartBaseData.Count + this.ReservedTickSpace - 1;
                           
                        }
                    }
                }

                if (ApplicationContext.IsReloadUIMode())
                {
                    if (parentContainer != null&&parentContainer.ChartBaseData!=null)
                    {
                        if (parentContainer.ChartBaseData.Count > 0)
                        {
                            // When the saved last time exceeds the available span, the window
                            // falls back to the beginning.
                            if (ApplicationContext.GetLastTime() > parentContainer.ChartBaseData.Count + this.ReservedTickSpace)
                            {
                                this.StartRecord = 0;
                            }
                            else if (No_Tick_OnScreen_Zoom >= parentContainer.ChartBaseData.Count)
                            {
                                this.StartRecord = 0;
                                // The zoomed width covers all the data, so the reserved space is
                                // dropped from the end here.
                                this.EndRecord = parentContainer.ChartBaseData.Count - 1;
                            }
                            else if (ApplicationContext.IsBeyondDataAvailable() && No_Tick_OnScreen_Zoom > 0)
                            {
                                if (No_Tick_OnScreen_Zoom <= EndRecord)
                                {
                                    // Restores the zoomed width measured back from the new end.
                                    this.StartRecord = EndRecord - No_Tick_OnScreen_Zoom;
                                }
                                else
                                {
                                    // Writes the field directly, so no stack save happens for this
                                    // reset.
                                    startRecord = 0;
                                }
                            }
                            else
                            {
                                // Start sits the last-time value before the end only when the end
                                // exceeds it by more than 10; otherwise it is 0.
                                this.StartRecord = endRecord > ApplicationContext.GetLastTime() + 10 ? endRecord - ApplicationContext.GetLastTime() : 0;

                            }
                        }
                    }
                }
                else if (ApplicationContext.IsBeyondDataAvailable() && No_Tick_OnScreen_Zoom > 0)
                {
                    if (No_Tick_OnScreen_Zoom <= EndRecord)
                    {
                        this.StartRecord = EndRecord - No_Tick_OnScreen_Zoom;
                    }
                    else
                    {
                        // Direct field write, so no stack entry is pushed.
                        startRecord = 0;
                    }
                }
                else if(No_Tick_OnScreen_Zoom >= parentContainer.ChartBaseData.Count)
                {
                    this.StartRecord = 0;
                    this.EndRecord = parentContainer.ChartBaseData.Count - 1;
                }
                else
                {
                    this.StartRecord = 0;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers cannot tell the window failed to
                // update.
                ErrorLogger.LogDebug(GeneralEvents.Reference, this, ex.Message + Constants.MethodSeperator_SingleColon + ex.StackTrace);
            }
        }
        /// <summary>
        /// Shifts start and end together by the given count toward newer records. Refused for a
        /// zero count, while a modal popup is showing, on external charts, or outside the current
        /// intraday mode.
        /// </summary>
        public bool MoveRight(int NoofTick2Move)
        {
            if (NoofTick2Move == 0 || ModalPopups.CheckModalPopupIsShowing() == 1)
            {
                return false;
            }
            if (CacheGeneralSetting.GetExternalChartID(parentContainer) != ExternalChartConstant.NoExternalChart)
            {
                return false;
            }
            if (ApplicationContext.GetChartingMode() != ApplicationManager.ChartingMode.IntradayMode.Current)
            {
                return false;   
            }
            try
            {
                // Moves the full count only when the new end stays below the base data count.
                if (this.EndRecord + NoofTick2Move < parentContainer.GetLocalData(true).Count)
                {
                    this.StartRecord = this.StartRecord + NoofTick2Move;
                    this.EndRecord = this.EndRecord + NoofTick2Move;

                }
                else if (this.EndRecord < parentContainer.GetLocalData(true).Count)
                {
                    if (this.EndRecord + NoofTick2Move > parentContainer.GetLocalData(true).Count)
                    {
                        // Partial move is count minus end plus one: count 100 and end 97 give 4,
                        // so the end lands on 101.
                        int tick = parentContainer.GetLocalData(true).Count - this.EndRecord + 1;
                        this.StartRecord = this.StartRecord + tick;
                        this.EndRecord = this.EndRecord + tick;
                    }
                }


                // Returns true even when neither branch moved the window.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Shifts start and end together toward older records, under the same guards as MoveRight,
        /// and also refuses when the start already equals the parent's minimum start record.
        /// </summary>
        public bool MoveLeft(int NoofTick2Move)
        {

            if (NoofTick2Move == 0 || ModalPopups.CheckModalPopupIsShowing() == 1)
            {
                return false;
            }
            if (CacheGeneralSetting.GetExternalChartID(parentContainer) != ExternalChartConstant.NoExternalChart)
            {
                return false;
            }
            if (ApplicationContext.GetChartingMode() != ApplicationManager.ChartingMode.IntradayMode.Current)
            {
                return false;
            }
            if (startRecord == parentContainer.MinStartRecord)
            {
                return false;
            }
            try
            {
                // A full move is taken only when the new start stays above 0; a new start of
                // exactly 0 goes to the branch below.
                if (this.StartRecord - NoofTick2Move > 0)
                {
                    this.StartRecord = this.StartRecord - NoofTick2Move;
                    this.EndRecord = this.EndRecord - NoofTick2Move;
                }

                else if (this.StartRecord > 0 && startRecord - NoofTick2Move <= 0)
                {
                    // Moves both by as much as the start allows, so the window keeps its width
                    // and shifts to the beginning: start 3 and end 50 become 0 and 47.
                    this.EndRecord = this.EndRecord - this.StartRecord;
                    this.StartRecord = 0;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }



        }
    }
}
