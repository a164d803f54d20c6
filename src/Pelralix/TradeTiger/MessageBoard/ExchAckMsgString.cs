using System.Windows.Media;
namespace Pelralix.TradeTiger.MessageBoard
{
    /// <summary>
    /// Acknowledgement text paired with the brush used to draw it. The text starts with its
    /// exchange time, so messages sort by text into time order.
    /// </summary>
    public class ExchAckMsgString : System.IComparable<ExchAckMsgString>
    {
        private string _AckInfo;
        public string AckInfo
        {
            get { return _AckInfo; }
            set { _AckInfo = value; }
        }
        /// <summary>
        /// The brush is a WPF Media brush, so it can be bound directly as a foreground.
        /// </summary>
        private Brush _forColor;
        public Brush ForColor
        {
            get { return _forColor; }
            set { _forColor = value; }
        }

        public int CompareTo(ExchAckMsgString other)
        {
            return string.CompareOrdinal(_AckInfo, other == null ? null : other._AckInfo);
        }
    }
}
