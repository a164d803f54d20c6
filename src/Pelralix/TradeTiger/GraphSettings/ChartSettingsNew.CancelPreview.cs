/*
 * Cancel and preview handlers for the chart settings window. The main cancel handler rebuilds the
 * parent form's alert list from its unmodified alerts plus the pending deletions, copies some of
 * those deletions into the static SerializedAlerts collection, saves the chart pages and closes
 * the window. The series-cancel handlers clear their text input and hide their group.
 * LoadPreviewGraph fills two path controls with the same random line, and GetFontStyle maps an
 * integer code to a font style; every method logs exceptions instead of rethrowing them.
 */
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew : Window
    {
        public void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                GeneralEvents.Reference.LogInfo(string.Empty);
                if (parentForm != null)
                {
                    if (parentForm.AlertList != null)
                    {
                        // ToList takes a copy before Clear runs; a lazy Where over the same list
                        // would come out empty once the list is cleared.
                        List<AlertList> oldObjects = parentForm.AlertList.Where(alerts => alerts.IsUpdatedAlert == false).ToList();
                        parentForm.AlertList.Clear();
                        parentForm.AlertList.AddRange(oldObjects);

                        // Alerts queued for deletion go back into the list so that cancelling
                        // undoes the delete.
                        if (liDeleteAlert.Count > 0)
                        {
                            parentForm.AlertList.AddRange(liDeleteAlert);
                            foreach (AlertList item in liDeleteAlert)
                            {
                                // Only deletions with an empty status or a trimmed status equal to
                                // "Alert Deleted by admin" are recorded in SerializedAlerts.
                                if (string.IsNullOrEmpty(item.StatusDescription) || item.StatusDescription.Trim().Equals("Alert Deleted by admin"))
                                {
                                    // The CloTaskId check stops the same task from being added to
                                    // SerializedAlerts twice.
                                    if (AlertList.SerializedAlerts.Count(s => s.CloTaskId == item.CloTaskId) == 0)
                                    {
                                        AlertList.SerializedAlerts.Add(item);
                                    }
                                }
                            }
                            // Clearing the queue keeps a later cancel from adding the same alerts
                            // again.
                            liDeleteAlert.Clear();
                        }
                    }
                }

                // This runs even when parentForm is null; if an earlier step throws, the window
                // stays open and the error is only logged.
                GlobalMembers.WriteCompactChartsToTable(liChartPages);
                this.Close();
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, "Error in btnCancel_Click" + ex.Message + ex.StackTrace);
            }
        }

        private void btnRetSeriesCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtRets.Text = "";
                RetsList = "";
                grpRets.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        private void btnFibSeriesCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtFibonacci.Text = "";
                FibonacciList = "";
                grpFibonacci.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        private void LoadPreviewGraph()
        {
            try
            {
                PathGeometry pGeometry = new PathGeometry();
                PathGeometry nGeometry = new PathGeometry();
                PathFigure positiveGeometry = new PathFigure();
                PathFigure negativeGeometry = new PathFigure();

                int prevValue = 0;
                // i steps 0, 2, …, 198, so each figure gets 100 segments spread across 200 units
                // of X.
                for (int i = 0; i < 200; i = i + 2)
                {
                    Point pt = new Point();
                    LineSegment firstLine = new LineSegment();
                    LineSegment firstNLine = new LineSegment();

                    pt.X = i;
                    pt.Y = rnd.Next(1000); // Fake Value for graph drawing

                    firstLine.Point = pt;
                    firstNLine.Point = pt;

                    // When the line rises, the first path gets a sharp join and the second a
                    // smooth one; a fall reverses this. An equal value leaves both at their
                    // defaults. prevValue starts at 0, so any first Y above 0 counts as a rise.
                    if (pt.Y > prevValue)
                    {
                        firstLine.IsSmoothJoin = false;
                        firstNLine.IsSmoothJoin = true;
                    }
                    else if (pt.Y < prevValue)
                    {
                        firstLine.IsSmoothJoin = true;
                        firstNLine.IsSmoothJoin = false;
                    }

                    // Both figures use the same points and differ only in IsSmoothJoin.
                    positiveGeometry.Segments.Add(firstLine);
                    negativeGeometry.Segments.Add(firstNLine);

                    prevValue = (int)pt.Y;
                }

                pGeometry.Figures.Add(positiveGeometry);
                tblOne.Data = pGeometry;

                nGeometry.Figures.Add(negativeGeometry);
                tblTwo.Data = nGeometry;
            }
            catch (Exception LE)
            {
                GeneralEvents.Reference.LogException(this, LE.ToString());
            }
        }

        /// <summary>
        /// Codes 0 to 4 map to Bold, Italic, Regular, Strikeout and Underline; any other code, such
        /// as 7 or -1, returns Regular.
        /// </summary>
        private static System.Drawing.FontStyle GetFontStyle(int p)
        {
            try
            {
                switch (p)
                {
                    case 0:
                        return System.Drawing.FontStyle.Bold;
                    case 1:
                        return System.Drawing.FontStyle.Italic;
                    case 2:
                        return System.Drawing.FontStyle.Regular;
                    case 3:
                        return System.Drawing.FontStyle.Strikeout;
                    case 4:
                        return System.Drawing.FontStyle.Underline;
                  
                    default:
                        return System.Drawing.FontStyle.Regular;
                }
            }
            catch (Exception LE)
            {
                GeneralEvents.Reference.LogException(null, LE.ToString());
               
            }
            // Reached only through the catch block, and it also returns Regular.
            return System.Drawing.FontStyle.Regular;
        }
    }
}
