using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using A;

namespace Pelralix.TradeTiger.Data
{
    internal sealed class GraphDataStore
    {
        public delegate GraphData GetGraphDataDelegate(string exchange, string scripCode, Constants.GraphDataType chartType, string exchangeScrip, GraphData dtOut, BinaryFormatter bin);

        internal GraphData GetGraphData(string exchange, string scripCode, Constants.GraphDataType chartType)
        {
            GraphData dtOut = null;
            try
            {
                string exchangeScrip = "";
                exchangeScrip = GetExchScrip(exchange, scripCode, chartType);
                BinaryFormatter bin = new BinaryFormatter();
                if (exchangeScrip.Length > 0)
                    dtOut = this.GetGraphOut(exchange, scripCode, chartType, exchangeScrip, dtOut, bin);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, exception.ToString());
            }
            if (dtOut == null)
                dtOut = new GraphData();
            return dtOut;
        }

        private GraphData GetGraphOut(string exchange, string scripCode, Constants.GraphDataType chartType, string exchangeScrip, GraphData dtOut, BinaryFormatter bin)
        {
            try
            {
                string path = GetSourceDirectoryPath(chartType, exchange);
                string compressedPath = path + GFO.A(2959) + exchangeScrip + GFO.A(1617);
                path = path + GFO.A(2959) + exchangeScrip + GFO.A(1628);
                if (File.Exists(compressedPath))
                {
                    lock (compressedPath)
                    {
                        CXceed xceed = new CXceed();
                        string compressedText = File.ReadAllText(compressedPath);
                        string plainText = xceed.Decompress(Encoding.Default.GetBytes(compressedText));
                        dtOut = ScripToDataTable(plainText);
                    }
                }
                else if (File.Exists(path))
                {
                    try
                    {
                        lock (string.Intern(path))
                        {
                            using (Stream ms = File.Open(path, FileMode.Open))
                            {
                                ms.Position = 0L;
                                dtOut = (GraphData)bin.Deserialize(ms);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        GeneralEvents.Reference.RaiseEvent(this, GFO.A(2962) + exception.ToString());
                    }
                    if (chartType != Constants.GraphDataType.Normal)
                        StaticMethods.DeleteFile(path);
                }
                else if (File.Exists(StaticMethods.ReplaceFileWithFolder(path, GFO.A(1628), GFO.A(1637))))
                {
                    if (chartType != Constants.GraphDataType.Normal)
                    {
                        try
                        {
                            XZipClass state = new XZipClass();
                            state.ConvertZipToBinaryFile(Path.GetFileNameWithoutExtension(path) + GFO.A(1637), Path.GetDirectoryName(path), string.Empty, exchangeScrip + chartType.ToString());
                        }
                        catch (Exception exception)
                        {
                            GeneralEvents.Reference.RaiseEvent(this, GFO.A(3027) + exception.ToString());
                        }
                    }
                    if (File.Exists(path))
                    {
                        try
                        {
                            lock (string.Intern(path))
                            {
                                using (Stream ms = File.Open(path, FileMode.Open))
                                {
                                    ms.Position = 0L;
                                    dtOut = (GraphData)bin.Deserialize(ms);
                                }
                                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3090) + dtOut.Rows[0].ChartDate + GFO.A(3133) + exchange + scripCode);
                            }
                        }
                        catch (Exception exception)
                        {
                            GeneralEvents.Reference.RaiseEvent(this, GFO.A(3152) + exception.ToString());
                        }
                        if (chartType != Constants.GraphDataType.Normal)
                            StaticMethods.DeleteFile(path);
                    }
                }
            }
            catch (SerializationException exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3219) + exception.ToString());
            }
            catch (SecurityException exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3284) + exception.ToString());
            }
            catch (ArgumentNullException exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3351) + exception.ToString());
            }
            catch (IOException exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3418) + exception.ToString());
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3485) + exception.ToString());
            }
            if (dtOut == null)
                dtOut = new GraphData();
            return dtOut;
        }

        private GraphData ScripToDataTable(string inputs)
        {
            string[] datasplit = inputs.Split(new char[] { '$' });
            string[] sharesOriginal = datasplit[0].Split(new char[] { '|' });
            string[] sharesCorporateAction = datasplit[1].Split(new char[] { '|' });
            List<CorporateAction> corporateActions = new List<CorporateAction>(sharesCorporateAction.Length);
            List<GraphDataItem> graphDataItemList = new List<GraphDataItem>(sharesOriginal.Length);
            try
            {
                int lpCnt;
                for (lpCnt = 0; lpCnt < sharesOriginal.Length; lpCnt++)
                {
                    string[] items = sharesOriginal[lpCnt].Split(new char[] { ',' });
                    float temp;
                    float.TryParse(items[8], out temp);
                    graphDataItemList.Add(new GraphDataItem(items[0], items[1], items[2], items[3], items[4], items[5], items[6], items[7], temp));
                }
                for (lpCnt = 0; lpCnt < sharesCorporateAction.Length; lpCnt++)
                {
                    try
                    {
                        if (sharesCorporateAction[lpCnt].Trim().Length > 0)
                        {
                            string[] items = sharesCorporateAction[lpCnt].Split(new char[] { ',' });
                            corporateActions.Add(new CorporateAction()
                            {
                                Symbol = int.Parse(items[0]),
                                SectypeId = Convert.ToInt32(items[1]),
                                ExDate = DateTime.Parse(items[2]),
                                DividendAmt = decimal.Parse(items[3]),
                                Dividend = decimal.Parse(items[4]),
                                Bonus = Convert.ToInt32(items[5]),
                                PurposeDescription = items[6]
                            });
                        }
                    }
                    catch (Exception exception)
                    {
                        GeneralEvents.Reference.RaiseEvent(this, GFO.A(3552) + exception.ToString());
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, exception.ToString());
            }
            GraphData dtOut = new GraphData();
            dtOut.Set(graphDataItemList, corporateActions);
            return dtOut;
        }

        /// <summary>
        /// Updating Graph Data
        /// </summary>
        /// <param name="key">Exchange and ScripCode</param>
        /// <param name="dtOut">Graph Values for the Exchange and ScripCode</param>
        internal void UpdateGraphData(GraphKey key, GraphData dtOut, Constants.GraphDataType chartType = Constants.GraphDataType.Monthly)
        {
            if (dtOut == null || dtOut.Rows.Count == 0) return;
            string exchangeScrip = GetExchScrip(key.ExchangeCode, key.ScripCode, chartType);
            try
            {
                if (exchangeScrip.Length > 0)
                {
                    string dirPath = GetSourceDirectoryPath(key.ChartType, key.ExchangeCode);
                    string compressedPath = dirPath + GFO.A(2959) + exchangeScrip + GFO.A(1617);
                    lock (dtOut)
                    {
                        string xml = this.GetGraphOut(dtOut);
                        CXceed xceed = new CXceed();
                        string compressedText = xceed.Compress(xml);
                        File.WriteAllText(compressedPath, compressedText);
                    }
                }
            }
            catch (SerializationException exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3575) + exception.ToString());
            }
            catch (SecurityException exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3640) + exception.ToString());
            }
            catch (IOException)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3705));
            }
            catch (ArgumentNullException exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3845) + exception.ToString());
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseEvent(this, GFO.A(3910) + exception.ToString());
            }
        }

        private string GetGraphOut(GraphData dtOut)
        {
            return dtOut.Out();
        }

        public static string GetSourceDirectoryPath(Constants.GraphDataType chartType, string exch)
        {
            var _sb = new StringBuilder();
            _sb.Append(Application.StartupPath).Append(GFO.A(3975));
            if (string.Equals(Environment.MachineName.ToUpper(), GFO.A(3998)))
                _sb.Append(GFO.A(4005));
            switch (chartType)
            {
                case Constants.GraphDataType.Normal:
                    _sb.Append(GFO.A(4028)).Append(MyConstant.GetExchCodeFromSymbol(exch));
                    break;
                case Constants.GraphDataType.Weekly:
                    _sb.Append(GFO.A(4047));
                    break;
                case Constants.GraphDataType.Monthly:
                    _sb.Append(GFO.A(4062));
                    break;
                default:
                    _sb.Remove(0, _sb.Length);
                    break;
            }

            if (!Directory.Exists(_sb.ToString()))
            {
                try
                {
                    Directory.CreateDirectory(_sb.ToString());
                }
                catch (ArgumentNullException exception)
                {
                    GeneralEvents.Reference.RaiseEvent(null, GFO.A(4073) + exception.ToString());
                }
                catch (UnauthorizedAccessException exception)
                {
                    GeneralEvents.Reference.RaiseEvent(null, GFO.A(4140) + exception.ToString());
                }
                catch (Exception exception)
                {
                    GeneralEvents.Reference.RaiseEvent(null, GFO.A(4209) + exception.ToString());
                }
            }
            return _sb.ToString();
        }

        public static string GetExchScrip(string exchange, string scripCode, Constants.GraphDataType chartType = Constants.GraphDataType.Normal)
        {
            if (exchange == GFO.A(36) || exchange == GFO.A(1) || exchange == GFO.A(21))
                return exchange + scripCode;

            if (exchange == GFO.A(41) || exchange == GFO.A(31) || exchange == GFO.A(16) || exchange == GFO.A(6))
            {
                if (chartType == Constants.GraphDataType.Monthly || chartType == Constants.GraphDataType.Weekly)
                {
                    DerScripMaster share = null;
                    share = (DerScripMaster)MarketData.GetScripMaster(exchange, scripCode);
                    if (share == null)
                    {
                        if (MarketData.IsIndexScrip(exchange, scripCode))
                            return exchange + scripCode;
                    }

                    var sb = new StringBuilder();
                    if (share != null)
                    {
                        if (StaticMethods.IsPrimaryChartSource(Constants.ChartSource))
                        {
                            if (share.Underlying != null)
                            {
                                if (string.Equals(share.Underlying.ExchangeCode, GFO.A(4278)))
                                {
                                    sb.Append(exchange).Append(GFO.A(919)).Append(share.Name).Append(GFO.A(919)).Append(share.ExpiryDate);
                                    return sb.ToString();
                                }
                            }
                            return exchange + scripCode;
                        }
                        else if (StaticMethods.IsSecondaryChartSource(Constants.ChartSource))
                        {
                            if (share.Underlying != null)
                            {
                                if (string.Equals(share.Underlying.ExchangeCode, GFO.A(4278)))
                                {
                                    sb.Append(exchange).Append(GFO.A(919)).Append(share.Name).Append(GFO.A(919)).Append(share.ExpiryDate).Append(GFO.A(919)).Append(share.StrikePrice);
                                    return sb.ToString();
                                }
                            }
                            return exchange + scripCode;
                        }
                    }
                    return sb.ToString();
                }
                return exchange + scripCode;
            }

            if (exchange == GFO.A(26))
            {
                if (chartType == Constants.GraphDataType.Monthly || chartType == Constants.GraphDataType.Weekly)
                {
                    CommScripMaster share = null;
                    share = (CommScripMaster)MarketData.GetScripMaster(exchange, scripCode);
                    var sb = new StringBuilder();
                    if (share != null)
                    {
                        IEnumerable<CommScripMaster> nxArr = null;
                        nxArr = from nx in MarketData.NXScripmaster.Values
                                where string.Equals(nx.Symbol, share.Symbol)
                                      && int.Parse(Convert.ToDateTime(nx.Expiry).ToString(GFO.A(756))) - int.Parse(Constants.ExchangeTime.ToString(GFO.A(756))) >= 0
                                orderby GetNxExpiryKey(nx)
                                select nx;
                        int rowNo = 0;
                        foreach (CommScripMaster nx in nxArr)
                        {
                            rowNo++;
                            if (string.Equals(nx.ScripCode, share.ScripCode))
                                break;
                        }

                        if (StaticMethods.IsPrimaryChartSource(Constants.ChartSource))
                        {
                            sb.Append(exchange).Append(share.Symbol).Append(GFO.A(4285)).Append(rowNo);
                            return sb.ToString();
                        }
                        if (StaticMethods.IsSecondaryChartSource(Constants.ChartSource))
                        {
                            sb.Append(exchange).Append(GFO.A(919)).Append(share.Symbol).Append(GFO.A(919)).Append(rowNo).Append(GFO.A(919)).Append(share.Expiry);
                            return sb.ToString();
                        }
                    }
                }
                return exchange + scripCode;
            }

            if (exchange == GFO.A(11))
            {
                try
                {
                    if (chartType == Constants.GraphDataType.Monthly || chartType == Constants.GraphDataType.Weekly)
                    {
                        CommScripMaster share = null;
                        share = (CommScripMaster)MarketData.GetScripMaster(exchange, scripCode);
                        var sb = new StringBuilder();
                        if (share != null)
                        {
                            IEnumerable<CommScripMaster> mxArr = null;
                            mxArr = from mx in MarketData.MXScripmaster.Values
                                    where string.Equals(mx.Symbol, share.Symbol)
                                          && int.Parse(Convert.ToDateTime(mx.Expiry).ToString(GFO.A(756))) - int.Parse(Constants.ExchangeTime.ToString(GFO.A(756))) >= 0
                                    orderby GetMxExpiryKey(mx)
                                    select mx;
                            int rowNo = 0;
                            foreach (CommScripMaster mx in mxArr)
                            {
                                rowNo++;
                                if (string.Equals(mx.ScripCode, share.ScripCode))
                                    break;
                            }

                            if (StaticMethods.IsPrimaryChartSource(Constants.ChartSource))
                            {
                                if (share != null)
                                    sb.Append(exchange).Append(share.Symbol).Append(GFO.A(4285)).Append(rowNo);
                                return sb.ToString();
                            }
                            if (StaticMethods.IsSecondaryChartSource(Constants.ChartSource))
                            {
                                sb.Append(exchange).Append(GFO.A(919)).Append(share.Symbol).Append(GFO.A(919)).Append(rowNo).Append(GFO.A(919)).Append(share.Expiry);
                                return sb.ToString();
                            }
                        }
                    }
                    return exchange + scripCode;
                }
                catch (NullReferenceException exception)
                {
                    GeneralEvents.Reference.RaiseEvent(null, GFO.A(4288) + exception.ToString());
                    return string.Empty;
                }
            }

            return string.Empty;
        }

        private static int GetNxExpiryKey(CommScripMaster share)
        {
            return int.Parse(StaticMethods.FormatDate(share.Expiry, GFO.A(756)));
        }

        private static int GetMxExpiryKey(CommScripMaster share)
        {
            return int.Parse(StaticMethods.FormatDate(share.Expiry, GFO.A(756)));
        }
    }
}
