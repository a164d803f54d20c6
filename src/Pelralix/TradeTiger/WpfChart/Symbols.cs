/*
 * Stores a chart symbol's text, index, date, time, price and indicator key next to a WPF
 * TextBlock. The TextBlock is excluded from serialization, so after deserializing, Label is null
 * until CreateNewSymbol builds a new one from the stored Text.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Media;

    [Serializable]
    public class Symbols
    {
        [NonSerialized]
        private TextBlock lbl = null;
        public string Text = null;

        /// <summary>
        /// The label must not be null, because its Text is read straight away to fill the
        /// serializable copy.
        /// </summary>
        public Symbols(TextBlock lbl)
        {
            this.lbl = lbl;
            Text = lbl.Text;
        }

        public int Index { get; set; }

        public string Date { get; set; }

        public string Time { get; set; }

        public string IndicatorKey { get; set; }

        public float Price { get; set; }

        public TextBlock Label
        {
            get
            {
                return lbl;
            }

            set
            {
                lbl = value;
            }
        }

        public void CreateNewSymbol()
        {
            // The rebuilt label always gets the same fixed colour, hand cursor and font size 20,
            // whatever the earlier label looked like.
            lbl = new TextBlock
            {
                Text = this.Text,
                Foreground = new BrushConverter().ConvertFromString("#934200") as SolidColorBrush,
                Cursor = System.Windows.Input.Cursors.Hand,
                FontSize = 20
            };
        }
      
    }
}
