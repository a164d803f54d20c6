/*
 * Paints one note panel onto the given Graphics, either as a stacked layout when the parent
 * control is more than 500 pixels tall or as a compact strip otherwise. Colors come from
 * Translator, and the note's ClosedNote and NoteStatus values choose between them. Each branch
 * draws a small boxed marker, then builds one text string from the note's fields and draws it into
 * a rectangle to the right of that marker. The class fields firstStrY and lastStrY receive the
 * vertical extent of that text, and the compact branch also writes PointOf counters and
 * Line1/Line2 back onto the note. Both branches finish with an up and a down triangle, each with
 * an icon, at the container's right edge; exceptions are logged and not rethrown.
 */
using System;
using System.Drawing;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Drawing Note
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="name"></param>
        /// <param name="noteObj"></param>
        public void AdvanceIndicatorChart(Graphics dc, string name, Note noteObj)
        {
            // rec holds the text bounds and recStrR is reused for both 10 by 10 icon boxes.
            Rectangle rec;
            Rectangle recStrR;

            // Every GDI object starts as null outside the try so the finally block disposes only
            // the ones created before any exception.
            Font myFont = null;
            SolidBrush solidBrush = null;
            SolidBrush sbBackColor = null;
            SolidBrush mySolidBrush_White = null;
            Pen NoteBoartborderPen = null;
            SolidBrush mySolidBrushTickAddedTimeColor = null;
            SolidBrush mySolidBrushSpecialTimeColor = null;

            try
            {
                // solidBrush paints the marker text inside the boxed marker, separate from the
                // note text brush.
                solidBrush = new SolidBrush(Translator.GetAxisToolColor());
                SetFont(dc);
                myFont = new Font(Translator.GetNoteFontStyle(), Translator.GetNoteFontSize(), Translator.GetNoteFontWeight());
                sbBackColor = new SolidBrush(Translator.GetNoteTextBackColor());

                mySolidBrushTickAddedTimeColor = new SolidBrush(Translator.GetNoteTickAddedColor());
                mySolidBrushSpecialTimeColor = new SolidBrush(Translator.GetNoteSpecialTimeColor());
                // The marker fill brush is created with the special-time color, and the ClosedNote
                // test below then sets its final color.
                mySolidBrush_White = new SolidBrush(Translator.GetNoteSpecialTimeColor());

                // When ClosedNote equals NOTECLOSE the marker keeps the special-time color; any
                // other value gives it the button-high color.
                if (noteObj.ClosedNote == Constants.NOTECLOSE)
                {
                    mySolidBrush_White.Color = Translator.GetNoteSpecialTimeColor();
                }
                else
                {
                    mySolidBrush_White.Color = Translator.GetButtonHighColor();
                }
                // sbBackColor colors the note text, the border pen and both triangles, so this
                // single NoteStatus test sets all three: NOTENEW gives the special-time color and
                // any other status gives the tick-added color.
                if (noteObj.NoteStatus == Constants.NOTENEW)
                {
                    sbBackColor.Color = mySolidBrushSpecialTimeColor.Color;
                }
                else
                {
                    sbBackColor.Color = mySolidBrushTickAddedTimeColor.Color;
                }
                // recStrY is the left edge of the text rectangle in the tall layout; it stays 0
                // unless the first row fits.
                float recStrY = 0;
                // The pen is built after the status choice so the marker border matches the note
                // text color.
                NoteBoartborderPen = new Pen(sbBackColor.Color);

                // Parent height picks the layout: 501 pixels or more gives the stacked rows, 500
                // or less gives the compact strip.
                if (parent.Height > 500)
                {
                    // szdate sizes the marker box from ClosedNote, while szContent's height
                    // positions the marker text.
                    SizeF szdate = dc.MeasureString(noteObj.ClosedNote, myFont);
                    string content = noteObj.DateColData + Constants.TwoSpace;
                    SizeF szContent = dc.MeasureString(content, myFont);

                    //Date column
                    if (StartYValue >= ContainerRect.Top && ContainerRect.Bottom - (StartYValue + 18) > 6)
                    {
                        // The marker follows StartYValue only when StartYValue is at or below the
                        // container top and more than 6 pixels remain below StartYValue + 18. For
                        // example, Top 0, Bottom 100, StartYValue 70 gives 100 - 88 = 12 and draws
                        // here; StartYValue 80 gives 2 and takes the else branch.
                        dc.FillRectangle(
                            mySolidBrush_White,
                            new Rectangle(
                                0,
                                (int)(StartYValue + szdate.Height + 2f),
                                (int)szdate.Width + 2,
                                (int)szdate.Height + 1));

                        dc.DrawRectangle(NoteBoartborderPen,
                                             new Rectangle(0,
                                                           (int)(StartYValue + szdate.Height + 2f),
                                                           (int)szdate.Width + 2,
                                                           (int)szdate.Height + 1));

                        // The text starts 2 pixels in from the left, and its Y uses one text
                        // height plus 3, against the box's plus 2.
                        dc.DrawString(
                            noteObj.ClosedNote,
                            myFont,
                            solidBrush,
                            2f, (int)(StartYValue + szContent.Height + 3f));
                    }
                    else
                    {
                        // The fallback pins the marker one text height below ContainerRect.Top, so
                        // it stays inside the container when StartYValue is above the top or too
                        // close to the bottom.
                        dc.FillRectangle(
                            mySolidBrush_White,
                            new Rectangle(
                                0,
                                (int)(ContainerRect.Top + szdate.Height + 2f),
                                (int)szdate.Width + 2,
                                (int)szdate.Height + 1));

                        dc.DrawRectangle(NoteBoartborderPen,
                                         new Rectangle(0,
                                                       (int)(ContainerRect.Top + szdate.Height + 2f),
                                                       (int)szdate.Width + 2,
                                                       (int)szdate.Height + 1));
                        dc.DrawString(
                                noteObj.ClosedNote,
                                myFont,
                                solidBrush,
                                2f,
                                (int)(ContainerRect.Top + szContent.Height + 3f));
                    }

                    //Drawing 1st row (price data row)
                    if (StartYValue + 36 >= ContainerRect.Top)
                    {
                        // Rows are gated at 36, 54 and 72 pixels below StartYValue, and each needs
                        // more than 6 pixels left before Bottom. With Bottom 200 and StartYValue
                        // 150, row one passes (200 - 186 = 14), while rows two and three fail (-4
                        // and -22).
                        if (ContainerRect.Bottom - (StartYValue + 36) > 6)
                        {
                            // content is reset here, dropping the date string from above; if this
                            // row is skipped, content still starts with DateColData and two
                            // spaces, and later rows append to that.
                            content = Constants.HighPrice;
                            szContent = dc.MeasureString(content, myFont);
                            // The padded width of HighPrice becomes recStrY, the text rectangle's
                            // left edge, which leaves room for the marker at the left.
                            szContent.Width += Constants.FIFTY;

                            // This firstStrY value is replaced after the text is drawn.
                            firstStrY = StartYValue + szContent.Height * 2;
                            recStrY = szContent.Width;
                            content += noteObj.DateColData;
                            szContent = dc.MeasureString(content, myFont);
                            content += Constants.TwoSpace + noteObj.ClosePrice + Constants.TwoSpace;
                            szContent = dc.MeasureString(content, myFont);
                            content += noteObj.OpenPrice + Constants.TwoSpace;
                            szContent = dc.MeasureString(content, myFont);
                            content += Constants.TempStr5;
                            szContent = dc.MeasureString(content, myFont);
                            content += noteObj.PriceColData + Constants.HighPrice;
                        }
                    }

                    //Drawing 2nd row
                    if (StartYValue + 54 >= ContainerRect.Top)
                    {
                        if (ContainerRect.Bottom - (StartYValue + 54) > 6)
                        {
                            // The second row appends to whatever content already holds, so
                            // skipping row one changes what this row follows.
                            content += noteObj.SymbolColData + Constants.TwoSpace;
                            szContent = dc.MeasureString(content, myFont);
                            content += Constants.TempStr6;
                            szContent = dc.MeasureString(content, myFont);
                            content += noteObj.TargetColData + Constants.TwoSpace;
                            szContent = dc.MeasureString(content, myFont);

                            // This is the same NOTENEW test that chose the text color, so new
                            // notes get both the special color and the SpecialDay label.
                            if (noteObj.NoteStatus == Constants.NOTENEW)
                            {
                                content += Constants.SpecialDay;
                            }
                            else
                            {
                                content += Constants.NormalDay;
                            }

                            string tickAdded = string.Empty;
                            szContent = dc.MeasureString(content, myFont);
                            // The tick text has three cases: TickAdded equal to NOANY gives just
                            // tradeNoti; TickAdded different from tradeNoti and not NOANY gives
                            // tradeNoti, then tickAddMsg, then TickAdded; TickAdded equal to
                            // tradeNoti gives an empty string.
                            if (noteObj.tradeNoti != noteObj.TickAdded && noteObj.TickAdded != Constants.NOANY)
                            {
                                tickAdded = noteObj.tradeNoti.ToString() + Constants.tickAddMsg + noteObj.TickAdded.ToString();
                            }
                            else if (noteObj.TickAdded == Constants.NOANY)
                            {
                                tickAdded = noteObj.tradeNoti.ToString();
                            }

                            content += tickAdded + Constants.TwoSpace;
                            szContent = dc.MeasureString(content, myFont);
                            content += Constants.OpenTime;
                            szContent = dc.MeasureString(content, myFont);
                            content += noteObj.OpenTime + Constants.TwoSpace;
                            szContent = dc.MeasureString(content, myFont);
                            content += Constants.CloseTime;
                            szContent = dc.MeasureString(content, myFont);
                            content += noteObj.CloseTime + Constants.TwoSpace;
                            szContent = dc.MeasureString(content, myFont);
                            content += Constants.TempStr7;
                            szContent = dc.MeasureString(content, myFont);
                            content += noteObj.ExpiryColData + Constants.HighPrice;
                        }
                    }

                    //Drawing 3rd row
                    if (StartYValue + 72 >= ContainerRect.Top)
                    {
                        if (ContainerRect.Bottom - (StartYValue + 72) > 6)
                        {
                            // The third row adds the free-form NoteContent at the end of the
                            // string; the lastStrY set here is replaced after drawing.
                            szContent = dc.MeasureString(content, myFont);
                            content += noteObj.NoteContent;
                            lastStrY = StartYValue + szContent.Height * 4;
                        }
                    }

                    // The rectangle runs from recStrY to the container width and spans the full
                    // container height; DrawString wraps the text inside that width.
                    rec = new Rectangle((int)recStrY, (int)StartYValue, (int)(ContainerRect.Width - recStrY), ContainerRect.Height);

                    dc.DrawString(content, myFont, sbBackColor, rec);
                    // Final extents: the top is StartYValue and the bottom adds MeasureString's
                    // height for the whole string, measured with no width limit, so only explicit
                    // line breaks add to that height.
                    firstStrY = StartYValue;
                    szContent = dc.MeasureString(content, myFont);
                    lastStrY = StartYValue + szContent.Height;

                    // Up triangle at the right edge: the apex x is the integer midpoint of Width -
                    // 3 and Width - 10 (Width 300 gives 587 / 2 = 293) at Top + 5, and the base is
                    // at Top + 12.
                    dc.FillPolygon(sbBackColor, new Point[]
                       {
                         new Point((ContainerRect.Width - 3 + (ContainerRect.Width - 10)) / 2, ContainerRect.Top + 5),
                         new Point(ContainerRect.Width - 10, ContainerRect.Top + 12),
                         new Point(ContainerRect.Width - 3, ContainerRect.Top + 12)
                       }
                    );
                    // The icon box is 10 by 10, starting 12 pixels left of the container width and
                    // 4 below the top, which covers the triangle.
                    recStrR = new Rectangle(ContainerRect.Width - 12, ContainerRect.Top + 4, 10, 10);
                    DrawNoteIcon(recStrR);

                    // This is the mirror image at the bottom: the apex is at Bottom - 5 and the
                    // base at Bottom - 12, so the triangle points down.
                    dc.FillPolygon(sbBackColor, new Point[]
                      {
                        new Point((ContainerRect.Width - 3 + (ContainerRect.Width - 10)) / 2, ContainerRect.Bottom - 5),
                        new Point(ContainerRect.Width - 10, ContainerRect.Bottom - 12),
                        new Point(ContainerRect.Width - 3, ContainerRect.Bottom - 12)
                      }
                    );
                    recStrR = new Rectangle(ContainerRect.Width - 12, ContainerRect.Bottom - 13, 10, 10);
                    DrawNoteBottomIcon(recStrR);
                }
                else
                {
                    // Drawing a simple rectangle
                    SizeF sizeByColordata = dc.MeasureString(noteObj.ClosedNote.Substring(0, 1), myFont);
                    // sizeByColordata, measured just above from the first character of ClosedNote,
                    // sizes the compact marker; an empty ClosedNote makes that Substring throw
                    // ArgumentOutOfRangeException, the first catch logs it, and nothing more of
                    // the panel is drawn.
                    string strByColordata = string.Empty;
                    // szTemp for the empty string gives the marker's x when the first row does not
                    // fit.
                    SizeF szTemp = dc.MeasureString(strByColordata, myFont);
                    // The counters reset on every call: PointOfColorData is fixed at 4,
                    // PointOfPriceData ends at 0 or 1, and PointOfDateTimeData ends at 0, 1 or 2,
                    // depending on which rows fit.
                    noteObj.PointOfColorData = 4;
                    noteObj.PointOfPriceData = 0;
                    noteObj.PointOfDateTimeData = 0;
                    // If neither row fits, both extents read 0.
                    lastStrY = 0;
                    firstStrY = 0;
                    float nextX = 0;

                    // The first row needs the whole 18-pixel row inside the container, which is
                    // stricter than the 6-pixel margin test used for the second row.
                    if (StartYValue >= ContainerRect.Top && StartYValue + 18 <= ContainerRect.Bottom)
                    {
                        // strByColordata is empty here, so the marker's x is the empty-string
                        // width plus FIFTY.
                        strByColordata = strByColordata ?? string.Empty;
                        szTemp = dc.MeasureString(strByColordata, myFont);
                        szTemp.Width = szTemp.Width + Constants.FIFTY;
                        dc.FillRectangle(mySolidBrush_White, new Rectangle((int)szTemp.Width, (int)(StartYValue + 2f),
                                                       (int)sizeByColordata.Width + 2,
                                                       (int)sizeByColordata.Height + 1));
                        dc.DrawRectangle(NoteBoartborderPen,
                                         new Rectangle((int)szTemp.Width, (int)(StartYValue + 2f),
                                                       (int)sizeByColordata.Width + 2,
                                                       (int)sizeByColordata.Height + 1));
                        // Compact mode draws only the first character of ClosedNote inside the
                        // marker.
                        dc.DrawString(noteObj.ClosedNote.Substring(0, 1), myFont, solidBrush,
                                      (int)szTemp.Width, (int)(StartYValue + 3f));

                        // firstStrY is the container top unless the second row draws, which sets
                        // it to StartYValue.
                        firstStrY = ContainerRect.Top;
                        // nextX, the text's left edge, is the marker's x plus FOURTEEN.
                        szTemp.Width = szTemp.Width + Constants.FOURTEEN;
                        nextX = szTemp.Width;

                        // First-row pieces only accumulate here; nothing is drawn until the
                        // second-row block, so this text appears only when that block's condition
                        // also holds.
                        strByColordata = strByColordata + noteObj.TimeColData + Constants.TwoSpace;
                        szTemp = dc.MeasureString(strByColordata, myFont);
                        szTemp.Width = szTemp.Width + Constants.FOURTEEN;

                        // At most the first 4 characters of OpenPrice are shown.
                        // Shorter prices are shown whole.
                        strByColordata = strByColordata + noteObj.OpenPrice.Substring(0, Math.Min(4, noteObj.OpenPrice.Length)) + Constants.TwoSpace;
                        szTemp = dc.MeasureString(strByColordata, myFont);
                        szTemp.Width = szTemp.Width + Constants.FOURTEEN;

                        strByColordata = strByColordata + Constants.TempStr1;
                        szTemp = dc.MeasureString(strByColordata, myFont);
                        szTemp.Width = szTemp.Width + Constants.FOURTEEN;

                        // string.Concat joins five parts: the text so far, PriceColData, two
                        // spaces, TargetColData and HighPrice.
                        strByColordata = string.Concat(new string[] { strByColordata, noteObj.PriceColData, Constants.TwoSpace, noteObj.TargetColData, Constants.HighPrice });
                        szTemp = dc.MeasureString(strByColordata, myFont);
                        szTemp.Width = szTemp.Width + Constants.FOURTEEN;

                        // Drawing the first row counts once toward both the date-time and the
                        // price counters.
                        noteObj.PointOfDateTimeData++;
                        noteObj.PointOfPriceData++;
                    }
                    else
                    {
                        // The fallback draws an empty marker box at the empty-string width, 2
                        // pixels below the container top, and puts no character in it.
                        dc.FillRectangle(mySolidBrush_White, new Rectangle((int)szTemp.Width, ContainerRect.Top + 2,
                                                       (int)sizeByColordata.Width + 2,
                                                       (int)sizeByColordata.Height + 1));
                        dc.DrawRectangle(NoteBoartborderPen,
                                         new Rectangle((int)szTemp.Width, ContainerRect.Top + 2,
                                                       (int)sizeByColordata.Width + 2,
                                                       (int)sizeByColordata.Height + 1));
                        szTemp.Width = szTemp.Width + Constants.FOURTEEN;
                        nextX = szTemp.Width;
                    }

                    // The second row uses the same bounds test as the tall layout's rows, 18
                    // pixels below StartYValue.
                    if (StartYValue + 18 >= ContainerRect.Top && ContainerRect.Bottom - (StartYValue + 18) > 6)
                    {
                        string tickAdded = string.Empty;
                        // This uses the same three-case tick text as the tall layout.
                        if (noteObj.tradeNoti != noteObj.TickAdded && noteObj.TickAdded != Constants.NOANY)
                        {
                            tickAdded = noteObj.tradeNoti.ToString() + Constants.tickAddMsg + noteObj.TickAdded.ToString();
                        }
                        else if (noteObj.TickAdded == Constants.NOANY)
                        {
                            tickAdded = noteObj.tradeNoti.ToString();
                        }

                        // NOTENEW appends SpecialDay and any other status appends NormalDay,
                        // matching the text color chosen earlier.
                        if (noteObj.NoteStatus == Constants.NOTENEW)
                        {
                            strByColordata = strByColordata + Constants.SpecialDay;
                        }
                        else
                        {
                            strByColordata = strByColordata + Constants.NormalDay;
                        }
                        szTemp = dc.MeasureString(strByColordata, myFont);

                        strByColordata = strByColordata + tickAdded + Constants.TwoSpace;
                        szTemp = dc.MeasureString(strByColordata, myFont);

                        strByColordata = strByColordata + Constants.TempStr2;
                        szTemp = dc.MeasureString(strByColordata, myFont);

                        strByColordata = strByColordata + noteObj.OpenTime + Constants.TwoSpace;
                        szTemp = dc.MeasureString(strByColordata, myFont);

                        strByColordata = strByColordata + Constants.TempStr3;
                        szTemp = dc.MeasureString(strByColordata, myFont);

                        strByColordata = strByColordata + noteObj.CloseTime + Constants.TwoSpace;
                        szTemp = dc.MeasureString(strByColordata, myFont);

                        strByColordata = strByColordata + Constants.TempStr4;
                        strByColordata = strByColordata + noteObj.ExpiryColData;
                        // This lastStrY is provisional; it is recomputed below from the measured
                        // full string.
                        lastStrY = StartYValue + szTemp.Height;

                        // The text rectangle starts at nextX and spans the rest of the container
                        // width and its full height, so DrawString wraps inside it.
                        rec = new Rectangle((int)nextX, (int)StartYValue, (int)(ContainerRect.Width - nextX),
                                            ContainerRect.Height);
                        dc.DrawString(strByColordata, myFont, sbBackColor, rec);

                        firstStrY = StartYValue;
                        szTemp = dc.MeasureString(strByColordata, myFont);
                        // The second row adds one more date-time count, which brings the counter
                        // to 2 when both rows were drawn.
                        noteObj.PointOfDateTimeData++;
                        lastStrY = StartYValue + szTemp.Height;
                    }

                    // Line1 is always 18 pixels below the container top. Line2 adds the last
                    // measured szTemp height, which is the empty-string height when neither row
                    // was drawn.
                    noteObj.Line1 = ContainerRect.Top + 18;
                    noteObj.Line2 = ContainerRect.Top + szTemp.Height;

                    // These are the same right-edge triangles and icons as in the tall layout,
                    // drawn whichever rows were shown.
                    dc.FillPolygon(sbBackColor, new Point[]
                                                                    {
                                                                      new Point((ContainerRect.Width - 3 + (ContainerRect.Width - 10)) / 2, ContainerRect.Top + 5),
                                                                      new Point(ContainerRect.Width - 10, ContainerRect.Top + 12),
                                                                      new Point(ContainerRect.Width - 3, ContainerRect.Top + 12)
                                                                    }
                                                          );
                    recStrR = new Rectangle(ContainerRect.Width - 12, ContainerRect.Top + 4, 10, 10);
                    DrawNoteIcon(recStrR);

                    dc.FillPolygon(sbBackColor, new Point[]
                                                                    {
                                                                      new Point((ContainerRect.Width - 3 + (ContainerRect.Width - 10)) / 2, ContainerRect.Bottom - 5),
                                                                      new Point(ContainerRect.Width - 10, ContainerRect.Bottom - 12),
                                                                      new Point(ContainerRect.Width - 3, ContainerRect.Bottom - 12)
                                                                    }
                                                          );
                    recStrR = new Rectangle(ContainerRect.Width - 12, ContainerRect.Bottom - 13, 10, 10);
                    DrawNoteBottomIcon(recStrR);

                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // All three handlers log the same message: the exception text, a separator, the
                // panel name and the stack trace. Nothing is rethrown, so whatever was drawn
                // before the failure stays on the Graphics.
                SystemLogs.LogWarningMessage(GeneralEvents.Reference, this, ex.Message + Constants.TempSpace + name + ex.StackTrace);
            }
            catch (InvalidOperationException ex)
            {
                SystemLogs.LogWarningMessage(GeneralEvents.Reference, this, ex.Message + Constants.TempSpace + name + ex.StackTrace);
            }
            catch (Exception ex)
            {
                SystemLogs.LogWarningMessage(GeneralEvents.Reference, this, ex.Message + Constants.TempSpace + name + ex.StackTrace);
            }
            finally
            {
                // Each GDI object created above is disposed here, and the null checks skip any
                // that an early exception kept from being created.
                if (myFont != null) { myFont.Dispose(); }
                if (solidBrush != null) solidBrush.Dispose();
                if (mySolidBrush_White != null) mySolidBrush_White.Dispose();
                if (sbBackColor != null) sbBackColor.Dispose();
                if (NoteBoartborderPen != null) NoteBoartborderPen.Dispose();
                if (mySolidBrushTickAddedTimeColor != null) mySolidBrushTickAddedTimeColor.Dispose();
                if (mySolidBrushSpecialTimeColor != null) mySolidBrushSpecialTimeColor.Dispose();
            }
        }
    }
}
