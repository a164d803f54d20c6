/*
 * Holds a serializable description of a chart text label (text, index, date, time, price and
 * indicator key) next to the WPF TextBlock that draws it. The TextBlock is not serialized, so
 * after deserialization CreateNewSymbol builds a fresh one from Text and Index.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.WpfChart
{
    [Serializable]
    public class TextBlocks
    {
        public string Text;
        [NonSerialized]
        private TextBlock _label;

        /// <summary>
        /// Copies the label's text once; later changes to the TextBlock's Text are not reflected in
        /// Text.
        /// </summary>
        public TextBlocks(TextBlock lbl)
        {
            _label = lbl;
            Text = lbl.Text;
        }

        public int Index { get; set; }

        public string Date { get; set; }

        public string IndicatorKey { get; set; }

        public string Time { get; set; }

        public float Price { get; set; }

        public TextBlock Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public void CreateNewSymbol()
        {
            TextBlock label = new TextBlock();
            label.Foreground = Brushes.Black;
            label.Tag = Index;
            label.Text = Text;
            label.FontSize = 12d;
            label.FontFamily = new FontFamily(Constants.FONT_FAMILY);
            _label = label;
        }
    }
}
