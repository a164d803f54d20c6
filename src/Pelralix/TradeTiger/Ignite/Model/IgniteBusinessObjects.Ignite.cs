using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects
    {
        /// <summary>
        /// The hit lists the program keeps (hitList, filled by the hit list downloads), read by
        /// IgniteHitsVM.LoadIgniteHitList, which maps each into a row of the hit list watch. The user id is the
        /// logged-in user's, whose hit lists these are.
        /// </summary>
        public List<IgniteHitList> GetIgniteHitsList(string userId)
        {
            lock (hitList)
            {
                return hitList.ToList();
            }
        }

        /// <summary>
        /// The kept hit list of a hit id (null when none), read by IgniteHitsVM.ShowChart (the chart of the
        /// selected hit) and IgniteHitsVM.LoadIgniteHLAdd (a downloaded hit added to the watch).
        /// </summary>
        public IgniteHitList GetIgniteHitsListByHitId(string userId, int hitId)
        {
            lock (hitList)
            {
                return hitList.FirstOrDefault(x => x.HitsId == hitId);
            }
        }

        /// <summary>
        /// The kept hit list of a hit list id (null when none), read by IgniteHitListGenerate.GetTranTypeSetUp
        /// (through Ignite_HitList_Helper.GetHitList), which sends a modify request only when the edited hit list
        /// differs from it.
        /// </summary>
        public IgniteHitList GetKeptHitList(int hitListId)
        {
            lock (hitList)
            {
                return hitList.FirstOrDefault(x => x.HitListID == hitListId);
            }
        }

        /// <summary>
        /// The kept detail rows of a hit list id, read by IgniteHitListGenerate.GetCalcTypeSetUp (through
        /// Ignite_HitList_Helper.GetFieldList), which compares them with the edited rows.
        /// </summary>
        public List<IgniteHitListDetail> GetKeptHitListDetails(int hitListId)
        {
            lock (hitListDetails)
            {
                return hitListDetails.Where(x => x.IhlHitListID == hitListId).ToList();
            }
        }
    }
}
