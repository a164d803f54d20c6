namespace Pelralix.Chat
{
    /// <summary>A headline of the messenger's news list, shown grouped by GroupName.</summary>
    public class CNews
    {
        public string NewsContent { get; set; }
        public string GroupName { get; set; }
    }
}
