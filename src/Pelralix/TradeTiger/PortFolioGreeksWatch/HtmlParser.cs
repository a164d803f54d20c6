/*
 * Builds a per-script summary of filled orders from up to two HTML order reports in the assembly
 * folder, doing all the work in the constructor. Each report is joined into one string, with
 * "</tr>" inserted where a Modify Order row would merge into the row before it.
 * ConvertHTMLTablesToDataSet then turns the first wide table into a DataTable, using
 * StripTagsCharArray to clean cell text. Rows for orders from the last day are folded into
 * DicManualTradeReport by Script text, keeping buy and sell totals and weighted average prices.
 * Exceptions are logged, and the dictionary keeps whatever was added before the error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using System.Reflection;


namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public class HtmlParser
    {
        /// <summary>
        /// Flipped at the start of each report, so it is true for the first reader and false for
        /// the second. OrderReport.html is added first when present. New entries get NFO-OPT while
        /// this is true and NFO-FUT otherwise.
        /// </summary>
        private bool IsFileSwitch=false;
		/// <summary>
		/// Keyed by the whole Script cell text, so a different date or suffix gives a separate
		/// entry.
		/// </summary>
		private Dictionary<string, ManualTradeReport> DicManualTradeReport = new Dictionary<string, ManualTradeReport>();
        List<StreamReader> lstStreamReaders = new List<StreamReader>();
		/// <summary>
		/// Shared buffer, cleared per report so the two reports are parsed separately.
		/// </summary>
		StringBuilder sBuilder = new StringBuilder();

        public HtmlParser()
        {
            // Parsing runs here, so DicAverageTradeList is filled, or partly filled after a logged
            // error, once construction returns.
            ParseManualTradeReport();
        }

        public Dictionary<string, ManualTradeReport> DicAverageTradeList
        {
            get { return DicManualTradeReport; }
        }

        private void ParseManualTradeReport()
        {
			try
			{
				DirectoryInfo orderReportDirectory = new DirectoryInfo(System.IO.Path.Combine(Application.StartupPath, @"TradeTiger\Reports\OrderReport\"));
				if (!orderReportDirectory.Exists)
                {
					orderReportDirectory.Create();
                }
				if (File.Exists(System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"OrderReport\OrderReport.html")))
                {
					lstStreamReaders.Add(File.OpenText(System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"OrderReport\OrderReport.html")));
                }
                if (File.Exists(System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"OrderReport\OrderReportOld.html")))
                {
					lstStreamReaders.Add(File.OpenText(System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"OrderReport\OrderReportOld.html")));
                }
                if (lstStreamReaders.Count > 0)
                {

                    foreach (StreamReader textReader in lstStreamReaders)
                    {
                        if (IsFileSwitch)
                            IsFileSwitch = false;
                        else
                            IsFileSwitch = true;
                        sBuilder.Clear();
                        string line = String.Empty, Previous = String.Empty;
						while ((line = textReader.ReadLine()) != null)
						{
							if (!Global.Utility.ISNullOREmpty(line.Trim()))
							{
								// A line holding a Modify Order row but no "</tr>" gets "</tr>"
								// appended first, when the previous line neither closed nor opened
								// a row. Without it the row regex would swallow the Modify Order
								// row into the row before it.
								if (line.IndexOf(@"<tr class=""white""><td class=""stitle"" colspan=""18""><b> Modify Order", StringComparison.CurrentCultureIgnoreCase) > 0 || line.IndexOf(@"<tr class=""grey""><td class=""stitle"" colspan=""18""><b> Modify Order", StringComparison.CurrentCultureIgnoreCase) > 0)
								{
									if (line.IndexOf("</tr>", StringComparison.CurrentCultureIgnoreCase) == -1)
									{
										if (Previous.IndexOf("</tr>", StringComparison.CurrentCultureIgnoreCase) == -1)
										{
											if (Previous.IndexOf("<tr ", StringComparison.CurrentCultureIgnoreCase) == -1)
												sBuilder.Append("</tr>");
										}
									}
								}
								sBuilder.Append(line.Trim());
                                Previous = line.Trim();
							}
						}

                        // If no table qualifies, Tables[0] throws; the general catch logs it and
                        // any later report is not read.
                        DataTable orderReportTable = ConvertHTMLTablesToDataSet(sBuilder.ToString()).Tables[0];
                        foreach (DataRow drow in orderReportTable.Rows)
						{
							if (!Global.Utility.ISNullOREmpty(drow["Script"].ToString()))
							{
								// The third and fourth space-separated parts form the order date:
								// "0512" and "24" become "05/12/2024", which the invariant culture
								// reads as 12 May 2024. Fewer than four parts throws and is
								// logged.
								string[] _date = drow["Script"].ToString().Split(' ');
								DateTime OrderPlacedDate = System.Convert.ToDateTime(_date[2].Insert(2, "/") + "/20" + _date[3], System.Globalization.CultureInfo.InvariantCulture);
                                DateTime yesterday = DateTime.Now;
                                // The cutoff is exactly 24 hours before now, and the parsed date
                                // is at midnight. At 10:00 on the 13th, orders dated the 13th pass
                                // and those dated the 12th do not.
                                if ((OrderPlacedDate >= yesterday.AddDays(-1)))
								{
									if (DicManualTradeReport.ContainsKey(drow["Script"].ToString()))
									{
										ManualTradeReport AveragedAverageTrade = DicManualTradeReport[drow["Script"].ToString()];
										
										DateTime Datevalue;
										// Unparseable text falls back to DateTime.MinValue. An
										// existing entry takes its expiry from column index 3, a
										// new entry from the Exp. date column.
										if (!(DateTime.TryParseExact(drow[3].ToString(), "MM/dd/yy hh:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out Datevalue)))
											Datevalue = Convert.ToDateTime(null);

										AveragedAverageTrade.PreExpiry = Datevalue;
										// Any Trn. Type not containing "buy", in any case, counts
										// as a sell.
										if (drow["Trn. Type"].ToString().ToLower().Contains("buy"))
										{
											// Quantity-weighted average, computed before the total
											// grows because it needs the old quantity. For
											// example, 100 at 10 then 50 at 13 gives (1000 + 650)
											// / 150 = 11.
											AveragedAverageTrade.PreAvgBuyPrice = ((AveragedAverageTrade.PreTotalBuyQuantity * AveragedAverageTrade.PreAvgBuyPrice) + (Convert.ToInt32(drow["Filled(Qty)"]) * Convert.ToDouble(drow["Filled(Price)"]))) / (AveragedAverageTrade.PreTotalBuyQuantity + Convert.ToInt32(drow["Filled(Qty)"]));
											AveragedAverageTrade.PreTotalBuyQuantity = AveragedAverageTrade.PreTotalBuyQuantity + Convert.ToInt32(drow["Filled(Qty)"]);
										}
										else
										{
                                            AveragedAverageTrade.PreAvgSellPrice = ((AveragedAverageTrade.PreTotalSellQuantity * AveragedAverageTrade.PreAvgSellPrice) + (Convert.ToInt32(drow["Filled(Qty)"]) * Convert.ToDouble(drow["Filled(Price)"]))) / (AveragedAverageTrade.PreTotalSellQuantity + Convert.ToInt32(drow["Filled(Qty)"]));
                                            AveragedAverageTrade.PreTotalSellQuantity = AveragedAverageTrade.PreTotalSellQuantity + Convert.ToInt32(drow["Filled(Qty)"]);
										}
									}
									else
									{
										ManualTradeReport AveragedAverageTrade = new ManualTradeReport();
										AveragedAverageTrade.Script = drow["Script"].ToString();
										AveragedAverageTrade.Exchange = drow["ExchID"].ToString();
										AveragedAverageTrade.LastTradedDate = OrderPlacedDate;
										if(IsFileSwitch)
											AveragedAverageTrade.PreType = "NFO-OPT";
                                        else
                                            AveragedAverageTrade.PreType = "NFO-FUT";
                                        DateTime Datevalue;
										if (!(DateTime.TryParseExact(drow["Exp. date"].ToString(), "MM/dd/yy hh:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out Datevalue)))
											Datevalue = Convert.ToDateTime(null);
										AveragedAverageTrade.PreExpiry = Datevalue;
										if (drow["Trn. Type"].ToString().ToLower().Contains("buy"))
										{
											AveragedAverageTrade.PreTotalBuyQuantity = Convert.ToInt32(drow["Filled(Qty)"]);
											AveragedAverageTrade.PreAvgBuyPrice = Convert.ToDouble(drow["Filled(Price)"]);
										}
										else
										{
											AveragedAverageTrade.PreTotalSellQuantity = Convert.ToInt32(drow["Filled(Qty)"]);
											AveragedAverageTrade.PreAvgSellPrice = Convert.ToDouble(drow["Filled(Price)"]);
										}

										DicManualTradeReport.Add(drow["Script"].ToString(), AveragedAverageTrade);
									}
								}
							}
						}
					}
				}
			}
			catch (InvalidCastException convertException)
			{
				GlobalLogger.LogWrite(System.Reflection.MethodBase.GetCurrentMethod().Name, convertException);
			}
			catch (FileNotFoundException fileNotFoundExeption)
			{
				GlobalLogger.LogWrite(System.Reflection.MethodBase.GetCurrentMethod().Name, fileNotFoundExeption);
			}
			catch (Exception exceptionObj)
			{
				GlobalLogger.LogWrite(System.Reflection.MethodBase.GetCurrentMethod().Name, exceptionObj);
			}
        }


        /// <summary>
        /// Returns a DataSet with at most one table: the first &lt;table&gt; whose first row has
        /// more than 10 cells. That row's cleaned cell texts become column names. Each later row
        /// with exactly as many cells becomes a DataRow, and shorter rows are dropped. On error the
        /// exception is logged and an empty DataSet is returned.
        /// </summary>
        private static DataSet ConvertHTMLTablesToDataSet(string html)
		{
			DataSet dataSet = new DataSet();
			DataTable dataTable = null;
			DataRow dataRow = null;
			// The backreference makes the closing tag match the captured "table". Lazy groups with
			// Singleline stop each match at the nearest closing tag, across line breaks.
			string tableExpresseion = @"<(table)[^>]*>(.*?)</\1>";
			string rowExpresseion = @"<tr[^>]*>(.*?)</tr>";
			string columnExoresseion = @"<td[^>]*>(.*?)</td>";
			bool headerDefined = false;
			int tableCounter = 0;
			int rowCounter = 0;
			try
			{
				foreach (Match match in Regex.Matches(html, tableExpresseion, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline))
				{
					rowCounter = 0;
					headerDefined = false;
					dataTable = new DataTable();
					// The column count comes from the first <tr> only; a table with no <tr> throws
					// here and is caught.
					int columnCount = Regex.Matches(Regex.Matches(match.ToString(), rowExpresseion, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline)[0].ToString(), columnExoresseion, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline).Count;
					if (columnCount > 10)
					{
						MatchCollection matchcollection = Regex.Matches(match.ToString(), rowExpresseion, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline);
						bool isNewTable = false;
						foreach (Match m in matchcollection)
						{
							if (!(rowCounter == 0 && headerDefined))
							{
								dataRow = dataTable.NewRow();
								int columnCounter = 0;
								foreach (Match column in Regex.Matches(m.ToString(), columnExoresseion, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline))
								{
									if (!isNewTable)
									{
										// A duplicate header name throws, and the catch ends the
										// conversion.
										DataColumn dataCol = dataRow.Table.Columns.Add(StripTagsCharArray(column.Groups[1].ToString()).Trim());
										columnCounter = columnCounter + 1;
										if (columnCounter == columnCount)
										{
											isNewTable = true;
										}
									}
									else
									{
										// Cells are written by position, so a row with more cells
										// than the header throws on the indexer. The table is
										// added only after all rows, so that error leaves the
										// DataSet empty.
										dataRow[columnCounter] = (StripTagsCharArray(column.Groups[1].ToString()).Trim());
										columnCounter = columnCounter + 1;
										if (columnCounter == columnCount)
										{
											dataTable.Rows.Add(dataRow);
										}
									}
								}
							}
							rowCounter = rowCounter + 1;
						}

						dataSet.Tables.Add(dataTable);
						return dataSet;

					}
				}
			}
			catch (InvalidCastException convertException)
			{
				GlobalLogger.LogWrite(System.Reflection.MethodBase.GetCurrentMethod().Name, convertException);
			}
			catch (Exception exceptionObj)
			{
				GlobalLogger.LogWrite(System.Reflection.MethodBase.GetCurrentMethod().Name, exceptionObj);
			}
			return dataSet;
        }


		/// <summary>
		/// Removes each run from '&lt;' to the next '&gt;', both included, so
		/// "&lt;b&gt;Buy&lt;/b&gt;" gives "Buy". A stray '&gt;' is dropped, and an unclosed '&lt;'
		/// hides the rest of the string.
		/// </summary>
		public static string StripTagsCharArray(string source)
		{
			// The output is never longer than the input, so a same-length buffer suffices and
			// arrayIndex marks how much of it is used. A null source throws here, before the try.
			char[] array = new char[source.Length];
			int arrayIndex = 0;
			bool inside = false;
			try
			{
				for (int i = 0; i < source.Length; i++)
				{
					char let = source[i];
					if (let == '<')
					{
						inside = true;
						continue;
					}
					if (let == '>')
					{
						inside = false;
						continue;
					}
					if (!inside)
					{
						array[arrayIndex] = let;
						arrayIndex++;
					}
				}
			}
			catch (InvalidCastException convertException)
			{
				GlobalLogger.LogWrite(System.Reflection.MethodBase.GetCurrentMethod().Name, convertException);
			}
			catch (Exception exceptionObj)
			{
				GlobalLogger.LogWrite(System.Reflection.MethodBase.GetCurrentMethod().Name, exceptionObj);
			}
			return new string(array, 0, arrayIndex);
		}
    }
}
