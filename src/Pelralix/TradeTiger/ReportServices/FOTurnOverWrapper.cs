/*
 * Gives report code one lazily created instance that exposes the shared turnover rows, a computed
 * Total row and the two rank rows from DataStorage.FORankings. UpdateAllData rebinds the
 * properties by finding rows by segment name and rebuilds TotalData from summed base values.
 * UpdateTotalData recomputes only TotalData's live fields. The row properties point at the same
 * objects the storage class changes, so row updates show through without rebinding. Dispose clears
 * the instance, so the next Reference access builds a new one.
 */
using System;
using System.Linq;

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.ReportServices
{
    public class FOTurnOverWrapper : IDisposable
    {
        #region Singleton
        private static FOTurnOverWrapper reference = null;
        private static object providerLock = new object();


        /// <summary>
        /// Double-checked locking: the lock is taken only while the instance is null, and the
        /// second check stops two threads from both creating one.
        /// </summary>
        public static FOTurnOverWrapper Reference
        {
            get
            {
                if (reference == null)
                {
                    lock (providerLock)
                    {
                        if (reference == null)
                        {
                            reference = new FOTurnOverWrapper();
                        }
                    }
                }
                return reference;
            }
        }

        /// <summary>
        /// If FORankings is null at creation, every property stays null until UpdateAllData is
        /// called, and UpdateTotalData fails and logs in the meantime.
        /// </summary>
        private FOTurnOverWrapper()
        {
            try
            {
                if (DataStorage.FORankings != null)
                {
                    this.UpdateAllData();
                }
                else
                    GeneralEvents.Reference.OnLogError(null, "FO turnover data is not available (FOTurnOverWrapper)");                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverWrapper (Singleton)", ex.Message, "ReportServices", ex.StackTrace));
            }
        }
        #endregion Singleton

        #region  Properties

        public bool IsInternalRM
        {
            get
            {
                try
                {
                    // Returns false when the storage or its NotifyRM array is missing; an empty
                    // array throws here, is logged, and also yields false.
                    return DataStorage.FORankings == null ? false : DataStorage.FORankings.NotifyRM == null ? false : DataStorage.FORankings.NotifyRM[0].IsRM;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverWrapper.IsInternalRM", ex.Message, "ReportServices", ex.StackTrace));
                    return false;
                }
            }
        }

        #endregion Properties
        #region Impl: FOTurnOverDetails


        public FOTurnOver CashData
        {
            get;
            private set;
        }
        public FOTurnOver FutureData
        {
            get;
            private set;
        }
        public FOTurnOver OptionData
        {
            get;
            private set;
        }
        public FOTurnOver TotalData
        {
            get;
            private set;
        }

        public Rank RankCash
        {
            get;
            private set;
        }
        public Rank RankFO
        {
            get;
            private set;
        }

        /// <summary>
        /// Updates all the data
        /// </summary>
        public void UpdateAllData()
        {
            try
            {
                // Trim lets padded segment names match; FirstOrDefault leaves the property null
                // when no row has that segment.
                this.CashData = DataStorage.FORankings.TurnoverDetails.FirstOrDefault(x => x.Segment.Trim() == "CSE");
                this.FutureData = DataStorage.FORankings.TurnoverDetails.FirstOrDefault(x => x.Segment.Trim() == "FSE");
                this.OptionData = DataStorage.FORankings.TurnoverDetails.FirstOrDefault(x => x.Segment.Trim() == "FSE-Opt");

                // A new object is made on every call, so callers holding the previous TotalData
                // keep stale values. OpenInterest, PCRPercentage and Volume stay at their defaults
                // until UpdateTotalData runs.
                this.TotalData = new FOTurnOver();

                FOTurnOver.SetSegment(this.TotalData, "Total");
                 

                FOTurnOver.SetPCR(this.TotalData, DataStorage.FORankings.TurnoverDetails.Sum(x => x.PCR));
                FOTurnOver.SetOIChange(this.TotalData, DataStorage.FORankings.TurnoverDetails.Sum(x => x.OIChange));
                FOTurnOver.SetOI(this.TotalData, DataStorage.FORankings.TurnoverDetails.Sum(x => x.OI));

                // These take rows by position: 0 is the cash rank and 1 the F&O rank, as ordered
                // by the storage class.
                this.RankCash = DataStorage.FORankings.Rank.ElementAt(0);
                this.RankFO = DataStorage.FORankings.Rank.ElementAt(1);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverWrapper.UpdateAllData", ex.Message, "ReportServices", ex.StackTrace));
            }
        }

        /// <summary>
        /// Uses the same formulas as the per-row update in FOTurnOverDataStorage.UpdateData,
        /// applied to the totals. For example, row values 150, 200 and 50 sum to 400; with a summed
        /// OI of 300, PCRPercentage is (400 - 300) / 300 * 100 = 33.33…
        /// </summary>
        public void UpdateTotalData()
        {
            try
            {
                lock (this.TotalData)
                {
                    FOTurnOver.SetOpenInterest(this.TotalData, DataStorage.FORankings.TurnoverDetails.Sum(x => x.OpenInterest));

                    if (this.TotalData.OI == 0.0M)
                        FOTurnOver.SetPCRPercentage(this.TotalData, 0.0M);
                    else
                        FOTurnOver.SetPCRPercentage(this.TotalData, (((this.TotalData.OpenInterest - this.TotalData.OI) / this.TotalData.OI) * 100));

                    if (this.TotalData.OIChange == 0.0M)
                        FOTurnOver.SetVolume(this.TotalData, 0.0M);
                    else
                        FOTurnOver.SetVolume(this.TotalData, ((((this.TotalData.OpenInterest + this.TotalData.PCR) - this.TotalData.OIChange) / this.TotalData.OIChange) * 100));

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverWrapper (Singleton)", ex.Message, "ReportServices", ex.StackTrace));
            }
        }
        #endregion Impl: FOTurnOverDetails

        #region IDisposable Impl

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogError(this, ExceptionUtility.FormatExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Only the isDisposing path acts: it drops the singleton and sets IsRM back to false.
        /// Called with false, it does nothing.
        /// </summary>
        public void Dispose(bool isDisposing)
        {
            try
            {
                if (isDisposing)
                {
                    reference = null;
                    NotifyRM.SetNotifyRM(DataStorage.FORankings.NotifyRM[0], false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogError(this, ExceptionUtility.FormatExceptionMessage(ex));
            }
        }

        #endregion IDisposable Impl
    }
}
