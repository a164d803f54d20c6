using DevExpress.Xpf.Charts;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        private string CommaSeparatedListOfScripsFof5Years(string exch, params string[] scripType)
        {
            StringBuilder sfff = new StringBuilder();
            IEnumerable<MarketWatchItem> MWItem = null;
            try
            {
                MWItem = GetScripsFromMarketWatchTable(exch, scripType);
                if (MWItem != null)
                {
                    foreach (var type in scripType)
                    {
                        if (type != null)
                        {
                            if (string.Equals(type, "NC"))
                            {
                                string scripCode = MWItem.Join(MarketData.NCScripmaster, m => m.ScripCode, s => s.Key, (m, s) => s.Key).Aggregate((a, b) => a + "," + b);
                                if (scripCode.Length > 0)
                                { sfff.Append(scripCode); }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "(CommaSeparatedListOfScripsFof5Years) Handled in UCRelativeStrength -> " + ex?.ToString());
            }
            return sfff.ToString();
        }
        private string GetCommaSeparatedListOfScrips(params string[] scripType)
        {
            StringBuilder value = new StringBuilder();
            List<MarketWatchItem> mwitem = new List<MarketWatchItem>();
            try
            {
                if (sectorIndexList.Any(c => c.IndexCode == SelectedAllIndex))
                {
                    if (sectorIndexList.Any(c => c.IndexCode == SelectedSelectiveIndex))
                    {
                        mwitem.AddRange(GetScripsFromMarketWatchTable(SelectedAllIndex, scripType));
                        List<MarketWatchItem> selectiveItems = GetScripsFromMarketWatchTable(SelectedSelectiveIndex, new string[] { SAConstants.SelectedExchange }).ToList();
                        for (int i = 0; i < mwitem.Count; i++)
                        {
                            MarketWatchItem duplicate = selectiveItems.FirstOrDefault(m => m.ScripCode == mwitem[i].ScripCode);
                            if (duplicate != null)
                            {
                                selectiveItems.Remove(duplicate);
                            }
                        }
                        if (selectiveItems.Count > 0)
                        {
                            mwitem.AddRange(selectiveItems);
                        }
                    }
                }
                if (mwitem != null && mwitem.Count > 0)
                {
                    foreach (var type in scripType)
                    {
                        if (type != null)
                        {
                            if (string.Equals(type, "NC"))
                            {
                                string scripCode = mwitem.Join(MarketData.NCScripmaster, m => m.ScripCode, s => s.Key, (m, s) => s.Key).Aggregate((a, b) => a + "," + b);

                                if (scripCode.Length > 0)
                                {
                                    value.Append(scripCode);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "(mwitem) Handled in UCRelativeStrength -> " + ex?.ToString());
            }
            return value.ToString();
        }
        private bool isDataAvailable(RSIDataSelective c)
        {
            if (string.Equals(c.IndexCode, SelectedSelectiveIndex))
            {
                return string.Equals(c.SID, NIIndex);
            }
            return false;
        }
        private bool isSelectiveDataAvailable(RSIDataSelective c)
        {
            if (string.Equals(c.IndexCode, SelectedSelectiveIndex))
            {
                return string.Equals(c.SID, NIIndex);
            }
            return false;
        }
        private bool isSectorDataAvailable(RSIDataSelective c)
        {
            if (c.IndexCode != SelectedAllIndex)
            {
                return string.Equals(c.SID, NIIndex);
            }
            return false;
        }
        private bool isOtherDataAvailable(RSIDataSelective c)
        {
            if (c.IndexCode != SelectedAllIndex)
            {
                return string.Equals(c.SID, NIIndex);
            }
            return false;
        }
        private bool MWChange(RSIDataSelective c)
        {
            return string.Equals(c.SID, NIIndex);
        }
        private bool SectChange(RSIDataSelective c)
        {
            if (c.IndexCode != SelectedAllIndex)
            {
                return string.Equals(c.SID, NIIndex);
            }
            return false;
        }
    }
}
