using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.Chart
{
    // The interval presets of the picker (its eight minute buttons and their tooltips), the
    // presets' load and the settings icon's handler.
    public partial class IntervalSeletion : Form
    {
        public Button cmdSixty;
        public Button cmdThirty;
        public Button cmdFifteen;
        public Button cmdTen;
        public Button cmdFive;
        public Button cmdThree;
        public Button cmdOne;
        public Button cmdZero;
        private ToolTip toolTip1;

        void settingIcon_Click(object sender, EventArgs e)
        {
            try
            {
                // The settings form gets this dialog, and ShowDialog blocks until it closes.
                IntervalSetting oIntervalsettingsForm = new IntervalSetting(this);
                oIntervalsettingsForm.Owner = Utility.WPFParent;
                oIntervalsettingsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Loads the presets once, since the list is static on GraphContainer and shared by every
        /// dialog. It then relabels the eight interval buttons and their tooltips from that list.
        /// </summary>
        public void SetIntervalValue()
        {
            try
            {
                if (GraphContainer.lstIntervalData == null)
                {
                    DeSerializeIntervalData();
                }
                // The list order maps to the buttons left to right. If there are fewer than eight
                // entries, the indexer throws partway through, the catch logs it, and the earlier
                // buttons keep their new text.
                cmdZero.Text = Convert.ToString(GraphContainer.lstIntervalData[0]) ;
                cmdOne.Text = Convert.ToString(GraphContainer.lstIntervalData[1]) ;
                cmdThree.Text = Convert.ToString(GraphContainer.lstIntervalData[2]) ;
                cmdFive.Text = Convert.ToString(GraphContainer.lstIntervalData[3]) ;
                cmdTen.Text = Convert.ToString(GraphContainer.lstIntervalData[4]) ;
                cmdFifteen.Text = Convert.ToString(GraphContainer.lstIntervalData[5]) ;
                cmdThirty.Text = Convert.ToString(GraphContainer.lstIntervalData[6]) ;
                cmdSixty.Text = Convert.ToString(GraphContainer.lstIntervalData[7]);

                toolTip1.SetToolTip(cmdZero, cmdZero.Text  + " Minute");
                toolTip1.SetToolTip(cmdOne, cmdOne.Text  + " Minute");
                toolTip1.SetToolTip(cmdThree, cmdThree.Text  + " Minute");
                toolTip1.SetToolTip(cmdFive, cmdFive.Text  + " Minute");
                toolTip1.SetToolTip(cmdTen, cmdTen.Text  + " Minute");
                toolTip1.SetToolTip(cmdFifteen, cmdFifteen.Text  + " Minute");
                toolTip1.SetToolTip(cmdThirty, cmdThirty.Text  + " Minute");
                toolTip1.SetToolTip(cmdSixty, cmdSixty.Text  + " Minute");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "IntervalSeletion() -> SetIntervalValue -> " + ex.ToString());
            }
        }
        /// <summary>
        /// Rebuilds the shared preset list from defaults, then overlays the saved file if it
        /// exists. Exceptions are logged, not thrown.
        /// </summary>
        public void DeSerializeIntervalData()
        {
            try
            {
                string startupPath = Application.StartupPath + @"\\IntervalSetting.dll";

                // The eight defaults are set before the file is read. The list is replaced only
                // when Deserialize returns, so a missing or rejected file leaves these values in
                // place.
                GraphContainer.lstIntervalData = new List<int>();
                GraphContainer.lstIntervalData.Add(0);
                GraphContainer.lstIntervalData.Add(1);
                GraphContainer.lstIntervalData.Add(3);
                GraphContainer.lstIntervalData.Add(5);
                GraphContainer.lstIntervalData.Add(10);
                GraphContainer.lstIntervalData.Add(15);
                GraphContainer.lstIntervalData.Add(30);
                GraphContainer.lstIntervalData.Add(60);

                if (File.Exists(startupPath))
                {
                    Stream OpenFileStream = File.Open(startupPath, FileMode.Open);
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new IntervalDataBinder();
                    // A saved list is taken as it stands. SetIntervalValue reads indexes 0 to 7,
                    // so it needs at least eight entries.
                    GraphContainer.lstIntervalData = (List<int>)formatter.Deserialize(OpenFileStream);
                    OpenFileStream.Close();
                }
            }
            catch (SerializationException ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, null, "IntervalSeletion() - DeSerializing-> " + ex.ToString());
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, null, "IntervalSeletion() - DeSerializing-> " + ex.ToString());
            }
        }

        /// <summary>
        /// Lets only List&lt;int&gt;, int and int[] be built from the presets file. Any other type
        /// name throws a SerializationException, which DeSerializeIntervalData catches and logs.
        /// </summary>
        private sealed class IntervalDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(List<int>) || type == typeof(int) || type == typeof(int[]))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in interval data: " + typeName);
            }
        }
    }
}
