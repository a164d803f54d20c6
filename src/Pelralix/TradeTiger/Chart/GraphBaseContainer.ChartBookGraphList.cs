namespace Pelralix.TradeTiger.Chart
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Ignite.Model;

    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Variables

        #region GraphListVariables

        #region Delegates

        #region AddNextGraph
        private void AddNextGraph()
        {
            if (!Constants.IsNetworkAvailable)
            {
                ChartBookControl.lblTitle.Content = "No Internet Connection";
                this.SetProgressBarStatus(false);
                return;
            }
            else
            {

                if (aod > 1)
                {
                    anz = (GraphContainer)Parent;
                    string strGraphSymbol = ((Pelralix.TradeTiger.Global.ChartPage)ChartBookControl.TabMaster.SelectedValue).TheGraphKey.Symbol;
                    string strGraphInterval = ((Pelralix.TradeTiger.Global.ChartPage)ChartBookControl.TabMaster.SelectedValue).TheGraphKey.GraphInterval;


                    ChartBookControl.lblTitle.Content = ChartBookControl.TabMaster.SelectedItem?.ToString() + " - " + (aod - 1) + " Live";

                    aod--;
                }

            }
        }

        #endregion AddNextGraph

        #region ReloadCurrentGraph

        private void ReloadCurrentGraph()
        {
            anz = (GraphContainer)Parent;
            string strGraphSymbol = ((Pelralix.TradeTiger.Global.ChartPage)ChartBookControl.TabMaster.SelectedValue).TheGraphKey.Symbol;
            string strGraphInterval = ((Pelralix.TradeTiger.Global.ChartPage)ChartBookControl.TabMaster.SelectedValue).TheGraphKey.GraphInterval;

            if (anz != null)
            {
                if (string.Equals(anz.GraphDetails.sGraphKey.GraphInterval, strGraphInterval))
                {
                    ChartBookControl.ReloadGraph(this, null);
                    return;
                }
            }
            this.SetProgressBarStatus(false);
        }
        #endregion ReloadCurrentGraph

        #region ChartBookTitle

        private void SetGraphCountTitle()
        {
            ChartBookControl.lblTitle.Content = ChartBookControl.TabMaster.SelectedItem?.ToString() + " - " + aod + " Live";
        }

        private void SetChartBookTitle()
        {
            ChartBookControl.lblTitle.Content = "Chart Book : " + ChartBookControl.TabMaster.SelectedItem?.ToString();
        }
        #endregion ChartBookTitle

        #endregion

        #endregion

        #endregion
        #region IgniteCalls

        #region Call-By Delegates
        private bool isDelIgniteCall(IgniteCallTradeType theIC)
        {
            return theIC.TradeNo == anz.TradeNo;
        }
        #endregion

        #region Hitlist-Requests By Delegates
        private bool isDelIgniteHitList(IgniteHitListTradeType theHL)
        {
            return theHL.TradeNo == anz.TradeNo;
        }
        #endregion
        #endregion

        #region IgniteCallsZones

        #region ZNDS_ALL_ZONE_ID
        private void SetModify()
        {
            ModifyChart();
        }
        private void modify()
        {
            try
            {
                GraphContainer objGraphContainer = (GraphContainer)Parent;
                if (this.isChartBookingOn == 0)
                {
                    this.isChartBookingOn++;
                }
                if (objGraphContainer != null)
                {
                    if (isChartBookingOn > objGraphContainer.lstChartPage.Count - 1)
                    {
                        isChartBookingOn = 0;
                    }
                }


                this.OnModifyChecked();

                this.isChartBookingOn += 1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendTrace(this, "IsModify1:" + ex);
            }

        }
        #endregion

        #region ToolAddedInChart

        private void SetDuplicate()
        {
            Duplicate();
        }

        private bool isDelTool(ITool theTool)
        {
            if (theTool.Key != null)
            {
                return theTool.Key.Equals(anz.GraphDetails.sGraphKey.InstrumentIdentifier.ToString());
            }
            return false;
        }

        private bool isDelPage(Pelralix.TradeTiger.Global.ChartPage theTP)
        {

            if (theTP.TheGraphKey.Symbol == anz.GraphDetails.sGraphKey.Symbol)
            {

                return theTP.TheGraphKey.GraphInterval == anz.GraphDetails.sGraphKey.GraphInterval;
            }
            return false;
        }
        #endregion

        #region ToolsSetForBigChart
        private void SetVolumeBCVisible()
        {

            GraphContainer objGraphContainer = (GraphContainer)Parent;

            mnuVolumeMain.Text = objGraphContainer.mnuVolume.Text;
            mnuVolumeMain.ToolTipText = objGraphContainer.mnuVolume.Text;
            if (objGraphContainer.mnuVolume.Text == "Show Volume")
            {
                mnuVolumeMain.Image = Properties.Resources.ShowVolume;
                objGraphContainer.mnuVolume.Image = Properties.Resources.ShowVolume;
            }
            else
            {
                mnuVolumeMain.Image = Properties.Resources.HideVolume;
                objGraphContainer.mnuVolume.Image = Properties.Resources.HideVolume;
            }


        }
        #endregion

        #region ToolsFavourites
        private void ToolsDynamicDropDownMenuItemOpening()
        {
            toolStripChartToolsMenuVisible.Visible = true;
        }

        private bool isDelPM(Pelralix.TradeTiger.TradeHunter.THTradeDetails theIC)
        {
            return theIC.TradeNo == anz.TradeNo;
        }

        private bool isDelTHZoneStatus(Pelralix.TradeTiger.TradeHunter.THTradeDetails theIC)
        {
            return theIC.TradeNo == anz.TradeNo;
        }

        private void SetProgressBarStates()
        {
            this.SetProgressBarEvents();
            this.SetMouseOverScreenNameBarEvents();
            this.SetResizeEvents();
            this.SetGraphContainerEvents();
            this.SetGraphEvents();
        }
        #endregion
        #endregion
    }
}
