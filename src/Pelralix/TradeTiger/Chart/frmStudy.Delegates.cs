namespace Pelralix.TradeTiger.Chart
{
    // The study window's delegates.
    public partial class frmStudy
    {
        public delegate void OnOpenAddScripHandler();
        public delegate void onSavePESettingsHandler();
    }
}
