/*
 * Runs two endless worker loops over string-array messages. E obtains each array from t, reads a
 * request code from field 7, or from field 2 when field 7 is zero or will not parse, and hands the
 * array to XLW.A with one of u, v, w, z, aa, ab or ad, chosen by code group. Heartbeat, feed
 * delay, popup and update messages are handled inline. F obtains arrays from v, the field E passes
 * to XLW.A for exactly the EntReq, ModReq, MarketWatchSnap and MarketWatchSnapNew codes that F
 * switches on, and updates the tick entries held in bt and br, locking each one while it changes
 * it.
 */
using System;
using System.Threading;
using Pelralix.PridaNia.DataModel;
using Pelralix.PridaNia.Global;
using Pelralix.PridaNia.Tools;
using ERW = A.ERW;
using CRW = A.CRW;
using LKW = A.LKW;
using DRW = A.DRW;
using BRW = A.BRW;
using ARW = A.ARW;
using ZQW = A.ZQW;
using SQW = A.SQW;
using LQW = A.LQW;
using KQW = A.KQW;
using JQW = A.JQW;
using WQW = A.WQW;
using VQW = A.VQW;
using UQW = A.UQW;
using TQW = A.TQW;
using XQW = A.XQW;
using YQW = A.YQW;
using NOW = A.NOW;
using ONW = A.ONW;
using RPW = A.RPW;
using QPW = A.QPW;
using SSW = A.SSW;
using RSW = A.RSW;
using WSW = A.WSW;
using VSW = A.VSW;
using USW = A.USW;
using TSW = A.TSW;
using RRW = A.RRW;
using ISW = A.ISW;
using JSW = A.JSW;
using TRW = A.TRW;
using SRW = A.SRW;
using URW = A.URW;
using VRW = A.VRW;
using WRW = A.WRW;
using XRW = A.XRW;
using YRW = A.YRW;
using RQW = A.RQW;
using QQW = A.QQW;
using PQW = A.PQW;
using OQW = A.OQW;
using NQW = A.NQW;
using MQW = A.MQW;
using MNW = A.MNW;
using LPW = A.LPW;
using KPW = A.KPW;
using JPW = A.JPW;
using ZRW = A.ZRW;
using BPW = A.BPW;
using APW = A.APW;
using NSW = A.NSW;
using MSW = A.MSW;
using LSW = A.LSW;
using KSW = A.KSW;
using HSW = A.HSW;
using GSW = A.GSW;
using FSW = A.FSW;
using ESW = A.ESW;
using EPW = A.EPW;
using FPW = A.FPW;
using OSW = A.OSW;
using PSW = A.PSW;
using NPW = A.NPW;
using QSW = A.QSW;
using DSW = A.DSW;
using BSW = A.BSW;
using CSW = A.CSW;
using ASW = A.ASW;
using PPW = A.PPW;
using MPW = A.MPW;
using FQW = A.FQW;
using XLW = A.XLW;
using FRW = A.FRW;
using GRW = A.GRW;
using HRW = A.HRW;
using IRW = A.IRW;
using JRW = A.JRW;
using KRW = A.KRW;
using LRW = A.LRW;
using MRW = A.MRW;
using NRW = A.NRW;
using ORW = A.ORW;
using PRW = A.PRW;
using QRW = A.QRW;

