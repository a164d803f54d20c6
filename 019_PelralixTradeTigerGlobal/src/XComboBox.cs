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

        /// <summary>
        /// The property of a listed item that its entry shows (the "data name" the report windows set).
        /// </summary>
        public string Title
        {
            get { return DisplayMemberPath; }
            set { DisplayMemberPath = value; }
        }

        /// <summary>
        /// The property of an item that the text box shows and searches on (the report windows' "property name").
        /// </summary>
        public string TextBoxTitle
        {
            get { return TextSearch.GetTextPath(this); }
            set { TextSearch.SetTextPath(this, value); }
        }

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
