using System.Windows.Forms;

namespace Pelralix.TradeTiger.Utilities
{
    /// <summary>
    /// KeyPress filters the WinForms study dialog (frmStudy) hooks to its input boxes. Each marks
    /// a refused key as handled; control keys (backspace, copy, paste) always pass.
    /// </summary>
    public static class UserInputManager
    {
        /// <summary>Digits only.</summary>
        public static void OnFilterNumeric(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>Digits and one decimal point (a second point is refused while the box holds one).</summary>
        public static void OnFilterDecimal(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
            {
                return;
            }
            TextBoxBase box = sender as TextBoxBase;
            if (e.KeyChar == '.' && (box == null || !box.Text.Contains(".")))
            {
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Refuses every character that is not part of a number: digits and '.' pass, letters, signs
        /// and other marks do not (the study handlers let a leading '-' through themselves).
        /// </summary>
        public static void OnFilterCharacter(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>Letters and digits.</summary>
        public static void OnFilterAlphaNumeric(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsLetterOrDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
