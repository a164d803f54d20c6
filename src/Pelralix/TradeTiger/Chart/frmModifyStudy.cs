/*
 * A dialog lists the chart's studies either as radio buttons, to pick one to edit, or as check
 * boxes, to pick several to remove, and passes the choice to the GraphContainer held in Tag. The
 * designer creates six hidden rows on each panel. The reset methods clear their text, visibility
 * and tags, and the counting methods scan the check-box panel. On Okay, the container's mode test
 * picks which panel to read. Enter and Escape reach the same two handlers through KeyPreview.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
	/// <summary>
	/// Lists the chart's studies in one of two modes: a radio list to pick one study to edit, or a
	/// check list to pick studies to remove. Tag must hold the owning GraphContainer before either
	/// list method or OK runs.
	/// </summary>
	public partial class frmModifyStudy : System.Windows.Forms.Form
	{
		System.ComponentModel.Container components;
		CheckBox chk_RemoveStudy15;
		CheckBox chk_RemoveStudy14;
		CheckBox chk_RemoveStudy13;
		CheckBox chk_RemoveStudy4;
		CheckBox chk_RemoveStudy5;
		CheckBox chk_RemoveStudy6;
		RadioButton chk_ModifyVolume;
		RadioButton chk_ModifyIndicator;
		RadioButton chk_ModifyInterday;
		RadioButton chk_ModifyBBand;
		RadioButton chk_ModifyHLCCloseBand;
		RadioButton chk_ModifyVWAPBand;
		Panel pnlAddedStudies;
		Panel pnlModifyStudy;
		Panel pnlAddStudy;
		Button bttn_okAdd;
		Button bttn_okRemove;

		public frmModifyStudy()
			
		{			
			InitializeComponent();			
		}

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The button labelled "ok" runs the close-only handler and the one labelled "Okay" runs
		/// the apply handler, so neither field name matches its role. ControlBox is off, so these
		/// buttons and the keys are the only way to close the form.
		/// </summary>
		private void   InitializeComponent()
		{
			this.pnlAddedStudies = new Panel();
			this.chk_RemoveStudy15 = new CheckBox();
			this.chk_RemoveStudy14 = new CheckBox();
			this.chk_RemoveStudy13 = new CheckBox();
			this.chk_RemoveStudy4 = new CheckBox();
			this.chk_RemoveStudy5 = new CheckBox();
			this.chk_RemoveStudy6 = new CheckBox();
			this.pnlModifyStudy = new Panel();
			this.chk_ModifyVolume = new RadioButton();
			this.chk_ModifyIndicator = new RadioButton();
			this.chk_ModifyInterday = new RadioButton();
			this.chk_ModifyBBand = new RadioButton();
			this.chk_ModifyHLCCloseBand = new RadioButton();
			this.chk_ModifyVWAPBand = new RadioButton();
			this.pnlAddStudy = new Panel();
			this.bttn_okAdd = new Button();
			this.bttn_okRemove = new Button();
			this.pnlAddedStudies.SuspendLayout();
			this.pnlModifyStudy.SuspendLayout();
			this.pnlAddStudy.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlAddedStudies
			// 
			this.pnlAddedStudies.Controls.AddRange(new Control[] {
																	 this.chk_RemoveStudy15,
																	 this.chk_RemoveStudy14,
																	 this.chk_RemoveStudy13,
																	 this.chk_RemoveStudy4,
																	 this.chk_RemoveStudy5,
																	 this.chk_RemoveStudy6});
			this.pnlAddedStudies.Dock = DockStyle.Top; 
			this.pnlAddedStudies.Location = new Point(0, 0);
			this.pnlAddedStudies.Name = "pnlAddedStudies";
			this.pnlAddedStudies.Size = new Size(255, 174);
			this.pnlAddedStudies.TabIndex = 1;
			// 
			// chk_RemoveStudy15
			// 
			this.chk_RemoveStudy15.Location = new Point(13, 8);
			this.chk_RemoveStudy15.Name = "chk_RemoveStudy15";
			this.chk_RemoveStudy15.Size = new Size(236, 21);
			this.chk_RemoveStudy15.TabIndex = 4;
			this.chk_RemoveStudy15.Visible = false;
			// 
			// chk_RemoveStudy14
			// 
			this.chk_RemoveStudy14.Location = new Point(13, 29);
			this.chk_RemoveStudy14.Name = "chk_RemoveStudy14";
			this.chk_RemoveStudy14.Size = new Size(236, 21);
			this.chk_RemoveStudy14.TabIndex = 5;
			this.chk_RemoveStudy14.Visible = false;
			// 
			// chk_RemoveStudy13
			// 
			this.chk_RemoveStudy13.Location = new Point(13, 50);
			this.chk_RemoveStudy13.Name = "chk_RemoveStudy13";
			this.chk_RemoveStudy13.Size = new Size(236, 21);
			this.chk_RemoveStudy13.TabIndex = 6;
			this.chk_RemoveStudy13.Visible = false;
			// 
			// chk_RemoveStudy4
			// 
			this.chk_RemoveStudy4.Location = new Point(13, 71);
			this.chk_RemoveStudy4.Name = "chk_RemoveStudy4";
			this.chk_RemoveStudy4.Size = new Size(236, 21);
			this.chk_RemoveStudy4.TabIndex = 1;
			this.chk_RemoveStudy4.Visible = false;
			// 
			// chk_RemoveStudy5
			// 
			this.chk_RemoveStudy5.Location = new Point(13, 92);
			this.chk_RemoveStudy5.Name = "chk_RemoveStudy5";
			this.chk_RemoveStudy5.Size = new Size(236, 21);
			this.chk_RemoveStudy5.TabIndex = 2;
			this.chk_RemoveStudy5.Visible = false;
			// 
			// chk_RemoveStudy6
			// 
			this.chk_RemoveStudy6.Location = new Point(13, 113);
			this.chk_RemoveStudy6.Name = "chk_RemoveStudy6";
			this.chk_RemoveStudy6.Size = new Size(236, 21);
			this.chk_RemoveStudy6.TabIndex = 3;
			this.chk_RemoveStudy6.Visible = false;
			// 
			// pnlModifyStudy
			// 
			this.pnlModifyStudy.Controls.AddRange(new Control[] {
																	this.chk_ModifyVolume,
																	this.chk_ModifyIndicator,
																	this.chk_ModifyInterday,
																	this.chk_ModifyBBand,
																	this.chk_ModifyHLCCloseBand,
																	this.chk_ModifyVWAPBand});
			this.pnlModifyStudy.Location = new Point(0, 2);
			this.pnlModifyStudy.Name = "pnlModifyStudy";
			this.pnlModifyStudy.Size = new Size(255, 250);
			this.pnlModifyStudy.TabIndex = 3;
			// 
			// chk_ModifyVolume
			// 
			this.chk_ModifyVolume.Location = new Point(15, 11);
			this.chk_ModifyVolume.Name = "chk_ModifyVolume";
			this.chk_ModifyVolume.Size = new Size(221, 20);
			this.chk_ModifyVolume.TabIndex = 0;
			this.chk_ModifyVolume.TabStop = true;
			this.chk_ModifyVolume.Visible = false;
			// 
			// chk_ModifyIndicator
			// 
			this.chk_ModifyIndicator.Location = new Point(15, 31);
			this.chk_ModifyIndicator.Name = "chk_ModifyIndicator";
			this.chk_ModifyIndicator.Size = new Size(221, 20);
			this.chk_ModifyIndicator.TabIndex = 0;
			this.chk_ModifyIndicator.TabStop = true;
			this.chk_ModifyIndicator.Visible = false;
			// 
			// chk_ModifyInterday
			// 
			this.chk_ModifyInterday.Location = new Point(15, 51);
			this.chk_ModifyInterday.Name = "chk_ModifyInterday";
			this.chk_ModifyInterday.Size = new Size(221, 20);
			this.chk_ModifyInterday.TabIndex = 0;
			this.chk_ModifyInterday.TabStop = true;
			this.chk_ModifyInterday.Visible = false;
			// 
			// chk_ModifyBBand
			// 
			this.chk_ModifyBBand.Location = new Point(15, 71);
			this.chk_ModifyBBand.Name = "chk_ModifyBBand";
			this.chk_ModifyBBand.Size = new Size(221, 20);
			this.chk_ModifyBBand.TabIndex = 0;
			this.chk_ModifyBBand.TabStop = true;
			this.chk_ModifyBBand.Visible = false;
			// 
			// chk_ModifyHLCCloseBand
			// 
			this.chk_ModifyHLCCloseBand.Location = new Point(15, 91);
			this.chk_ModifyHLCCloseBand.Name = "chk_ModifyHLCCloseBand";
			this.chk_ModifyHLCCloseBand.Size = new Size(221, 20);
			this.chk_ModifyHLCCloseBand.TabIndex = 0;
			this.chk_ModifyHLCCloseBand.TabStop = true;
			this.chk_ModifyHLCCloseBand.Visible = false;
			// 
			// chk_ModifyVWAPBand
			// 
			this.chk_ModifyVWAPBand.Location = new Point(15, 111);
			this.chk_ModifyVWAPBand.Name = "chk_ModifyVWAPBand";
			this.chk_ModifyVWAPBand.Size = new Size(221, 20);
			this.chk_ModifyVWAPBand.TabIndex = 0;
			this.chk_ModifyVWAPBand.TabStop = true;
			this.chk_ModifyVWAPBand.Visible = false;
			// 
			// pnlAddStudy
			// 
			this.pnlAddStudy.BackColor = SystemColors.Control;
			this.pnlAddStudy.Controls.AddRange(new Control[] {
																 this.bttn_okAdd,
																 this.bttn_okRemove});
			this.pnlAddStudy.Dock = DockStyle.Bottom;
			this.pnlAddStudy.Location = new Point(0, 317);
			this.pnlAddStudy.Name = "pnlAddStudy";
			this.pnlAddStudy.Size = new Size(255, 25);
			this.pnlAddStudy.TabIndex = 4;
			// 
			// bttn_okAdd
			// 
			this.bttn_okAdd.FlatStyle = FlatStyle.Popup;
			this.bttn_okAdd.Location = new Point(152, 2);
			this.bttn_okAdd.Name = "bttn_okAdd";
			this.bttn_okAdd.Size = new Size(48, 22);
			this.bttn_okAdd.TabIndex = 4;
			this.bttn_okAdd.Text = "ok";
			this.bttn_okAdd.Click += new EventHandler(this.bttn_remove_Click);
			// 
			// bttn_okRemove
			// 
			this.bttn_okRemove.FlatStyle = FlatStyle.Popup;
			this.bttn_okRemove.Location = new Point(84, 2);
			this.bttn_okRemove.Name = "bttn_okRemove";
			this.bttn_okRemove.Size = new Size(48, 22);
			this.bttn_okRemove.TabIndex = 3;
			this.bttn_okRemove.Text = "Okay";
			this.bttn_okRemove.Click += new EventHandler(this.bttn_ok_Click);
			// 
			// frmModifyStudy
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor	= ThemeUtility.GetActiveThemePanelColor();		
			this.ClientSize = new Size(255, 342);
			this.ControlBox = false;
			this.Controls.AddRange(new Control[] {
													 this.pnlAddStudy,
													 this.pnlModifyStudy,
													 this.pnlAddedStudies});
			
			this.KeyPreview = true;
			this.Name = "frmModifyStudy";
			this.KeyPress  += new KeyPressEventHandler(frmModifyStudy_KeyPress);
			this.pnlAddedStudies.ResumeLayout(false);
			this.pnlModifyStudy.ResumeLayout(false);
			this.pnlAddStudy.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region GETSTUDYLIST


		#endregion GETSTUDYLIST

		#region RESETSTUDYLIST

		/// <summary>
		/// Clears the designer check boxes and their "Valid" tag so they are not counted as listed
		/// studies.
		/// </summary>
		private void resetAllStudies()
		{
			// The cast assumes the panel holds only check boxes; a control of any other type would
			// throw InvalidCastException here and in both counting methods.
			for ( int i  = 0 ;  i < pnlAddedStudies.Controls.Count ; i++ )	
			{
				((CheckBox)pnlAddedStudies.Controls[i]).Checked = false;
				((CheckBox)pnlAddedStudies.Controls[i]).Text = string.Empty;
				((CheckBox)pnlAddedStudies.Controls[i]).Visible = false;
				((CheckBox)pnlAddedStudies.Controls[i]).Tag = null;
			}
		}

		/// <summary>
		/// Counts ticked boxes whether or not they are visible. For example, with 2 of 6 rows
		/// ticked it returns 2.
		/// </summary>
		public int GetNoOfStudyCheckedToBeeRemoved()
		{		
			int noOfChecked  = 0;
			for ( int i  = 0 ;  i < pnlAddedStudies.Controls.Count ; i++ )	
			{
				if(((CheckBox)pnlAddedStudies.Controls[i]).Checked)
				{
					noOfChecked++;
				}				
			}
			return noOfChecked;
		}
		public int GetNoOfStudiesAddedToRemovePanel()
		{		
			int noOfChecked  = 0;
			for ( int i  = 0 ;  i < pnlAddedStudies.Controls.Count ; i++ )	
			{
				// This compares references to the literal "Valid" set in getSGList_Remove, so only
				// those rows are counted.
				if(((CheckBox)pnlAddedStudies.Controls[i]).Tag == "Valid")
				{
					noOfChecked++;
				}				
			}
			return noOfChecked;
		}
		private void resetAllIndicators()
		{
			// Unlike resetAllStudies, this leaves each radio button's Checked state as it was.
			for ( int i  = 0 ;  i < pnlModifyStudy.Controls.Count ; i++ )
			{
				((RadioButton)pnlModifyStudy.Controls[i]).Text = string.Empty;
				((RadioButton)pnlModifyStudy.Controls[i]).Visible = false;
				((RadioButton)pnlModifyStudy.Controls[i]).Tag = null;
			}
		}

		#endregion RESETSTUDYLIST

		#region EVENTMETHODS

		private void chk_CheckedChanged(object sender, EventArgs e)
		{
			// Okay stays enabled only while at least one box is ticked. Unticking the last box
			// makes the count 0 and disables it.
			if(GetNoOfStudyCheckedToBeeRemoved() > 0 )
			{
				bttn_okRemove.Enabled = true;				
			}
			else
			{
				bttn_okRemove.Enabled = false;		
			}
		}
		/// <summary>
		/// Wired to the "ok" button and to Escape: it closes without changing anything.
		/// </summary>
		private void bttn_remove_Click(object sender, EventArgs e)
		{
			// Okay is left enabled whatever the tick count.
			bttn_okRemove.Enabled = true;	

			this.Close();
		}

		private void bttn_ok_Click(object sender, EventArgs e)
		{
			// If Tag is null, the next call throws NullReferenceException; if Tag holds another
			// type, this cast throws InvalidCastException.
			GraphContainer ofrmMain = (GraphContainer)this.Tag;

			// The container decides the mode. When this is true the edit list is read; otherwise
			// the ticked studies are removed.
			if ( ofrmMain.isStudyape_allowed())
			{
				for( int i = 0 ; i < pnlModifyStudy.Controls.Count ; i++ )
				{
					if(((RadioButton)pnlModifyStudy.Controls[i]).Checked)
					{
						// Designer buttons have empty text after the reset, so only the rows added
						// at runtime can open the study dialog.
						if(((RadioButton)pnlModifyStudy.Controls[i]).Text.Length > 0)
						{
							// The runtime row's Name, not its Text, is what maps to a study type.
							// ShowDialog blocks until the study dialog closes, and only then does
							// this form close.
							ofrmMain.ofrmStudy.addStudyBox1(GeneralFunc.getSoapStudyTypeByString(((RadioButton)pnlModifyStudy.Controls[i]).Name));
							ofrmMain.ofrmStudy.ShowDialog(); 
						}
						
					}
				}
			}
			else
			{
				for ( int i = 0 ; i < pnlAddedStudies.Controls.Count ; i++ )
				{
					if(((CheckBox)pnlAddedStudies.Controls[i]).Checked)
					{
						// The check box's Name selects the study. removeStudyFromList runs once
						// for each removed study.
						ofrmMain.removeStudy(GeneralFunc.getSoapStudyTypeByString(((CheckBox)pnlAddedStudies.Controls[i]).Name));
						ofrmMain.removeStudyFromList();
					}
				}
				// Runs once after all removals so the study dialog reflects the final set.
				ofrmMain.ofrmStudy.RefreshStudyList();
			}
			// Reached in both modes, including when nothing was selected.
			this.Close();
		}

		private void frmModifyStudy_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Re-enables the container's key handling on every key press before Enter or Escape is
			// acted on.
			GraphContainer.setKeyEnabled(true);
				
			// Keys.Enter (13) and Keys.Escape (27) match the carriage-return and escape characters
			// that KeyPress delivers.
			if (e.KeyChar == (char)Keys.Enter )
			{
				bttn_ok_Click(this, e); 
			}
			if (e.KeyChar == (char)Keys.Escape  )
			{
				bttn_remove_Click(this, e); 
			}
		}

		#endregion EVENTMETHODS
	}
}
