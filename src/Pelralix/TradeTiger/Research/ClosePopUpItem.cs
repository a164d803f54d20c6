/*
 * Holds one closed research call as the close-call popup shows it: display strings for product,
 * recommendation, scrip, price range, times, result, message, source, research IDs and exit price,
 * plus the square-off rows it was built from. Equals gives it value equality. The alert tool's
 * list uses ObservableCollection.Contains and IndexOf, which go through Equals, so an equal item
 * already in the list is found rather than added twice.
 */
using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public class ClosePopUpItem
    {
        #region "Private Members"
        /// <summary>
        /// Every display field is a plain string that the caller has already formatted.
        /// MasterResearchID can carry the IDs of several square-off rows when one item stands for a
        /// group.
        /// </summary>
        private string _ProductType, _Recommendation, _ScripName, _BuySellRange, _CreatedDateTime, _Result, _Message, _Source, _UpdatedDateTime, _MasterResearchID, _ExitPrice;
        /// <summary>
        /// These are the rows the item was built from. Equals compares this collection by
        /// reference, so two items built from separate collections with equal contents are not
        /// equal.
        /// </summary>
        private ObservableCollection<ResSqOffData> _ResSqOffDataList;


        #endregion

        #region "Properties"

        public string ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value; }
        }
        public string Recommendation
        {
            get { return _Recommendation; }
            set { _Recommendation = value; }
        }

        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }
        public string BuySellRange
        {
            get { return _BuySellRange; }
            set { _BuySellRange = value; }
        }

        public string CreatedDateTime
        {
            get { return _CreatedDateTime; }
            set { _CreatedDateTime = value; }
        }

        public string Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        public string UpdatedDateTime
        {
            get { return _UpdatedDateTime; }
            set { _UpdatedDateTime = value; }
        }

        public string MasterResearchID
        {
            get { return _MasterResearchID; }
            set { _MasterResearchID = value; }
        }

        public string ExitPrice
        {
            get { return _ExitPrice; }
            set { _ExitPrice = value; }
        }

        public ObservableCollection<ResSqOffData> ResSqOffDataList
        {
            get { return _ResSqOffDataList; }
            set { _ResSqOffDataList = value; }
        }

        #endregion

        /// <summary>
        /// Two items are equal only when the runtime type is exactly ClosePopUpItem and every
        /// string field matches by ordinal value, with null equal to null. An instance of a
        /// subclass never compares equal.
        /// </summary>
        public override bool Equals(Object oth)
        {
            if ((oth == null) || (oth.GetType() != typeof(ClosePopUpItem)))
                return false;

            ClosePopUpItem ThisData = oth as ClosePopUpItem;
            if (ThisData != null)
            {
                if (((ProductType == ThisData.ProductType) && (Recommendation == ThisData.Recommendation) &&
                  (ScripName == ThisData.ScripName) && (BuySellRange == ThisData.BuySellRange) &&
                  (CreatedDateTime == ThisData.CreatedDateTime) && (Result == ThisData.Result) &&
                  (Message == ThisData.Message) && (Source == ThisData.Source) &&
                  (UpdatedDateTime == ThisData.UpdatedDateTime) && (MasterResearchID == ThisData.MasterResearchID) && (ExitPrice == ThisData.ExitPrice) &&
                  (ResSqOffDataList == ThisData.ResSqOffDataList)))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only four of the fields that Equals compares feed the hash, so equal items always get
        /// equal hashes. The unchecked block lets the multiply-by-31 steps wrap on overflow instead
        /// of throwing, even in a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (ScripName != null ? ScripName.GetHashCode() : 0);
                hash = hash * 31 + (MasterResearchID != null ? MasterResearchID.GetHashCode() : 0);
                hash = hash * 31 + (CreatedDateTime != null ? CreatedDateTime.GetHashCode() : 0);
                hash = hash * 31 + (UpdatedDateTime != null ? UpdatedDateTime.GetHashCode() : 0);
                return hash;
            }
        }

    }
}
