using A;
using Pelralix.TradeTiger.Chart.UserControl;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.XltOption;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
  public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
  {
    private void A(GraphContainer container, bool isNew)
    {
      try
      {
        Pelralix.TradeTiger.Global.GraphKey key = WOI.A(SOG.A(MTG.A(container)));
        string segment = PMK.A(NTG.A(key));
        IgniteHitList hitList;
        List<IgniteHitListDetail> details;
        int count;
        string segmentKey = PMK.A(NTG.A(key));
        if (segmentKey != null)
        {
          TradeStatus? status = null;
          if (QNG.A(segmentKey, JJG.A(61967)))
            status = NKK.A();
          else if (QNG.A(segmentKey, JJG.A(61974)))
            status = MKK.A();
          else if (QNG.A(segmentKey, JJG.A(61981)))
            status = LKK.A();
          else if (QNG.A(segmentKey, JJG.A(61992)))
            status = KKK.A();
          else if (QNG.A(segmentKey, JJG.A(65717)))
            status = JKK.A();
          else if (QNG.A(segmentKey, JJG.A(65728)))
            status = IKK.A();
          else if (QNG.A(segmentKey, JJG.A(62010)))
            status = IKK.A();
          else if (QNG.A(segmentKey, JJG.A(62003)))
            status = JKK.A();
          else if (QNG.A(segmentKey, JJG.A(47349)))
            status = GKK.A();
          else if (QNG.A(segmentKey, JJG.A(47334)))
            status = HKK.A();
          if (status == TradeStatus.NormalMarketClosed)
          {
            KVG.A(JKG.A(JJG.A(65771), segment));
            return;
          }
        }
        hitList = VYK.A();
        if (isNew)
        {
          hitList = VYK.A();
          UYK.A(hitList, nul(key));
          TYK.A(hitList, 0);
          Tuple<string, string> cx = A(key);
          SYK.A(hitList, SNK.A(FPK.A(cx), DPK.A(cx)));
          RYK.A(hitList, PMK.A(NTG.A(key)));
          QYK.A(hitList, RWG.A(HVG.A(key)));
          PYK.A(hitList, 1);
          DateTime dateTime = PKH.A();
          OYK.A(hitList, dateTime);
          NYK.A(hitList, dateTime);
          MYK.A(hitList, (byte) MLK.A(anz));
          LYK.A(hitList, LTG.A(container, key));
          igcUpdateHL = null;
        }
        else
        {
          hitList = igcUpdateHL;
        }
        KYK.A(hitList, VJG.A(LRH.A(MRH.A(NRH.A(container))).Last<GraphDataItem>()));
        details = num(container);
        if (JYK.A(this, details) || CNK.A(this, Enumerable.ToList<ZoneRectangleNew>(Enumerable.OfType<ZoneRectangleNew>((System.Collections.IEnumerable) container.lstTools))))
        {
          count = 0;
          foreach (IgniteHitListDetail detail in details)
          {
            if (SMG.A(GOK.A(detail), JJG.A(33378)))
            {
              foreach (IgniteHitListDetail other in details)
              {
                if (ERH.A(TMK.A(other), TMK.A(detail)) && SMG.A(GOK.A(other), JJG.A(39977)))
                  ++count;
              }
            }
          }
          if (count > 0)
          {
            if (isNew)
            {
              KVG.A(JJG.A(66659));
            }
            else
            {
              KVG.A(JJG.A(66799));
            }
            UPK.A(container, WinFormChartConstant.Mode.MyAnalysis);
          }
          else if (FYK.A(hitList) == (byte) 1)
          {
            KVG.A(JJG.A(66935));
          }
          else
          {
            EYK.A(FOK.A(hitList));
            DYK.A(FOK.A(hitList), details);
            container.tempIgHL = hitList;
            if (isNew)
              CYK.A(container, hitList, TradeRequestTranCode.IgniteAddHitList);
            else
              CYK.A(container, hitList, TradeRequestTranCode.IgniteUpdateHitList);
            if (!MOK.A(eAccessModule.Ignite) && (QPI.A(container) != WinFormChartConstant.Mode.MyAnalysis && XWK.A(container)))
              VPK.A(container, false);
            if (MOK.A(eAccessModule.Ignite) && (QPI.A(container) != WinFormChartConstant.Mode.MyAnalysis && !XWK.A(container)))
              VPK.A(container, true);
          }
        }
        else
        {
          KVG.A(JJG.A(62966));
        }
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67034), SOG.A(ex)));
      }
    }

    public void SetModeType(object sender, GraphContainer gc, eAccessModule pType)
    {
      switch (pType)
      {
        case eAccessModule.Ignite:
          IgniteCall igniteCall1 = sender as IgniteCall;
          if (igniteCall1 != null)
          {
            UPK.A(gc, WinFormChartConstant.Mode.IgniteCalls);
            WYK.A(gc, EZK.A(igniteCall1));
            SQK.A(gc, 0L);
          }
          IgniteHitList igniteHitList = sender as IgniteHitList;
          if (igniteHitList != null)
          {
            UPK.A(gc, WinFormChartConstant.Mode.IgniteLevels);
            WYK.A(gc, FZK.A(igniteHitList));
            break;
          }
          break;
        case eAccessModule.XLTCalls:
          IgniteCall igniteCall2 = sender as IgniteCall;
          if (igniteCall2 != null)
          {
            UPK.A(gc, WinFormChartConstant.Mode.XLTCalls);
            WYK.A(gc, EZK.A(igniteCall2));
            SQK.A(gc, HQK.A(igniteCall2));
            break;
          }
          break;
        case eAccessModule.TradeHunterCalls:
          THCallDetails thCallDetails = sender as THCallDetails;
          if (thCallDetails != null)
          {
            UPK.A(gc, WinFormChartConstant.Mode.TradeHunterCalls);
            WYK.A(gc, DZK.A(thCallDetails));
            ZYK.A(gc, EQK.A(thCallDetails));
            TDK.A(tsCurrentMode, WNG.A(JJG.A(67049), CZK.A(thCallDetails), JJG.A(38412)));
            if (WPG.A(YDK.A(tsCurrentMode), JJG.A(63563)))
              CYG.A(tsMyAnalysis, false);
            else
              CYG.A(tsMyAnalysis, true);
          }
          ZoneDataItem zoneDataItem = sender as ZoneDataItem;
          if (zoneDataItem != null)
          {
            UPK.A(gc, WinFormChartConstant.Mode.TradeHunterLevelCalls);
            WYK.A(gc, BZK.A(zoneDataItem));
            ZYK.A(gc, AZK.A(zoneDataItem));
            TDK.A(tsCurrentMode, WNG.A(JJG.A(67072), YYK.A(zoneDataItem), JJG.A(38412)));
            if (WPG.A(YDK.A(tsCurrentMode), JJG.A(63563)))
            {
              CYG.A(tsMyAnalysis, false);
              break;
            }
            CYG.A(tsMyAnalysis, true);
            break;
          }
          break;
        case eAccessModule.XLTOption:
          XltOptCall xltOptCall = sender as XltOptCall;
          if (xltOptCall != null)
          {
            UPK.A(gc, WinFormChartConstant.Mode.XLTOption);
            WYK.A(gc, XYK.A(xltOptCall));
            SQK.A(gc, UQK.A(xltOptCall));
            break;
          }
          break;
      }
    }

    private void UB(object sender, EventArgs e)
    {
      try
      {
        if (QNG.A(YDK.A(tsMousePointerMain), JJG.A(64922)))
        {
          RDK.A(tsMousePointerMain, JJG.A(64897));
          KZK.A(anz, null, null);
          MEK.A(tsMousePointerMain, HUK.A());
        }
        else
        {
          RDK.A(tsMousePointerMain, JJG.A(64922));
          JZK.A(anz, null, null);
          MEK.A(tsMousePointerMain, IUK.A());
        }
        if (BTH.A(toolStripChartToolsMenuVisible) < BTH.A(anz))
          IRG.A(toolStripChartToolsMenuVisible, BTH.A(anz));
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67175), SOG.A(ex)));
      }
    }

    public void SetToolMenuMousePointerIcon()
    {
      try
      {
        anz = (GraphContainer) ESG.A(this);
        if (EYG.A(anz.trackerBallToolStripMenuItem))
        {
          MEK.A(tsMousePointerMain, IUK.A());
          RDK.A(tsMousePointerMain, JJG.A(64922));
          MEK.A(anz.trackerBallToolStripMenuItem, null);
          CYG.A(anz.trackerBallToolStripMenuItem, true);
          LZK.A(anz.trackerBallToolStripMenuItem, CheckState.Checked);
          CYG.A(anz.crossHairToolStripMenuItem, false);
          MEK.A(anz.crossHairToolStripMenuItem, IUK.A());
        }
        else
        {
          MEK.A(tsMousePointerMain, HUK.A());
          RDK.A(tsMousePointerMain, JJG.A(64897));
          MEK.A(anz.crossHairToolStripMenuItem, null);
          CYG.A(anz.crossHairToolStripMenuItem, true);
          LZK.A(anz.crossHairToolStripMenuItem, CheckState.Checked);
          CYG.A(anz.trackerBallToolStripMenuItem, false);
          MEK.A(anz.trackerBallToolStripMenuItem, HUK.A());
        }
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67190), SOG.A(ex)));
      }
    }

    public void SetToolMenuMousePointerIconForChartOpen()
    {
      try
      {
        anz = (GraphContainer) ESG.A(this);
        if (QNG.A(YDK.A(tsMousePointerMain), JJG.A(64897)))
        {
          RDK.A(tsMousePointerMain, JJG.A(64897));
          MEK.A(tsMousePointerMain, HUK.A());
          MEK.A(anz.crossHairToolStripMenuItem, null);
          CYG.A(anz.crossHairToolStripMenuItem, true);
          LZK.A(anz.crossHairToolStripMenuItem, CheckState.Checked);
          CYG.A(anz.trackerBallToolStripMenuItem, false);
          MEK.A(anz.trackerBallToolStripMenuItem, HUK.A());
        }
        else
        {
          RDK.A(tsMousePointerMain, JJG.A(64922));
          MEK.A(anz.trackerBallToolStripMenuItem, null);
          CYG.A(anz.trackerBallToolStripMenuItem, true);
          LZK.A(anz.trackerBallToolStripMenuItem, CheckState.Checked);
          CYG.A(anz.crossHairToolStripMenuItem, false);
          MEK.A(anz.crossHairToolStripMenuItem, IUK.A());
        }
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67190), SOG.A(ex)));
      }
    }

    private void VB(object sender, EventArgs e)
    {
      try
      {
        GraphContainer gc = anz = (GraphContainer) ESG.A(this);
        if (!YUI.A() || QPI.A(gc) != WinFormChartConstant.Mode.MyAnalysis)
          return;
        MZK.A(this, MTG.A(gc));
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67249), SOG.A(ex)));
      }
    }

    private void A(object sender, MouseEventArgs e)
    {
      try
      {
        this.I();
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67266), SOG.A(ex)));
      }
    }

    private void I()
    {
      try
      {
        NZK.A(this, IOI.A());
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67287), SOG.A(ex)));
      }
    }

    private void WB(object sender, EventArgs e)
    {
      try
      {
        this.I();
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67266), SOG.A(ex)));
      }
    }

    public void setToolsStudyVisibility(WinFormChartConstant.Mode mode)
    {
      try
      {
        anz = (GraphContainer) ESG.A(this);
        if (anz == null)
        {
          IKG.A(GeneralEvents.Reference, (object) this, JJG.A(67298));
          return;
        }
        if (SMG.A(BIK.A(ZGH.A()), JJG.A(61388)))
        {
          HOK.A(anz.tsChartLinkingContextMenu, false);
          HOK.A(tsChartLinkingMain, false);
        }
        else
        {
          HOK.A(anz.tsChartLinkingContextMenu, true);
          HOK.A(tsChartLinkingMain, true);
        }
        switch (mode)
        {
          case WinFormChartConstant.Mode.MyAnalysis:
          case WinFormChartConstant.Mode.TradeHunterCalls:
          case WinFormChartConstant.Mode.TradeHunterLevelCalls:
          case WinFormChartConstant.Mode.StockInvestor:
            HOK.A(tsStudyMain1, true);
            HOK.A(tsToolsMain, true);
            HOK.A(tsTrendLineMain, true);
            HOK.A(tsHorizontalLineMain, true);
            HOK.A(tsRetracementLineMain, true);
            HOK.A(tsFreeLineMain, true);
            HOK.A(tVerticalLineMain, true);
            HOK.A(tsFibonacciLineMain, true);
            HOK.A(tsMeasureToolMain, true);
            HOK.A(tsFibonacciArcMain, true);
            HOK.A(tsFibonacciFanMain, true);
            HOK.A(apo, true);
            HOK.A(app, true);
            HOK.A(aok, true);
            HOK.A(anz.mnuGraph_Study, true);
            HOK.A(anz.mnuVolume, true);
            HOK.A(anz.mnuVolumePlus, true);
            HOK.A(anz.mnuGraph_AddStudy, true);
            HOK.A(anz.mnuGraph_RemoveStudy, true);
            HOK.A(anz.mnuGraph_HideUnHide, true);
            HOK.A(anz.mnuGraph_VerticalLine, true);
            HOK.A(anz.mnuGraph_HorizontalLine, true);
            HOK.A(anz.mnuGraph_Text, true);
            HOK.A(anz.mnuGraph_FreeLine, true);
            HOK.A(anz.mnuGraph_TrendLine, true);
            HOK.A(anz.mnuGraph_HorizontalLine, true);
            HOK.A(anz.mnuGraph_Symbol, true);
            HOK.A(anz.mnuGraph_RetracementLine, true);
            HOK.A(anz.mnuGraph_FibFan, true);
            HOK.A(anz.mnuGraph_FibArc, true);
            HOK.A(anz.mnuGraph_FibTime, true);
            HOK.A(anz.mnuGraph_MeasureTool, true);
            HOK.A(anz.fibonacciExtensionToolStripMenuItem, true);
            HOK.A(anz.hideUnhideToolsToolStripMenuItem, true);
            HOK.A(anz.mnuGraph_ModifyStudy, true);
            HOK.A(anz.freeHandToolStripMenuItem, true);
            HOK.A(tsStudyMain1, LOK.A(this, YDK.A(tsStudyMain1)));
            HOK.A(tsRemoveStudyMain, LOK.A(this, YDK.A(tsRemoveStudyMain)));
            HOK.A(tsModifyStudyMain, LOK.A(this, YDK.A(tsModifyStudyMain)));
            HOK.A(anz.mnuGraph_RemoveLines, true);
            HOK.A(toolStripRemoveToolsMain, LOK.A(this, YDK.A(toolStripRemoveToolsMain)));
            if (Enumerable.Count<ITool>((IEnumerable<ITool>) anz.lstTools, new Func<ITool, bool>(u.bxv.M)) > 0)
            {
              AJK.A(tsStoplossMain, LOK.A(this, YDK.A(tsStoplossMain)));
              AJK.A(tsTargetMain, LOK.A(this, YDK.A(tsTargetMain)));
            }
            HOK.A(mnuVolumeMain, true);
            HOK.A(tsRemoveIgniteToolsSub, true);
            HOK.A(tsPitchForkMain, true);
            HOK.A(tsSymbolMain, true);
            HOK.A(tsTextMain, true);
            HOK.A(tsBuySellFromChartMain, true);
            HOK.A(anz.mnuGraph_TargetLine, true);
            break;
        }
        if (mode == WinFormChartConstant.Mode.StockInvestor)
        {
          AJK.A(tsPlay, false);
          AJK.A(tsPause, false);
          HOK.A(tsPause, false);
          HOK.A(tsFavoriteMain, false);
          B(false);
          HOK.A(tsDemandZoneMain, LOK.A(this, YDK.A(tsDemandZoneMain)));
          HOK.A(tsSupplyZoneMain, LOK.A(this, YDK.A(tsSupplyZoneMain)));
          HOK.A(tsDemandZoneSub, true);
          HOK.A(tsSupplyZoneSub, true);
          HOK.A(tsEntryM1, LOK.A(this, YDK.A(tsEntryM1)));
          HOK.A(tsEntrySub, true);
          HOK.A(tsStopLossSub, true);
          HOK.A(tsTargetSub, true);
          HOK.A(tsRemoveToolsMain, LOK.A(this, YDK.A(tsRemoveToolsMain)));
          AJK.A(tsMode, true);
          AJK.A(aoj, true);
          HOK.A(anz.mnuGraph_EntryLine, true);
          HOK.A(anz.mnuGraph_StopLoss, true);
          HOK.A(anz.mnuGraph_TargetLine, true);
          HOK.A(anz.mnuGraph_DemandZone, true);
          HOK.A(anz.mnuGraph_SupplyZone, true);
          AJK.A(tsATCOrderReport, false);
          HOK.A(mnuVolumeMain, true);
          HOK.A(tsChartBookSettingsSub, false);
          HOK.A(tsLastViewd10ScripsSub, false);
          HOK.A(tspredefinedMarketWatchToolStripMenuItemSub, false);
          HOK.A(tsSavedMarketWatchSub, false);
          HOK.A(tsFavoriteMain, false);
          HOK.A(tsChartBookSettingsSub, false);
          HOK.A(tsFavoriteStocksSub, false);
          HOK.A(tsBuySellFromChartMain, true);
        }
        else
        {
          HOK.A(tsChartBookListMain, true);
          HOK.A(tsFavoriteMain, true);
          B(true);
        }
        if (PYG.A(UserInfo.DicModule, eAccessModule.MarketWatch) && !PYG.A(UserInfo.DicModule, eAccessModule.Ignite))
        {
          AJK.A(iGLevelsToolStripMenuItem, false);
          AJK.A(tsCopyTo, false);
        }
        else if (PYG.A(UserInfo.DicModule, eAccessModule.Ignite))
        {
          AJK.A(iGLevelsToolStripMenuItem, true);
          AJK.A(tsCopyTo, true);
        }
        E();
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67359), SOG.A(ex)));
      }
    }
  }
}
