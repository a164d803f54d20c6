/*
 * Collects MarketWatchVO rows alongside three completion flags that callers set independently
 * through the Set methods. IsCompleted becomes true only once all three flags are true. ClearData
 * empties the rows and lowers every flag together.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.DataModel
{
    public class ExportToExcelFeedList : List<MarketWatchVO>
    {
        public bool IsFeedCompleted { get; private set; }
        public bool IsDPSRCompleted { get; private set; }
        public bool IsPrevOHLCCompleted { get; private set; }

        public bool IsCompleted
        {
            get { return IsFeedCompleted && IsDPSRCompleted && IsPrevOHLCCompleted; }
        }

        public ExportToExcelFeedList()
            : base()
        {
        }

        public void SetFeedCompleted(Boolean value)
        {
            IsFeedCompleted = value;
        }

        public void SetDPSRCompleted(Boolean value)
        {
            IsDPSRCompleted = value;
        }

        public void SetPrevOHLCompleted(Boolean value)
        {
            IsPrevOHLCCompleted = value;
        }

        public void ClearData()
        {
            this.Clear();
            // Resetting the flags with Clear keeps IsCompleted from reporting true for a list that
            // no longer holds any rows.
            IsFeedCompleted = IsDPSRCompleted = IsPrevOHLCCompleted = false;
        }
    }
}
