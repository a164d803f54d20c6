using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
	public partial class frmModifyStudy : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills the edit list. Studies are grouped by studyName in a SortedList, so rows appear in
		/// name order and same-named studies sit together.
		/// </summary>
		public void getSGList_Modify()
		{
			// Blanks and hides the designer radio buttons so only the rows added below show.
			resetAllIndicators();

			pnlAddedStudies.Visible = false;

			pnlModifyStudy.Visible = true;

			GraphContainer ofrmMain = (GraphContainer)Tag;


			int studyCount = 0; 

			int i = 0;
			int j = 0;
			int noOfAddedStudy = 0 ;
			try
			{
				this.BackColor = ThemeUtility.GetColorFromSetting(ThemeUtility.GetBackColorSetting());
				this.ForeColor = ThemeUtility.GetColorFromSetting(ThemeUtility.GetForeColorSetting());

				foreach( Control cntrl in this.Controls)
				{
					cntrl.ForeColor = this.ForeColor;
					cntrl.BackColor = this.BackColor;
				}

				
				SortedList tmpSortedList  = new SortedList();					

				foreach( GraphDesigner ofrm in ofrmMain.graphInstContainer.Values )
				{					
					// Volume is left out of the edit list, and only studies flagged is_Validstudy
					// are counted.
					if ( ofrm.studyType.Equals( "Volume") == false )
					{
						if (ofrm.is_Validstudy == true)
						{
							if( tmpSortedList.ContainsKey( ofrm.studyName ) )
							{
								int index = ((ArrayList)tmpSortedList[ofrm.studyName]).Add( ofrm );
							}
							else
							{
								ArrayList graphInstAL = new ArrayList();	
								int index = graphInstAL.Add( ofrm );
						
								tmpSortedList.Add( ofrm.studyName , graphInstAL );
							}
							noOfAddedStudy++;
						}
					}
				}
				

				studyCount = 0 ;
		
				// Sized to the count from the loop above, which adds exactly one entry per row, so
				// the index never overruns.
				System.Windows.Forms.RadioButton[] studyChk = new RadioButton[ noOfAddedStudy ];

		

				for( i = 0 ; i < tmpSortedList.Count ; i++ )
				{
					ArrayList al = (ArrayList)tmpSortedList.GetByIndex(i);
					
					for( j = 0 ; j < al.Count ; j++ )
					{
						studyChk[studyCount] = new RadioButton();
						studyChk[studyCount].Text = GeneralFunc.getStudyDescription((GraphDesigner)al[j]);
						// Rows are 20 pixels apart starting at 20, so the first sits at y=20 and
						// the third at y=60.
						studyChk[studyCount].Location = new System.Drawing.Point( 10 , (studyCount + 1 ) * 20 ) ;
						studyChk[studyCount].Size = new Size( 300 , 20 );
						
						// The study type is kept in Name because the OK handler maps Name back to
						// the type it passes on.
						studyChk[studyCount].Name = ((GraphDesigner)al[j]).studyType;
						// Only the first name group can be preselected, so at most that group
						// starts with a row checked.
						if( i == 0  )
						{
							if( ((GraphDesigner)al[j]).isVolumeStudyExist() )
							{
								studyChk[studyCount].Checked = true;
							}
						}
						studyChk[studyCount].TabStop = true;

						pnlModifyStudy.Controls.Add(studyChk[studyCount] );

						studyCount++;
					}
				}
			}
			catch( Exception ex)
			{
				GeneralEvents.Reference.raiseErrorLogEvent(this, GeneralFunc.generateExceptionMessage( "modifyCommand" , ex.Message , "Chart" , ex.StackTrace));
			}			
		}

		/// <summary>
		/// Fills the removal list and returns true when at least one study name group was added.
		/// The OK button stays disabled until a box is ticked.
		/// </summary>
		public bool getSGList_Remove()
		{
			resetAllStudies();

			pnlModifyStudy.Visible = false;
			pnlAddedStudies.Visible = true; 
			bttn_okRemove.Enabled = false; 
			
			

			GraphContainer ofrmMain = (GraphContainer)Tag;
			
			
			int studyCount = 0;
			int noOfAddedStudy = 0 ;
			int i = 0;
		
			SortedList tmpSortedList = new SortedList();

			foreach( GraphDesigner ofrm in ofrmMain.graphInstContainer.Values )
			{
				// Price, Volume and the type returned for the Volume tooltip are all left out, so
				// those studies cannot be removed here.
				if( ofrm.studyType != ofrmMain.getToolTipText( "Volume" ).studyType )
				{
					if( ofrm.studyType != "Price" )
					{
						if(!ofrm.studyType.Equals("Volume"))
						{
							if( tmpSortedList.ContainsKey( ofrm.studyName ) )
							{
								int index = ((ArrayList)tmpSortedList[ofrm.studyName]).Add( ofrm );
							}
							else
							{
								ArrayList graphInstAL = new ArrayList();	
								int index = graphInstAL.Add( ofrm );
						
								tmpSortedList.Add( ofrm.studyName , graphInstAL );
							}
							noOfAddedStudy++;
						}
					}
				}
			}
			
			studyCount = 0 ;
		
			CheckBox[] studyChk = new CheckBox[ noOfAddedStudy ];
		
			for( i = 0 ; i < tmpSortedList.Count ; i++ )
			{
				ArrayList al = (ArrayList)tmpSortedList.GetByIndex(i);
				
				for( int j = 0 ; j < al.Count ; j++ )
				{
					studyChk[studyCount] = new CheckBox();
					studyChk[studyCount].Text = GeneralFunc.getStudyDescription((GraphDesigner)al[j]);
					// Rows here start at y=0, 20 pixels apart, unlike the edit list.
					studyChk[studyCount].Location = new System.Drawing.Point( 10 , studyCount * 20 ) ;
					studyChk[studyCount].Size = new Size( 300 , 20 );
					studyChk[studyCount].Name = ((GraphDesigner)al[j]).studyType;  

					studyChk[studyCount].Tag = "Valid" ;
					// Click is used rather than CheckedChanged, so the count is taken after the
					// user's toggle.
					studyChk[studyCount].Click += new EventHandler(chk_CheckedChanged);
					pnlAddedStudies.Controls.Add(studyChk[studyCount] );
					studyCount++;
				}
			}
			
			// After the loop, i equals the number of name groups, so zero means nothing can be
			// removed.
			if ( i == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
