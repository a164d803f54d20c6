namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Preview of the research alert pop-up, shown with the duration and opacity the user is trying.
    /// </summary>
    internal partial class TestPopUp : WPFTaskBar_Library.WPFTaskBarNotifier
    {
        public TestPopUp()
        {
            InitializeComponent();
        }

        /// <summary>Shows the preview text and runs the pop-up's fade in, wait and fade out.</summary>
        public void DisplayTestText()
        {
            txtTestText.Text = "Research alert";
            ShowPopUp();
        }
    }
}
