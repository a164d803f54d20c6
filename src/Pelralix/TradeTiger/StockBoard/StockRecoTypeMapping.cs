/*
 * Maps a RecoTypeId and RecoName to a GroupId. The only constructor takes all three, and the
 * setters allow later changes.
 */
using System;


namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class StockRecoTypeMapping
    {
        public StockRecoTypeMapping(int recoTypeId, string recoName, int groupId)
        {
            RecoTypeId = recoTypeId;
            RecoName = recoName;
            GroupId = groupId;
        }

        public int RecoTypeId { get; set; }
        public string RecoName { get; set; }
        public int GroupId { get; set; }
    }
}
