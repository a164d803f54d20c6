/*
 * Event handlers and setup routines for the study dialog. frmStudy_StudyChanged and
 * getExistingGraph both pick their mode by comparing the form caption with the same string-table
 * entry. In the first mode, frmStudy_StudyChanged resets study fields and properties. In the other
 * mode, it reads the GraphDesigner keyed by kb and switches between brick-size and length inputs.
 * getExistingGraph applies theme colours, labels the radio buttons in dl with the owner's
 * designers sorted by order number, and then fills the study list. Several handlers log exceptions
 * through GeneralEvents instead of letting them reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger.Chart
{
	public partial class frmStudy : Form
	{
		/// <summary>
		/// The fj delegate is invoked only when one is assigned; with none, the click has no
		/// effect.
		/// </summary>
		private void btnAddScrip_Click(object sender, EventArgs e)
		{
			if (this.fj != null)
			{
				this.fj();
			}
		}

		private void linkLabelWhatIs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				string str = StringTable.Get(31294);
				// The message is built by concatenating string-table fragments around str and the
				// WebLinks link, in that fixed order.
				CustomMsg customMsg = new CustomMsg(StringTable.Get(33054) + str + StringTable.Get(33057) + WebLinks.LinkToRohitIndicator + StringTable.Get(33138));
				CustomMessageBox.CustomMessageBox.Show(StringTable.Get(33147), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, customMsg);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.ErrorLog(this, StringTable.Get(33186) + exception.Message + StringTable.Get(33269) + exception.StackTrace);
			}
		}

		private void cmbStudy_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// A cleared selection is replaced by a fixed entry, so later reads such as
				// SelectedItem.ToString() in frmStudy_StudyChanged find an item.
				if (this.cmbStudy.SelectedItem == null)
				{
					this.cmbStudy.SelectedItem = StringTable.Get(33282);
				}
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.ErrorLog(this, StringTable.Get(33289) + exception.Message + StringTable.Get(33269) + exception.StackTrace);
			}
		}

		private void frmStudy_StudyChanged(object sender, EventArgs e)
		{
			if (this.Text == StringTable.Get(1965))
			{
				this.fk.Visible = false;
				this.label23.Visible = false;
				this.cmbRenkoStyle.Visible = false;
				this.txbRenkoBrickSize.Visible = false;
				this.numericATRlength.Visible = false;
				this.ka.Visible = false;
				this.numericPerATR.Visible = false;
				this.dd.SelectedTab = this.de;
				this.cg.Text = this.cmbStudy.Text;
				// The current study is captured before the branch below, which may change the
				// selection. It is put back afterwards when it was non-empty, so the entry chosen
				// when fi is true only sticks if nothing was selected before.
				string selectedStudy = this.cmbStudy.SelectedItem == null ? string.Empty : this.cmbStudy.SelectedItem.ToString();
				// The candle-stick options path runs only with a container that is not in compare
				// mode and has an empty CandleStyleName; otherwise the alternative controls are
				// shown directly.
				if (this.graphContainer != null && !this.graphContainer.IsCompareMode && string.IsNullOrEmpty(this.graphContainer.CandleStyleName))
				{
					this.ShowCandleStickOptions(this.fi);
					if (this.fi)
					{
						this.cmbStudy.SelectedItem = StringTable.Get(2861);
					}
				}
				else
				{
					this.de.Enabled = true;
					this.es.Visible = true;
					this.treeCandleStick.Visible = true;
					this.di.Visible = false;
					this.cmbAvgType.Visible = false;
					this.stiBAdd.Visible = false;
					this.ei.Visible = false;
				}
				if (!string.IsNullOrEmpty(selectedStudy))
				{
					this.cmbStudy.SelectedItem = selectedStudy;
				}
				this.graphContainer.IsStudyChanged = false;
				// FindStringExact returns -1 when the entry is absent, and setting SelectedIndex
				// to -1 clears the selection.
				if (this.cmbStudy.SelectedItem.ToString() == StringTable.Get(2825))
				{
					this.cmbAvgType.SelectedIndex = this.cmbAvgType.FindStringExact(StringTable.Get(33378));
				}
				// Fields are reset first, then the check boxes and options, and then six property
				// groups are reset by passing nulls to SetProperties.
				this.ResetStudyFields();
				this.dx.Checked = true;
				this.dg.Visible = false;
				this.cmbStudy.Focus();
				this.dk.Checked = true;
				this.kf.Checked = true;
				this.kg.Checked = true;
				this.kh.Checked = true;
				this.ResetStudyOptions(null, null);
				this.SetProperties(StringTable.Get(33381), null, null, null, null);
				this.SetProperties(StringTable.Get(33408), null, null, null, null);
				this.SetProperties(StringTable.Get(33443), null, null, null, null);
				this.SetProperties(StringTable.Get(33488), null, null, null, null);
				this.SetProperties(StringTable.Get(33539), null, null, null, null);
				this.SetProperties(StringTable.Get(33572), null, null, null, null);
			}
			else
			{
				GraphDesigner designer = this.graphContainer.graphInstContainer[this.kb];
				if (this.kb == StringTable.Get(33591))
				{
					if (this.graphContainer.ChartData.DataType == Constants.GraphDataType.Intraday)
					{
						// When any row of dt matches, only row 0 is rewritten, whichever row
						// matched, together with the two label texts.
						if (this.dt.AsEnumerable().FirstOrDefault(RowNeedsIntradayUnit) != null)
						{
							this.dt.Rows[0][0] = StringTable.Get(2991);
							this.dt.Rows[0][1] = StringTable.Get(2991);
							this.label23.Text = StringTable.Get(2991);
							this.ka.Text = StringTable.Get(33612);
						}
						// This runs after the unit text is set, so a selected style whose first
						// column equals entry 5505 wins for label23.
						DataRowView style = this.cmbRenkoStyle.SelectedValue as DataRowView;
						if (style != null && style.Row.ItemArray[0].ToString() == StringTable.Get(5505))
						{
							this.label23.Text = StringTable.Get(33635);
						}
					}
					else
					{
						// This is the non-intraday counterpart: the same row-0 and label rewrite,
						// using the daily entries.
						if (this.dt.AsEnumerable().FirstOrDefault(RowNeedsDailyUnit) != null)
						{
							this.dt.Rows[0][0] = StringTable.Get(5486);
							this.dt.Rows[0][1] = StringTable.Get(5486);
							this.label23.Text = StringTable.Get(5486);
							this.ka.Text = StringTable.Get(21235);
						}
						DataRowView style = this.cmbRenkoStyle.SelectedValue as DataRowView;
						if (style != null && style.Row.ItemArray[0].ToString() == StringTable.Get(5505))
						{
							this.label23.Text = StringTable.Get(33635);
						}
					}
					this.de.Enabled = true;
					this.es.Visible = true;
					this.fk.Visible = true;
					this.label23.Visible = true;
					this.cmbRenkoStyle.Visible = true;
					DataRowView selectedStyle = this.cmbRenkoStyle.SelectedValue as DataRowView;
					// A null SelectedValue, or a non-DataRowView one, counts as not fixed, so the
					// length and percentage inputs are shown instead of txbRenkoBrickSize.
					bool fixedBrickSize = selectedStyle != null && selectedStyle.Row.ItemArray[0].ToString() == StringTable.Get(5505);
					if (fixedBrickSize)
					{
						this.txbRenkoBrickSize.Visible = true;
						this.numericATRlength.Visible = false;
						this.ka.Visible = false;
						this.numericPerATR.Visible = false;
					}
					else
					{
						this.numericATRlength.Visible = true;
						this.txbRenkoBrickSize.Visible = false;
						this.ka.Visible = true;
						this.numericPerATR.Visible = true;
					}
				}
				else
				{
					// For any other kb, every brick-related control is hidden.
					this.de.Enabled = false;
					this.es.Visible = false;
					this.fk.Visible = false;
					this.label23.Visible = false;
					this.cmbRenkoStyle.Visible = false;
					this.numericATRlength.Visible = false;
					this.txbRenkoBrickSize.Visible = false;
					this.ka.Visible = false;
					this.numericPerATR.Visible = false;
				}
				this.chkOwnScaling.Checked = designer.OwnScaling;
			}
			// This runs in both modes.
			this.ya.Enabled = this.IsGroupSettingsEnabled;
		}

		private void ClearGraphRadioButtons()
		{
			// Every child of dl is cast to RadioButton, so dl must hold only radio buttons.
			for (int i = 0; i < this.dl.Controls.Count; i++)
			{
				((RadioButton) this.dl.Controls[i]).Text = string.Empty;
				((RadioButton) this.dl.Controls[i]).Name = string.Empty;
			}
		}

		/// <summary>
		/// Only direct children and the pages of top-level tab controls are recoloured; deeper
		/// controls keep their colours, and TextBoxes are skipped.
		/// </summary>
		private void ApplyTheme()
		{
			try
			{
				this.BackColor = ColorTranslator.FromHtml(ThemeSettings.FormBackColor);
				this.ForeColor = ColorTranslator.FromHtml(ThemeSettings.FormForeColor);
				foreach (Control control in this.Controls)
				{
					if (control is TextBox)
					{
						continue;
					}
					if (control is TabControl)
					{
						foreach (Control page in control.Controls)
						{
							page.ForeColor = this.ForeColor;
							page.BackColor = this.BackColor;
						}
					}
					control.ForeColor = this.ForeColor;
					control.BackColor = this.BackColor;
				}
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.ErrorLog(this, exception.Message + StringTable.Get(1008) + exception.StackTrace);
			}
		}

		public void getExistingGraph()
		{
			try
			{
				ApplyTheme();
				// This is the same caption test that frmStudy_StudyChanged uses.
				if (string.Compare(this.Text, StringTable.Get(1965)) == 0)
				{
					this.dy.BackColor = ThemeManager.Current.ButtonBackColor;
					this.dz.BackColor = ThemeManager.Current.ButtonHighlightColor;
					this.et.BackColor = Color.FromArgb(0xff, 0xff, 0xff);
					// Blanking all buttons first leaves any buttons beyond the number of matching
					// designers empty.
					ClearGraphRadioButtons();
					GraphContainer container = (GraphContainer) this.Owner;
					// A SortedList keyed by GetOrderNo orders the designers. For example, order
					// numbers 3, 1 and 2 fill buttons 0, 1 and 2 with the designers numbered 1, 2
					// and 3. A duplicate order number makes Add throw, and the outer handler then
					// skips the rest of the setup.
					SortedList list = new SortedList();
					foreach (GraphDesigner graphDesigner in container.graphInstContainer.Values)
					{
						if (frmGraph.IsGraphDesigner(graphDesigner) && frmGraph.IsEnableDisable(graphDesigner))
						{
							list.Add(frmGraph.GetOrderNo(graphDesigner), graphDesigner);
						}
					}
					// If there are more designers than controls in dl, the indexer throws; the
					// inner catch logs it and the loop goes on to the next index.
					for (int i = 0; i < list.Count; i++)
					{
						try
						{
							((RadioButton) this.dl.Controls[i]).Text = GraphHelper.GetGraphName((GraphDesigner) list.GetByIndex(i));
							((RadioButton) this.dl.Controls[i]).Name = GraphHelper.GetGraphDesignerName((GraphDesigner) list.GetByIndex(i));
                            // When several designers match these five names, the last one in order
                            // sets the colour of et.
                            if ((((RadioButton)this.dl.Controls[i]).Name == StringTable.Get(33670)) || ((((RadioButton)this.dl.Controls[i]).Name == StringTable.Get(33677)) || ((((RadioButton)this.dl.Controls[i]).Name == StringTable.Get(3029)) || ((((RadioButton)this.dl.Controls[i]).Name == StringTable.Get(33700)) || (((RadioButton)this.dl.Controls[i]).Name == StringTable.Get(2841))))))
							{
								this.ShowCandleTypesTreeView(true, true, true, false);
								this.et.BackColor = ((GraphDesigner) list.GetByIndex(i)).GraphStyle.BackColor;
							}
						}
						catch (Exception exception)
						{
							GeneralEvents.Reference.ErrorLog(this, exception.Message + StringTable.Get(1008) + exception.StackTrace);
						}
					}
					if (this.IsPivotStudyLoaded)
					{
						this.ReloadPivotStudy();
					}
                    // The page named by dj is hidden in this mode and shown in the other.
                    if (this.dd.Controls.ContainsKey(this.dj.Name))
					{
						this.dd.Controls[this.dj.Name].Visible = false;
					}
				}
				else if (this.dd.Controls.ContainsKey(this.dj.Name))
				{
					this.dd.Controls[this.dj.Name].Visible = true;
				}
				this.df.Visible = true;
				// The steps from here run in both modes.
				FillStudyList(StringTable.Get(2825));
				cmbStudy.Visible = true;
				this.txtAvgPeriod.Text = StringTable.Get(21215);
				this.cg.Text = this.cmbStudy.Text;
				this.de.Show();
			}
			catch (Exception exception2)
			{
				GeneralEvents.Reference.ErrorLog(this, exception2.Message + StringTable.Get(1008) + exception2.StackTrace);
			}
		}
    }
}
