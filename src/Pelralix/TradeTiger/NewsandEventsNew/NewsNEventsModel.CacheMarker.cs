namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The news pages' cache model as their replies use it: the version a reply leaves is kept as its marker
    /// (MaxVersion).
    /// </summary>
    public partial class NewsNEventsModel<T>
    {
        /// <summary>The version of the last reply read (IPO.SetMaxVersion) becomes the marker.</summary>
        public void SetCacheVersion(string version)
        {
            MaxVersion = version;
        }

        /// <summary>The sequence number of the last macro events batch becomes the marker (MacroEvents.UpdateDataToSharedFile).</summary>
        public void updateSequenceNumber(string sequenceNumber)
        {
            SetCacheVersion(sequenceNumber);
        }

        /// <summary>
        /// A batch with the given sequence number is complete (MacroEvents.UpdateData): the marker of an earlier batch is
        /// dropped, so the batch's own number takes its place (UpdateDataToSharedFile); true when one was dropped.
        /// </summary>
        public bool Remove(string sequenceNumber)
        {
            if (MaxVersion == null || MaxVersion == sequenceNumber)
            {
                return false;
            }
            MaxVersion = null;
            return true;
        }
    }
}