namespace Pelralix.PridaNia.TraderLibrary
{
	public abstract partial class FeedExchange
	{
		/// <summary>
		/// A negative request code is the only normal way out, through the break. An exception
		/// thrown while handling one array is logged by the inner handlers, and the loop then moves
		/// on to the next array.
		/// </summary>
		private void E()
		{
			string[] array;
			int num = 0;
			try
			{
				while (true)
				{
					try
					{
						array = ERW.A(this.t);
						// Field 7 is tried first and field 2 is the fallback. For example, field 7
						// "0" with a valid code in field 2 uses field 2, and an array where
						// neither field parses is dropped.
						bool parsed = KQW.A(LQW.A(array[7]), ref num);
						if (num == 0 || !parsed)
						{
							parsed = KQW.A(LQW.A(array[2]), ref num);
							if (!parsed)
							{
								continue;
							}
						}
						// A negative code leaves the while loop and so ends E, whereas F only
						// ignores negative codes.
						if (num < 0)
						{
							break;
						}
						Constants.RequestTranCode requestTranCode = (Constants.RequestTranCode)num;
						switch (requestTranCode)
						{
						case Constants.RequestTranCode.MarketWatch:
						case Constants.RequestTranCode.ScanPRTEX:
						case Constants.RequestTranCode.NetPosition:
						case Constants.RequestTranCode.BalanceConfirmation:
						case Constants.RequestTranCode.UpDateMsg:
						case Constants.RequestTranCode.EntRep:
						case Constants.RequestTranCode.SheruOrders:
						case Constants.RequestTranCode.ReqTokenResetNew:
						case Constants.RequestTranCode.MarketWatchNew:
							XLW.A(this.u, array);
							continue;

						case Constants.RequestTranCode.EntReq:
						case Constants.RequestTranCode.ModReq:
						case Constants.RequestTranCode.MarketWatchSnap:
						case Constants.RequestTranCode.MarketWatchSnapNew:
							// These four codes are the only ones F acts on, because F reads its
							// arrays from v.
							XLW.A(this.v, array);
							continue;

						case Constants.RequestTranCode.MktBroadcastMessage:
						case Constants.RequestTranCode.MktLimitRates:
						case Constants.RequestTranCode.MktQuote:
						case Constants.RequestTranCode.MktDepthRequest:
						case Constants.RequestTranCode.MktIndex:
						case Constants.RequestTranCode.MktTickData:
						case Constants.RequestTranCode.MktExRates:
						case Constants.RequestTranCode.MktDPR:
						case Constants.RequestTranCode.TradeOutSheruRequest:
						case Constants.RequestTranCode.ClientOrders:
						case Constants.RequestTranCode.filtertypes:
						case Constants.RequestTranCode.NameValueMessage:
						case Constants.RequestTranCode.MktAllScript:
						case Constants.RequestTranCode.ResponseToHandShakeNew:
						case Constants.RequestTranCode.FFSServerCode:
						case Constants.RequestTranCode.RequestPercentageNew:
						case Constants.RequestTranCode.COfferMessageNew:
						case Constants.RequestTranCode.ReqSheru:
							XLW.A(this.w, array);
							continue;

						// This second group goes to u as well, the same target as the first group.
						case Constants.RequestTranCode.TurnOverftp:
						case Constants.RequestTranCode.BlockTrade:
						case Constants.RequestTranCode.MktMwatchOnline:
							XLW.A(this.u, array);
							continue;

						case Constants.RequestTranCode.Reserved1:
						case Constants.RequestTranCode.MyInvest:
						case Constants.RequestTranCode.DownloadMessage:
						case Constants.RequestTranCode.orderFill:
						case Constants.RequestTranCode.orderCancel:
						case Constants.RequestTranCode.orderReject:
						case Constants.RequestTranCode.RMSType:
						case Constants.RequestTranCode.MktNoGroup:
						case Constants.RequestTranCode.NBFCAllMProposal:
						case Constants.RequestTranCode.NBFCAllM:
						case Constants.RequestTranCode.NBFCAllMApp:
						case Constants.RequestTranCode.NBFCIssuedIPO:
						case Constants.RequestTranCode.GetGlobalData:
						case Constants.RequestTranCode.CollateralSave:
						case Constants.RequestTranCode.MtOTP:
						case Constants.RequestTranCode.Reserved2:
						case Constants.RequestTranCode.UserWatchlistUpdationNew:
						case Constants.RequestTranCode.AccountMapNew:
						case Constants.RequestTranCode.AccountUnMapNew:
						case Constants.RequestTranCode.clientRegistrationNomineeNewApp:
						case Constants.RequestTranCode.AccountMapperList:
						case Constants.RequestTranCode.TradingStatusAcknowledge:
							XLW.A(this.z, array);
							continue;

						case Constants.RequestTranCode.LimitRates:
						case Constants.RequestTranCode.InsURLGrp:
						case Constants.RequestTranCode.TOstSuccess:
						case Constants.RequestTranCode.GetPopupInformationNew:
						case Constants.RequestTranCode.SumRMS:
						case Constants.RequestTranCode.allResult:
						case Constants.RequestTranCode.Results:
						case Constants.RequestTranCode.RejRMS:
						case Constants.RequestTranCode.MailScreen:
						case Constants.RequestTranCode.InformationMessage:
							// Gatewaydetails, SwitchFeedServer and SheruAllocation below also go
							// to aa.
							XLW.A(this.aa, array);
							continue;

						case Constants.RequestTranCode.PlusPopupInformation:
							// Field 12 is compared with a fixed string, and only on a match is the
							// array passed on together with FoldersPath.Reference.
							if (!QQW.A(array[12], LKW.A(879)))
							{
								continue;
							}
							BRW.A(DRW.A(this), array, CRW.A(FoldersPath.Reference));
							continue;

						case Constants.RequestTranCode.Gatewaydetails:
							XLW.A(this.aa, array);
							continue;

						case Constants.RequestTranCode.FeedDelayDetails:
							// Arrays with fewer than 15 fields are dropped before ZQW.A sees them.
							if (array.Length < 15)
							{
								continue;
							}
							ZQW.A(array, ONW.A(ARW.A(FoldersPath.Reference), LKW.A(906)));
							continue;

						case Constants.RequestTranCode.SwitchFeedServer:
							XLW.A(this.aa, array);
							continue;

						case Constants.RequestTranCode.HeartBeat:
							// The counter is reset before the length check, so even a heartbeat
							// too short to carry a value still resets it.
							Constants.CounterFSHeartBeat = 0;
							if (array.Length < 9)
							{
								continue;
							}
							// Reading field 8 needs at least 9 fields, hence the check above. Only
							// a value above zero goes on, and the negated comparison also drops
							// NaN, because NaN > 0.0 is false.
							double num2 = YQW.A(array[8]);
							if (!(num2 > 0.0))
							{
								continue;
							}
							NOW.A(this, XQW.A(ref Constants.dtPingTime, num2));
							this.A(Constants.ExCode.Invalid);
							DateTime pingTime = WQW.A(this);
							TQW.A(GeneralEvents.Reference, LKW.A(951), UQW.A(LKW.A(951), array[8], LKW.A(984), VQW.A(ref pingTime)));
							continue;

						case Constants.RequestTranCode.Connect:
							SQW.A(array);
							continue;

						case Constants.RequestTranCode.UpdateMessage:
							try
							{
								// This case has its own try, so a failure in one message is logged
								// here and the loop carries on without reaching the outer
								// handlers.
								if (QQW.A(RQW.A(array[12]), LKW.A(879)))
								{
									// The range starts at index 12 and has length array.Length -
									// 12, so it covers every field after the first twelve. With 20
									// fields that is 8 fields. The result is then split on '|'.
									string[] array2 = OQW.A(PQW.A(LKW.A(989), array, 12, array.Length - 12), new char[]
									{
										'|'
									});
									MQW.A(NQW.A(), array2);
								}
								continue;
							}
							catch (Exception ex)
							{
								FQW.A(GeneralEvents.Reference, this, JQW.A(RPW.A(ex), LKW.A(992), QPW.A(ex)));
								continue;
							}

						case Constants.RequestTranCode.SheruAllocation:
							XLW.A(this.aa, array);
							continue;

						case Constants.RequestTranCode.OABIntradayDataNew:
							XLW.A(this.ad, array);
							continue;

						// Reached only for a code that no case lists. Field 2 is parsed again.
						// When it holds GetPopupInformationNew, that value is copied into field 7
						// so that field 7 of the array given to aa carries that code. Any other
						// code goes to ab.
						default:
							if (!KQW.A(LQW.A(array[2]), ref num))
							{
								continue;
							}
							// Here a negative code in field 2 only drops the array and does not
							// stop the loop.
							if (num < 0)
							{
								continue;
							}
							requestTranCode = (Constants.RequestTranCode)num;
							if (requestTranCode == Constants.RequestTranCode.GetPopupInformationNew)
							{
								array[7] = array[2];
								XLW.A(this.aa, array);
								continue;
							}
							XLW.A(this.ab, array);
							continue;
						}
					}
					catch (ThreadAbortException)
					{
						// In .NET Framework a ThreadAbortException is raised again at the end of
						// this catch block, so the outer handler also logs it and E ends.
						FQW.A(GeneralEvents.Reference, null, LKW.A(995));
					}
					catch (Exception ex)
					{
						// Any other exception is only logged, and the loop continues with the next
						// array.
						PPW.A(this, JQW.A(RPW.A(ex), LKW.A(1175), QPW.A(ex)));
					}
				}
			}
			catch (ThreadAbortException)
			{
				FQW.A(GeneralEvents.Reference, null, LKW.A(1184));
			}
			catch (Exception ex)
			{
				PPW.A(this, JQW.A(RPW.A(ex), LKW.A(1362), QPW.A(ex)));
			}
		}

