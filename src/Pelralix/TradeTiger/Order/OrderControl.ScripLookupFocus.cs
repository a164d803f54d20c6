namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Collections.Generic;

    using Global;
    using DataModel;
    using Tools;
    using OrderServices;
    using OrderReport;
    using ReportServices;
    using Equity = TS.Equity;
    using static Global.Constants;
    using Commodity = TS.Commodity;
    using Derivatives = TS.Derivatives;
    using static System.Environment;

    /// <summary>
    /// This control used to place order for EQ/DR/CM/NF/BF. 
    /// Also used to show arrow keys/vwr/iceberg/crs/position.
    /// </summary>
    public partial class OrderControl : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        #region 'Validations'

        /// <summary>
        /// Scrip lookup on got focus validation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">The Event Data</param>
        private void cmbLookUpEditScripNF_GotFocus(object sender, RoutedEventArgs e)
        {
            this.jb.SelectAll();
        }

        /// <summary>
        /// Series text box mouse move validation.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">The Event Data</param>
        private void txtSeries_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.jd.Text))
            {
                this.jd.ToolTip = this.jd.Text;
            }
        }

        #endregion


        #region 'Check Exchange For OrderBook'

        #endregion


        #region 'Equity Related Property Setter and Getter'

        #endregion


        #region 'Derivatives Setter And Getter Property'

        #endregion
    }
}
