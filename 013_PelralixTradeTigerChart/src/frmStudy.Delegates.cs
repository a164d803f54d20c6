namespace Pelralix.TradeTiger.Chart
{
    // The study window's delegates, moved unchanged out of frmStudy.22 (left out) so the pieces that name them build.
    public partial class frmStudy
    {
        public delegate void OnOpenAddScripHandler();
        public delegate void onSavePESettingsHandler();
    }
}
