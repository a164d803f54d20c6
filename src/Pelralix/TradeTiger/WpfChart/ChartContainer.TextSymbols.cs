/*
 * Handles two groups of chart interaction: placing and editing free text notes and symbols, and
 * dragging stacked graphs in grdCenter to another row. While a drag is in progress,
 * grdCenter_MouseMove finds the chart canvas under the pointer, stores it in ucCanvasEnd and sets
 * the cursor by which third of that graph the pointer is in. grdCenter_MouseUp then reads the
 * cursor back to choose between exchange, split and MoveStackedCanvasUpOrDown, which renumbers
 * CanvasRowIndex values and moves caption panels between rows. Text notes are edited through the
 * shared txtInsertText box on the canvas held in SPText: a double click lifts a note out of
 * lstTexts into _editedTextBlock, Return commits it through DoUserTextEntered, and Escape or
 * Delete puts it back. Symbols are picked in a single AddSymbol window whose button click arms
 * bIsAddSymbol and sSymbol for later placement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.WpfChart.Tools;
using Pelralix.TradeTiger.Tools;
using System.Linq.Expressions;
using Pelralix.TradeTiger.WpfChart.PatternFinder;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Interaction logic for ChartContainer.xaml
    /// </summary>
    public partial class ChartContainer
    {
        #region Exposed Methods

        /// <summary>
        /// Note taken off the chart for editing, kept so that cancelling puts it back.
        /// </summary>
        private TextBlocks _editedTextBlock;

        /// <summary>
        /// Add a Raw Text to Chart.
        /// </summary>
        public void AddText()
        {
            try
            {
                delAllTexts();
                // _bIsAddText stays set until DoUserTextEntered clears it when a note is
                // committed.
                _bIsAddText = true;

                this.Cursor = GetCursor(WPFChartConstants.ToolTypes.eDrawText);

            }
            catch (Exception e) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, e); }
        }

        /// <summary>
        /// Opens the window to select Symbol
        /// </summary>
        public void AddSymbol()
        {
            try
            {
                delAllTexts();
                // Only one symbol window is kept. The first call creates it and wires its Closed
                // event and every symbol button's Click, while later calls made while it is open
                // just focus it. objAddSymbol_Closed clears the reference, so a call after closing
                // builds a fresh window with fresh handlers.
                if (objAddSymbol == null)
                {
                    objAddSymbol = new AddSymbol();
                    objAddSymbol.Closed += new EventHandler(objAddSymbol_Closed);
                    foreach (Button item in objAddSymbol.lstSymbolBtns)
                    {
                        item.Click += new RoutedEventHandler(btnSymbol_Click);
                    }
                }
                else
                {
                    objAddSymbol.Focus();
                }
                objAddSymbol.Show();
            }
            catch (Exception e) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, e); }
        }
        #endregion


        #region Window Event Handlers

        /// <summary>
        /// Move Stacked Canvas Upwards or Downwards
        /// </summary>
        /// <param name="srcpos"></param>
        /// <param name="destpos"></param>
        void MoveStackedCanvasUpOrDown(cCanvasInfo srcpos, cCanvasInfo destpos)
        {
            try
            {
                // Moving a graph within its own row means splitting it into a new row, which only
                // makes sense when the row holds at least two graphs; a lone graph returns with
                // nothing changed.
                if (srcpos.CanvasRowIndex == destpos.CanvasRowIndex)
                {
                    if (GetGraphCountAtPosition(srcpos.CanvasRowIndex) < 2)
                    {
                        return;
                    }
                }

                int nMaxPos, nMinPos;
                // Moving down (source row above destination row): the caption is pulled from the
                // source row first, then rows are renumbered depending on whether the source row
                // became empty.
                if (srcpos.CanvasRowIndex < destpos.CanvasRowIndex)
                {
                    nMaxPos = destpos.CanvasRowIndex;
                    nMinPos = srcpos.CanvasRowIndex;
                    lock (dicCanvasInfo)
                    {
                        DicCaptionStackPanel[srcpos.CanvasRowIndex].Children.Remove(srcpos.CLabelStackPanel);


                        // When the source row is left empty, every graph in rows nMinPos+1 through
                        // nMaxPos shifts up one index to close the gap, and the source takes
                        // nMaxPos. Example: source alone in row 0 with destination row 2 gives
                        // rows 1 and 2 the indices 0 and 1, and the source becomes row 2.
                        if (GetGraphCountAtPosition(srcpos.CanvasRowIndex) < 1)
                        {
                            foreach (var item in dicCanvasInfo)
                            {
                                if (item.Value.CanvasRowIndex <= nMaxPos)
                                {
                                    if (item.Value.CanvasRowIndex > nMinPos)
                                    {
                                        // A caption has to leave the panel of its old row before
                                        // CanvasRowIndex changes, because the panel is looked up by
                                        // CanvasRowIndex.
                                        DicCaptionStackPanel[item.Value.CanvasRowIndex].Children.Remove(item.Value.CLabelStackPanel);
                                        item.Value.CanvasRowIndex--;
                                        DicCaptionStackPanel[item.Value.CanvasRowIndex].Children.Add(item.Value.CLabelStackPanel);
                                    }
                                }
                            }
                            srcpos.CanvasRowIndex = nMaxPos;
                        }
                        else
                        {
                            // When the source row still holds other graphs, the source goes to a
                            // new row nMaxPos+1 below the destination. If the destination is
                            // already the last row, only the caption is moved into that row's
                            // panel, which is created if none exists.
                            if (nMaxPos == dicCanvasInfo.Max(x => x.Value.CanvasRowIndex))
                            {
                                UpdateRemainingCaptionStackPanelCount(nMinPos, nMaxPos + 1, srcpos);
                            }
                            else
                            {
                                foreach (var item in dicCanvasInfo)
                                {
                                    // Otherwise graphs below the destination whose ID contains the
                                    // source ID are pushed down one row, each caption following
                                    // its row.
                                    if (item.Value.CanvasRowIndex > nMaxPos)
                                    {
                                        if (item.Value.ID.Contains(srcpos.ID))
                                        {
                                            int temp = item.Value.CanvasRowIndex;
                                            item.Value.CanvasRowIndex++;
                                            int temp2 = item.Value.CanvasRowIndex;
                                            UpdateRemainingCaptionStackPanelCount(temp, temp2, item.Value);
                                        }
                                    }
                                }
                            }

                            srcpos.CanvasRowIndex = nMaxPos + 1;
                        }

                        // The caption is added only if the renumbering above has not already put
                        // it there, so it never appears twice in one panel.
                        if (!DicCaptionStackPanel[srcpos.CanvasRowIndex].Children.Contains(srcpos.CLabelStackPanel))
                        {
                            DicCaptionStackPanel[srcpos.CanvasRowIndex].Children.Add(srcpos.CLabelStackPanel);
                        }

                    }
                }
                else
                {
                    // Moving up, or splitting within the same row: the source lands in row
                    // nMinPos+1, directly below the destination row.
                    nMinPos = destpos.CanvasRowIndex;
                    int nMaxPosition = srcpos.CanvasRowIndex;
                    // A lone graph in the row right below its destination would land in its own
                    // row again, so nothing is done.
                    if (Math.Abs(nMaxPosition - nMinPos) == 1)
                    {
                        if (GetGraphCountAtPosition(nMaxPosition) < 2)
                        {
                            return;
                        }

                    }

                    lock (dicCanvasInfo)
                    {
                        DicCaptionStackPanel[nMaxPosition].Children.Remove(srcpos.CLabelStackPanel);
                        // If the source row is now empty, graphs in rows strictly between
                        // destination and source shift down one index into the vacated row,
                        // freeing nMinPos+1 for the source. Example: source alone in row 3 with
                        // destination row 0 gives rows 1 and 2 the indices 2 and 3, and the source
                        // becomes row 1.
                        if (GetGraphCountAtPosition(nMaxPosition) < 1)
                        {
                            foreach (var item in dicCanvasInfo)
                            {
                                if (item.Value.CanvasRowIndex > nMinPos)
                                {
                                    if (item.Value.CanvasRowIndex < nMaxPosition)
                                    {
                                        DicCaptionStackPanel[item.Value.CanvasRowIndex].Children.Remove(item.Value.CLabelStackPanel);
                                        item.Value.CanvasRowIndex++;
                                        DicCaptionStackPanel[item.Value.CanvasRowIndex].Children.Add(item.Value.CLabelStackPanel);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Because this branch needs the source row at or after the
                            // destination, it matches only when both share the last row; the
                            // caption then goes into a panel for the new row nMinPos+1, created if
                            // absent.
                            if (nMinPos == dicCanvasInfo.Max(x => x.Value.CanvasRowIndex))
                            {
                                UpdateRemainingCaptionStackPanelCount(nMaxPosition, nMinPos + 1, srcpos);
                            }
                            else
                            {
                                // Otherwise every graph below the destination whose ID contains
                                // the source ID moves down one row with its caption; the source
                                // itself also matches here, and its index is overwritten just
                                // after.
                                foreach (var item in dicCanvasInfo)
                                {
                                    if (item.Value.CanvasRowIndex > nMinPos)
                                    {
                                        if (item.Value.ID.Contains(srcpos.ID))
                                        {
                                            int temp = item.Value.CanvasRowIndex;
                                            item.Value.CanvasRowIndex++;
                                            int temp2 = item.Value.CanvasRowIndex;
                                            UpdateRemainingCaptionStackPanelCount(temp, temp2, item.Value);
                                        }
                                    }
                                }
                            }
                        }

                        srcpos.CanvasRowIndex = nMinPos + 1;

                        // The lookup is guarded because the new row may have no caption panel yet.
                        if (DicCaptionStackPanel.ContainsKey(srcpos.CanvasRowIndex))
                        {
                            if (!DicCaptionStackPanel[srcpos.CanvasRowIndex].Children.Contains(srcpos.CLabelStackPanel))
                            {
                                DicCaptionStackPanel[srcpos.CanvasRowIndex].Children.Add(srcpos.CLabelStackPanel);
                            }
                        }
                    }
                }
                // Layout is refitted only after every CanvasRowIndex and caption has settled, so the
                // grid is never measured in a half-moved state.
                FitGrdCenterCanvas();
                UpdateGraphHeight();
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Update Remaining StackPanel Caption Count
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="EndKey"></param>
        /// <param name="objData"></param>
        private void UpdateRemainingCaptionStackPanelCount(int Key, int EndKey, cCanvasInfo objData)
        {
            try
            {
                // Moves one caption from the panel of row Key to the panel of row EndKey. A
                // missing source panel is skipped; a missing target panel is created as a new
                // StackPanel, which is stored in DicCaptionStackPanel but not placed in any visual
                // tree by this method.
                if (DicCaptionStackPanel.ContainsKey(Key))
                {
                    DicCaptionStackPanel[Key].Children.Remove(objData.CLabelStackPanel);
                }
                if (DicCaptionStackPanel.ContainsKey(EndKey))
                {
                    DicCaptionStackPanel[EndKey].Children.Add(objData.CLabelStackPanel);
                }
                else
                {
                    DicCaptionStackPanel.Add(EndKey, new StackPanel());
                    DicCaptionStackPanel[EndKey].Children.Add(objData.CLabelStackPanel);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Moves, exchanges or splits the stacked graphs when the drag ends.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdCenter_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                try
                {
                    // Selection and tool handling runs on every mouse up, before and apart from
                    // the graph-drag check.
                    EndSelectionAndHandleSelectedToolOperations();
                    if (bIsMouseDown)
                    {
                        // The action is read back from the cursor that grdCenter_MouseMove set for
                        // the zone under the pointer: up arrow moves, hand exchanges, west-east
                        // arrow splits, and any other cursor does nothing. ucCanvasStart is the
                        // canvas where the drag began and ucCanvasEnd the one last hovered.
                        switch (this.Cursor.ToString())
                        {
                            case clsConstants.strHandC:
                                // Exchange and split take the start canvas as their target or
                                // destination, whereas the move below treats the start canvas as
                                // its source.
                                cCanvasInfo objSource = (cCanvasInfo)ucCanvasEnd.Tag;
                                cCanvasInfo objtarget = (cCanvasInfo)ucCanvasStart.Tag;
                                ExchangeStackedCavasChildren(objtarget, objSource);
                                break;

                            case clsConstants.strWE:
                                cCanvasInfo sourceInfo = (cCanvasInfo)ucCanvasEnd.Tag;
                                cCanvasInfo destinationInfo = (cCanvasInfo)ucCanvasStart.Tag;
                                SplitStackedCavasIntoTwo(destinationInfo, sourceInfo);
                                break;

                            case clsConstants.strUpArrow:
                                cCanvasInfo objDestinationData = (cCanvasInfo)ucCanvasEnd.Tag;
                                cCanvasInfo objSourceData = (cCanvasInfo)ucCanvasStart.Tag;
                                MoveStackedCanvasUpOrDown(objSourceData, objDestinationData);
                                break;
                        }
                        FitGrdCenterCanvas(true, false);
                    }
                }
                catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
                finally
                {
                    // This reset runs even after an exception: the arrow comes back unless a
                    // symbol is waiting to be placed, in which case the cross from btnSymbol_Click
                    // is kept.
                    if (this.Cursor.ToString() != clsConstants.strArrow && bIsAddSymbol == false)
                    {
                        this.Cursor = GetCursor(WPFChartConstants.ToolTypes.eArrow);
                    }

                    if (bIsAddSymbol == true)
                    {
                        this.Cursor = GetCursor(WPFChartConstants.ToolTypes.eCross);
                    }

                    // Clearing ucCanvasStart and bIsMouseDown ends the drag, so later mouse moves
                    // stop changing the cursor.
                    ucCanvasStart = null;
                    bIsMouseDown = false;

                    ChartContainer.BringSplitterToFront(this);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Resize mouse cursor appropriately with required arrows.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdCenter_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (bIsMouseDown)
                {
                    double MouseY = (e.GetPosition(grdCenter)).Y;
                    Point mousePos = e.GetPosition(grdCenter);
                    // The element under the pointer is resolved to the chart Canvas it belongs to
                    // in one of three ways; any other element leaves ucCanvasEnd null and the
                    // cursor unchanged.
                    UIElement element = grdCenter.InputHitTest(mousePos) as UIElement;

                    Canvas ucCanvasEnd = null;
                    if (element is StackPanel)
                    {
                        try
                        {
                            DependencyObject elementObj = element;

                            // From a StackPanel the walk climbs to the first StackPanel whose name
                            // starts with strStackPanel and takes the canvas from the cCanvasInfo
                            // in its Tag.
                            while (!(elementObj as StackPanel).Name.StartsWith(clsConstants.strStackPanel, StringComparison.OrdinalIgnoreCase))
                            {
                                elementObj = System.Windows.Media.VisualTreeHelper.GetParent(elementObj);
                            }

                            StackPanel SPCurMTag = elementObj as StackPanel;
                            cCanvasInfo CanvasInfoTag = SPCurMTag.Tag as cCanvasInfo;
                            ucCanvasEnd = CanvasInfoTag.ChartCanvas;
                        }
                        catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
                    }
                    else if (element is Polyline)
                    {
                        Polyline line = new Polyline();
                        DependencyObject item = element;
                        // Nested polylines are climbed until the first parent that is not a
                        // Polyline, which is taken as the canvas.
                        while (item.GetType().ToString().Contains(line.GetType().ToString()))
                        {
                            item = VisualTreeHelper.GetParent(item);
                        }
                        ucCanvasEnd = (Canvas)item;
                    }
                    else if (element is Canvas)
                    {
                        ucCanvasEnd = (Canvas)element;
                    }
                    if (ucCanvasEnd != null)
                    {
                        cCanvasInfo _objTag = (cCanvasInfo)ucCanvasEnd.Tag;
                        int IntTop = Grid.GetRow(ucCanvasEnd);

                        // MaxY becomes the bottom edge of the hovered row: the heights of matching
                        // canvases, splitters and stack panels in this and every earlier grid row
                        // are summed. Splitters are left out when the hovered row equals
                        // GetPaneCount() * 3 - 2.
                        double MaxY = 0;
                        for (int i = 0; i < grdCenter.Children.Count; i++)
                        {
                            //Get the total height of all the rows up to the row of the hovered chart
                            if (Grid.GetRow(grdCenter.Children[i]) <= IntTop)
                            {
                                //To include the normal charts
                                if (grdCenter.Children[i] is Canvas)
                                {
                                    if (((Canvas)grdCenter.Children[i]).Name.Contains(clsConstants.strCanvas))
                                    {
                                        Canvas canvasInfo = (Canvas)grdCenter.Children[i];
                                        MaxY = MaxY + canvasInfo.ActualHeight;
                                    }
                                }
                                if (grdCenter.Children[i] is GridSplitter)
                                {
                                    if (IntTop != (GetPaneCount() * 3 - 2))
                                    {
                                        MaxY = MaxY + ((GridSplitter)grdCenter.Children[i]).ActualHeight;
                                    }
                                }
                                else if (grdCenter.Children[i] is StackPanel)
                                {
                                    MaxY = MaxY + ((StackPanel)grdCenter.Children[i]).ActualHeight;
                                }
                            }
                        }

                        // The hovered graph's band is its canvas height plus 18, ending at MaxY,
                        // and is split into three equal zones. Example: canvas height 282 and MaxY
                        // 600 give a band from 300 to 600, where 300 to 400 shows the up arrow,
                        // 400 to 500 the hand and 500 to 600 the west-east arrow.
                        double GapMaxY = ucCanvasEnd.ActualHeight + 18;

                        double Upper = 0;
                        if (GapMaxY < 1)
                        {
                            Upper = 0;
                        }
                        else
                        {
                            Upper = MaxY - GapMaxY;
                        }

                        double GapBy3 = (ucCanvasEnd.ActualHeight + 18) / 3;

                        double UpperHalf, LowerHalf, LowerBy3;
                        UpperHalf = Upper + GapBy3;
                        LowerHalf = Upper + (GapBy3 * 2);
                        LowerBy3 = Upper + (GapBy3 * 3);

                        // Comparisons are strict, so a pointer exactly on a zone boundary or
                        // outside the band keeps the previous cursor, and grdCenter_MouseUp then
                        // acts on that one.
                        if (MouseY > Upper && MouseY < (UpperHalf))
                        {
                            this.Cursor = GetCursor(WPFChartConstants.ToolTypes.eSimpleUpArrow);
                        }
                        else if (MouseY > (UpperHalf) && MouseY < (LowerHalf))
                        {
                            this.Cursor = GetCursor(WPFChartConstants.ToolTypes.eHandMove);
                        }
                        else if (MouseY > (LowerHalf) && MouseY < (LowerBy3))
                        {
                            this.Cursor = GetCursor(WPFChartConstants.ToolTypes.eWEArrow);
                        }

                        // The local variable shadows the field; this assignment publishes the
                        // hovered canvas for grdCenter_MouseUp.
                        this.ucCanvasEnd = ucCanvasEnd;
                    }
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Resizes the Child Grids accordingly to Parent Canvas.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdCenter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The new size is written back as the explicit Width and Height of grdCenter.
                grdCenter.Width = (e.NewSize).Width;
                grdCenter.Height = (e.NewSize).Height;
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }
        #endregion

        #region AddText

        /// <summary>
        /// Resets the symbol selection when the symbol window closes.
        /// </summary>
        private void objAddSymbol_Closed(object sender, EventArgs e)
        {
            try
            {
                // Dropping the reference makes the next AddSymbol build a new window, and clearing
                // bIsAddSymbol stops grdCenter_MouseUp from keeping the cross cursor.
                objAddSymbol = null;
                bIsAddSymbol = false;
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// This event handles the click of the Symbol in the SymbolSelection window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSymbol_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clicking a symbol button only arms placement: bIsAddSymbol keeps the cross
                // cursor through grdCenter_MouseUp, and the button content, converted with
                // invariant culture, becomes sSymbol.
                bIsAddSymbol = true;
                this.Cursor = GetCursor(WPFChartConstants.ToolTypes.eCross);

                sSymbol = Convert.ToString((sender as Button).Content, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }
        #endregion

        #region Textblocks/Symbols MouseDown
        /// <summary>
        /// Mouse down event for the raw text entered. A double click opens it for editing, a single click selects it for moving.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBlock oTextBlock = (TextBlock)sender;
                // bisTextRclick stays true until lbl_MouseUp clears it.
                bisTextRclick = true;
                // A double click pulls the note off the chart and reopens it in the shared edit
                // box; a commit adds the edited note to lstTexts, and a cancel puts it back.
                if (e.ClickCount >= 2 && e.LeftButton == MouseButtonState.Pressed)
                {
                    // Normally one entry wraps this label. SPText becomes the canvas of the chart
                    // named by that entry's ActualContol, and the label is taken off it; if no
                    // entry matches, SPText keeps whatever canvas it pointed to before.
                    IEnumerable<TextBlocks> objTextBlockPressed = lstTexts.Where(x => x.Label == oTextBlock);
                    TextBlocks textBlockComplete = null;
                    foreach (var item in objTextBlockPressed)
                    {
                        this.SPText = dicCanvasInfo[item.ActualContol].Canvas;
                        this.SPText.Children.Remove(item.Label);
                        textBlockComplete = item;
                    }
                    // The entry leaves lstTexts while it is edited: txtInsertText_PreviewKeyDown
                    // restores it on cancel, and DoUserTextEntered adds a new entry on commit.
                    if (textBlockComplete != null)
                    {
                        lstTexts.Remove(textBlockComplete);
                        _editedTextBlock = textBlockComplete;
                    }
                    if (!this.SPText.Children.Contains(txtInsertText))
                    {
                        this.SPText.Children.Add(txtInsertText);
                    }
                    txtInsertText.Focus();

                    // Text, Tag and font size are copied into the edit box, so the committed note
                    // keeps the old tag and size.
                    txtInsertText.Text = Convert.ToString(oTextBlock.Text, CultureInfo.InvariantCulture);
                    txtInsertText.Tag = oTextBlock.Tag;
                    txtInsertText.FontSize = oTextBlock.FontSize;

                    isTextBlockFocused = true;
                }
                else
                {
                    bIsTextMove = true;

                    // Selection is exclusive: any label tagged IsSelectedPattern goes back to the
                    // IsSelected string before the clicked one is tagged. The comparison uses
                    // ToString because the clicked label's Tag holds the enum value, while reset
                    // labels hold its string.
                    foreach (var item in lstTexts)
                    {
                        if (item.Label.Tag.ToString() == GraphProperty.IsSelectedPattern.ToString())
                        {
                            //Changes the color of the previously selected text block back
                            item.Label.Tag = GraphProperty.IsSelected.ToString();
                        }
                    }
                    //Marks the clicked text block as selected
                    oTextBlock.Tag = GraphProperty.IsSelectedPattern;
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Mouse up event for the raw text I have entered.This is useful in moving the raw text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only the flag set on mouse down is cleared here; bIsTextMove is left as it is.
                bisTextRclick = false;
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }


        /// <summary>
        /// This Mouse down event help us to select a symbol text and move it accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblSymbol_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                bIsMouseEntered = true;
                bIsSymbolsMove = true;

                // The same exclusive selection as for text notes, applied over lstSymbols only, so
                // a selected text note stays selected.
                foreach (var item in lstSymbols)
                {
                    if (item.Label.Tag.ToString() == GraphProperty.IsSelectedPattern.ToString())
                    {
                        //Changes the color of the previously selected symbol back
                        item.Label.Tag = GraphProperty.IsSelected.ToString();
                    }
                }
                //Marks the clicked symbol as selected
                (sender as TextBlock).Tag = GraphProperty.IsSelectedPattern;
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// This Mouse up event ends the move of a symbol text.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblSymbol_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Ends the move started in lblSymbol_MouseDown; bIsMouseEntered stays set.
                bIsSymbolsMove = false;
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }


        /// <summary>
        /// Cancels or commits the text being entered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtInsertText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Without a target canvas there is no edit box to act on, so keys are ignored.
                if (this.SPText == null)
                {
                    return;
                }
                lastAccessedGraphSP = (cCanvasInfo)(SPText.Tag);
                // A null argument takes the same cancel path as Escape or Delete. Cancelling
                // removes the edit box and, when an existing note was being edited, puts its label
                // back on the canvas and its entry back in lstTexts.
                if (e == null || (e.Key == Key.Escape || e.Key == Key.Delete))
                {
                    isTextBlockFocused = false;
                    this.SPText.Children.Remove(txtInsertText);
                    if (_editedTextBlock != null)
                    {
                        this.SPText.Children.Add(_editedTextBlock.Label);
                        lstTexts.Add(_editedTextBlock);
                        _editedTextBlock = null;
                    }
                    // Focus goes back to the host window, if there is one, so the edit box stops
                    // receiving keys.
                    if (Window.GetWindow(this) != null)
                    {
                        Window.GetWindow(this).Focus();
                    }
                    return;
                }
                // Only Return commits; other keys are not handled here and reach the edit box as
                // typed text.
                if (e.Key == Key.Return)
                {
                    DoUserTextEntered();
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }
        #endregion

        /// <summary>
        /// Adds the entered text to the chart.
        /// </summary>
        private void DoUserTextEntered()
        {
            try
            {
                lastAccessedGraphSP = (cCanvasInfo)(SPText.Tag);
                // _editedTextBlock is cleared first so that a later cancel cannot restore the old
                // note that this commit replaces.
                _editedTextBlock = null;
                _bIsAddText = isTextBlockFocused = false;
                double MaxValue = txtInsertText.FontSize;
                // Top comes from the edit box Tag, which lbl_MouseDown copied from the edited
                // label.
                int Top = GetPosition(txtInsertText.Tag);
                // The wrapper's FontSize field is set further down from the value
                // GetTranslatedPointYToParentCanvas returns for the edit box font size and this
                // chart.
                double HoldingCanvas = GetTranslatedPointYToParentCanvas(this, MaxValue, lastAccessedGraphSP);

                TextBlock tbTextBlock = new TextBlock();

                tbTextBlock.Foreground = System.Windows.Media.Brushes.Black;
                tbTextBlock.Text = txtInsertText.Text;
                tbTextBlock.FontSize = 12;
                // The resource tag and size 12 set here are replaced below by the edit box Tag and
                // font size once the label is on the canvas.
                tbTextBlock.Tag = Application.Current.Resources["Color_TextBlockUnSelectState"];

                tbTextBlock.MouseDown += new MouseButtonEventHandler(lbl_MouseDown);
                tbTextBlock.MouseUp += new MouseButtonEventHandler(lbl_MouseUp);

                TextBlocks tbTexts = new TextBlocks(tbTextBlock);
                // The chart ID links the note to its chart; lbl_MouseDown uses ActualContol to
                // find that chart's canvas again.
                tbTexts.ActualContol = lastAccessedGraphSP.ID;

                tbTexts.Top = Top;
                tbTexts.FontSize = (float)HoldingCanvas;

                tbTexts.Label.Name = lastAccessedGraphSP.ID;
                SPText.Children.Add(tbTexts.Label);
                tbTexts.Label.Tag = txtInsertText.Tag;
                tbTexts.Label.FontSize = txtInsertText.FontSize;
                AssignTopPosForHolder(tbTexts, Top);

                lstTexts.Add(tbTexts);

                // The edit box leaves the canvas last, after the new label is in place.
                SPText.Children.Remove(txtInsertText);
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Invokes MarketDepth
        /// </summary>
        public void InvokeMarketDepth()
        {
            try
            {
                // The event is raised only when a handler is attached. Exchange and scrip code
                // come from GetCtrlOverAddedCanvasInSP, which is called once for each argument,
                // and false is passed as the third argument.
                if (OnInvokeMarketDepth != null)
                {
                    OnInvokeMarketDepth(GetCtrlOverAddedCanvasInSP().Exchange, GetCtrlOverAddedCanvasInSP().ScripCode, false);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// To get the name of the chart
        /// </summary>
        /// <returns>
        /// Name of the chart
        /// </returns>
        string GetNameoftheChart()
        {
            try
            {
                // The result is ContainerName followed by a hyphen, so "Chart1" gives "Chart1-";
                // on an exception the result is the empty string.
                StringBuilder strChartName = new StringBuilder();
                strChartName = strChartName.Append(ContainerName).Append("-");
                return strChartName.ToString();
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); return string.Empty; }
        }
        /// <summary>
        /// To set the name of the stackpanel cards named toolname window.
        /// </summary>
        public void SetLoadGraphToolWndName()
        {
            try
            {
                // loadGraphToolWindowName is queued on the control's dispatcher at Normal
                // priority, so it runs later on the UI thread and this method returns before the
                // name is set.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(loadGraphToolWindowName));
            }
            catch (Exception ex) { GeneralEvents.Reference.ErrorEvent(System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }
    }
}
