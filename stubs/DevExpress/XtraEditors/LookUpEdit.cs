// Part of a plain stand-in for the DevExpress 18.1 WinForms editors: LookUpEdit and SpinEdit on the WinForms text box; they hold what the code sets.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class RepositoryItemLookUpEdit
    {
        public object DataSource { get; set; }
        public string NullText { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
    }

    public class LookUpEdit : TextBox
    {
        object editValue;

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();

        public object EditValue
        {
            get => editValue;
            set { editValue = value; Text = System.Convert.ToString(value); }
        }
    }

    public class SpinEdit : TextBox { }
}
