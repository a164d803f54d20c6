using System.Windows.Controls;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The editable combo box the client and scrip pickers use; caret and selection reach the text
    /// box inside it.
    /// </summary>
    public class XComboBox : ComboBox
    {
        public string PressedKey { get; set; }
        public bool Watermark { get; set; }

        private TextBox EditableTextBox
        {
            get { return GetTemplateChild("PART_EditableTextBox") as TextBox; }
        }

        public int CaretIndex
        {
            get { return EditableTextBox == null ? 0 : EditableTextBox.CaretIndex; }
            set { if (EditableTextBox != null) EditableTextBox.CaretIndex = value; }
        }

        public int SelectionStart
        {
            get { return EditableTextBox == null ? 0 : EditableTextBox.SelectionStart; }
            set { if (EditableTextBox != null) EditableTextBox.SelectionStart = value; }
        }

        /// <summary>
        /// Shows the login id as the text and selects all of it, so typing replaces it.
        /// </summary>
        public void SelectAllLoginId(string loginId)
        {
            Text = loginId;
            if (EditableTextBox != null) EditableTextBox.SelectAll();
        }
    }
}
