using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The suggestion window of the smart search (SmartSearchViewModel.OnMinimize opens it with the
    /// typed text): the keywords of the keyword file that hold the text.
    /// </summary>
    public class SuggestionWindow : Window
    {
        public SuggestionWindow(string text)
        {
            Title = SS_Headers.Search;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.Manual;
            string upper = (text ?? string.Empty).Trim().ToUpper();
            Content = new ListBox
            {
                MinWidth = 300,
                MaxHeight = 400,
                ItemsSource = ResourceSearchKeyword.KeyWords.Where(k => k.Keyword != null && k.Keyword.ToUpper().Contains(upper)).Select(k => k.Keyword).Distinct().ToList()
            };
        }
    }
}
