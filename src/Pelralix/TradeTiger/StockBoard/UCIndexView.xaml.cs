using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Interaction logic for UCIndexView.xaml
    /// </summary>
    public partial class UCIndexView
    {
        #region Constructors


        /// <summary>
        /// Default ctor
        /// </summary>
        public UCIndexView()
        {
            // Hosts a single tab holding one UCIndexViewContent instance.
            InitializeComponent();
        }
        #endregion
    }
}
