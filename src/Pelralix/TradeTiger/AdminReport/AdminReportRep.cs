/*
 * Turns admin report responses into table rows, exports the data behind dy to an Excel file, and
 * restores dy's layout from a saved file. Each Add method takes the array returned by
 * response.Records and rewrites its entries: empty entries become a placeholder, some methods
 * replace certain fixed texts with mapped texts, and some pass string entries through Admin(). It
 * then appends the array as a new row of aa or ag. The logon column of that new row is filled by
 * matching the row's customer id against UserInfo.ClientList under a lock. UpdateRecord applies
 * the same mapping but overwrites the first row it is given. Every method catches its own
 * exceptions and passes them to LogError instead of throwing.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace Pelralix.TradeTiger.AdminReport
{
	public partial class AdminReportRep : UserControl
	{
		/// <summary>
		/// Lets the user pick a target file and exports to it in one of two ways, chosen by a
		/// marker in the chosen file name.
		/// </summary>
		private void ExportToExcel(string reportName)
		{
			try
			{
				// The export folder is created first because the dialog opens in it and the
				// default file name is built from its path.
				DirectoryInfo referenceFolder = new DirectoryInfo(FoldersPath.Reference.ExportPath);
				if (!referenceFolder.Exists)
				{
					referenceFolder.Create();
				}
				// The suggested name joins the export path, the report name, a fixed separator and
				// Constants.ExchangeTime in a fixed format, so each export time gets a different
				// default name.
				System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
				saveFileDialog.Title = global::A.ZHB.A(5056);
				saveFileDialog.InitialDirectory = FoldersPath.Reference.ExportPath;
				saveFileDialog.FileName = string.Concat(FoldersPath.Reference.ExportPath, reportName, global::A.ZHB.A(5153), Constants.ExchangeTime.ToString(global::A.ZHB.A(5156)));
				saveFileDialog.DefaultExt = global::A.ZHB.A(5187);
				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					PrintableControlLink printableControlLink = new PrintableControlLink((TableView)this.dy.View);
					// IndexOf must be greater than 0, so a name that starts with the marker takes
					// the other branch, just like a name without it.
					if (saveFileDialog.FileName.IndexOf(global::A.ZHB.A(5212)) > 0)
					{
						printableControlLink.ExportToXls(saveFileDialog.FileName);
					}
					else
					{
						using (MemoryStream memoryStream = new MemoryStream())
						{
							// Each template is cleared only if its column exists, because indexing
							// Columns with an absent name gives null here. The cleared templates
							// are set again further down only for one column and only under one
							// condition.
							if (this.dy.Columns[global::A.ZHB.A(4581)] != null)
							{
								this.dy.Columns[global::A.ZHB.A(4581)].CellTemplate = null;
							}
							if (this.dy.Columns[global::A.ZHB.A(4598)] != null)
							{
								this.dy.Columns[global::A.ZHB.A(4598)].CellTemplate = null;
							}
							if (this.dy.Columns[global::A.ZHB.A(5221)] != null)
							{
								this.dy.Columns[global::A.ZHB.A(5221)].CellTemplate = null;
							}
							// The layout snapshot is taken before sorting is cleared and totals
							// are hidden, so restoring it brings back the user's sort order.
							this.dy.SaveLayoutToStream(memoryStream);
							// Saving leaves the stream position at the end, so without this rewind
							// the restore would read nothing.
							memoryStream.Seek(0L, SeekOrigin.Begin);
							this.gv.ShowTotalSummary = false;
							this.gv.ClearSorting();
							XlsExportOptions exportOptions = new XlsExportOptions();
							exportOptions.ShowGridLines = true;
							try
							{
								this.gv.ExportToXls(saveFileDialog.FileName, exportOptions);
							}
							finally
							{
								// The total summary is turned back on before the layout restore, so
								// the grid returns to showing totals even if the export or the
								// restore fails.
								this.gv.ShowTotalSummary = true;
								// Runs in the finally block, so the layout is put back even when
								// ExportToXls throws. The exception still goes on to the outer
								// catch.
								this.dy.RestoreLayoutFromStream(memoryStream);
							}
							// Templates and styles are set again only when bv's SelectedIndex is 0
							// and bx's text is one of three fixed values. In every other case the
							// cleared templates stay cleared after the export.
							if (this.bv.SelectedIndex == 0 && (this.bx.Text == global::A.ZHB.A(1222) || this.bx.Text == global::A.ZHB.A(1237) || this.bx.Text == global::A.ZHB.A(1244)))
							{
								this.dy.Columns[global::A.ZHB.A(4581)].CellTemplate = base.FindResource(global::A.ZHB.A(5240)) as DataTemplate;
								Style style = this.dy.FindResource(global::A.ZHB.A(5259)) as Style;
								// FindResource results are cast with as, so a missing or wrongly
								// typed resource leaves the current style in place instead of
								// throwing.
								if (style != null)
								{
									this.dy.Columns[global::A.ZHB.A(4581)].CellStyle = style;
								}
								if (this.dy.Columns[global::A.ZHB.A(1273)] != null)
								{
									Style style2 = this.dy.FindResource(global::A.ZHB.A(5266)) as Style;
									if (style2 != null)
									{
										this.dy.Columns[global::A.ZHB.A(5285)].CellStyle = style2;
									}
								}
							}
							this.dy.RefreshData();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a failed directory create or export, is logged with
				// message and stack trace. The user gets no other notice.
				this.LogError(global::A.ZHB.A(5304) + ex.Message + global::A.ZHB.A(253) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Builds the layout file path by appending ReportLayout to the layout folder, and applies
		/// it only if that file exists. A missing file leaves the layout unchanged.
		/// </summary>
		public void RestoreLayout(string ReportLayout)
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (File.Exists(stringBuilder.Append(FoldersPath.Reference.LayoutPath).Append(ReportLayout).ToString()))
				{
					// The builder already holds the full path from the check above, so ToString
					// returns the same path that File.Exists tested.
					this.dy.RestoreLayoutFromXml(stringBuilder.ToString());
				}
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(5343) + ex.Message);
			}
		}

		/// <summary>
		/// The caller must pass at least one row. Only rows[0] receives the mapped records, and an
		/// empty array ends in the catch block with nothing written.
		/// </summary>
		private void UpdateRecord(AdminReportResponse response, DataRow[] rows)
		{
			try
			{
				object[] records = response.Records;
				for (int i = 0; i < records.Length; i++)
				{
					// The placeholder check comes first, so mapped texts are only compared against
					// non-empty entries.
					if (records[i].ToString().IsNull())
					{
						records[i] = global::A.ZHB.A(4908);
					}
					else
					{
						string text = records[i].ToString();
						if (text == global::A.ZHB.A(5398))
						{
							records[i] = global::A.ZHB.A(5606);
						}
						else if (text == global::A.ZHB.A(5441))
						{
							records[i] = global::A.ZHB.A(5621);
						}
						else if (text == global::A.ZHB.A(5462))
						{
							records[i] = global::A.ZHB.A(3711);
						}
						else if (text == global::A.ZHB.A(5497) || text == global::A.ZHB.A(5526))
						{
							records[i] = global::A.ZHB.A(5526);
						}
						else if (text == global::A.ZHB.A(5557) || text == global::A.ZHB.A(5574) || text == global::A.ZHB.A(3777))
						{
							records[i] = global::A.ZHB.A(3777);
						}
						else if (text == global::A.ZHB.A(5601))
						{
							records[i] = global::A.ZHB.A(5642);
						}
						else if (text == global::A.ZHB.A(3851))
						{
							// The trigger text sets entry 5, not entry i, to one of two fixed
							// texts, depending on entry 5's current value. If the trigger sits
							// before index 5, the loop reaches index 5 later and runs the new
							// value through the same mapping again.
							records[5] = (records[5].ToString() == global::A.ZHB.A(5649)) ? global::A.ZHB.A(5663) : global::A.ZHB.A(5652);
						}
					}
				}
				// Assigning ItemArray replaces every value of the row at once, in the column order
				// of the records array.
				rows[0].ItemArray = records;
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(5674) + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same mapping as UpdateRecord, then each string entry is passed through Admin() before
		/// the array is appended to aa as a new row.
		/// </summary>
		private void AddMappedRecord(AdminReportResponse response)
		{
			try
			{
				object[] records = response.Records;
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ToString().IsNull())
					{
						records[i] = global::A.ZHB.A(4908);
					}
					else
					{
						string text = records[i].ToString();
						if (text == global::A.ZHB.A(5398))
						{
							records[i] = global::A.ZHB.A(5606);
						}
						else if (text == global::A.ZHB.A(5441))
						{
							records[i] = global::A.ZHB.A(5621);
						}
						else if (text == global::A.ZHB.A(5462))
						{
							records[i] = global::A.ZHB.A(3711);
						}
						else if (text == global::A.ZHB.A(5497) || text == global::A.ZHB.A(5526))
						{
							records[i] = global::A.ZHB.A(5526);
						}
						else if (text == global::A.ZHB.A(5557) || text == global::A.ZHB.A(5574) || text == global::A.ZHB.A(3777))
						{
							records[i] = global::A.ZHB.A(3777);
						}
						else if (text == global::A.ZHB.A(5601))
						{
							records[i] = global::A.ZHB.A(5642);
						}
						else if (text == global::A.ZHB.A(3851))
						{
							records[5] = (records[5].ToString() == global::A.ZHB.A(5649)) ? global::A.ZHB.A(5663) : global::A.ZHB.A(5652);
						}
					}
					// Runs after the mapping, so placeholders and mapped texts also pass through
					// Admin(). Non-string entries are left as they are.
					if (records[i].GetType() == typeof(string))
					{
						records[i] = records[i].ToString().Admin();
					}
				}
				this.aa.Rows.Add(records);
				string clientId = string.Empty;
				string logonUser = string.Empty;
				// Reads the id back from the row just added, the last row of aa, rather than from
				// the records array, so the value is the one the table stored for that column.
				clientId = this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(5762)].ToString();
				List<AdminUserInfo> clientList = UserInfo.ClientList;
				// Locks the shared ClientList while scanning it. The first client with a matching
				// CustomerID wins. With no match, logonUser stays empty and the column is set to
				// an empty string.
				lock (clientList)
				{
					foreach (AdminUserInfo current in UserInfo.ClientList)
					{
						if (clientId == current.CustomerID)
						{
							logonUser = current.LoginID;
							break;
						}
					}
				}
				this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(1328)] = logonUser;
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(5783) + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Skips the text mapping and only applies placeholders and Admin(). The result goes into
		/// ag instead of aa.
		/// </summary>
		private void AddTradeRecord(AdminReportResponse response)
		{
			try
			{
				object[] records = response.Records;
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ToString().IsNull())
					{
						records[i] = global::A.ZHB.A(4908);
					}
					if (records[i].GetType() == typeof(string))
					{
						records[i] = records[i].ToString().Admin();
					}
				}
				// Entry 3 has already been through placeholder substitution at this point. Entry 2
				// keeps its text unless entry 3 counts as null and SireTradeStatus is not the
				// default; in that case a fixed text replaces it.
				records[2] = !records[3].ToString().IsNull() ? records[2].ToString() : ((Constants.SireTradeStatus != default(Constants.TradeStatus)) ? global::A.ZHB.A(1244) : records[2].ToString());
				this.ag.Rows.Add(records);
				string clientId = string.Empty;
				string logonUser = string.Empty;
				clientId = this.ag.Rows[this.ag.Rows.Count - 1][global::A.ZHB.A(5762)].ToString();
				List<AdminUserInfo> clientList = UserInfo.ClientList;
				lock (clientList)
				{
					foreach (AdminUserInfo current in UserInfo.ClientList)
					{
						if (clientId == current.CustomerID)
						{
							logonUser = current.LoginID;
							break;
						}
					}
				}
				this.ag.Rows[this.ag.Rows.Count - 1][global::A.ZHB.A(1328)] = logonUser;
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(5862) + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Uses a narrower mapping than UpdateRecord: only one of the two input texts maps to the
		/// shared output, and the last two texts are not mapped here.
		/// </summary>
		private void AddReportRecord(AdminReportResponse response)
		{
			try
			{
				object[] records = response.Records;
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ToString().IsNull())
					{
						records[i] = global::A.ZHB.A(4908);
					}
					else
					{
						string text = records[i].ToString();
						if (text == global::A.ZHB.A(5398))
						{
							records[i] = global::A.ZHB.A(5606);
						}
						else if (text == global::A.ZHB.A(5441))
						{
							records[i] = global::A.ZHB.A(5621);
						}
						else if (text == global::A.ZHB.A(5462))
						{
							records[i] = global::A.ZHB.A(3711);
						}
						else if (text == global::A.ZHB.A(5497))
						{
							records[i] = global::A.ZHB.A(5526);
						}
						else if (text == global::A.ZHB.A(5557) || text == global::A.ZHB.A(5574) || text == global::A.ZHB.A(3777))
						{
							records[i] = global::A.ZHB.A(3777);
						}
					}
					if (records[i].GetType() == typeof(string))
					{
						records[i] = records[i].ToString().Admin();
					}
				}
				// With more than 44 entries, a record whose entry 52 matches a fixed text in
				// lowercase goes to InsertRecord; every other record is appended to aa.
				bool flag = records.Count<object>() > 44;
				if (flag && records[52].ToString().ToLower() == global::A.ZHB.A(5947))
				{
					this.InsertRecord(records);
				}
				else
				{
					this.aa.Rows.Add(records);
				}
				string clientId = string.Empty;
				string logonUser = string.Empty;
				// The lookup always reads the last row of aa, which is the newly appended row only
				// on the Rows.Add branch.
				clientId = this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(5762)].ToString();
				List<AdminUserInfo> clientList = UserInfo.ClientList;
				lock (clientList)
				{
					foreach (AdminUserInfo current in UserInfo.ClientList)
					{
						if (clientId == current.CustomerID)
						{
							logonUser = current.LoginID;
							break;
						}
					}
				}
				// The logon column is written only if aa has it, unlike the other Add methods,
				// which assume the column exists.
				if (this.aa.Columns[global::A.ZHB.A(1328)] != null)
				{
					this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(1328)] = logonUser;
				}
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(5954) + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Only substitutes the placeholder for empty entries. There is no text mapping and no
		/// Admin() pass.
		/// </summary>
		private void AddPlainRecord(AdminReportResponse response)
		{
			try
			{
				object[] records = response.Records;
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ToString().IsNull())
					{
						records[i] = global::A.ZHB.A(4908);
					}
				}
				this.aa.Rows.Add(records);
				string clientId = string.Empty;
				string logonUser = string.Empty;
				clientId = this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(5762)].ToString();
				List<AdminUserInfo> clientList = UserInfo.ClientList;
				lock (clientList)
				{
					foreach (AdminUserInfo current in UserInfo.ClientList)
					{
						if (clientId == current.CustomerID)
						{
							logonUser = current.LoginID;
							break;
						}
					}
				}
				this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(1328)] = logonUser;
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(6031) + ex.Message + ex.StackTrace);
			}
		}

		private void AddStatusRecord(AdminReportResponse response)
		{
			try
			{
				object[] records = response.Records;
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ToString().IsNull())
					{
						records[i] = global::A.ZHB.A(4908);
					}
				}
				// Same rule as the trade record with the indexes swapped: entry 3 is replaced by a
				// fixed text only when entry 2 counts as null and SireTradeStatus is not the
				// default. Otherwise entry 3 is kept, as a string when entry 2 has a value.
				records[3] = !records[2].ToString().IsNull() ? records[3].ToString() : ((Constants.SireTradeStatus != default(Constants.TradeStatus)) ? global::A.ZHB.A(1244) : records[3]);
				this.aa.Rows.Add(records);
				string clientId = string.Empty;
				string logonUser = string.Empty;
				clientId = this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(5762)].ToString();
				List<AdminUserInfo> clientList = UserInfo.ClientList;
				lock (clientList)
				{
					foreach (AdminUserInfo current in UserInfo.ClientList)
					{
						if (clientId == current.CustomerID)
						{
							logonUser = current.LoginID;
							break;
						}
					}
				}
				this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(1328)] = logonUser;
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(6112) + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Steps and results are the same as AddStatusRecord. Only the logged error prefix differs.
		/// </summary>
		private void AddStatusRecordAlternate(AdminReportResponse response)
		{
			try
			{
				object[] records = response.Records;
				for (int i = 0; i < records.Length; i++)
				{
					if (records[i].ToString().IsNull())
					{
						records[i] = global::A.ZHB.A(4908);
					}
				}
				records[3] = !records[2].ToString().IsNull() ? records[3].ToString() : ((Constants.SireTradeStatus != default(Constants.TradeStatus)) ? global::A.ZHB.A(1244) : records[3]);
				this.aa.Rows.Add(records);
				string clientId = string.Empty;
				string logonUser = string.Empty;
				clientId = this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(5762)].ToString();
				List<AdminUserInfo> clientList = UserInfo.ClientList;
				lock (clientList)
				{
					foreach (AdminUserInfo current in UserInfo.ClientList)
					{
						if (clientId == current.CustomerID)
						{
							logonUser = current.LoginID;
							break;
						}
					}
				}
				this.aa.Rows[this.aa.Rows.Count - 1][global::A.ZHB.A(1328)] = logonUser;
			}
			catch (Exception ex)
			{
				this.LogError(global::A.ZHB.A(6179) + ex.Message + ex.StackTrace);
			}
		}
	}
}
