namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// The headings of the three DOCF sections, shared by every panel.
    /// </summary>
    public class DOCFHeading
    {
        public static readonly DOCFHeading ActionWatch = new DOCFHeading();
        public static readonly DOCFHeading TickQuery = new DOCFHeading();
        public static readonly DOCFHeading OCF = new DOCFHeading();

        public readonly HeadingTitle Title = new HeadingTitle();

        public class HeadingTitle
        {
            public string Text { get; set; }
        }
    }
}