		/// <summary>
		/// The loop has no break, so it stops only when an exception escapes its catch blocks, such
		/// as a re-raised ThreadAbortException.
		/// </summary>
		private void F()
		{
			string[] array;
			int num = 0;
			while (true)
			{
				try
				{
					array = ERW.A(this.v);
					// Arrays that are null or have a null field 7 are skipped. Codes below zero
					// are ignored rather than ending the loop.
					if (array == null || array[7] == null)
					{
						continue;
					}
					if (!KQW.A(LQW.A(array[7]), ref num))
					{
						continue;
					}
					if (num > -1)
					{
						string text;
						DateTime updateTime;
						Constants.RequestTranCode requestTranCode = (Constants.RequestTranCode)num;
						switch (requestTranCode)
						{
						case Constants.RequestTranCode.EntReq:
						case Constants.RequestTranCode.MarketWatchSnap:
							// When field 5 matches a fixed string, the array becomes an MFTick for
							// bt; otherwise it updates br. In both cases the OIUpdateData step
							// below still runs unless a validation failure skips it.
							if (APW.A(array[5], LKW.A(1369)))
							{
								MFTick mfTick = WSW.A();
								VSW.A(mfTick, array);
								// Only a tick accepted by USW.A is passed to SSW.A and RSW.A
								// inside the lock on bt. A rejected array is logged together with
								// its fields.
								if (USW.A(mfTick))
								{
									lock (this.bt)
									{
										SSW.A(this.bt, TSW.A(mfTick), mfTick);
										RSW.A(this, mfTick);
									}
								}
								else
								{
									PPW.A(this, JQW.A(BPW.A(this), LKW.A(1374), CSW.A(LKW.A(989), array)));
								}
							}
							else
							{
								lock (this.br)
								{
									// For the BCD, NCD and MCD exchange codes the lookup key is
									// field 9, and for every other aq it is field 8.
									if (aq == Constants.ExCode.BCD || aq == Constants.ExCode.NCD || aq == Constants.ExCode.MCD)
									{
										text = array[9];
									}
									else
									{
										text = array[8];
									}
									MarketWatchVO marketWatchVO;
									if (NPW.A(this.br, text))
									{
										marketWatchVO = FPW.A(this.br, text);
										// Each of these six calls reads a value from the existing
										// tick and passes it to another setter on the same tick.
										// They run before ISW.A applies the new array, so they
										// capture the values from before this update.
										PSW.A(EPW.A(marketWatchVO), QSW.A(EPW.A(marketWatchVO)));
										ESW.A(EPW.A(marketWatchVO), JPW.A(EPW.A(marketWatchVO)));
										FSW.A(EPW.A(marketWatchVO), ZRW.A(EPW.A(marketWatchVO)));
										NSW.A(EPW.A(marketWatchVO), OSW.A(EPW.A(marketWatchVO)));
										MSW.A(EPW.A(marketWatchVO), LPW.A(EPW.A(marketWatchVO)));
										LSW.A(EPW.A(marketWatchVO), TRW.A(EPW.A(marketWatchVO)));
										KSW.A(EPW.A(marketWatchVO), false);
										ISW.A(EPW.A(marketWatchVO), array);
										EPW.A(marketWatchVO).IsFeed = true;
										// A tick that fails MPW.A is logged. The continue then
										// leaves the lock and skips the OIUpdateData step.
										if (!MPW.A(EPW.A(marketWatchVO)))
										{
											PPW.A(this, JQW.A(BPW.A(this), LKW.A(1374), CSW.A(LKW.A(989), array)));
											continue;
										}
										this.C(EPW.A(marketWatchVO));
									}
									else
									{
										// An unknown key builds a new Tick for aq and checks it
										// the same way. Only a valid tick is wrapped in a new
										// MarketWatchVO and passed to DSW.A with br under
										// BSW.A(tick).
										Tick tick = JSW.A(this.aq);
										ISW.A(tick, array);
										if (!MPW.A(tick))
										{
											PPW.A(this, JQW.A(BPW.A(this), LKW.A(1374), CSW.A(LKW.A(989), array)));
											continue;
										}
										marketWatchVO = HSW.A();
										GSW.A(marketWatchVO, tick);
										FSW.A(EPW.A(marketWatchVO), ZRW.A(EPW.A(marketWatchVO)));
										ESW.A(EPW.A(marketWatchVO), JPW.A(EPW.A(marketWatchVO)));
										this.C(EPW.A(marketWatchVO));
										DSW.A(this.br, BSW.A(tick), marketWatchVO);
									}
									FRW.A(this, marketWatchVO);
									// this.A is called only when MPW.A holds and the values from
									// LPW.A, KPW.A and JPW.A all exceed zero, so a single 0f skips
									// it.
									if (MPW.A(EPW.A(marketWatchVO)))
									{
										if (LPW.A(EPW.A(marketWatchVO)) > 0f)
										{
											if (KPW.A(EPW.A(marketWatchVO)) > 0f)
											{
												if (JPW.A(EPW.A(marketWatchVO)) > 0f)
												{
													this.A(marketWatchVO);
												}
											}
										}
									}
									// Logging needs both the global flag and a DataLog match on
									// the combination of BPW.A(this) and BSW.A of the tick.
									if (Constants.IsDataLogEnabled && MNW.A(Constants.DataLog, ONW.A(BPW.A(this), BSW.A(EPW.A(marketWatchVO)))))
									{
										float floatValue;
										long longValue;
										// Even indexes hold fixed label strings and odd indexes
										// the matching values, giving eleven label and value pairs
										// for RRW.A.
										string[] logParts = new string[22];
										logParts[0] = LKW.A(1419);
										logParts[1] = BSW.A(EPW.A(marketWatchVO));
										logParts[2] = LKW.A(1470);
										logParts[3] = BPW.A(this);
										logParts[4] = LKW.A(1493);
										floatValue = ASW.A(EPW.A(marketWatchVO));
										logParts[5] = YRW.A(ref floatValue);
										logParts[6] = LKW.A(1510);
										floatValue = JPW.A(EPW.A(marketWatchVO));
										logParts[7] = YRW.A(ref floatValue);
										logParts[8] = LKW.A(1525);
										floatValue = ZRW.A(EPW.A(marketWatchVO));
										logParts[9] = YRW.A(ref floatValue);
										logParts[10] = LKW.A(1538);
										floatValue = KPW.A(EPW.A(marketWatchVO));
										logParts[11] = YRW.A(ref floatValue);
										logParts[12] = LKW.A(1555);
										longValue = XRW.A(EPW.A(marketWatchVO));
										logParts[13] = URW.A(ref longValue);
										logParts[14] = LKW.A(1582);
										longValue = WRW.A(EPW.A(marketWatchVO));
										logParts[15] = URW.A(ref longValue);
										logParts[16] = LKW.A(1607);
										longValue = VRW.A(EPW.A(marketWatchVO));
										logParts[17] = URW.A(ref longValue);
										logParts[18] = LKW.A(1642);
										logParts[19] = TRW.A(EPW.A(marketWatchVO));
										logParts[20] = LKW.A(1677);
										logParts[21] = SRW.A(EPW.A(marketWatchVO));
										TQW.A(GeneralEvents.Reference, this, RRW.A(logParts));
									}
								}
							}
							// Only arrays whose field 5 matches one of two fixed strings get an
							// OIUpdateData.
							if (!APW.A(array[5], LKW.A(1710)))
							{
								if (!APW.A(array[5], LKW.A(1715)))
								{
									continue;
								}
							}
							OIUpdateData oIUpdateData = QRW.A();
							PRW.A(oIUpdateData, array[5]);
							updateTime = JRW.A(array[6]);
							ORW.A(oIUpdateData, IRW.A(ref updateTime, LKW.A(1720)));
							NRW.A(oIUpdateData, array[8]);
							updateTime = JRW.A(array[6]);
							MRW.A(oIUpdateData, IRW.A(ref updateTime, LKW.A(1737)));
							// The second string selects field 43 and the first selects field 30,
							// so these arrays must reach that index.
							LRW.A(oIUpdateData, APW.A(array[5], LKW.A(1715)) ? array[43] : array[30]);
							// KRW.A is called only when et is non-null.
							if (this.et != null)
							{
								KRW.A(this.et, this, oIUpdateData);
							}
							continue;

						case Constants.RequestTranCode.ModReq:
						case Constants.RequestTranCode.MarketWatchSnapNew:
							// Here the key is always field 8 whatever the exchange, and a key that
							// br does not hold is ignored.
							text = array[8];
							if (NPW.A(this.br, text))
							{
								MarketWatchVO snapWatch = FPW.A(this.br, text);
								Tick snapTick = EPW.A(snapWatch);
								updateTime = JRW.A(array[6]);
								// The value derived from field 6 is set before GRW.A applies the
								// array, and FRW.A then receives the entry as on the EntReq path.
								HRW.A(snapTick, IRW.A(ref updateTime, LKW.A(1737)));
								GRW.A(EPW.A(snapWatch), array);
								FRW.A(this, snapWatch);
							}
							continue;

						default:
							continue;
						}
					}
				}
				catch (ThreadAbortException)
				{
					FQW.A(GeneralEvents.Reference, null, LKW.A(1754));
				}
				catch (Exception ex)
				{
					// Each exception is logged with this as its source, and the loop goes on to
					// the next array.
					FQW.A(GeneralEvents.Reference, this, ONW.A(LKW.A(1930), RQW.A(ex)));
				}
			}
		}
	}
}
