namespace Pelralix.Chat
{
    /// <summary>
    /// A contact under a service in the message archive tree, with the archived messages found for it.
    /// </summary>
    public class CArchiveMsg
    {
        public string ContactName { get; set; }
        public string IMCode { get; set; }
        public string NickName { get; set; }
        public ObservableCollectionEx<CArchiveMsgDetail> ArchiveMsgDetails { get; set; }
    }
}
