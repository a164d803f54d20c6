/*
 * Builds a window holding a grid of buttons, one for each printable ASCII character, drawn in the
 * SymbolFont font family. The constructor loads the XAML, runs the shared window setup and the
 * dark theme, then fills the grid. Each button is kept both in the public list and in the grid.
 * Pressing Escape closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ActiproSoftware.Windows.Themes;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for AddSymbol.xaml
    /// </summary>
    public partial class AddSymbol : Window
    {
        /// <summary>
        /// Holds the same button objects, in the same order, as the grid children added by
        /// AddSymbolButton.
        /// </summary>
        public List<Button> lstSymbolBtns = new List<Button>();

        public AddSymbol()
        {
            InitializeComponent();
            WindowHelper.InitializeWindow(this);

            WindowHelper.ApplyTheme(WindowHelper.GetHostWindowHelper(this), new DarkTheme());

            LoadSymbolButtons();
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            WindowHelper.ClearTheme(WindowHelper.GetHostWindowHelper(this));
            WindowHelper.ApplyTheme(WindowHelper.GetHostWindowHelper(this), themeData);
        }

        /// <summary>
        /// PreviewKeyDown tunnels from the window down, so Escape closes the window even while a
        /// child button has focus.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// One button for every printable character of the symbol font.
        /// </summary>
        private void LoadSymbolButtons()
        {
            // Runs from 0x21 to 0x7E, so it makes 94 buttons and leaves out the space character.
            for (char symbol = '!'; symbol <= '~'; symbol++)
            {
                AddSymbolButton(symbol);
            }
        }

        private void AddSymbolButton(char symbol)
        {
            Button button = new Button()
            {
                FontFamily = new FontFamily("SymbolFont"),
                FontSize = 18,
                Width = 27,
                Height = 27,
                Margin = new Thickness(1),
                Foreground = Brushes.White,
                Content = symbol.ToString()
            };
            lstSymbolBtns.Add(button);
            uniformGrid.Children.Add(button);
        }

    }
}
