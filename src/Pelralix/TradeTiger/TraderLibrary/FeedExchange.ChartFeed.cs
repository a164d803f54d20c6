/*
 * Reads chart packets from a queue in a loop that never returns, takes a transaction code from
 * each packet, and sends the packet to one of seven branches; codes that match no branch are
 * ignored. The tick, daily and intraday branches add price points to the list held in
 * GraphDataHolder under the packet header's key. On middle packets they report percentage
 * progress; on the packet whose last-packet flag matches a resource string they record the symbol,
 * send the list through ChartDataManager and remove the holder entry. The open interest,
 * volatility, delivery and put/call ratio branches collect date-keyed values in collections that
 * persist across loop iterations and publish them as a study once a record counter field reaches
 * the packet's total. Each branch catches and logs its own exceptions, so a bad packet is logged
 * rather than ending the loop.
 */
namespace Pelralix.TradeTiger.TraderLibrary
{
	using FeedStructures;
	using Constants = Pelralix.TradeTiger.Global.Constants;
	using Pelralix.TradeTiger.Global;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	public abstract partial class FeedExchange
	{
		/// <summary>
		/// Runs as a consumer loop with no exit, so it must be started on its own thread or task.
		/// It is the only code here that uses the accumulators declared below. It also changes the
		/// shared symbol lists and GraphDataHolder under locks that other threads may take.
		/// </summary>
		private void ProcessChartFeed()
		{
			byte[] data;
			// Declared outside the loop, so a value set by one packet stays visible when a later
			// packet is handled; only the delivery, put/call ratio and intraday branches assign
			// these.
			string scripKey = string.Empty;
			string scripCode = string.Empty;
			// These study accumulators live for the whole loop, so a study built from several
			// packets keeps filling until its counter reaches the total and the branch clears it.
			List<DeliveryPercentageGraphMaster> deliveryValues = new List<DeliveryPercentageGraphMaster>();
			Dictionary<string, string> openInterestValues = new Dictionary<string, string>();
			Dictionary<string, string> volatilityValues = new Dictionary<string, string>();
			Dictionary<string, string> putCallRatioValues = new Dictionary<string, string>();
			while (true)
			{
				data = chartFeedQueue.Take();
				// Bytes 2 and 3 of the packet are read as a signed 16-bit value in machine byte
				// order; for example, bytes 0x10 and 0x27 give 10000 on a little-endian machine.
				int tranCode = BitConverter.ToInt16(data, 2);
				// Values of 32768 and above in those two bytes come out negative, so they are
				// skipped here along with any real negative code.
				if (tranCode <= -1)
				{
					continue;
				}
				switch ((Constants.RequestTranCode) tranCode)
				{
					case Constants.RequestTranCode.TickByTick:
						try
						{
							Chart3026 tickChart = new Chart3026();
							tickChart.Deserialize(data);
							// The header key decides whether the packet is wanted: if
							// GraphDataHolder has no entry under it, nothing is stored or sent for
							// it.
							string key = tickChart.Header.GetKey();
							GraphKey tickKey = new GraphKey();
							tickKey.DataType = Constants.GraphDataType.Tick;
							tickKey.Exchange = this.ExchangeName;
							tickKey.Symbol = tickChart.ScripCode.ToString();
							tickKey.Periodicity = ResourceStrings.Get(6);
							if (GraphDataHolder.ContainsKey(key))
							{
								for (int i = 0; i < tickChart.Records.Count; i++)
								{
									try
									{
										// Prices arrive as whole numbers in hundredths, so for
										// example a Close of 12345 becomes 123.45.
										float divisor = 100f;
										ChartWithAverage record = tickChart.Records[i];
										float close = record.Close / divisor;
										int volume = record.Volume;
										float average = record.Average / divisor;
										GraphDataItem item = GraphDataItem.Create(Convert.ToString(record.Date), close.ToString(), volume.ToString(), average.ToString());
										if (item != null)
										{
											// The key is checked again inside the lock because
											// another thread, or the last-packet step, may have
											// removed the entry after the outer check.
											lock (GraphDataHolder)
											{
												// Equal items already in the list are skipped, so a
												// packet that is received twice does not add
												// duplicate points.
												if (GraphDataHolder.ContainsKey(key) && !GraphDataHolder[key].Contains(item))
												{
													GraphDataHolder[key].Add(item);
												}
											}
										}
									}
									catch (Exception exception)
									{
										this.LogError(exception.Message + exception.StackTrace);
									}
								}
								short lastPacket = tickChart.LastPacket;
								// The short flag is turned into a string and compared with a
								// resource string to decide whether this is the final packet for
								// the request.
								if (lastPacket.ToString().Trim() == ResourceStrings.Get(2265))
								{
									// Builds one log line by joining the exchange, scrip code, a
									// label, the exchange time and the total record count.
									string[] values = new string[] { this.ExchangeName, tickChart.ScripCode.ToString(), ResourceStrings.Get(4741), Constants.ExchangeTime.ToString(), ResourceStrings.Get(3158), tickChart.TotalRecords.ToString() };
									GeneralEvents.Reference.WriteLog(this, string.Concat(values));
									// Takes the symbol list lock first and then the holder lock;
									// the daily and intraday branches use the same order, and that
									// order should be kept when changing this code.
									lock (tickChartSymbols)
									{
										if (!tickChartSymbols.Contains(tickChart.ScripCode.ToString()))
										{
											tickChartSymbols.Add(tickChart.ScripCode.ToString());
										}
										lock (GraphDataHolder)
										{
											try
											{
												try
												{
													// Like the daily and intraday branches, the tick
													// branch reports completion and then sends the
													// cached records.
													ChartDataManager.Instance.UpdateProgress(tickKey, ResourceStrings.Get(3214));
													ChartDataManager.Instance.SendChartData(Constants.GraphDataType.Tick, this.ExchangeName, tickChart.ScripCode.ToString(), GraphDataHolder[key], new List<CorporateAction>(), false);
												}
												catch (Exception exception2)
												{
													this.LogError(exception2.Message + exception2.StackTrace);
												}
											}
											finally
											{
												// This runs in the finally block, so the holder
												// entry is removed even when sending fails, and
												// later packets for the same key are then dropped by
												// the ContainsKey checks.
												List<GraphDataItem> removed = null;
												if (GraphDataHolder.ContainsKey(key))
												{
													GraphDataHolder.TryRemove(key, out removed);
												}
											}
										}
									}
								}
								else
								{
									try
									{
										int totalRecords = tickChart.TotalRecords;
										// The check on totalRecords stops a division by zero. The
										// percentage uses integer division, so for example 37
										// stored items out of 120 gives 3700 / 120 = 30.
										if (totalRecords > 0 && GraphDataHolder.ContainsKey(key))
										{
											int percent = GraphDataHolder[key].Count * 100 / totalRecords;
											this.RaiseData(tickChart.ScripCode.ToString(), Constants.GraphDataType.Tick, percent.ToString());
											ChartDataManager.Instance.UpdateProgress(tickKey, percent.ToString());
										}
									}
									catch (KeyNotFoundException exception3)
									{
										// The key is checked just before the indexer, but it can
										// still vanish in between; this case is logged with its
										// key.
										this.LogError(string.Concat(ResourceStrings.Get(3221), key, exception3.Message, exception3.StackTrace));
									}
									catch (Exception exception4)
									{
										this.LogError(exception4.Message + exception4.StackTrace);
									}
								}
							}
						}
						catch (Exception exception5)
						{
							this.LogError(ResourceStrings.Get(4814) + exception5);
						}
						break;

					case Constants.RequestTranCode.OpenInterest:
						try
						{
							Chart3025 oiChart = new Chart3025();
							oiChart.Deserialize(data);
							// The counter is increased by the packet's record count before the
							// holder check, so packets for a key with no holder entry still count
							// towards the total.
							openInterestPacketCount += oiChart.RecordCount;
							if (oiChart.Records.Count > 0)
							{
								GraphKey oiKey = new GraphKey();
								Constants.StudyType openInterest = Constants.StudyType.OpenInterest;
								oiKey.DataType = Constants.GraphDataType.Daily;
								oiKey.Symbol = oiChart.ScripCode.ToString();
								oiKey.Periodicity = ResourceStrings.Get(6);
								if (GraphDataHolder.ContainsKey(oiChart.Header.GetKey()))
								{
									foreach (DailyOIChart record in oiChart.Records)
									{
										try
										{
											// The accumulator is keyed by date, so a repeated date
											// throws, is logged, and keeps the first value.
											openInterestValues.Add(record.Date.ToString(), record.OpenInterest.ToString());
										}
										catch (Exception exception6)
										{
											this.LogError(exception6.Message + exception6.StackTrace);
										}
									}
									// Publishes only when the running count exactly equals
									// TotalRecords; for example, packets of 100, 100 and 50
									// against a total of 250 publish on the third packet, and then
									// the counter and values are reset for the next request.
									if (openInterestPacketCount == oiChart.TotalRecords)
									{
										ChartDataManager.PublishStudy(oiKey, openInterest, openInterestValues.ToList(), null);
										openInterestPacketCount = 0;
										openInterestValues.Clear();
									}
								}
							}
						}
						catch (Exception exception7)
						{
							this.LogError(ResourceStrings.Get(4874) + exception7);
						}
						break;

					case Constants.RequestTranCode.Volatility:
						try
						{
							Volatility volatilityChart = new Volatility();
							volatilityChart.Deserialize(data);
							// Works like the open interest branch: the count is added for every
							// packet, and the published study is built from the dictionary that
							// collects values across packets.
							volatilityPacketCount += volatilityChart.RecordCount;
							if (volatilityChart.Records.Count > 0)
							{
								GraphKey volatilityKey = new GraphKey();
								Constants.StudyType volatility = Constants.StudyType.Volatility;
								volatilityKey.DataType = Constants.GraphDataType.Daily;
								volatilityKey.Symbol = volatilityChart.ScripCode.ToString();
								volatilityKey.Periodicity = ResourceStrings.Get(6);
								if (GraphDataHolder.ContainsKey(volatilityChart.Header.GetKey()))
								{
									foreach (VolatilityData record in volatilityChart.Records)
									{
										try
										{
											// A repeated date throws, is logged, and the value
											// seen first is kept.
											volatilityValues.Add(record.Date.ToString(), record.Volatility.ToString());
										}
										catch (Exception exception8)
										{
											this.LogError(exception8.Message + exception8.StackTrace);
										}
									}
									// The counter is reset before publishing, so an exception from
									// PublishStudy leaves the counter at zero but skips the Clear,
									// and the old values would be included in the next publish.
									if (volatilityPacketCount == volatilityChart.TotalRecords)
									{
										volatilityPacketCount = 0;
										ChartDataManager.PublishStudy(volatilityKey, volatility, volatilityValues.ToList(), null);
										volatilityValues.Clear();
									}
								}
							}
						}
						catch (Exception exception9)
						{
							this.LogError(ResourceStrings.Get(4893) + exception9);
						}
						break;

					case Constants.RequestTranCode.DeliveryPercentage:
						try
						{
							DeliveryPercentage percentage = new DeliveryPercentage();
							percentage.Deserialize(data);
							scripCode = percentage.ScripCode.ToString();
							scripKey = percentage.Header.GetKey();
							// The delivery counter grows by each packet's record count, just like
							// the other study counters.
							deliveryPacketCount += percentage.RecordCount;
							if (percentage.Records.Count > 0)
							{
								GraphKey deliveryKey = new GraphKey();
								Constants.StudyType deliveryPercentage = Constants.StudyType.DeliveryPercentage;
								deliveryKey.DataType = Constants.GraphDataType.Daily;
								deliveryKey.Exchange = this.ExchangeName;
								deliveryKey.Symbol = scripCode;
								deliveryKey.Periodicity = ResourceStrings.Get(6);
								if (GraphDataHolder.ContainsKey(scripKey.Trim()))
								{
									foreach (DPData record in percentage.Records)
									{
										try
										{
											DeliveryPercentageGraphMaster master = new DeliveryPercentageGraphMaster();
											master.Date = record.Date.ToString();
											master.TradedQuantity = record.TradedQuantity.ToString();
											master.DeliveryQuantity = record.DeliveryQuantity.ToString();
											// The delivery percentage arrives in hundredths, so
											// for example 4567 is stored as the string 45.67.
											float deliveryPercent = record.DeliveryPercentage / 100f;
											master.DeliveryPercentage = deliveryPercent.ToString();
											// Delivery rows go into a list, not a dictionary, so
											// rows with the same date are all kept.
											deliveryValues.Add(master);
										}
										catch (Exception exception10)
										{
											this.LogError(exception10.Message + exception10.StackTrace);
										}
									}
									// This branch publishes once the count reaches or passes the
									// total, while the other study branches need an exact match.
									if (deliveryPacketCount >= percentage.TotalRecords)
									{
										deliveryPacketCount = 0;
										ChartDataManager.PublishStudy(deliveryKey, deliveryPercentage, null, deliveryValues.ToList());
										deliveryValues.Clear();
									}
								}
							}
						}
						catch (Exception exception11)
						{
							this.LogError(ResourceStrings.Get(4959) + exception11);
						}
						break;

					case Constants.RequestTranCode.PutCallRatio:
						try
						{
							PutCallRatio ratio = new PutCallRatio();
							ratio.Deserialize(data);
							scripKey = ratio.Header.GetKey();
							putCallRatioPacketCount += ratio.RecordCount;
							if (ratio.Records.Count > 0)
							{
								GraphKey ratioKey = new GraphKey();
								Constants.StudyType putCallRatio = Constants.StudyType.PutCallRatio;
								ratioKey.DataType = Constants.GraphDataType.Daily;
								ratioKey.Exchange = this.ExchangeName;
								// The put/call key uses the packet's Symbol field, while the other
								// study keys use the scrip code.
								ratioKey.Symbol = ratio.Symbol;
								ratioKey.Periodicity = ResourceStrings.Get(6);
								if (GraphDataHolder.ContainsKey(scripKey.Trim()))
								{
									foreach (PCRData record in ratio.Records)
									{
										try
										{
											putCallRatioValues.Add(record.Date.ToString(), record.Ratio.ToString());
										}
										catch (Exception exception12)
										{
											this.LogError(exception12.Message + exception12.StackTrace);
										}
									}
									// Publishes when the accumulated count exactly equals
									// TotalRecords, then resets the counter and clears the
									// collected ratios.
									if (putCallRatioPacketCount == ratio.TotalRecords)
									{
										ChartDataManager.PublishStudy(ratioKey, putCallRatio, putCallRatioValues.ToList(), null);
										putCallRatioPacketCount = 0;
										putCallRatioValues.Clear();
									}
								}
							}
						}
						catch (Exception exception13)
						{
							this.LogError(ResourceStrings.Get(5010) + exception13);
						}
						break;

					case Constants.RequestTranCode.DailyChart:
						try
						{
							FeedStructures.Header header = new FeedStructures.Header();
							// Only the header is decoded first, to get the key and skip packets
							// that are not wanted; the full body is decoded afterwards, in one of
							// two layouts chosen by exchange name.
							header.Deserialize(data);
							string key = header.GetKey();
							if (GraphDataHolder.ContainsKey(key))
							{
								// When the exchange name equals this resource string, the packet
								// is read as a fund layout with a single value per day; for any
								// other exchange it is read as an ordinary daily price chart.
								if (this.ExchangeName == ResourceStrings.Get(1369))
								{
									MFChart3012 fundChart = new MFChart3012();
									fundChart.Deserialize(data);
									for (int i = 0; i < fundChart.Records.Count; i++)
									{
										MFDailyChart record = fundChart.Records[i];
										try
										{
											GraphDataItem item = new GraphDataItem();
											item.Time = record.Date;
											// Open, high, low and close are all set to the same
											// daily value, volume is zero, and IsInvalid is set to
											// true on every point built this way.
											item.Close = Convert.ToSingle(record.Nav);
											item.High = Convert.ToSingle(record.Nav);
											item.Low = Convert.ToSingle(record.Nav);
											item.Open = Convert.ToSingle(record.Nav);
											item.Volume = 0L;
											item.IsInvalid = true;
											if (item != null)
											{
												lock (GraphDataHolder)
												{
													// Unlike the other branches, the key is not checked
													// again inside the lock, so an entry removed in
													// between makes the indexer throw, which the catch
													// below logs.
													if (!GraphDataHolder[key].Contains(item))
													{
														GraphDataHolder[key].Add(item);
													}
												}
											}
										}
										catch (Exception exception14)
										{
											this.LogError(exception14.Message + exception14.StackTrace);
										}
									}
									short lastPacket = fundChart.LastPacket;
									if (lastPacket.ToString().Trim() == ResourceStrings.Get(2265))
									{
										GeneralEvents.Reference.WriteLog(this, string.Concat(this.ExchangeName, fundChart.Symbol, ResourceStrings.Get(3325), Constants.ExchangeTime.ToString()));
										List<CorporateAction> corporateActions = new List<CorporateAction>();
										// On the final fund packet the symbol is added to the
										// daily list, and then, under the holder lock, the branch
										// reports completion, sends the data with an empty list of
										// corporate actions, and handles the stored corporate
										// action rates.
										lock (dailyChartSymbols)
										{
											if (!dailyChartSymbols.Contains(fundChart.Symbol))
											{
												dailyChartSymbols.Add(fundChart.Symbol);
											}
											lock (GraphDataHolder)
											{
												try
												{
													try
													{
														GraphKey fundKey = new GraphKey();
														fundKey.DataType = Constants.GraphDataType.Daily;
														fundKey.Exchange = this.ExchangeName;
														fundKey.Symbol = fundChart.Symbol;
														// This fund key uses a different periodicity
														// resource string from the progress key built for
														// middle packets.
														fundKey.Periodicity = ResourceStrings.Get(3388);
														ChartDataManager.Instance.UpdateProgress(fundKey, ResourceStrings.Get(3214));
														ChartDataManager.Instance.SendChartData(Constants.GraphDataType.Daily, this.ExchangeName, fundChart.Symbol, GraphDataHolder[key], corporateActions.ToList(), false);
														// If rates are stored for the symbol, a corporate
														// action is sent only when all three rates are
														// positive; if no entry exists, the rates are
														// requested, and an entry with any zero or missing
														// rate sends nothing.
														if (this.CorporateActionRates.ContainsKey(fundChart.Symbol))
														{
															CorporateAction rates = this.CorporateActionRates[fundChart.Symbol].Rates;
															if (rates != null && rates.BaseRate > 0f && rates.CompRate > 0f && rates.FnoRate > 0f)
															{
																ChartDataManager.Instance.SendCorporateAction(fundKey, rates.Schemes, rates.XDate);
															}
														}
														else
														{
															this.RequestCorporateActionRates(fundChart.Symbol);
														}
													}
													catch (Exception exception15)
													{
														this.LogError(exception15.Message + exception15.StackTrace);
													}
												}
												finally
												{
													List<GraphDataItem> removed = null;
													if (GraphDataHolder.ContainsKey(key))
													{
														GraphDataHolder.TryRemove(key, out removed);
													}
												}
											}
										}
									}
									else
									{
										try
										{
											int totalRecords = fundChart.TotalRecords;
											// The percentage uses integer division, for example 50
											// stored items out of 200 gives 25, and it is sent
											// both as an event and as chart progress.
											int percent = GraphDataHolder[key].Count * 100 / totalRecords;
											this.RaiseData(fundChart.Symbol, Constants.GraphDataType.Daily, percent.ToString());
											GraphKey progressKey = new GraphKey();
											progressKey.DataType = Constants.GraphDataType.Daily;
											progressKey.Exchange = this.ExchangeName;
											progressKey.Symbol = fundChart.Symbol;
											progressKey.Periodicity = ResourceStrings.Get(6);
											ChartDataManager.Instance.UpdateProgress(progressKey, percent.ToString());
										}
										catch (Exception exception16)
										{
											this.LogError(exception16.Message + exception16.StackTrace);
										}
									}
								}
								else
								{
									float divisor = 100f;
									Chart3012 dailyChart = new Chart3012();
									dailyChart.Deserialize(data);
									for (int j = 0; j < dailyChart.Records.Count; j++)
									{
										try
										{
											FeedStructures.DailyChart record = dailyChart.Records[j];
											// Open, high, low and close are divided by 100, while
											// volume and open interest are passed through
											// unchanged.
											GraphDataItem item = GraphDataItem.Create(record.Time, record.Open / divisor, record.High / divisor, record.Low / divisor, record.Close / divisor, record.Volume, record.OpenInterest, 0f);
											if (item != null)
											{
												lock (GraphDataHolder)
												{
													if (GraphDataHolder.ContainsKey(key) && !GraphDataHolder[key].Contains(item))
													{
														GraphDataHolder[key].Add(item);
													}
												}
											}
										}
										catch (Exception exception17)
										{
											this.LogError(exception17.Message + exception17.StackTrace);
										}
									}
									short lastPacket = dailyChart.LastPacket;
									if (lastPacket.ToString().Trim() == ResourceStrings.Get(2265))
									{
										string[] values = new string[] { this.ExchangeName, dailyChart.ScripCode.ToString(), ResourceStrings.Get(3325), Constants.ExchangeTime.ToString(), ResourceStrings.Get(3158), dailyChart.TotalRecords.ToString() };
										GeneralEvents.Reference.WriteLog(this, string.Concat(values));
										List<CorporateAction> corporateActions = new List<CorporateAction>();
										// Corporate actions are read from the last daily packet
										// only; any action that fails to convert, or for which
										// Create returns null, is left out.
										for (int k = 0; k < dailyChart.CorporateActions.Count; k++)
										{
											try
											{
												CADataBase actionData = dailyChart.CorporateActions[k];
												CorporateAction action = CorporateAction.Create(actionData.Symbol, actionData.ActionDate.ToString(), actionData.ExDate.ToString(), actionData.RecordDate.ToString(), actionData.BookClosureDate.ToString(), actionData.Ratio.ToString());
												if (action != null)
												{
													corporateActions.Add(action);
												}
											}
											catch (IndexOutOfRangeException exception18)
											{
												this.LogError(exception18.Message + exception18.StackTrace);
											}
											catch (Exception exception19)
											{
												this.LogError(exception19.Message + exception19.StackTrace);
											}
										}
										// On the last daily packet the symbol is recorded, the
										// data is sent and the holder entry is removed.
										lock (dailyChartSymbols)
										{
											if (!dailyChartSymbols.Contains(dailyChart.ScripCode.ToString()))
											{
												dailyChartSymbols.Add(dailyChart.ScripCode.ToString());
											}
											lock (GraphDataHolder)
											{
												try
												{
													// This branch sends the data without a completion
													// progress update first, unlike the tick, fund and
													// intraday branches.
													ChartDataManager.Instance.SendChartData(Constants.GraphDataType.Daily, this.ExchangeName, dailyChart.ScripCode.ToString(), GraphDataHolder[key], corporateActions.ToList(), false);
												}
												catch (Exception exception25)
												{
													this.LogError(exception25.Message + exception25.StackTrace);
												}
												finally
												{
													// Runs in the finally block, so the key is removed
													// whether or not the send succeeded, and later
													// packets for that key are ignored.
													List<GraphDataItem> removed = null;
													if (GraphDataHolder.ContainsKey(key))
													{
														GraphDataHolder.TryRemove(key, out removed);
													}
												}
											}
										}
									}
								}
							}
						}
						catch (Exception exception20)
						{
							this.LogError(ResourceStrings.Get(4839) + exception20);
						}
						break;

					case Constants.RequestTranCode.IntradayChart:
						try
						{
							Chart3013 intradayChart = new Chart3013();
							intradayChart.Deserialize(data);
							float divisor = 100f;
							scripCode = intradayChart.ScripCode.ToString();
							scripKey = intradayChart.Header.GetKey();
							// The presence check uses the trimmed header key, while the adds, the
							// send and the removal below use scripKey untrimmed.
							if (GraphDataHolder.ContainsKey(intradayChart.Header.GetKey().Trim()))
							{
								foreach (IntradayChart record in intradayChart.Records)
								{
									try
									{
										GraphDataItem item = new GraphDataItem();
										item.Close = record.Close / divisor;
										item.Time = record.Time;
										item.Low = record.Low / divisor;
										item.Open = record.Open / divisor;
										item.High = record.High / divisor;
										item.Volume = record.Volume;
										item.TimeText = Convert.ToString(record.DateTime);
										item.OpenInterest = record.OpenInterest;
										// The item built field by field is passed through
										// GraphDataItem.Create as strings, and the list stores
										// whatever Create returns.
										item = GraphDataItem.Create(item.Time.ToString(), item.RealTime.ToString(), item.Open.ToString(), item.High.ToString(), item.Low.ToString(), item.Close.ToString(), item.Volume.ToString(), item.AveragePrice.ToString(), 0f);
										lock (GraphDataHolder)
										{
											// The presence check inside the lock stops points from
											// being added after the final packet has removed the
											// entry.
											if (GraphDataHolder.ContainsKey(scripKey) && !GraphDataHolder[scripKey].Contains(item))
											{
												GraphDataHolder[scripKey].Add(item);
											}
										}
									}
									catch (Exception exception21)
									{
										this.LogError(exception21.Message + exception21.StackTrace);
									}
								}
								GraphKey intradayKey = new GraphKey();
								intradayKey.DataType = Constants.GraphDataType.Intraday;
								intradayKey.Exchange = this.ExchangeName;
								intradayKey.Symbol = scripCode;
								intradayKey.Periodicity = ResourceStrings.Get(6);
								short lastPacket = intradayChart.LastPacket;
								// On the final intraday packet the symbol is recorded and then,
								// under the symbol list lock and then the holder lock, completion
								// is reported, the data is sent and the entry is removed.
								if (lastPacket.ToString().Trim() == ResourceStrings.Get(2265))
								{
									string[] values = new string[] { this.ExchangeName, scripCode, ResourceStrings.Get(3739), Constants.ExchangeTime.ToString(), ResourceStrings.Get(3158), intradayChart.TotalRecords.ToString() };
									GeneralEvents.Reference.WriteLog(this, string.Concat(values));
									lock (intradayChartSymbols)
									{
										if (!intradayChartSymbols.Contains(scripCode))
										{
											intradayChartSymbols.Add(scripCode);
										}
										lock (GraphDataHolder)
										{
											try
											{
												try
												{
													ChartDataManager.Instance.UpdateProgress(intradayKey, ResourceStrings.Get(3214));
													ChartDataManager.Instance.SendChartData(Constants.GraphDataType.Intraday, this.ExchangeName, scripCode, GraphDataHolder[scripKey], new List<CorporateAction>(), false);
												}
												catch (Exception exception22)
												{
													// Send failures here go to the general exception
													// logger with the current method, unlike the other
													// branches, which use LogError.
													GeneralEvents.Reference.LogException(MethodBase.GetCurrentMethod(), exception22);
												}
											}
											finally
											{
												List<GraphDataItem> removed = null;
												if (GraphDataHolder.ContainsKey(scripKey))
												{
													GraphDataHolder.TryRemove(scripKey, out removed);
												}
											}
										}
									}
								}
								else
								{
									try
									{
										int totalRecords = intradayChart.TotalRecords;
										// Progress is the number of stored items times 100 divided
										// by TotalRecords with integer division; any exception,
										// including a zero total, is caught and logged below.
										int percent = GraphDataHolder[scripKey].Count * 100 / totalRecords;
										this.RaiseData(scripCode, Constants.GraphDataType.Intraday, percent.ToString());
										ChartDataManager.Instance.UpdateProgress(intradayKey, percent.ToString());
									}
									catch (Exception exception23)
									{
										this.LogError(exception23.Message + exception23.StackTrace);
									}
								}
							}
						}
						catch (Exception exception24)
						{
							this.LogError(ResourceStrings.Get(4928) + exception24);
						}
						break;
				}
			}
		}
	}
}
