namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsModel
    {
        private string intro;

        /// <summary>The headline's introduction text, which the news screen copies to the article it shows (NewsEvents); notifies as the other texts do.</summary>
        public string Intro
        {
            get { return intro; }
            set { intro = value; Notify("Intro"); }
        }
    }
}
