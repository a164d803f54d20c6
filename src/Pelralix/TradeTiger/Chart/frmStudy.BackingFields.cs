namespace Pelralix.TradeTiger.Chart
{
    // Fields of the study window: the backing field of the
    // onSavePESettings event (its add/remove combine into it) and of the static isModifyStudy flag.
    public partial class frmStudy
    {
        private frmStudy.onSavePESettingsHandler no;

        private static bool ex;
    }
}
