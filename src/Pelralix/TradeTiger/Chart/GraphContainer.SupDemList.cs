/*
 * Turns chart data points into supply/demand zones and returns those that pass a
 * price-and-position check. Each input item is converted and passed to AdjustSupDem, which builds
 * the candidate list using state carried by ref between calls. Each candidate with a positive
 * price is then compared with the other candidates on the price side its pattern selects.
 * Candidates that qualify take the position and SupDemValid of the nearest later zone, and are
 * marked valid. New positions are written only after every candidate has been checked. Errors are
 * reported through GeneralEvents instead of being thrown.
 */
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		public List<SupDemGraphDataItem> GetSupDem(List<GraphDataItem> lstGrpData, int proximalTech)
		{
			// list holds every converted candidate zone; list2 is the result and receives only
			// candidates that reach one of the Demand or Supply branches.
			List<SupDemGraphDataItem> list = new List<SupDemGraphDataItem>();
			List<SupDemGraphDataItem> list2 = new List<SupDemGraphDataItem>();
			// These two items and two counters are threaded by ref through each AdjustSupDem call,
			// so they carry state from one input item to the next.
			SupDemGraphDataItem supDemGraphDataItem = null;
			SupDemGraphDataItem supDemGraphDataItem2 = null;
			int i = 0;
			int num = 0;
			try
			{
				foreach (GraphDataItem item in lstGrpData)
				{
					SupDemGraphDataItem item2 = this.ConvertGraphDataItemtoSupDemGraphDataItem(item, 50f);
					this.AdjustSupDem(proximalTech, list, ref supDemGraphDataItem, ref supDemGraphDataItem2, ref i, ref num, item2);
				}
				try
				{
					List<KeyValuePair<SupDemGraphDataItem, int>> positions = new List<KeyValuePair<SupDemGraphDataItem, int>>();
					foreach (SupDemGraphDataItem item3 in list)
					{
						int num2 = 0;
						try
						{
							string fed = "";
							// Candidates with a price of zero or less are never added to the
							// result.
							if (item3.SupDemPrice > 0f)
							{
								List<SupDemGraphDataItem> list3 = new List<SupDemGraphDataItem>();
                                // For pattern 0 the comparison set is the cheaper candidates; for
                                // any other pattern it is the dearer ones.
                                if (item3.SupDemPattern == 0)
								{
                                    list3 = (from x in list
                                             where x.SupDemPrice < item3.SupDemPrice
                                             select x).ToList<SupDemGraphDataItem>();
								}
								else
								{
									list3 = (from x in list
                                             where x.SupDemPrice > item3.SupDemPrice
                                             select x).ToList<SupDemGraphDataItem>();
								}
								if (list3.Count > 0)
								{
                                    if (item3.SupDemPattern == DSPattern.Demand)
									{
                                        float num3 = list3.Min((SupDemGraphDataItem x) => x.SupDemPrice);
										if (item3.SupDemPrice > num3)
										{
                                            List<SupDemGraphDataItem> source = (from x in list3
                                                                                where x.SupDemPosition > item3.SupDemPosition
											select x).ToList<SupDemGraphDataItem>();
											// Min throws when no comparison zone lies at a later
											// position; the catch below logs it and this candidate
											// is left out of the result.
											num2 = source.Min((SupDemGraphDataItem x) => x.SupDemPosition);
											source = new List<SupDemGraphDataItem>();
                                            source = (from x in list3
                                                      where x.SupDemPosition == num2
											select x).ToList<SupDemGraphDataItem>();
											// Of the zones at that nearest later position, the
											// SupDemValid that sorts first as a string is copied.
											fed = source.Min((SupDemGraphDataItem x) => x.SupDemValid);
											positions.Add(new KeyValuePair<SupDemGraphDataItem, int>(item3, num2));
											item3.SupDemValid = fed;
											item3.IsValid = true;
											list2.Add(item3);
										}
										else
										{
											// The candidate is kept but not flagged valid, and its
											// recorded position is num2's initial value, since no
											// later zone was looked up.
											positions.Add(new KeyValuePair<SupDemGraphDataItem, int>(item3, num2));
											item3.SupDemValid = fed;
											list2.Add(item3);
										}
										continue;
									}
								}
								if (list3.Count > 0 && item3.SupDemPattern == DSPattern.Supply)
								{
                                    // This bound is the largest GraphPrice of the comparison set,
                                    // whereas the Demand branch uses SupDemPrice.
                                    float num3 = list3.Max((SupDemGraphDataItem x) => x.GraphPrice);
									if (item3.SupDemPrice < num3)
									{
                                        List<SupDemGraphDataItem> source = (from x in list3
                                                                            where x.SupDemPosition > item3.SupDemPosition
										select x).ToList<SupDemGraphDataItem>();
										num2 = source.Min((SupDemGraphDataItem x) => x.SupDemPosition);
										source = new List<SupDemGraphDataItem>();
                                        source = (from x in list3
                                                  where x.SupDemPosition == num2
										select x).ToList<SupDemGraphDataItem>();
										fed = source.Min((SupDemGraphDataItem x) => x.SupDemValid);
										positions.Add(new KeyValuePair<SupDemGraphDataItem, int>(item3, num2));
										item3.SupDemValid = fed;
										item3.IsValid = true;
										list2.Add(item3);
										continue;
									}
									positions.Add(new KeyValuePair<SupDemGraphDataItem, int>(item3, num2));
									item3.SupDemValid = fed;
									list2.Add(item3);
									continue;
								}
								// Reached when the comparison set is empty or the pattern is
								// neither Demand nor Supply; the candidate is dropped.
								GeneralEvents.OnErrorOccurring(GeneralEvents.Reference, this, "No demand zones found");
							}
						}
						catch (Exception ex)
						{
							GeneralEvents.OnErrorOccurring(GeneralEvents.Reference, this, "Error in GetSupDem: " + Utils.ExpandExceptionDetails(ex));
						}
					}
					// Positions are applied only after the loop, because the queries above read
					// other candidates' SupDemPosition and would see changed values if each update
					// were made at once.
					foreach (KeyValuePair<SupDemGraphDataItem, int> p in positions)
					{
						p.Key.SupDemPosition = p.Value;
					}
				}
				catch (Exception ex2)
				{
					GeneralEvents.OnErrorOccurring(GeneralEvents.Reference, this, "Error in GetSupDem: " + Utils.ExpandExceptionDetails(ex2));
				}
			}
			catch (Exception ex3)
			{
				GeneralEvents.OnErrorOccurring(GeneralEvents.Reference, this, "Error in GetSupDem: " + Utils.ExpandExceptionDetails(ex3));
			}
			// On an error in the first loop the result is empty; on a later error it holds
			// whatever was added before it.
			return list2;
		}
	}
}
