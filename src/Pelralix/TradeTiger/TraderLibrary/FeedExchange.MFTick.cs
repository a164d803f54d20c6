namespace Pelralix.TradeTiger.TraderLibrary
{
    using System;
    using Pelralix.TradeTiger.Global;

    public abstract partial class FeedExchange
    {
        /// <summary>
        /// A mutual fund tick of the feed link (FeedDataProcessor.IntegrateData: the MF exchange's market feed code, 7208,
        /// in field 7), read as Runner's NC7208/New7208 case reads the NSMFT exchange's ticks, over the text record of the
        /// feed link, a tick made with `new`, the exchange's MF tick holder AddedMFMarketWatch and the raiser of
        /// OnMFMarketWatch: a tick that MFTicker takes is
        /// filed under its key and handed to the MF watch's listeners (OnMFMarketWatch). A record that cannot be read is
        /// reported as a warning.
        /// </summary>
        public void ReadMFTick(string requestMessage)
        {
            try
            {
                Pelralix.TradeTiger.DataModel.MFTick MFTickObj = new Pelralix.TradeTiger.DataModel.MFTick();
                MFTickObj.SetBytes(requestMessage);
                // A tick is stored and announced only if ProcessMFTick accepts
                // it. Otherwise a warning is raised and the list is left as it
                // was.
                if (MFTicker.ProcessMFTick(MFTickObj))
                {
                    lock (AddedMFMarketWatch)
                    {
                        // The store key comes from MFTicker.GetKey, so a later
                        // tick with the same key replaces the earlier one.
                        AddedMFMarketWatch[MFTicker.GetKey(MFTickObj)] = MFTickObj;
                        RaiseOnMFMarketWatch(MFTickObj);
                    }
                }
                else
                {
                    GeneralEvents.Reference.OnWarning(this, global::TradeTiger.StringTable.Get(2733));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWarning(this, ex.ToString());
            }
        }
    }
}
