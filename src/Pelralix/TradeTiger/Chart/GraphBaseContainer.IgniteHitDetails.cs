/*
 * Builds and refreshes the hit-list records (IgniteHitListDetail) for demand-zone and supply-zone
 * tools on the chart. Each record gets formatted stop-loss and target prices, a BUY or SELL
 * direction, and start and end times. The records are appended to a list the caller passes in.
 * Both record builders read the shared igcUpdateHL list of earlier hit updates and anz, which
 * supplies the tool list and the currency flag. The add path may reuse an entry from igcUpdateHL,
 * while the update path requires one. Exceptions are reported through GeneralEvents.Reference.Fire
 * and not rethrown. Two UI helpers switch the zone-drawing controls on or off together and bump a
 * visible update counter.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Indicators;
using static Pelralix.TradeTiger.Global.Constants;
using System.Media;
using System.Timers;
using System.Windows;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Appends one record for a demand or supply zone; any other tool type adds nothing. zones
        /// is an earlier set of tools matched to this one by toolName. An existing igcUpdateHL
        /// entry is reused when one matches; otherwise a new record is built from masterId,
        /// identity and toolTypes.
        /// </summary>
        private void AddIgniteZoneHitDetail(List<IgniteHitListDetail> hitDetails, List<ZoneRectangleNew> zones, ZoneRectangleNew tool, int identity, int masterId, byte toolTypes)
        {
            // Currency charts show three decimals, others two. For example, 101.2 becomes
            // "101.200" or "101.20".
            string priceFormat = "0.00";
            if (anz != null)
            {
                if (anz.iscurrency)
                {
                    priceFormat = "0.000";
                }
            }
            try
            {
                if (tool.toolType == ToolType.DemandZone)
                {
                    // Takes the demand price of the earlier entry with the same toolName.
                    // FirstOrDefault on floats yields 0 when there is none, so a brand-new zone is
                    // compared against 0.
                    float previousZone = zones.Where(z => z.toolName == tool.toolName).Select(d => d.demandZone).FirstOrDefault();

                    // Only entries flagged IsZoneObject are counted. A null list counts as 0,
                    // which rules out the flip branch below.
                    int zoneHitCount = igcUpdateHL?.Count(hlt => hlt.IsZoneObject) ?? 0;

                    List<ZoneRectangleNew> demandZones = this.anz.lstTools.OfType<ZoneRectangleNew>().Where(z => z.toolType == ToolType.DemandZone).ToList();

                    int maxid = 0;

                    if (demandZones.Count() > Constants.ZeroInt)
                    {
                        // The number is taken from the first demand zone in anz.lstTools, from the
                        // text before its first '-'. A name starting "12-" gives 12. A prefix that
                        // is not an integer throws FormatException or OverflowException, which is
                        // caught below, and then no record is added.
                        maxid = int.Parse(demandZones.First().toolName.Split('-')[0]);
                    }
                    // A higher demand price than the earlier one gives BUY, and an equal or lower
                    // price gives SELL. With no earlier entry the comparison is against 0, so any
                    // positive price gives BUY.
                    string tradeStatus = tool.demandZone > previousZone ? Constants.BUY : Constants.SELL;

                    IgniteHitListDetail hitDetail = null;
                    if (zoneHitCount > 0 && demandZones.Count() > Constants.ZeroInt && igcUpdateHL != null && igcUpdateHL.Any(h => h.Identity == maxid))
                    {
                        // The first hit update carrying the top zone's number sets the direction,
                        // and the new zone takes the opposite side. This alternates BUY and SELL
                        // between successive zones. When no entry has that Identity, the branch
                        // below is used instead.
                        tradeStatus = igcUpdateHL.Where(h => h.Identity == maxid).FirstOrDefault().tradeStatus;
                        // Any status other than BUY, including an empty one, turns into BUY.
                        tradeStatus = (tradeStatus == Constants.BUY) ? Constants.SELL : Constants.BUY;
                        // The reused entry must carry both maxid and the flipped status. If none
                        // does, hitDetail stays null and a new record is created.
                        hitDetail = igcUpdateHL.Where(h => h.Identity == maxid && h.tradeStatus == tradeStatus).FirstOrDefault();
                    }
                    else if (igcUpdateHL != null)
                    {
                        // The fallback takes the first entry with the same direction, whatever its
                        // Identity.
                        hitDetail = igcUpdateHL.Where(h => h.tradeStatus == tradeStatus).FirstOrDefault();
                    }

                    // The reused entry is the object held in igcUpdateHL, so these assignments
                    // change that list too. Its MasterId, Identity, Symbol and ToolTypes keep
                    // their old values rather than the arguments.
                    if (hitDetail != null)
                    {
                        hitDetail.Stoploss = tool.demandZone.ToString(priceFormat);
                        hitDetail.Target = tool.supplyZone.ToString(priceFormat);
                        hitDetail.tradeStatus = tradeStatus;
                        hitDetail.AppliedAt = this.ParseStringDateWithEmptyEndDateCheck(tool.dateFormat, tool.time1DP);
                        hitDetail.EndDate = this.ParseStringDateWithEmptyEndDateCheck(tool.endDate, tool.time2DP);
                        
                        hitDetails.Add(hitDetail);
                    }
                    else
                    {
                        // Only a new record takes masterId, identity and toolTypes from the
                        // caller.
                        hitDetails.Add(new IgniteHitListDetail()
                        {
                            MasterId = masterId,
                            Identity = identity,
                            Symbol = tool.GetStockName(),
                            Stoploss = tool.demandZone.ToString(priceFormat),
                            Target = tool.supplyZone.ToString(priceFormat),
                            tradeStatus = tradeStatus,
                            AppliedAt = this.ParseStringDateWithEmptyEndDateCheck(tool.dateFormat, tool.time1DP),
                            EndDate = this.ParseStringDateWithEmptyEndDateCheck(tool.endDate, tool.time2DP),
                            ToolTypes = toolTypes
                        });
                    }

                }
                else if (tool.toolType == ToolType.SupplyZone)
                {
                    float previousZone = zones.Where(z => z.toolName == tool.toolName).Select(d => d.demandZone).FirstOrDefault();

                    List<ZoneRectangleNew> supplyZones = this.anz.lstTools.OfType<ZoneRectangleNew>().Where(z => z.toolType == ToolType.SupplyZone).ToList();

                    int maxid = 0;

                    if (supplyZones.Count() > Constants.ZeroInt)
                    {
                        // Same numbering rule as for demand zones, but read from the first supply
                        // zone.
                        maxid = int.Parse(supplyZones.First().toolName.Split('-')[0]);
                    }

                    string tradeStatus = string.Empty;
                    // A supply zone with no earlier entry in the list starts as SELL. The
                    // comparison below uses the demand price against the earlier demand price.
                    if (previousZone == Constants.ZeroInt)
                    {
                        tradeStatus = Constants.SELL;
                    }
                    else
                    {
                        // Equal prices give BUY here, while the demand branch gives SELL on a tie.
                        tradeStatus = tool.demandZone < previousZone ? Constants.SELL : Constants.BUY;
                    }

                    int zoneHitCount = igcUpdateHL?.Count(hlt => hlt.IsZoneObject) ?? 0;
                    IgniteHitListDetail hitDetail = null;
                    if (zoneHitCount > 0 && supplyZones.Count() > Constants.ZeroInt && igcUpdateHL != null && igcUpdateHL.Any(h => h.Identity == maxid))
                    {
                        // FirstOrDefault cannot return null here, because Any has just confirmed a
                        // match.
                        tradeStatus = igcUpdateHL.Where(h => h.Identity == maxid).FirstOrDefault().tradeStatus;
                        // Any status other than SELL turns into SELL, the mirror of the demand
                        // branch.
                        tradeStatus = (tradeStatus == Constants.SELL) ? Constants.BUY : Constants.SELL;
                        hitDetail = igcUpdateHL.Where(h => h.Identity == maxid && h.tradeStatus == tradeStatus).FirstOrDefault();
                    }
                    else if (igcUpdateHL != null)
                    {
                        hitDetail = igcUpdateHL.Where(h => h.tradeStatus == tradeStatus).FirstOrDefault();
                    }

                    if (hitDetail != null)
                    {
                        hitDetail.Stoploss = tool.demandZone.ToString(priceFormat);
                        hitDetail.Target = tool.supplyZone.ToString(priceFormat);
                        hitDetail.tradeStatus = tradeStatus;
                        hitDetail.AppliedAt = this.ParseStringDateWithEmptyEndDateCheck(tool.dateFormat, tool.time1DP);
                        hitDetail.EndDate = this.ParseStringDateWithEmptyEndDateCheck(tool.endDate, tool.time2DP);
                        
                        hitDetails.Add(hitDetail);
                    }
                    else
                    {
                        hitDetails.Add(new IgniteHitListDetail()
                        {
                            MasterId = masterId,
                            Identity = identity,
                            Symbol = tool.GetStockName(),
                            Stoploss = tool.demandZone.ToString(priceFormat),
                            Target = tool.supplyZone.ToString(priceFormat),
                            tradeStatus = tradeStatus,
                            AppliedAt = this.ParseStringDateWithEmptyEndDateCheck(tool.dateFormat, tool.time1DP),
                            EndDate = this.ParseStringDateWithEmptyEndDateCheck(tool.endDate, tool.time2DP),
                            ToolTypes = toolTypes
                        });
                    }

                }

            }
            catch (ArgumentNullException e0) { GeneralEvents.Reference.Fire(this, "DrawIgniteZoneLine!Error:" + e0.StackTrace); }
            catch (FormatException e1) { GeneralEvents.Reference.Fire(this, "DrawIgniteZoneLine!Error:" + e1.StackTrace); }
            catch (OverflowException e2) { GeneralEvents.Reference.Fire(this, "DrawIgniteZoneLine!Error:" + e2.StackTrace); }
            catch (Exception e3) { GeneralEvents.Reference.Fire(this, "DrawIgniteZoneLine!Error:" + e3.StackTrace); }

        }

        /// <summary>
        /// Refreshes an entry that must already exist in igcUpdateHL under identity. Its prices and
        /// dates are rewritten, its direction is recomputed, and the same object is appended to
        /// hitDetails. A null list or a missing entry throws, the catch reports it, and nothing is
        /// added. MasterId, Identity and ToolTypes are left untouched.
        /// </summary>
        private void UpdateIgniteZoneHitDetail(List<IgniteHitListDetail> hitDetails, List<ZoneRectangleNew> zones, ZoneRectangleNew tool, int identity, int masterId)
        {
            try
            {
                string priceFormat = "0.00";
                if (anz != null)
                {
                    if (anz.iscurrency)
                    {
                        priceFormat = "0.000";
                    }
                }
                float previousZone = 0;

                IgniteHitListDetail hitDetail = igcUpdateHL.FirstOrDefault(h => h.Identity == identity);
                hitDetail.Stoploss = tool.demandZone.ToString(priceFormat);
                hitDetail.Target = tool.supplyZone.ToString(priceFormat);
                hitDetail.AppliedAt = this.ParseStringDateWithEmptyEndDateCheck(tool.dateFormat, tool.time1DP);
                hitDetail.EndDate = this.ParseStringDateWithEmptyEndDateCheck(tool.endDate, tool.time2DP);

                if (tool.toolType == ToolType.DemandZone)
                {
                    previousZone = zones.Where(z => z.toolName == tool.toolName).Select(d => d.demandZone).FirstOrDefault();
                    // Another entry under the same masterId with a different identity supplies the
                    // direction, copied as is. The add path flips its direction instead.
                    if (igcUpdateHL.FirstOrDefault(h => h.MasterId == masterId && h.Identity != identity) != null)
                    {
                        hitDetail.tradeStatus = igcUpdateHL.FirstOrDefault(h => h.MasterId == masterId && h.Identity != identity).tradeStatus;
                    }
                    else
                    {
                        // With no earlier entry the default is BUY. Otherwise a higher demand
                        // price gives BUY, and an equal or lower one gives SELL.
                        if (previousZone == Constants.ZeroInt)
                        {
                            hitDetail.tradeStatus = Constants.BUY;
                        }
                        else
                        {
                            hitDetail.tradeStatus = tool.demandZone > previousZone ? Constants.BUY : Constants.SELL;
                        }
                    }
                }
                else if (tool.toolType == ToolType.SupplyZone)
                {
                    // This lookup is null-checked, so previousZone stays 0 when no earlier entry
                    // exists, the same result the demand branch gets from FirstOrDefault.
                    ZoneRectangleNew toolZone = zones.FirstOrDefault(z => z.toolName == tool.toolName);
                    if (toolZone != null)
                    {
                        previousZone = toolZone.demandZone;
                    }
                    if (igcUpdateHL.FirstOrDefault(h => h.MasterId == masterId && h.Identity != identity) != null)
                    {
                        hitDetail.tradeStatus = igcUpdateHL.FirstOrDefault(h => h.MasterId == masterId && h.Identity != identity).tradeStatus;
                    }
                    else
                    {
                        // With no earlier entry the default is SELL. Otherwise a lower demand
                        // price gives SELL, and an equal or higher one gives BUY.
                        if (previousZone == Constants.ZeroInt)
                        {
                            hitDetail.tradeStatus = Constants.SELL;
                        }
                        else
                        {
                            hitDetail.tradeStatus = tool.demandZone < previousZone ? Constants.SELL : Constants.BUY;
                        }
                    }
                }

                // After this the object sits in both igcUpdateHL and hitDetails.
                hitDetails.Add(hitDetail);
            }
            catch (Exception e0) { GeneralEvents.Reference.Fire(this, "DrawIgniteZoneLine!Error:" + e0.StackTrace); }

        }

        /// <summary>
        /// Combines the calendar day from date with a "HH:mm:ss" time. For example, "09:15:30"
        /// gives 9:15:30 on that day. Any time of day carried by date itself is dropped.
        /// </summary>
        private DateTime ParseStringDateWithEmptyEndDateCheck(string date, string time)
        {
            try
            {
                // The split runs before the empty check. An empty string yields a single empty
                // part, which is never read.
                string[] timeParts = time.Split(':');
                DateTime parsedDate = date.AsDate();
                if (time.Length == Constants.ZeroInt)
                {
                    // An empty time means midnight of the parsed day.
                    return new DateTime(parsedDate.Year, parsedDate.Month, parsedDate.Day);
                }
                else
                {
                    // A time with fewer than three parts, a non-numeric part or an out-of-range
                    // value throws, and so does a null time at the split. In every such case the
                    // catch returns DateTime.MinValue, which then becomes AppliedAt or EndDate.
                    return new DateTime(parsedDate.Year, parsedDate.Month, parsedDate.Day, int.Parse(timeParts[0]), int.Parse(timeParts[1]), int.Parse(timeParts[2]));
                }
            }
            catch (Exception e0) { GeneralEvents.Reference.Fire(this, "parseStringDateWithEmptyEndDateCheck" + e0.StackTrace); return DateTime.MinValue; }
        }
        /// <summary>
        /// Turns the zone, entry, stop-loss and target tools on or off as one group, in both the
        /// local toolbar items and the matching menu items on anz, together with remove-tools and
        /// buy/sell. The settings are applied in order, and an exception stops the rest. If anz is
        /// null, for example, the first ten items change and the menu items do not.
        /// </summary>
        private void LinkEnableDisable(bool enable)
        {
            try
            {
                tsDemandZoneMain.Enabled = enable;
                tsSupplyZoneMain.Enabled = enable;
                tsDemandZoneSub.Enabled = enable;
                tsSupplyZoneSub.Enabled = enable;
                tsEntryM1.Enabled = enable;
                tsStoplossMain.Enabled = enable;
                tsTargetMain.Enabled = enable;
                tsEntrySub.Enabled = enable;
                tsStopLossSub.Enabled = enable;
                tsTargetSub.Enabled = enable;
                this.anz.mnuGraph_PitchFork.Enabled = enable;
                this.anz.mnuGraph_DemandZone.Enabled = enable;
                this.anz.mnuGraph_SupplyZone.Enabled = enable;
                this.anz.mnuGraph_EntryLine.Enabled = enable;
                this.anz.mnuGraph_StopLoss.Enabled = enable;
                this.anz.mnuGraph_TargetLine.Enabled = enable;
                this.tsRemoveIgniteToolsSub.Enabled = enable;
                this.tsBuySellFromChartMain.Enabled = enable;

            }
            catch (Exception e) { GeneralEvents.Reference.Fire(this, "ignitecall->LinkEnableDisable." + e.StackTrace); }

        }

        /// <summary>
        /// Increments IgniteUpdateCount, shows the new value on tsUpdate and restyles it. Each call
        /// allocates a new 12-point Font built from CommonResource.Y001.
        /// </summary>
        public void IgniteUpdateCallIncrement()
        {
            try
            {
                IgniteUpdateCount++;
                tsUpdate.Text = IgniteUpdateCount.ToString();
                tsUpdate.ForeColor = CommonResource.BDM;
                tsUpdate.BackColor = CommonResource.BDL;
                tsUpdate.Font = new Font(CommonResource.Y001, 12);
            }
            catch (Exception e) { GeneralEvents.Reference.Fire(this, "IgniteUpdateCallIncrement" + e.StackTrace); }

        }


    }
}
