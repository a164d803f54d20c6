using System.Windows.Controls;
using System.Windows.Input;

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

        /// <summary>
        /// Type-ahead on the box's key: a letter or digit joins the typed text (PressedKey) and the
        /// first item whose shown text starts with it is selected; any other key starts the text over.
        /// markHandled marks the key handled once an item is found.
        /// </summary>
        public void PreviewKeyAccessibleBtn(KeyEventArgs e, bool markHandled)
        {
            string key = e.Key >= Key.D0 && e.Key <= Key.D9 ? (e.Key - Key.D0).ToString()
                : e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 ? (e.Key - Key.NumPad0).ToString()
                : e.Key >= Key.A && e.Key <= Key.Z ? e.Key.ToString() : null;
            if (key == null) { PressedKey = string.Empty; return; }
            PressedKey = (PressedKey ?? string.Empty) + key;
            foreach (object item in Items)
            {
                string text = TextSearch.GetTextPath(this) is string path && path.Length > 0 && item != null
                    ? System.Convert.ToString(item.GetType().GetProperty(path)?.GetValue(item, null))
                    : System.Convert.ToString(item);
                if (text != null && text.StartsWith(PressedKey, System.StringComparison.OrdinalIgnoreCase))
                {
                    SelectedItem = item;
                    if (markHandled) e.Handled = true;
                    return;
                }
            }
        }
    }
}
