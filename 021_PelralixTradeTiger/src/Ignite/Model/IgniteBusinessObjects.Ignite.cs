using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects
    {
        /// <summary>
        /// The hit lists the program keeps (hitList, filled by the hit list downloads), written from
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
        /// The kept hit list of a hit id (null when none), written from IgniteHitsVM.ShowChart (the chart of the
        /// selected hit) and IgniteHitsVM.LoadIgniteHLAdd (a downloaded hit added to the watch).
        /// </summary>
        public IgniteHitList GetIgniteHitsListByHitId(string userId, int hitId)
        {
            lock (hitList)
            {
                return hitList.FirstOrDefault(x => x.HitsId == hitId);
            }
        }
    }
}
