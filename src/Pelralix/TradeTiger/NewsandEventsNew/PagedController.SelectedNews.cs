namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class PagedController
    {
        /// <summary>Keeps the headline the news screen has selected (NewsEvents' row handlers) as the controller's selected news.</summary>
        public void SetCurrentSelectedNews(NewsModel news)
        {
            SelectedNews = news;
        }
    }
}
