/*
 * A test pop-up is shown with a caller-supplied duration and opacity, and the checked research
 * sound is played, using the same selection rules as ResearchAlertTool. The window is created on
 * the first DisplayText and reused until its Closed event or CloseWindow clears the field.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using System.Threading;

namespace Pelralix.TradeTiger.Research
{
    public class TestAlertTool
    {
        private TestPopUp objResearchPopUp = null;
        public TestAlertTool()
        {

        }

        /// <summary>
        /// Unlike ResearchAlertTool, the window is created on the caller's thread rather than
        /// through the dispatcher, so DisplayText has to run on the UI thread.
        /// </summary>
        void CreateWin()
        {
            if (objResearchPopUp == null)
            {
                objResearchPopUp = new TestPopUp();
                objResearchPopUp.Closed += objTestPopUp_Closed;
                objResearchPopUp.Show();
            }

        }

        private void objTestPopUp_Closed(object sender, EventArgs e)
        {
            objResearchPopUp = null;
        }

        public void DisplayText(int waitInterval, double opacity)
        {
            try
            {
                CreateWin();
                SetPopUpConfig(waitInterval, opacity);
                objResearchPopUp.DisplayTestText();
                // Sound selection matches ResearchAlertTool.DisplayText: the first checked
                // "Research" entry is used, and an underscore-less file title throws into the
                // catch below.
                if (Global.UserSettings.Reference.lstBeepList != null && Global.UserSettings.Reference.lstBeepList.Count() > 0)
                {
                    var objSoundBeep = Global.UserSettings.Reference.lstBeepList.FirstOrDefault(e => e.Type == "Research" && e.IsChecked);
                    if (objSoundBeep != null)
                    {
                        if (objSoundBeep.Title == "System Beep")
                        {
                            Console.Beep(500, 500);
                        }
                        else
                        {
                            string[] fileName = objSoundBeep.Title.Split(new char[] { '_' });
                            string filePath = Constants.StartUpApplicationPath + @"\Sound\Alert\" + fileName[1];
                            if (File.Exists(filePath))
                            {
                                System.Media.SoundPlayer simpleSound = new System.Media.SoundPlayer(filePath);
                                simpleSound.Play();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "TestAlertTool::DisplayText===>" + ex.Message + "StackTrace:" + ex.StackTrace);
            }
        }

        public void CloseWindow()
        {
            object squigglyVariable1 = Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                if (objResearchPopUp != null)
                {
                    objResearchPopUp.Close();
                }
                objResearchPopUp = null;
            });

        }

        public void SetPopUpConfig(int waitInterval, double opacity)
        {
            objResearchPopUp.AnimationDuration = 2000;
            // A zero wait means 5 seconds, and any other value is used as seconds unchanged, so 10
            // gives 10000 ms; opacity is applied without a floor.
            objResearchPopUp.HideAfter = (waitInterval == 0 ? 5 : waitInterval) * 1000;
            objResearchPopUp.Opacity = opacity;
        }
    }
}
