using System;
using System.Collections.Generic;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using Pelralix.TradeTiger.Ignite.ViewModel;
using System.Collections.Specialized;


namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        #region "Functions"

        public void AddIgniteZone(List<IgniteDSZoneDetail> lstIgcZoneDetail)
        { 
            try
            {
                lock (_lstIgniteCall)
                {
                    for (int i = 0; i < lstIgcZoneDetail.Count; i++)
                    {
                        var igcCall = _lstIgniteCall.FirstOrDefault(x => x.CallID == lstIgcZoneDetail[i].CallId);

                        if (igcCall == null)
                        {
                            lock (_lstIgnieZoneDetail)
                            {
                                 _lstIgnieZoneDetail.Add(lstIgcZoneDetail[i]);
                                continue;
                            }
                        }

                        var lstIgcZone = igcCall.lstIgnietrnZone.FirstOrDefault(y => y.token == lstIgcZoneDetail[i].token);

                        if (lstIgcZone == null)
                        {
                            igcCall.lstIgnietrnZone.Add(lstIgcZoneDetail[i]);
                        }
                        else
                        {
                            igcCall.lstIgnietrnZone.UpdateObj(igcCall.lstIgnietrnZone.Obj(lstIgcZone), lstIgcZoneDetail[i]);

                            if (_igniteCallUpdate != null)
                                _igniteCallUpdate(lstIgcZoneDetail[i].CallId, lstIgcZoneDetail[i].datetime, igcCall.CallType.ToString());

                        }
                    }
                }

                if (_igniteCallPopupInitiateArgs == null) return;
                var igcDSZoneDetail = lstIgcZoneDetail[0];

                foreach (IgniteDSZoneDetail temIgcDSZoneDetail in lstIgcZoneDetail)
                {
                    if (temIgcDSZoneDetail.datetime > igcDSZoneDetail.datetime)
                        igcDSZoneDetail = temIgcDSZoneDetail;
                }

                var igniteCall = _lstIgniteCall.FirstOrDefault(x => x.CallID == igcDSZoneDetail.CallId);
                if (igniteCall == null) return;

                var eAccModule = (Constants.eAccessModule)Enum.Parse(typeof(Constants.eAccessModule), igniteCall.CallIdenfrID.ToString());

                if (HasAccessToPopup(eAccModule))
                {
                    _igniteCallPopupInitiateArgs(null, null, igcDSZoneDetail.CallId, eAccModule);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Binding Zone Data : ", ex);
            }

        }

        public void AddIgniteZoneToTemp(List<IgniteDSZoneDetail> lstIgcZoneDetail)
        {
            try
            {
                _lstIgnieZoneDetail.AddRange(lstIgcZoneDetail);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Collecting Zone Data : ", ex);
            }

        }

        public void AddIgniteCallAlert(List<CIgniteCallAlert> lstNew)
        {
            try
            {
                lock (_lstIgniteAlert)
                {
                    for (int i = 0; i < lstNew.Count; i++)
                    {
                        var ITAlert = _lstIgniteAlert.FirstOrDefault(x => x.Token == lstNew[i].Token);

                        if (ITAlert == null)
                        {
                            _lstIgniteAlert.Add(lstNew[i]);
                            continue;
                        }

                        _lstIgniteAlert.UpdateObj(_lstIgniteAlert.Obj(ITAlert), lstNew[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Binding Alert Data : ", ex);
            }
        }

        public void AddIgniteHitListAlert(List<CIgniteHLAlert> lstNew)
        {
            try
            {
                lock (_lstIgniteHLAlert)
                {
                    for (int i = 0; i < lstNew.Count; i++)
                    {
                        var ITAlert = _lstIgniteHLAlert.FirstOrDefault(x => x.Token == lstNew[i].Token);

                        if (ITAlert == null)
                        {
                            _lstIgniteHLAlert.Add(lstNew[i]);
                            continue;
                        }

                        _lstIgniteHLAlert.UpdateObj(_lstIgniteHLAlert.Obj(ITAlert), lstNew[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Binding Alert Data : ", ex);
            }
        }


        public void AddIgniteTradeLog(List<IgniteTradeLog> lstIgcTradeLog)
        {
            try
            {
                lock (_lstIgniteCall)
                {
                    for (int i = 0; i < lstIgcTradeLog.Count; i++)
                    {
                        IgniteCall igcCall = _lstIgniteCall.FirstOrDefault(x => x.CallID == lstIgcTradeLog[i].CallId);

                        if (igcCall == null)
                        {
                            lock (_lstIgnieTradelog)
                            {
                                _lstIgnieTradelog.Add(lstIgcTradeLog[i]);
                                continue;
                            }
                        }

                        IgniteTradeLog IgnieTradelog = igcCall.tradelog.FirstOrDefault(x => (x.TrnType == lstIgcTradeLog[i].TrnType) );

                        if (IgnieTradelog == null)
                        {
                            igcCall.tradelog.Add(lstIgcTradeLog[i]);
                        }
                        else
                        {
                            igcCall.tradelog.UpdateObj(igcCall.tradelog.Obj(IgnieTradelog), lstIgcTradeLog[i]);
                        }
                    }

                }

                if (_igniteCallPopupInitiateArgs == null) return;
                IgniteTradeLog igcLastTradeLog = lstIgcTradeLog[lstIgcTradeLog.Count - 1];

                IgniteCall igniteCall = _lstIgniteCall.FirstOrDefault(x => x.CallID == igcLastTradeLog.CallId);
                if (igniteCall == null) return;
                var eAccModule = (Constants.eAccessModule)Enum.Parse(typeof(Constants.eAccessModule), igniteCall.CallIdenfrID.ToString());

                if (HasAccessToPopup(eAccModule))
                {
                    _igniteCallPopupInitiateArgs(null, null, igcLastTradeLog.CallId, eAccModule);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("AddIgniteTradeLog : ", ex);
            }

        }

        public void AddIgniteTradeLogToTemp(List<IgniteTradeLog> lstIgcTradeLog)
        {
            try
            {
                _lstIgnieTradelog.AddRange(lstIgcTradeLog);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("AddIgniteTradeLog : ", ex);
            }

        }

        [Modifications("2013-12-24", "SerializeFile included done by alex", "2.4.0.7")]
        private void ClearAll()
        {
            try
            {
                if (_lstIgniteCall != null)
                {
                    lock (_lstIgniteCall)
                    {
                        _lstIgniteCall.Clear();
                    }
                }

                if (_lstIgniteAlert != null)
                {
                    lock (_lstIgniteAlert)
                    {
                        _lstIgniteAlert.Clear();
                    }
                }
                if (_lstIgniteHitList != null)
                {
                    lock (_lstIgniteHitList)
                    {
                        _lstIgniteHitList.Clear();
                    }
                }
                if (_lstIgniteHLAlert != null)
                {
                    lock (_lstIgniteHLAlert)
                    {
                        _lstIgniteHLAlert.Clear();
                    }
                }
                if (_lstIgniteModifiedCallPerformance != null)
                {
                    lock (_lstIgniteModifiedCallPerformance)
                    {
                        _lstIgniteModifiedCallPerformance.Clear();
                    }
                }
                if (_lstIgniteDSModifiedCallPerformance != null)
                {
                    lock (_lstIgniteDSModifiedCallPerformance)
                    {
                        _lstIgniteDSModifiedCallPerformance.Clear();
                    }
                }
                if (_lstIgPerCallSmmry != null)
                {
                    lock (_lstIgPerCallSmmry)
                    {
                        foreach (var perCallSmmry in _lstIgPerCallSmmry)
                        {
                            perCallSmmry.RemoveItems("lstItgPerTrdTypeSmmry");
                        }
                    }
                }

                if (_hstIgniteHitListTradeType != null)
                {
                    lock (_hstIgniteHitListTradeType)
                    {
                        _hstIgniteHitListTradeType.Clear();
                    }
                }
                if (_hstIgniteCallTradeType != null)
                {
                    lock (_hstIgniteCallTradeType)
                    {
                        _hstIgniteCallTradeType.Clear();
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorFormat(this, ex.Message);
            }
        }

        private void LoadCoreFile()
        {
            try
            {
                string filePath = Directory.GetCurrentDirectory() + "\\" + _clientId.SVM() + "\\" + Constants.DeserializeIgniteCallFileName + "_" + Convert.ToString(Constants.LoginID).SVM() + "." + Constants.CoreNameExtn;

                if (!File.Exists(filePath.Replace("." + Constants.CoreNameExtn, "." + Constants.EncryptedCoreNameExtn))) return;

                bool flag = IOLib.CheckForDecryptFilesMR4(IOLib.GetDecryptPassword(), IOLib.GetFileNameWithExe(filePath) + "." + Constants.EncryptedCoreNameExtn, Path.GetDirectoryName(filePath), string.Empty, "DE");

                if (File.Exists(filePath))
                {
                    using (Stream stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var lstIgniteCall = (ObservableCollectionEx<IgniteCall>)new BinaryFormatter().Deserialize(stream);
                        _lstIgniteCall = new ObservableCollectionEx<IgniteCall>();
                        _lstIgniteCall.AddRange(lstIgniteCall);
                        stream.Close();
                        File.Delete(filePath);
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.LogErrorMessage("LoadCoreFile ArgumentNullException : ", ex);
            }
            catch (SecurityException ex)
            {
                GeneralEvents.Reference.LogErrorMessage("LoadCoreFile SecurityException : ", ex);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("LoadCoreFile : ", ex);
            }
        }

        public bool DeserializeFile()
        {
            try
            {
                ClearAll();
                DeSerialize(Constants.DeserializeIgniteCallFileName, ref _lstIgniteCall, false);
                DeSerialize(Constants.DeserializeIgniteHLAlertFileName, ref _lstIgniteHLAlert, true);
                DeSerialize(Constants.DeserializeIgniteHitListFileName, ref _lstIgniteHitList, false);
                DeSerialize(Constants.DeserializeIgniteCallTradeTypeFileName, ref _hstIgniteCallTradeType, false);
                DeSerialize(Constants.DeserializeIgniteHitListTradeTypeFileName, ref _hstIgniteHitListTradeType, false);

                _lstIgniteHitList.CollectionChanging += new NotifyCollectionChangedEventHandler(LstIgniteHitListChanged);
                _lstIgniteHitList.CollectionChanged += new NotifyCollectionChangedEventHandler(LstIgniteHitListChanged);

                DeSerialize(Constants.DeserializeIgniteOddLotEnh, ref _lstIgniteOddLotsEnh, false);
                DeSerialize(Constants.DeserializeIgniteOddLotBoardEnh, ref _lstIgniteOddLotsBoardEnh, false);
                bool subscribed = IgniteQuoteEvents.Reference.SubscribeEvents();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("DeserializeFile : ", ex);
            }

            Constants.IgniteSceDown = true;

            return true;
        }
        #endregion


        public void AddIgniteCoredata(string data)
        {
            try
            {
                var dataArr = data.Split("||".ToCharArray());
                string mainType = dataArr[0];
                string[] tradeTypeList = dataArr[1].Split(Constants.DollarSeperator[0].Tochar(), StringSplitOptions.RemoveEmptyEntries);

                _hstIgniteCallTradeType.Clear();
                _hstIgniteHitListTradeType.Clear();
                _lstIgniteOddLotsEnh.Clear();
                _lstIgniteOddLotsBoardEnh.Clear();
                
                foreach (var igccRM in tradeTypeList[0].Split("~~".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    char c = '|';
                    string[] ruleArr = igccRM.Split(c.ToString().Tochar(), StringSplitOptions.RemoveEmptyEntries);

                    IgniteCallTradeType callTradeType = new IgniteCallTradeType();
                    callTradeType.TradeType = ruleArr[0].ToUpper();
                    callTradeType.Name = ruleArr[1];
                    callTradeType.ApplicableModule = ruleArr[2].ToLong();
                    callTradeType.Maintype = mainType.ToInt();

                    _hstIgniteCallTradeType.Add(callTradeType);
                }

                foreach (var igchRM in tradeTypeList[1].Split("~~".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    char c = '|';
                    string[] ruleArr = igchRM.Split(c.ToString().Tochar(), StringSplitOptions.RemoveEmptyEntries);
						
                    IgniteHitListTradeType hitListTradeType = new IgniteHitListTradeType();
                    hitListTradeType.TradeType = ruleArr[0].ToUpper();
                    hitListTradeType.Name = ruleArr[1];
                    hitListTradeType.ApplicableModule = ruleArr[2].ToLong();
                    hitListTradeType.Maintype = mainType.ToInt();

                    _hstIgniteHitListTradeType.Add(hitListTradeType);
                }

                var eventUrlArr = new string[] { tradeTypeList[2], tradeTypeList[3] };
                IgniteQuoteEvents.Reference.SetEventUrls(eventUrlArr);

                {
                    lock (_hstIgniteCallTradeType)
                    {
                        Serialize(Constants.DeserializeIgniteCallTradeTypeFileName, _hstIgniteCallTradeType, false);
                    }
                    lock (_hstIgniteHitListTradeType)
                    {
                        Serialize(Constants.DeserializeIgniteHitListTradeTypeFileName, _hstIgniteHitListTradeType, false);
                    }

                    foreach (var igcOLE in tradeTypeList[4].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var igcArr = igcOLE.Split(new char[] { '|' });
                        IgniteOddEnhancer itgOddEnh = new IgniteOddEnhancer();
                        itgOddEnh.CheckName = igcArr[0].SVM();
                        itgOddEnh.Text = igcArr[1].SVM().IsNVNorWS() ? "" : igcArr[1].SVM() + "." + igcArr[2].SVM();
                        itgOddEnh.SqrOff = igcArr[3].ToInt();
                        itgOddEnh.Step = igcArr[4].ToInt();
                        _lstIgniteOddLotsEnh.Add(itgOddEnh);
                    }

                    lock (_lstIgniteOddLotsEnh)
                    {
                        Serialize(Constants.DeserializeIgniteOddLotEnh, _lstIgniteOddLotsEnh, false);
                    }

                    if (tradeTypeList.Length > 5)
                    {
                        foreach (var igcOLE in tradeTypeList[5].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            var igcArr = igcOLE.Split(new char[] { '|' });
                            IgniteOddEnhancer itgOddEnh = new IgniteOddEnhancer();
                            itgOddEnh.CheckName = igcArr[0].SVM();
                            itgOddEnh.Text = igcArr[1].SVM().IsNVNorWS() ? "" : igcArr[1].SVM() + "." + igcArr[2].SVM();
                            itgOddEnh.SqrOff = igcArr[3].ToInt();
                            itgOddEnh.Step = igcArr[4].ToInt();
                            _lstIgniteOddLotsBoardEnh.Add(itgOddEnh);
                        }
                        lock (_lstIgniteOddLotsBoardEnh)
                        {
                            Serialize(Constants.DeserializeIgniteOddLotBoardEnh, _lstIgniteOddLotsBoardEnh, false);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(" Adding Trade type to collection : ", ex);
            }

        }
        public long GetRequestVersion()
        {
            return 0;
        }

        /// <summary>
        /// Serializes all opencalls & favourite calls ,other than that all core data are serialized
        /// </summary>
        /// <returns>true upon successful completion</returns>
        public bool SerializeFile()
        {
            try
            {
                if(Constants.IgniteSceDown)
                {
                  List<int> commentList = null;
                  List<IgniteCall> closedCalls = null;
                  List<int> commentDic = null;
                  int commentSlipNo = 2;
                  lock (_lstIgniteCall)
                  {
                      closedCalls = _lstIgniteCall.Where(x => !x.IsOpenCall && !x.IsFavorite).ToList<IgniteCall>();
                      commentDic = closedCalls.Select(x => x.CallID).Distinct().ToList<int>();
                      for (int i = 0; i < closedCalls.Count; i++)
                      {
                          _lstIgniteCall.Remove(_lstIgniteCall.FirstOrDefault(x => x.CallID == closedCalls[i].CallID));
                      }

                      foreach (var commentarry in commentDic)
                      {
                          commentList = closedCalls.Where(x => x.CallID == commentarry).Select(x => x.CallID).ToList<int>();

                          if (_callWatchDownloadCompletedargs != null)
                              _callWatchDownloadCompletedargs(commentList, commentSlipNo, commentarry);
                      }
                  }
                  lock (_lstIgniteCall)
                  {
                      Serialize(Constants.DeserializeIgniteCallFileName, _lstIgniteCall, false);
                  }
                  Serialize(Constants.DeserializeIgniteHLAlertFileName, _lstIgniteHLAlert, true);
                  lock (_lstIgniteHitList)
                  {
                      Serialize(Constants.DeserializeIgniteHitListFileName, _lstIgniteHitList, false);
                  }
                  Constants.IgniteSceDown = false;
                }
                return true;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("DeserializeFile : ", ex);
                Constants.IgniteSceDown = false;
                return false;
            }
        }

        /// <summary>
        /// It deserialize the file into core data
        /// </summary>
        /// <param name="fileName">name of the file</param>
        /// <param name="lstIgnite">The core collection</param>
        /// <param name="isUserwise">file format i.e userwise or all</param>
        public void DeSerialize<T>(string fileName, ref T lstIgnite, bool isUserwise)
        {
            try
            {
                string filePath = string.Empty;

                if (isUserwise)
                    filePath = Directory.GetCurrentDirectory() + "\\" + _clientId.SVM() + "\\" + fileName + "_" + Convert.ToString(Constants.LoginID).SVM() + "." + Constants.CoreNameExtn;
                else
                    filePath = Constants.AllUsersPath + "\\" + _clientId.SVM() + "\\" + fileName + "." + Constants.CoreNameExtn;

                if (!File.Exists(filePath.Replace("." + Constants.CoreNameExtn, "." + Constants.EncryptedCoreNameExtn))) return;

                bool flag = IOLib.CheckForDecryptFilesMR4(IOLib.GetDecryptPassword(), IOLib.GetFileNameWithExe(filePath) + "." + Constants.EncryptedCoreNameExtn, Path.GetDirectoryName(filePath), string.Empty, "DE");
                if (!flag || !File.Exists(filePath)) return;

                lstIgnite = Pelralix.TradeTiger.Global.Serializer.Deserialize<T>(filePath);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage("DeSerialize (fileName , ref List) : " + fileName + " : ", ex);
            }
        }
    }
}
