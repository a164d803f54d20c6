/*
 * Turns a batch of delimited market-summary alert records into grid rows. UpdateMktSummaryData
 * joins the incoming strings, splits them into records on '§' and fields on '|', and reads a
 * condition id, exchange, scrip, time and volume figures from each record. Each record is checked
 * against alert settings deserialized from FileName and cached in LastDeserializedDOCFDataObj, and
 * a disabled condition or an unmet threshold ends the whole call. A record that passes gets a
 * description, is built through CreateAMSObject or CreateAdvMSObject, is placed in
 * fi.DataGridItemsSource next to rows for the same scrip, and is passed to
 * InsertDOCFDataToCollection. At the end the grid loses one row when it exceeds
 * CommonSettings.Global.DOCFItm2Dip, and any exception is logged rather than rethrown.
 */
using ActiproSoftware.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using System.Data;
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
	public partial class DOCFView : UserControl
	{
		/// <summary>
		/// Records are handled in order. A commodity scrip with no instrument moves on to the next
		/// record. A settings rejection or an empty FileName returns from the method, so the later
		/// records and the final trim are not run.
		/// </summary>
		public void UpdateMktSummaryData(string[] Indata)
		{
			try
			{
				// The pieces are rejoined with a resource separator and then split on '§', so one
				// record may span two elements of Indata. Each resulting element is one record.
				string[] array = string.Join(ExceptionResource.GetString(5891), Indata).Split(new char[] { '§' });
				// startIndex stays 0 throughout, so arg[startIndex + n] is simply field n of the
				// record.
				int startIndex = 0;
				for (int j = 0; j < array.Length; j++)
				{
					string[] arg = array[j].Split(new char[] { '|' });
					// Only the first record of the batch carries nine leading fields, and they are
					// dropped before the condition id is reached.
					if (j == 0)
					{
						arg = Enumerable.Skip<string>(arg, 9).ToArray<string>();
					}
					// A leading empty field, left by a delimiter at the start of the record, is
					// dropped so that field 0 is the condition id.
					if (DecimalExtension.ToNullableString(arg[0]) == "")
					{
						arg = Enumerable.Skip<string>(arg, 1).ToArray<string>();
					}
					// A trailing '|' leaves an empty last field. It is removed so that the field
					// count used for additionalNotes is not inflated.
					if (string.IsNullOrEmpty(arg[arg.Length - 1]))
					{
						arg = Enumerable.Take<string>(arg, arg.Length - 1).ToArray<string>();
					}
					string str2 = string.Empty;
					// After trimming, the fields are: 0 condition id, 1 condition parameters, 2
					// exchange code, 3 scrip code, 4 notification time, 5 percentdiff, 6 traded
					// quantity, 7 total value, 8 change in percent and, when present, 9 a further
					// total value.
					int conditionId = arg[startIndex].ToInt();
					Pelralix.TradeTiger.Global.Exchange exchangess = arg[startIndex + 2].CmToE();
					string pcExchange = exchangess.ToString();
					float percentdiff = StringExtensions.ToFloat(arg[startIndex + 5]);
					long TotalqtyTraded = StringExtensions.ToLong(arg[startIndex + 6]);
					float totval = StringExtensions.ToFloat(arg[startIndex + 7]);
					// Ten or more fields mark an extended record. Together with the exchange check
					// further down, it selects CreateAdvMSObject and the extra totalval.
					bool additionalNotes = arg.Length > 9;
					// Basket value is quantity times percentdiff divided by 100000. For example,
					// 200000 traded at 12.5 gives 2500000 / 100000 = 25.
					float finalBasketVlaue = TotalqtyTraded * percentdiff;
					finalBasketVlaue /= 100000f;
					string AdDiscription = string.Empty;
					float notificationTime = 0f;
					string AdDiscription2 = string.Empty;
					List<string> arrAdditionalDetails1 = new List<string>();
					List<string> arrAdditonalDeatils2 = new List<string>();
					string scripCode = arg[startIndex + 3];
					// Field 2 is converted to the exchange enum and back to a code, so exchange
					// holds the normalised form used in the resource comparisons below.
					string exchange = pcExchange.EToCm();
					float chngInPer = 0f;
					float totalval = 0f;
					// With the subscribed-only filter on, a record for a scrip that fo rejects
					// is skipped. Later records in the batch are still processed and the grid
					// is still trimmed.
					if (this.chkSubscribedMarketWatch.IsChecked == true)
					{
						if (!this.fo(exchange, scripCode))
						{
							continue;
						}
					}
					// Field 8 is read by fixed index, so a record needs at least nine fields after
					// trimming. With fewer fields this throws, and the catch ends the rest of the
					// batch.
					chngInPer = StringExtensions.ToFloat(arg[8]);
					if (exchange == ExceptionResource.GetString(230) & additionalNotes)
					{
						totalval = StringExtensions.ToFloat(arg[9]);
					}
					// Commodity scrips scale the basket value by the instrument's contract size
					// and underlying face value. With the numbers above, a contract size of 10 and
					// a face value of 1 give 250.
					if (pcExchange == Pelralix.TradeTiger.Global.Exchange.NCDEX.ToString() || pcExchange == Pelralix.TradeTiger.Global.Exchange.MCX.ToString())
					{
						CommScripMaster instrument = (CommScripMaster)Globals.Client.GetInstrument(pcExchange, scripCode);
						if (instrument == null)
						{
							continue;
						}
						finalBasketVlaue = TotalqtyTraded * percentdiff * instrument.ContractSize * instrument.UnderlyingFacevalue;
						finalBasketVlaue /= 100000f;
					}
					// Field 1 is parsed per condition. Condition 22 keeps a comma list of
					// '$'-separated order type codes. Conditions 5 and 6 take the number after the
					// first comma, so "100,250" gives 250. Condition 7 takes the text after the
					// first '-'. Any other condition parses the whole field as a number when it is
					// not empty. For 5, 6 and 7, a field without the separator throws and ends the
					// batch through the catch.
					if (conditionId == 22)
					{
						arrAdditionalDetails1 = Enumerable.ToList<string>(arg[startIndex + 1].Split(new char[] { ',' }));
					}
					else if (conditionId == 5 || conditionId == 6)
					{
						notificationTime = StringExtensions.ToFloat(arg[startIndex + 1].Split(new char[] { ',' })[1]);
					}
					else if (conditionId == 7)
					{
						AdDiscription2 = arg[startIndex + 1].Split(new char[] { '-' })[1];
					}
					else if (!string.IsNullOrEmpty(arg[startIndex + 1]))
					{
						notificationTime = StringExtensions.ToFloat(arg[startIndex + 1]);
					}
					// When gu has a selected item and ih is set, the three figures are formatted
					// with a resource format string and parsed back, so they keep only what that
					// format shows. NSECD and MCXSX use a different format from every other
					// exchange.
					if ((this.gu.SelectedItem != null) && (this.ih != null))
					{
						if (pcExchange == Pelralix.TradeTiger.Global.Exchange.NSECD.ToString() || pcExchange == Pelralix.TradeTiger.Global.Exchange.MCXSX.ToString())
						{
							percentdiff = StringExtensions.ToFloat(percentdiff.ToString(ExceptionResource.GetString(16040)));
							finalBasketVlaue = StringExtensions.ToFloat(finalBasketVlaue.ToString(ExceptionResource.GetString(16040)));
							totval = StringExtensions.ToFloat(totval.ToString(ExceptionResource.GetString(16040)));
						}
						else
						{
							percentdiff = StringExtensions.ToFloat(percentdiff.ToString(ExceptionResource.GetString(7571)));
							finalBasketVlaue = StringExtensions.ToFloat(finalBasketVlaue.ToString(ExceptionResource.GetString(7571)));
							totval = StringExtensions.ToFloat(totval.ToString(ExceptionResource.GetString(7571)));
						}
					}
					// str2 is built only for conditions 3 to 6, and only from the first setting
					// whose key matches. For any other condition, or when no key matches, it stays
					// empty.
					IEnumerator<DOCFSetting> enumerator = this.fi.DOCFSettings.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							DOCFSetting item = enumerator.Current;
							// The setting key is trimmed and lower-cased, but field 2 is compared
							// as received. A match here therefore needs field 2 to arrive
							// lower-case with no surrounding spaces.
							if (item.SettingKey.Item.Key.Trim().ToLower() == arg[startIndex + 2] && conditionId >= 3 && conditionId <= 6)
							{
								if (conditionId == 3)
								{
									// For conditions 3 and 4 the combination is field 0 and field
									// 1 joined by a resource separator. For 5 and 6 each comma
									// part of field 1 is joined the same way, so "5|100,250"
									// yields 5, 100 and 250 with separators between them.
									str2 = arg[startIndex] + ExceptionResource.GetString(15852) + arg[startIndex + 1];
								}
								else if (conditionId == 4)
								{
									str2 = arg[startIndex] + ExceptionResource.GetString(15852) + arg[startIndex + 1];
								}
								else if (conditionId == 5)
								{
									str2 = string.Concat(new string[]
									{
										arg[startIndex],
										ExceptionResource.GetString(15852),
										arg[startIndex + 1].Split(new char[] { ',' })[0],
										ExceptionResource.GetString(15852),
										arg[startIndex + 1].Split(new char[] { ',' })[1]
									});
								}
								else if (conditionId == 6)
								{
									str2 = string.Concat(new string[]
									{
										arg[startIndex],
										ExceptionResource.GetString(15852),
										arg[startIndex + 1].Split(new char[] { ',' })[0],
										ExceptionResource.GetString(15852),
										arg[startIndex + 1].Split(new char[] { ',' })[1]
									});
								}
								// The loop stops at the first matching setting, so later settings
								// with the same key do not change str2.
								break;
							}
						}
					}
					finally
					{
						if (enumerator != null)
						{
							enumerator.Dispose();
						}
					}
					if (!string.IsNullOrEmpty(this.FileName))
					{
						// The deserialized settings are cached across records and calls. A null
						// result leaves the cache empty, so deserialization is tried again on the
						// next record.
						if (this.LastDeserializedDOCFDataObj == null)
						{
							this.LastDeserializedDOCFDataObj = DOCFDataClass.Deserialize(this.fi.DOCFDataObj, this.FileName);
						}
						// Unlike the other key comparisons in this method, regName trims and
						// lower-cases field 2 as well as the setting key.
						string regName = arg[startIndex + 2].Trim().ToLower();
						if (this.LastDeserializedDOCFDataObj != null)
						{
							if (this.LastDeserializedDOCFDataObj.List != null)
							{
								IEnumerator<DOCFSetting> enumerator2 = this.LastDeserializedDOCFDataObj.List.GetEnumerator();
								try
								{
									// Every setting with a matching key is checked, because each
									// break only leaves the switch. Any failed check returns from
									// the method, abandoning the remaining records and the grid
									// trim. A condition with no matching setting, or an id not
									// listed in the switch, is let through.
									while (enumerator2.MoveNext())
									{
										DOCFSetting setting = enumerator2.Current;
										string keyLasttime = setting.SettingKey.Item.Key.Trim().ToLower();
										if (keyLasttime == regName)
										{
											switch (conditionId)
											{
											// Condition 7 passes only when Deletestkcls is set and
											// CondMVSChSelected contains BV.
											case 7:
												if (regName == keyLasttime && !setting.SettingValue.Item.Deletestkcls)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.Deletestkcls)
												{
													if (Enumerable.Count<ConditionName>(setting.SettingValue.Item.CondMVSChSelected, (ConditionName item) => item == ConditionName.BV) == 0)
													{
														return;
													}
												}
												break;
											case 1:
												if (regName == keyLasttime && !setting.SettingValue.Item.Headline)
												{
													return;
												}
												break;
											case 2:
												if (regName == keyLasttime && !setting.SettingValue.Item.DeliverySpurt)
												{
													return;
												}
												break;
											// Threshold cases reject when the stored limit is
											// above the parsed value. For example, BV 500 with
											// notificationTime 450 returns, while a
											// notificationTime of 600 passes.
											case 3:
												if (regName == keyLasttime && !setting.SettingValue.Item.SelectiveDOCF)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.SelectiveDOCF && setting.SettingValue.Item.BV > notificationTime)
												{
													return;
												}
												break;
											case 4:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncreaseSelectiveDOCF)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.SelectiveDOCF && setting.SettingValue.Item.Value > notificationTime)
												{
													return;
												}
												break;
											// Conditions 5 and 6 also reject whenever
											// SelectiveDOCF is off. When the setting's Operator
											// equals the condition id, its saved combination must
											// equal the str2 built above.
											case 5:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncreaseSelectiveDOCFVWAPLTP || (!setting.SettingValue.Item.SelectiveDOCF))
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.Operator == conditionId && setting.SettingValue.Item.DOCFvsValue1Combination != str2)
												{
													return;
												}
												break;
											case 6:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncreaseSelectiveDOCFVWAPLTPGreaterThanLTP || (!setting.SettingValue.Item.SelectiveDOCF))
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.Operator == conditionId && setting.SettingValue.Item.DOCFvsValue1Combination != str2)
												{
													return;
												}
												break;
											case 8:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncLTPNumeric_Grtrthn)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.IncLTPNumeric_Grtrthn && setting.SettingValue.Item.IncLTPNumeric_GrtrthnVal > notificationTime)
												{
													return;
												}
												break;
											case 9:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncLTP_Grtrthn)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.IncLTP_Grtrthn && setting.SettingValue.Item.IncLTP_GrtrthnVal > notificationTime)
												{
													return;
												}
												break;
											case 10:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncLTPNumeric)
												{
													return;
												}
												break;
											case 11:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncLTP)
												{
													return;
												}
												break;
											case 12:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncVol)
												{
													return;
												}
												break;
											case 13:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncVolPercent)
												{
													return;
												}
												break;
											case 14:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncVWAP)
												{
													return;
												}
												break;
											case 15:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncVWAPPercent)
												{
													return;
												}
												break;
											case 16:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncBasketValue)
												{
													return;
												}
												break;
											case 17:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncBasketValuePercent)
												{
													return;
												}
												break;
											case 18:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncLTPNumeric_Lssthn)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.IncLTPNumeric_Lssthn && setting.SettingValue.Item.IncLTPNumeric_LsstthnVal > notificationTime)
												{
													return;
												}
												break;
											case 19:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncBasketValue_Lssthn)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.IncBasketValue_Lssthn && setting.SettingValue.Item.IncBasketValue_LsstthnVal > notificationTime)
												{
													return;
												}
												break;
											case 20:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncVWAPPercent_Lssthn)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.IncVWAPPercent_Lssthn && setting.SettingValue.Item.IncVWAPPercent_LsstthnVal > notificationTime)
												{
													return;
												}
												break;
											case 21:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncBasektValueTraded_Lssthn)
												{
													return;
												}
												if (regName == keyLasttime && setting.SettingValue.Item.IncBasektValueTraded_Lssthn && setting.SettingValue.Item.IncBasketValueTraded_TurnOverIn_LsstthnVal > notificationTime)
												{
													return;
												}
												break;
											case 22:
												if (regName == keyLasttime && !setting.SettingValue.Item.Delivery_Mvmt)
												{
													return;
												}
												break;
											case 23:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncLTP_LastTrade)
												{
													return;
												}
												break;
											case 24:
												if (regName == keyLasttime && !setting.SettingValue.Item.IncVol_LastTrade)
												{
													return;
												}
												break;
											}
										}
									}
								}
								finally
								{
									if (enumerator2 != null)
									{
										enumerator2.Dispose();
									}
								}
							}
						}
						// The base description comes from a resource chosen per condition.
						// Condition 7 uses the text parsed from field 1. Conditions 3 to 6,
						// condition 22 and any unlisted id start with an empty description here.
						switch (conditionId)
						{
						case 12:
							AdDiscription = ExceptionResource.GetString(16053);
							break;
						case 13:
							AdDiscription = ExceptionResource.GetString(16106);
							break;
						case 1:
							AdDiscription = ExceptionResource.GetString(16157);
							break;
						case 20:
							AdDiscription = ExceptionResource.GetString(16188);
							break;
						case 21:
							AdDiscription = ExceptionResource.GetString(16201);
							break;
						case 17:
							AdDiscription = ExceptionResource.GetString(16214);
							break;
						case 2:
							AdDiscription = ExceptionResource.GetString(16259);
							break;
						case 10:
							AdDiscription = ExceptionResource.GetString(16288);
							break;
						case 11:
							AdDiscription = ExceptionResource.GetString(16331);
							break;
						case 19:
							AdDiscription = ExceptionResource.GetString(16372);
							break;
						case 18:
							AdDiscription = ExceptionResource.GetString(16395);
							break;
						case 8:
							AdDiscription = ExceptionResource.GetString(16420);
							break;
						case 9:
							AdDiscription = ExceptionResource.GetString(16453);
							break;
						case 16:
							AdDiscription = ExceptionResource.GetString(16484);
							break;
						case 14:
							AdDiscription = ExceptionResource.GetString(16529);
							break;
						case 15:
							AdDiscription = ExceptionResource.GetString(16594);
							break;
						case 7:
							AdDiscription = AdDiscription2;
							break;
						case 24:
							AdDiscription = ExceptionResource.GetString(16659);
							break;
						case 23:
							AdDiscription = ExceptionResource.GetString(16698);
							break;
						}
						// If the settings object is null this loop is skipped.
						if (this.LastDeserializedDOCFDataObj != null && this.LastDeserializedDOCFDataObj.List != null)
						{
							// The first setting whose key equals field 2 as received refines the
							// description. Conditions 3 to 6 replace it with text built from BV
							// and Value. Conditions 8, 9 and 18 to 21 append the stored threshold.
							// Condition 22 expands its order type list. Matches for other
							// conditions leave the description unchanged.
							IEnumerator<DOCFSetting> enumerator3 = this.LastDeserializedDOCFDataObj.List.GetEnumerator();
							try
							{
								while (enumerator3.MoveNext())
								{
									DOCFSetting setting2 = enumerator3.Current;
									if (setting2.SettingKey.Item.Key.Trim().ToLower() == arg[startIndex + 2])
									{
										if (conditionId >= 3 && conditionId <= 6)
										{
											if (conditionId == 3)
											{
												AdDiscription = ExceptionResource.GetString(16741) + setting2.SettingValue.Item.BV.ToString();
												break;
											}
											if (conditionId == 4)
											{
												AdDiscription = ExceptionResource.GetString(16756) + setting2.SettingValue.Item.Value.ToString() + ExceptionResource.GetString(16775);
												break;
											}
											if (conditionId == 5)
											{
												AdDiscription = ExceptionResource.GetString(16741) + setting2.SettingValue.Item.BV.ToString();
												AdDiscription = AdDiscription + ExceptionResource.GetString(16786) + setting2.SettingValue.Item.Value.ToString() + ExceptionResource.GetString(16775);
												break;
											}
											if (conditionId == 6)
											{
												AdDiscription = ExceptionResource.GetString(16741) + setting2.SettingValue.Item.BV.ToString();
												AdDiscription = AdDiscription + ExceptionResource.GetString(16815) + setting2.SettingValue.Item.Value.ToString() + ExceptionResource.GetString(16775);
												break;
											}
											break;
										}
										else if (conditionId >= 7 && conditionId <= 22)
										{
											if (conditionId == 8)
											{
												AdDiscription = AdDiscription + ExceptionResource.GetString(6873) + setting2.SettingValue.Item.IncLTPNumeric_GrtrthnVal.ToString() + ExceptionResource.GetString(16840);
												break;
											}
											else if (conditionId == 9)
											{
												AdDiscription = AdDiscription + ExceptionResource.GetString(6873) + setting2.SettingValue.Item.IncLTP_GrtrthnVal.ToString() + ExceptionResource.GetString(16840);
												break;
											}
											else if (conditionId == 18)
											{
												AdDiscription = AdDiscription + ExceptionResource.GetString(6873) + setting2.SettingValue.Item.IncLTPNumeric_LsstthnVal.ToString() + ExceptionResource.GetString(16840);
												break;
											}
											else if (conditionId == 19)
											{
												AdDiscription = AdDiscription + ExceptionResource.GetString(6873) + setting2.SettingValue.Item.IncBasketValue_LsstthnVal.ToString() + ExceptionResource.GetString(16840);
												break;
											}
											else if (conditionId == 20)
											{
												AdDiscription = AdDiscription + ExceptionResource.GetString(6873) + setting2.SettingValue.Item.IncVWAPPercent_LsstthnVal.ToString() + ExceptionResource.GetString(16840);
												break;
											}
											else if (conditionId == 21)
											{
												AdDiscription = AdDiscription + ExceptionResource.GetString(6873) + setting2.SettingValue.Item.IncBasketValueTraded_TurnOverIn_LsstthnVal.ToString();
												break;
											}
											else if (conditionId == 22)
											{
												// Each comma entry of field 1 becomes one detail
												// string. For example, "1$3" becomes the description
												// of order type 1, a resource separator and the
												// description of type 3. Split always returns at
												// least one piece, so the initial resource value is
												// always replaced at k == 0.
												IEnumerator<string> enumerator4 = arrAdditionalDetails1.GetEnumerator();
												try
												{
													while (enumerator4.MoveNext())
													{
														string[] orders = enumerator4.Current.Split(new char[] { '$' });
														string str5 = ExceptionResource.GetString(16843);
														for (int k = 0; k < orders.Length; k++)
														{
															if (k == 0)
															{
																str5 = this.GetOrderTypeDescription(orders[k].ToInt());
															}
															else
															{
																str5 = str5 + ExceptionResource.GetString(16862) + this.GetOrderTypeDescription(orders[k].ToInt());
															}
														}
														arrAdditonalDeatils2.Add(str5);
													}
													// This break sits outside the inner while, so it
													// ends the settings loop once the details are built.
													// The finally block still disposes enumerator4.
													break;
												}
												finally
												{
													if (enumerator4 != null)
													{
														enumerator4.Dispose();
													}
												}
											}
										}
									}
								}
							}
							finally
							{
								if (enumerator3 != null)
								{
									enumerator3.Dispose();
								}
							}
						}
						// Field 4 is parsed with Convert.ToDateTime under the current culture. An
						// unparsable time throws, and the catch ends the batch.
						string scripSymbol = this.GetScripSymbol(arg[startIndex + 2], arg[startIndex + 3]);
						DateTime notificationDateTime = Convert.ToDateTime(arg[startIndex + 4]);
						ResultSet objMSItem = null;
						// The extended object, which also carries totalval, is used only for the
						// exchange named by the resource and only for a record with ten or more
						// fields.
						if (exchange == ExceptionResource.GetString(230) & additionalNotes)
						{
							objMSItem = CreateAdvMSObject(pcExchange, scripSymbol, AdDiscription, notificationDateTime, finalBasketVlaue, TotalqtyTraded, totval, percentdiff, conditionId, arg[startIndex + 3], str2, chngInPer, totalval);
						}
						else
						{
							objMSItem = CreateAMSObject(pcExchange, scripSymbol, AdDiscription, notificationDateTime, finalBasketVlaue, TotalqtyTraded, totval, percentdiff, conditionId, arg[startIndex + 3], str2, chngInPer);
						}
						objMSItem.ScripCode = arg[startIndex + 3];
						// Condition 22 adds one prefixed row per detail string instead of the main
						// row. Each row goes above the first row for the same scrip and exchange,
						// and after the first insert that is the row just added. Details therefore
						// appear in reverse order: A then B ends with B above A.
						if (conditionId == 22)
						{
							IEnumerator<string> enumerator5 = arrAdditonalDeatils2.GetEnumerator();
							try
							{
								while (enumerator5.MoveNext())
								{
									string addDetailsD2 = enumerator5.Current;
									string addDetailsD = ExceptionResource.GetString(16869) + addDetailsD2;
									ResultSet objMSItemD = null;
									if (exchange == ExceptionResource.GetString(230) & additionalNotes)
									{
										objMSItemD = CreateAdvMSObject(pcExchange, scripSymbol, addDetailsD, notificationDateTime, finalBasketVlaue, TotalqtyTraded, totval, percentdiff, conditionId, arg[startIndex + 3], str2, chngInPer, totalval);
									}
									else
									{
										objMSItemD = CreateAMSObject(pcExchange, scripSymbol, addDetailsD, notificationDateTime, finalBasketVlaue, TotalqtyTraded, totval, percentdiff, conditionId, arg[startIndex + 3], str2, chngInPer);
									}
									ResultSet dataGridItemD = this.fi.DataGridItemsSource.FirstOrDefault((ResultSet dataitem) => dataitem.ScripCode == arg[startIndex + 3] && dataitem.Exchange == pcExchange);
									if (dataGridItemD != null)
									{
										int index = this.fi.DataGridItemsSource.IndexOf(dataGridItemD);
										this.fi.DataGridItemsSource.Insert(index, objMSItemD);
									}
									else
									{
										this.fi.DataGridItemsSource.Add(objMSItemD);
									}
									// Detail rows are passed with the extended flag in the same
									// case that selected CreateAdvMSObject.
									if (exchange == ExceptionResource.GetString(230) & additionalNotes)
									{
										this.InsertDOCFDataToCollection(objMSItemD, true, additionalNotes);
									}
									else
									{
										this.InsertDOCFDataToCollection(objMSItemD, true, false);
									}
								}
							}
							finally
							{
								if (enumerator5 != null)
								{
									enumerator5.Dispose();
								}
							}
						}
						else if (conditionId == 1 || conditionId == 2 || (conditionId >= 10 && conditionId <= 17))
						{
							// For conditions 1, 2 and 10 to 17, the new row goes above an existing
							// row with the same scrip, exchange and exact NotificationValue, and
							// the old row stays.
							ResultSet dataGridItem = this.fi.DataGridItemsSource.FirstOrDefault((ResultSet dataitem) => dataitem.ScripCode == arg[startIndex + 3] && dataitem.Exchange == pcExchange && dataitem.NotificationValue == notificationTime);
							if (dataGridItem != null)
							{
								int index2 = this.fi.DataGridItemsSource.IndexOf(dataGridItem);
								this.fi.DataGridItemsSource.Insert(index2, objMSItem);
							}
							else
							{
								this.fi.DataGridItemsSource.Add(objMSItem);
							}
						}
						else if (conditionId == 8 || conditionId == 9 || (conditionId >= 18 && conditionId <= 21))
						{
							// For conditions 8, 9 and 18 to 21, a row with the same scrip,
							// exchange and DOCFvsValue is replaced: the new row takes its index
							// and the old one is removed.
							ResultSet dataGridItem2 = this.fi.DataGridItemsSource.FirstOrDefault((ResultSet dataitem) => dataitem.ScripCode == arg[startIndex + 3] && dataitem.Exchange == pcExchange && dataitem.DOCFvsValue == notificationTime);
							if (dataGridItem2 != null)
							{
								int index3 = this.fi.DataGridItemsSource.IndexOf(dataGridItem2);
								this.fi.DataGridItemsSource.Insert(index3, objMSItem);
								this.fi.DataGridItemsSource.Remove(dataGridItem2);
							}
							else
							{
								this.fi.DataGridItemsSource.Add(objMSItem);
							}
						}
						else if (conditionId >= 3 && conditionId <= 6)
						{
							// Conditions 3 to 6 stack above any row for the same scrip and
							// exchange. Condition 7 stacks above a row with the same parsed
							// description. Unmatched rows, and any id not handled above, are
							// appended at the end.
							ResultSet dataGridItem3 = this.fi.DataGridItemsSource.FirstOrDefault((ResultSet dataitem) => dataitem.ScripCode == arg[startIndex + 3] && dataitem.Exchange == pcExchange);
							if (dataGridItem3 != null)
							{
								int index4 = this.fi.DataGridItemsSource.IndexOf(dataGridItem3);
								this.fi.DataGridItemsSource.Insert(index4, objMSItem);
							}
							else
							{
								this.fi.DataGridItemsSource.Add(objMSItem);
							}
						}
						else if (conditionId == 7)
						{
							ResultSet dataGridItem4 = this.fi.DataGridItemsSource.FirstOrDefault((ResultSet dataitem) => dataitem.ScripCode == arg[startIndex + 3] && dataitem.Exchange == pcExchange && dataitem.AdvncDcnDscrptn == AdDiscription2);
							if (dataGridItem4 != null)
							{
								int index5 = this.fi.DataGridItemsSource.IndexOf(dataGridItem4);
								this.fi.DataGridItemsSource.Insert(index5, objMSItem);
							}
							else
							{
								this.fi.DataGridItemsSource.Add(objMSItem);
							}
						}
						else
						{
							this.fi.DataGridItemsSource.Add(objMSItem);
						}
						// Condition 22 rows were already passed to InsertDOCFDataToCollection in
						// their own loop, so only the single row of the other conditions is passed
						// here.
						if (conditionId != 22)
						{
							if (exchange == ExceptionResource.GetString(230) & additionalNotes)
							{
								this.InsertDOCFDataToCollection(objMSItem, true, additionalNotes);
							}
							else
							{
								this.InsertDOCFDataToCollection(objMSItem, true, false);
							}
						}
					}
					else
					{
						// With no FileName, the first record that reaches this point ends the
						// call, so that batch adds no rows and skips the trim.
						return;
					}
				}
				// Only the row at index 0 is removed per call, so a grid several rows over the
				// limit shrinks by one: a limit of 100 with 103 rows leaves 102. A null
				// DOCFItm2Dip makes the lifted comparison false, and nothing is removed.
				int count = this.fi.DataGridItemsSource.Count;
				int? dOCFItm2Dip = CommonSettings.Global.DOCFItm2Dip;
				if (count > dOCFItm2Dip)
				{
					ResultSet resultSet = this.fi.DataGridItemsSource.ElementAt(0);
					this.fi.DataGridItemsSource.Remove(resultSet);
					// The removed row is also dropped from MarketSummaryControl when present. If
					// grid focus was on row handle 0, it is reset to no focused row.
					if (this.MarketSummaryControl.Contains(resultSet))
					{
						this.MarketSummaryControl.Remove(resultSet);
						if (this.grdView.FocusedRowHandle == 0)
						{
							this.grdView.FocusedRowHandle = -1;
							this.grdView.FocusedRow = null;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including parse and index failures in a single record, is logged
				// with a resource prefix and not rethrown. Rows added earlier in the batch stay in
				// the grid.
				Logger.Logger.LogError(GeneralEvents.Reference, this, ExceptionResource.GetString(16890) + ex.Message);
			}
		}
	}
}
