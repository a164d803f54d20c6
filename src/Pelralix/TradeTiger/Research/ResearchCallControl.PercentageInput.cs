/*
 * Filters keystrokes in a percentage text box before they reach it. The preview key-down handler
 * passes each key to the validation routine. That routine turns the key into the text it would
 * type, builds the text the box would hold after the keystroke, and cancels the key when that text
 * fails the percentage pattern. Return, Delete and keys that map to no text are left for the box
 * to handle normally.
 */
namespace Pelralix.TradeTiger.Research
{
    #region NameSpace are using here.
    using DataModel;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Global;
    using OrderReport;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Tools;
    #endregion
    public partial class ResearchCallControl : UserControl
    {
        #region Methods
        /// <summary>
        /// This method is used to validate percentage values in field Price Change %
        /// </summary>
        /// <param name="txtBox"> FillsControl TextBox</param>
        /// <param name="e">Key Event</param>
        private static void PercentageValidation(TextBox txtBox, KeyEventArgs e)
        {
            // Accepts a run of digits, optionally followed by a single point and at most two more
            // digits, so '12.5' and '.' pass while '1.234' and '1.2.3' fail; an empty string also
            // matches.
            var regex = new Regex("^([0-9]{0,2})*(\\.{1}[0-9]{0,2}){0,1}$");
            // Return and Delete bypass the check and reach the box unchanged.
            if (e.Key == Key.Return || e.Key == Key.Delete)
               return;
            string enteredKey = string.Empty;
            GetEnteredKey(e, out enteredKey);
            // An empty result marks a key that produces no text, so it is let through without a
            // check.
            if (string.IsNullOrEmpty(enteredKey))
            {
                return;
            }

            try
            {
                string txt = txtBox.Text;
                // Typing replaces the selection, so the selected range is dropped first to mirror
                // what the box would hold.
                if (txtBox.SelectionLength != 0)
                {
                    txt = txt.Remove(txtBox.SelectionStart, txtBox.SelectionLength);
                }

                txt = txt.Insert(txtBox.CaretIndex, enteredKey);
                // Setting Handled to true stops the keystroke from reaching the box; false lets it
                // through.
                if (regex.IsMatch(txt))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Converts the int to string based on keyboard input service
        /// </summary>
        /// <param name="e">Represents the event data.</param>
        /// <param name="enteredKey">The input key.</param>
        private static void GetEnteredKey(KeyEventArgs e, out string enteredKey)
        {
            int key = (int)e.Key;
            // Shift+Tab and the listed key codes yield an empty string, which makes the caller
            // skip validation.
            if ((((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.Tab)) || (key == 2)) || ((key == 3) || (key == 0x20)) || ((key == 0x16) || (key == 0x15)) || ((key == 0x17) || (key == 0x19)))
            {
                enteredKey = string.Empty;
            }
            else
            {
                int value;
                if ((Keyboard.Modifiers == ModifierKeys.None) && (key > 0x49) && (key < 0x54))
                {
                    // Key codes 0x4A to 0x53 map to digits by offset, only when no modifier is
                    // held: 0x4A (74) gives '0' and 0x53 (83) gives '9'.
                    value = key - 74;
                    enteredKey = value.ToString();
                }
                else if ((Keyboard.Modifiers == ModifierKeys.None) && (key > 0x21) && (key < 0x2c))
                {
                    // A second digit range: 0x22 (34) gives '0' and 0x2B (43) gives '9'.
                    value = key - 34;
                    enteredKey = value.ToString();
                }
                else if ((key == 0x58) || (key == 0x90))
                {
                    // Both these codes type a decimal point whatever modifiers are held.
                    enteredKey = ".";
                }
                else
                {
                    // Any other key yields its enum name, such as 'A', which the pattern rejects,
                    // so the key is blocked.
                    enteredKey = e.Key.ToString();
                }
            }
        }
        #region TextKeyDown
        /// <summary>
        /// Handles Preview KeyDown of Price Change % Textbox.
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Key Event Arguments.</param>
        private void textboxPercentage_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only TextBox senders are validated; any other sender leaves the key unhandled.
                var txtBox = sender as TextBox;
                if (txtBox != null)
                {
                    PercentageValidation(txtBox, e);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion

        #endregion

        #region Public Methods To Update Research fields
        #endregion

    }

}
