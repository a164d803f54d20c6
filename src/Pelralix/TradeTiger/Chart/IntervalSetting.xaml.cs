/*
 * Lets the user edit a shared, sorted list of integer chart intervals held in
 * GraphContainer.lstIntervalData and saves the list to disk when the window closes. The list box
 * is bound straight to that static list, so edits change the list that other code reads. Replace
 * copies the selected value into an edit box, and Save writes it back in place, keeps the list
 * sorted and calls SetIntervalValue on the IntervalSeletion passed in. The Default button swaps in
 * a fixed list. Closing writes the list with BinaryFormatter only if either button set isChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Interaction logic for IntervalSetting.xaml
    /// </summary>
    public partial class IntervalSetting : Window
    {
        /// <summary>
        /// Set by a successful save or a reset to defaults; the closing handler writes the file
        /// only when this is true.
        /// </summary>
        private bool isChanged = false;
        private IntervalSeletion interval;

        /// <summary>
        /// Only builds the controls: it neither binds the list box nor sets interval, which the
        /// save and default handlers call into.
        /// </summary>
        public IntervalSetting()
        {
            this.InitializeComponent();
        }
        public IntervalSetting(IntervalSeletion intervalSeletion)
        {
            this.InitializeComponent();
            lstbxAllIntervals.ItemsSource = GraphContainer.lstIntervalData;
            this.interval = intervalSeletion;
        }

        /// <summary>
        /// Numeric validation runs first on every key, including Enter and Escape, with the current
        /// text and selection passed in.
        /// </summary>
        private void txtNewIntervel_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Utility.NumericValidation(txtNewIntervel.Text, txtNewIntervel.SelectedText, e, 999);
                switch (e.Key)
                {
                    case Key.Enter:
                        // Enter saves with null sender and args, which the save handler never
                        // reads; Handled stops the Enter key from going any further.
                        btnIntervalSave_Click(null, null);
                        e.Handled = true;
                        break;
                    case Key.Escape:
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayException(this, "txtNewIntervel_PreviewKeyDown()<->" + ex.ToString());
            }
        }

        private void btnReplaceInterval_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var index = lstbxAllIntervals.SelectedIndex;
                // No selection means there is nothing to replace, so the edit group stays
                // disabled.
                if (index < 0) return;
                grbxReplaceInterval.IsEnabled = true;
                txtNewIntervel.Text = GraphContainer.lstIntervalData[lstbxAllIntervals.SelectedIndex].ToString();
                // Selecting all the text means the first key typed overwrites the old value.
                txtNewIntervel.SelectAll();
                txtNewIntervel.Focus();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayException(this, "btnReplaceInterval_Click()<->" + ex.ToString());
            }
        }

        private void btnIntervalSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int index = lstbxAllIntervals.SelectedIndex;
                if (txtNewIntervel.Text.Length == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Interval_1");
                    return;
                }
                if (index > -1)
                {
                    // Duplicates are refused by comparing the typed value as an int. For example,
                    // with [1, 3, 5] and 3 selected, typing 5 shows a message and returns, leaving
                    // the edit group enabled, while typing 7 gives [1, 7, 5], which the sort turns
                    // into [1, 5, 7].
                    if (!GraphContainer.lstIntervalData.Contains(txtNewIntervel.Text.ToInt()))
                    {
                        GraphContainer.lstIntervalData[index] = txtNewIntervel.Text.ToInt();
                        GraphContainer.lstIntervalData.Sort();
                        // Clearing ItemsSource first forces the list box to rebind: a List<int>
                        // raises no change events, and assigning the same reference again would
                        // not refresh the view.
                        lstbxAllIntervals.ItemsSource = null;
                        lstbxAllIntervals.ItemsSource = GraphContainer.lstIntervalData;
                        isChanged = true;
                        this.interval.SetIntervalValue();
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Interval_3");
                        return;
                    }
                }
                // Reached after a successful replace or when nothing is selected. An empty box or
                // a duplicate returns earlier, so the group stays open for another try.
                grbxReplaceInterval.IsEnabled = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayException(this, "btnIntervalSave_Click()<->" + ex.ToString());
            }
        }

        private void ChangeInterval_Closing(object sender, EventArgs e)
        {
            try
            {
                // Unchanged data skips all file work.
                if (!isChanged)
                    return;

                var userPath = AppDomain.CurrentDomain.GetData("DataDirectory").ToString();

                if (!System.IO.Directory.Exists(userPath))
                {
                    System.IO.DirectoryInfo directory = System.IO.Directory.CreateDirectory(userPath);
                }

                var folderPath = userPath + "\\System\\";

                if (!System.IO.Directory.Exists(folderPath))
                {
                    System.IO.DirectoryInfo directory = System.IO.Directory.CreateDirectory(folderPath);
                }

                // FileMode.Create overwrites any existing IntervalData.dat, so the file always
                // holds the whole current list.
                System.IO.Stream iostream = new System.IO.FileStream(folderPath + "IntervalData.dat", System.IO.FileMode.Create);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bnfmt = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bnfmt.Serialize(iostream, GraphContainer.lstIntervalData);
                iostream.Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayException(this, "ChangeInterval_Closing()<->" + ex.ToString());
            }
        }

        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<int> lstDefault = new List<int>();
                lstDefault.Add(0);
                lstDefault.Add(1);
                lstDefault.Add(3);
                lstDefault.Add(5);
                lstDefault.Add(10);
                lstDefault.Add(15);
                lstDefault.Add(30);
                lstDefault.Add(60);
                // Assigns a new list object rather than editing the existing one. The values are
                // already in ascending order, matching what the save handler keeps by sorting.
                GraphContainer.lstIntervalData = lstDefault;
                lstbxAllIntervals.ItemsSource = null;
                lstbxAllIntervals.ItemsSource = GraphContainer.lstIntervalData;
                isChanged = true;
                this.interval.SetIntervalValue();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DisplayException(this, "btnDefault_Click()<->" + ex.ToString());
            }
        }
        
        /// <summary>
        /// Escape closes the window from any focused control; unlike the other handlers, this one
        /// has no try/catch.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
