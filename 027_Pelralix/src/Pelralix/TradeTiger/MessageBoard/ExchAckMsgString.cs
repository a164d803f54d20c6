using System.Windows.Media;
namespace Pelralix.TradeTiger.MessageBoard
{
    /// <summary>
    /// Acknowledgement text paired with the brush used to draw it.
    /// </summary>
    public class ExchAckMsgString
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
    }
}
