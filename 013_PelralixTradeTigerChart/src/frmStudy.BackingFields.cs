namespace Pelralix.TradeTiger.Chart
{
    // Fields no file declares, written from their readers in frmStudy.2 (left out): the backing field of the
    // onSavePESettings event (its add/remove combine into it) and of the static isModifyStudy flag.
    public partial class frmStudy
    {
        private frmStudy.onSavePESettingsHandler no;

        private static bool ex;
    }
}
