using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using System.Windows.Input;
using A;
using StringTable = global::TradeTiger.StringTable;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    public partial class PopUpIndices : UserControl, IComponentConnector
    {
        public delegate void OnLoggerHandler(object sender, string s);

        public PopUpIndices()
        {
            try
            {
                BLD.A(this);
                ALD.A(this);
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        public string IndexName
        {
            get
            {
                return this.indexName;
            }
            set
            {
                this.indexName = value;
            }
        }

        public event OnLoggerHandler OnLogger;

        public void InitialIndexValue()
        {
            try
            {
                MarketIndex indexValue = EHD.A();
                DHD.A(indexValue, StringTable.Get(1));
                CHD.A(indexValue, 0f);
                BHD.A(indexValue, StringTable.Get(766));
                LID.A(indexValue, 0f);
                this.SetIdxNameValue(indexValue);
                MarketADS ads = MKD.A();
                PKD.A(ads, StringTable.Get(1611));
                OKD.A(ads, StringTable.Get(1618));
                NKD.A(ads, StringTable.Get(1627));
                this.SetMarketADS(ads);
                MarketIndex eqTurnover = EHD.A();
                LID.A(eqTurnover, 0f);
                this.SetMarketEQTO(eqTurnover);
                this.UpdateEQMarketStatus(StringTable.Get(777));
                this.UpdateFOMarketStatus(StringTable.Get(777));
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        public void SetIdxNameValue(MarketIndex index)
        {
            try
            {
                if (IHD.A(this).CheckAccess() == false)
                {
                    DispatcherOperation dispatcherOperation = HHD.A(IHD.A(this), DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        GHD.A(this.gridIndex, index);
                        CLD.A(this, null, null);
                    }));

                    return;
                }
                GHD.A(this.gridIndex, index);
                CLD.A(this, null, null);
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        public void SetMarketADS(MarketADS ads)
        {
            try
            {
                if (IHD.A(this).CheckAccess() == false)
                {
                    DispatcherOperation dispatcherOperation = HHD.A(IHD.A(this), DispatcherPriority.Normal, new ThreadStart(() => GHD.A(this.gridAds, ads)));

                    return;
                }
                GHD.A(this.gridAds, ads);
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        public void SetMarketEQTO(MarketIndex to)
        {
            try
            {
                if (IHD.A(this).CheckAccess() == false)
                {
                    DispatcherOperation dispatcherOperation = HHD.A(IHD.A(this), DispatcherPriority.Normal, new ThreadStart(() => GHD.A(this.gridEQTurnover, to)));

                    return;
                }
                GHD.A(this.gridEQTurnover, to);
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        public void SetMarketFOTO(MarketADS to)
        {
            try
            {
                if (IHD.A(this).CheckAccess() == false)
                {
                    DispatcherOperation dispatcherOperation = HHD.A(IHD.A(this), DispatcherPriority.Normal, new ThreadStart(() => GHD.A(this.gridFOTurnover, to)));

                    return;
                }
                GHD.A(this.gridFOTurnover, to);
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        public void UpdateEQMarketStatus(string marketStatus)
        {
            try
            {
                if (IHD.A(this).CheckAccess() == false)
                {
                    DispatcherOperation dispatcherOperation = HHD.A(IHD.A(this), DispatcherPriority.Normal, new ThreadStart(() => this.ApplyEQMarketStatus(marketStatus)));
                }
                else
                {
                    this.ApplyEQMarketStatus(marketStatus);
                }
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, ZGD.A(e));
            }
        }

        private void ApplyEQMarketStatus(string marketStatus)
        {
            this.tbEQStatus.Text = marketStatus;
            if (YJD.A(marketStatus, StringTable.Get(777)))
            {
                this.tbEQStatus.SetValue(TextBlock.TextProperty, StringTable.Get(777));
            }
            else
            {
                if (YJD.A(marketStatus, StringTable.Get(1634)))
                {
                    this.tbEQStatus.SetValue(TextBlock.TextProperty, StringTable.Get(1634));
                }
                else
                {
                    this.tbEQStatus.SetValue(TextBlock.TextProperty, StringTable.Get(1649));
                }
            }

            this.tbCommonStatus.Text = marketStatus;
            if (YJD.A(marketStatus, StringTable.Get(777)))
            {
                this.tbCommonStatus.SetValue(TextBlock.TextProperty, StringTable.Get(777));
            }
            else
            {
                this.tbCommonStatus.SetValue(TextBlock.TextProperty, StringTable.Get(1649));
            }

            this.tbStatus_TextInput(this.tbEQStatus, null);
            this.tbStatus_TextInput(this.tbCommonStatus, null);
        }

        public void UpdateFOMarketStatus(string marketStatus)
        {
            try
            {
                if (IHD.A(this).CheckAccess() == false)
                {
                    DispatcherOperation dispatcherOperation = HHD.A(IHD.A(this), DispatcherPriority.Normal, new ThreadStart(() => this.ApplyFOMarketStatus(marketStatus)));
                }
                else
                {
                    this.ApplyFOMarketStatus(marketStatus);
                }
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        private void ApplyFOMarketStatus(string marketStatus)
        {
            this.tbFOStatus.Text = marketStatus;
            if (YJD.A(marketStatus, StringTable.Get(777)))
            {
                this.tbFOStatus.SetValue(TextBlock.TextProperty, StringTable.Get(777));
            }
            else
            {
                this.tbFOStatus.SetValue(TextBlock.TextProperty, StringTable.Get(1649));
            }

            this.tbStatus_TextInput(this.tbFOStatus, null);
            this.tbStatus_TextInput(this.tbCommonStatus, null);
        }

        private void tbPoints_TextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                Brush brush = null;
                if (MHD.A(NHD.A(OHD.A(this.tbNetChange)), decimal.Zero))
                {
                    brush = this.closeBrush;
                }
                else
                {
                    brush = this.foreBrush;
                }

                LHD.A(this.tbPoints, brush);
                LHD.A(this.tbChange, brush);
                LHD.A(this.tbPercentChange, brush);
                LHD.A(this.tbNetChange, brush);
            }
            catch (Exception e2)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e2));
            }
        }

        private void tbStatus_TextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                TextBlock textBlock = (TextBlock)sender;
                if (RID.A(SID.A(textBlock), Constants.Status.Close.ToString()))
                {
                    LHD.A(textBlock, this.closeBrush);
                }
                else
                {
                    LHD.A(textBlock, this.foreBrush);
                }
            }
            catch (Exception obj)
            {
                ELD.A(this, QHD.A(StringTable.Get(27), ZGD.A(obj), YGD.A(obj)));
            }
        }

        public void RaiseOnLogger(string msg)
        {
            if (this.OnLogger != null)
            {
                this.OnLogger(this, msg);
            }
        }

        public void ApplyForeColorPop(Brush brush)
        {
            try
            {
                this.foreBrush = brush;
                if (this.tbPoints.Foreground != this.closeBrush)
                {
                    this.tbPoints.Foreground = this.foreBrush;
                }
                if (this.tbChange.Foreground != this.closeBrush)
                {
                    this.tbChange.Foreground = this.foreBrush;
                }
                if (this.tbPercentChange.Foreground != this.closeBrush)
                {
                    this.tbPercentChange.Foreground = this.foreBrush;
                }
                if (this.tbNetChange.Foreground != this.closeBrush)
                {
                    this.tbNetChange.Foreground = this.foreBrush;
                }
                if (this.tbEQStatus.Foreground != this.closeBrush)
                {
                    this.tbEQStatus.Foreground = this.foreBrush;
                }
                if (this.tbCommonStatus.Foreground != this.closeBrush)
                {
                    this.tbCommonStatus.Foreground = this.foreBrush;
                }
                if (this.tbFOStatus.Foreground != this.closeBrush)
                {
                    this.tbFOStatus.Foreground = this.foreBrush;
                }
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
        }

        private string indexName;
        private Brush foreBrush = UGD.A();
        private Brush closeBrush = TGD.A();
    }
}
