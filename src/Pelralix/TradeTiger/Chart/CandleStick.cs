/*
 * Finds the user's selected candlestick patterns while a chart is drawn and outlines the candles
 * that make up each match. ApplyPattern is called once per candle. It pushes that candle's
 * geometry into a queue that keeps the latest three, then runs the Bullish or Bearish detector for
 * every key in dicSelectedPattern. Each match goes to DrawPattern. DrawPattern draws a dashed box
 * in the pattern's colour around the newest one, two or three queued candles, first repainting
 * those candles when the parent hides them. It also records the box in dicToolTip so the pattern
 * can be looked up by screen position.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
	public partial class CandleStick
	{
		/// <summary>
		/// Backing field of IsCandleStickSelected, also public; while it is false, ApplyPattern
		/// returns at once and changes nothing.
		/// </summary>
		public bool isCandleStickSelected;

		public System.Collections.Generic.Dictionary<Pattern, bool> dicPatternsResult = new System.Collections.Generic.Dictionary<Pattern, bool>();

		/// <summary>
		/// Patterns switched on, each with the colour of its dashed outline. ApplyPattern iterates
		/// the keys and DrawPattern reads the colour, so every pattern that gets drawn must be a
		/// key here.
		/// </summary>
		public System.Collections.Generic.Dictionary<Pattern, System.Drawing.Color> dicSelectedPattern = new System.Collections.Generic.Dictionary<Pattern, System.Drawing.Color>();

		public System.Collections.ArrayList listSelectedPatterns = new System.Collections.ArrayList();

		/// <summary>
		/// Screen box of each drawn pattern, mapped to that pattern. Keys are integer Rectangles,
		/// so adding the same box twice makes Add throw. DrawPattern's catch logs that exception
		/// after the outline has already been drawn.
		/// </summary>
		public System.Collections.Generic.Dictionary<System.Drawing.Rectangle, Pattern> dicToolTip = new System.Collections.Generic.Dictionary<System.Drawing.Rectangle, Pattern>();

		/// <summary>
		/// Geometry of the latest candles passed to ApplyPattern, oldest first; it holds at most
		/// three, which is all DrawPattern indexes.
		/// </summary>
		private System.Collections.Generic.Queue<CandleStickDC> candleQueue = null;

		private GraphContainer parent;

		public GraphContainer Parent
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}

		public bool IsCandleStickSelected
		{
			get
			{
				return isCandleStickSelected;
			}
			set
			{
				isCandleStickSelected = value;
			}
		}

		/// <summary>
		/// Only this constructor sets parent; DrawPattern reads Parent.IsCandleHide on every match,
		/// so with a null parent each match throws and is logged instead of drawn.
		/// </summary>
		public CandleStick(GraphContainer parent)
		{
			candleQueue = new System.Collections.Generic.Queue<CandleStickDC>(2);
			this.parent = parent;
		}

		public CandleStick()
		{
			candleQueue = new System.Collections.Generic.Queue<CandleStickDC>(2);
		}

		/// <summary>
		/// Must be called for each candle in drawing order with that candle's geometry, so the
		/// queue lines up with the record the detectors examine through indxOfCurrRecord and
		/// startRecord in dtTick. Several patterns can match one candle, and each draws its own
		/// outline.
		/// </summary>
		public void ApplyPattern(int indxOfCurrRecord, int startRecord, System.Collections.Generic.List<GraphDataItem> dtTick, CandleStickDC candleStickDC, System.Drawing.Graphics dc)
		{
			// Returning here also skips the enqueue, so candles passed while deselected never
			// reach the queue.
			if (!isCandleStickSelected)
			{
				return;
			}
			// Trace: counts go 0→1, 1→2 and 2→3 with no dequeue. From then on one entry is dropped
			// before each add, so the queue stays at three with the current candle last.
			if (candleQueue.Count > 2)
			{
				candleQueue.Dequeue();
			}
			candleQueue.Enqueue(candleStickDC);
			foreach (Pattern key in dicSelectedPattern.Keys)
			{
				// The plain Bearish and Bullish keys have no detector here and are skipped without
				// logging.
				if (key != Pattern.Bearish && key != Pattern.Bullish)
				{
					// Each handled case ends in continue, so only a key with no case reaches the
					// log line after the switch.
					switch (key)
					{
					case Pattern.BullishEngulfForTheDay:
						if (Bullish.EngulfForTheDay(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishEngulfForTheDay);
						}
						continue;
					case Pattern.BullishPiercingLineForTheDay:
						if (Bullish.PiercingLineForTheDay(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishPiercingLineForTheDay);
						}
						continue;
					case Pattern.BullishThreeInsideUp:
						if (Bullish.ThreeInsideUp(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishThreeInsideUp);
						}
						continue;
					case Pattern.BullishThreeOutSideUp:
						if (Bullish.ThreeOutSideUp(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishThreeOutSideUp);
						}
						continue;
					case Pattern.BullishHarami:
						if (Bullish.Harami(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishHarami);
						}
						continue;
					case Pattern.BullishThreeWhiteSoldiers:
						if (Bullish.ThreeWhiteSoldiers(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishThreeWhiteSoldiers);
						}
						continue;
					case Pattern.BullishAbandonedBaby:
						if (Bullish.AbandonedBaby(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishAbandonedBaby);
						}
						continue;
					case Pattern.BullishGapUp:
						if (Bullish.GapUp(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishGapUp);
						}
						continue;
					case Pattern.BullishDragonFlyDoji:
						if (Bullish.DragonFlyDoji(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishDragonFlyDoji);
						}
						continue;
					case Pattern.BullishGraveStoneDoji:
						if (Bullish.GraveStoneDoji(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishGraveStoneDoji);
						}
						continue;
					case Pattern.BullishMorningDojiStar:
						if (Bullish.MorningDojiStar(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishMorningDojiStar);
						}
						continue;
					case Pattern.BullishMorningStar:
						if (Bullish.MorningStar(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishMorningStar);
						}
						continue;
					case Pattern.BullishHammer:
						if (Bullish.Hammer(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BullishHammer);
						}
						continue;
					case Pattern.BearishEngulfForTheDay:
						if (Bearish.EngulfForTheDay(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishEngulfForTheDay);
						}
						continue;
					case Pattern.BearishDarkCloudCoverForTheDay:
						if (Bearish.DarkCloudCoverForTheDay(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishDarkCloudCoverForTheDay);
						}
						continue;
					case Pattern.BearishThreeInsidedown:
						if (Bearish.ThreeInsideDown(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishThreeInsidedown);
						}
						continue;
					case Pattern.BearishThreeOutsidedown:
						if (Bearish.ThreeOutSideDown(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishThreeOutsidedown);
						}
						continue;
					case Pattern.BearishHarami:
						if (Bearish.Harami(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishHarami);
						}
						continue;
					case Pattern.BearishThreeBlackcrows:
						if (Bearish.ThreeBlackCrows(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishThreeBlackcrows);
						}
						continue;
					case Pattern.BearishAbandonedBaby:
						if (Bearish.AbandonedBaby(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishAbandonedBaby);
						}
						continue;
					case Pattern.BearishGapDown:
						if (Bearish.GapDown(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishGapDown);
						}
						continue;
					case Pattern.BearishDragonFlyDoji:
						if (Bearish.DragonFlyDoji(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishDragonFlyDoji);
						}
						continue;
					case Pattern.BearishGraveStoneStar:
						if (Bearish.GraveStoneDoji(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishGraveStoneStar);
						}
						continue;
					case Pattern.BearishEveningDojiStar:
						if (Bearish.EveningDojiStar(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishEveningDojiStar);
						}
						continue;
					case Pattern.BearishEveningStar:
						if (Bearish.EveningStar(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishEveningStar);
						}
						continue;
					case Pattern.BearishHangingMan:
						if (Bearish.HangingMan(dtTick, indxOfCurrRecord, startRecord))
						{
							DrawPattern(dc, Pattern.BearishHangingMan);
						}
						continue;
					}
					// Records that a selected pattern had no detector in the switch above.
					GeneralEvents.Reference.WriteLog(this, "Candle Stick Pattern " + key.ToString());
				}
			}
		}

		/// <summary>
		/// The box covers as many candles as the pattern spans: array[2] (the current candle) for
		/// one-candle patterns, array[1] and array[2] for two, all three for three. While fewer
		/// than three candles are queued, array[2] is out of range and the catch logs the exception
		/// rather than drawing.
		/// </summary>
		private void DrawPattern(System.Drawing.Graphics g, Pattern e)
		{
			System.Drawing.Pen pen = null;
			try
			{
				CandleStickDC[] array = candleQueue.ToArray();
				// Throws KeyNotFoundException if e has no colour in dicSelectedPattern; the pen is
				// disposed in finally on every path.
				pen = new System.Drawing.Pen(dicSelectedPattern[e]);
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				// If the parent shows candles, they are already on screen and only the outline is
				// added. Otherwise the else branch paints each involved candle's body and wick
				// before outlining it.
				if (!Parent.IsCandleHide)
				{
					switch (e)
					{
					case Pattern.BullishDragonFlyDoji:
					case Pattern.BullishHammer:
					case Pattern.BearishDragonFlyDoji:
					case Pattern.BearishHangingMan:
						// Example: X=100, TickSpace=8, Width=6, Y1=40, Y2=80 gives a box at (98,
						// 35) sized 10 by 50. That is a quarter tick of margin on each side, plus
						// 5 above the wick top and 5 below its bottom.
						g.DrawRectangle(pen, array[2].X - array[2].TickSpace / 4f, array[2].Y1 - 5f, array[2].Width + array[2].TickSpace / 2f, array[2].Y2 - array[2].Y1 + 10f);
						// Same box as just drawn, truncated to integers, so hit tests against it
						// match the outline to within a pixel.
						dicToolTip.Add(new System.Drawing.Rectangle((int)(array[2].X - array[2].TickSpace / 4f), (int)(array[2].Y1 - 5f), (int)(array[2].Width + array[2].TickSpace / 2f), (int)(array[2].Y2 - array[2].Y1 + 10f)), e);
						break;
					case Pattern.BullishEngulfForTheDay:
					case Pattern.BullishPiercingLineForTheDay:
					case Pattern.BullishHarami:
					case Pattern.BullishGapUp:
					case Pattern.BullishGraveStoneDoji:
					case Pattern.BearishEngulfForTheDay:
					case Pattern.BearishDarkCloudCoverForTheDay:
					case Pattern.BearishHarami:
					case Pattern.BearishGapDown:
					case Pattern.BearishGraveStoneStar:
						// The box starts a quarter tick left of the older candle. Its width adds
						// both bodies plus one full tick space for the gap and margins. It runs
						// from the higher of the two wick tops to the lower of the two wick
						// bottoms, padded by 5 each way.
						g.DrawRectangle(pen, array[1].X - array[1].TickSpace / 4f, min(array[1].Y1, array[2].Y1) - 5f, array[1].Width + array[2].Width + array[2].TickSpace, max(array[1].Y2, array[2].Y2) - min(array[1].Y1, array[2].Y1) + 10f);
						dicToolTip.Add(new System.Drawing.Rectangle((int)(array[1].X - array[1].TickSpace / 4f), (int)min(array[1].Y1, array[2].Y1) - 5, (int)(array[1].Width + array[2].Width + array[2].TickSpace), (int)(max(array[1].Y2, array[2].Y2) - min(array[1].Y1, array[2].Y1)) + 10), e);
						break;
					case Pattern.BullishThreeInsideUp:
					case Pattern.BullishThreeOutSideUp:
					case Pattern.BullishThreeWhiteSoldiers:
					case Pattern.BullishAbandonedBaby:
					case Pattern.BullishMorningDojiStar:
					case Pattern.BullishMorningStar:
					case Pattern.BearishThreeInsidedown:
					case Pattern.BearishThreeOutsidedown:
					case Pattern.BearishThreeBlackcrows:
					case Pattern.BearishAbandonedBaby:
					case Pattern.BearishEveningDojiStar:
					case Pattern.BearishEveningStar:
						// Three-candle width is the three bodies plus one and a half tick spaces.
						// Height comes from the highest wick top and the lowest wick bottom of the
						// three.
						g.DrawRectangle(pen, array[0].X - array[0].TickSpace / 4f, min(array[0].Y1, array[1].Y1, array[2].Y1) - 5f, array[0].Width + array[1].Width + array[2].Width + array[2].TickSpace + array[2].TickSpace / 2f, max(array[0].Y2, array[1].Y2, array[2].Y2) - min(array[0].Y1, array[1].Y1, array[2].Y1) + 10f);
						dicToolTip.Add(new System.Drawing.Rectangle((int)(array[0].X - array[0].TickSpace / 4f), (int)min(array[0].Y1, array[1].Y1, array[2].Y1) - 5, (int)(array[0].Width + array[1].Width + array[2].Width + array[2].TickSpace + array[2].TickSpace / 2f), (int)(max(array[0].Y2, array[1].Y2, array[2].Y2) - min(array[0].Y1, array[1].Y1, array[2].Y1)) + 10), e);
						break;
					default:
						GeneralEvents.Reference.WriteLog(this, "Candle Stick Pattern " + e.ToString());
						break;
					}
				}
				else
				{
					switch (e)
					{
					case Pattern.BullishDragonFlyDoji:
					case Pattern.BullishHammer:
					case Pattern.BearishDragonFlyDoji:
					case Pattern.BearishHangingMan:
						// Fills the body with the candle pen's brush, then draws the wick line
						// over it so the wick stays visible.
						g.FillRectangle(array[2].Pen.Brush, array[2].X, array[2].Y, array[2].Width, array[2].Height);
						g.DrawLine(array[2].Pen, array[2].X1, array[2].Y1, array[2].X2, array[2].Y2);
						g.DrawRectangle(pen, array[2].X - array[2].TickSpace / 4f, array[2].Y1 - 5f, array[2].Width + array[2].TickSpace / 2f, array[2].Y2 - array[2].Y1 + 10f);
						dicToolTip.Add(new System.Drawing.Rectangle((int)(array[2].X - array[2].TickSpace / 4f), (int)(array[2].Y1 - 5f), (int)(array[2].Width + array[2].TickSpace / 2f), (int)(array[2].Y2 - array[2].Y1 + 10f)), e);
						break;
					case Pattern.BullishEngulfForTheDay:
					case Pattern.BullishPiercingLineForTheDay:
					case Pattern.BullishHarami:
					case Pattern.BullishGapUp:
					case Pattern.BullishGraveStoneDoji:
					case Pattern.BearishEngulfForTheDay:
					case Pattern.BearishDarkCloudCoverForTheDay:
					case Pattern.BearishHarami:
					case Pattern.BearishGapDown:
					case Pattern.BearishGraveStoneStar:
						g.FillRectangle(array[2].Pen.Brush, array[2].X, array[2].Y, array[2].Width, array[2].Height);
						g.FillRectangle(array[1].Pen.Brush, array[1].X, array[1].Y, array[1].Width, array[1].Height);
						g.DrawLine(array[2].Pen, array[2].X1, array[2].Y1, array[2].X2, array[2].Y2);
						g.DrawLine(array[1].Pen, array[1].X1, array[1].Y1, array[1].X2, array[1].Y2);
						g.DrawRectangle(pen, array[1].X - array[1].TickSpace / 4f, min(array[1].Y1, array[2].Y1) - 5f, array[1].Width + array[2].Width + array[2].TickSpace, max(array[1].Y2, array[2].Y2) - min(array[1].Y1, array[2].Y1) + 10f);
						dicToolTip.Add(new System.Drawing.Rectangle((int)(array[1].X - array[1].TickSpace / 4f), (int)min(array[1].Y1, array[2].Y1) - 5, (int)(array[1].Width + array[2].Width + array[2].TickSpace), (int)(max(array[1].Y2, array[2].Y2) - min(array[1].Y1, array[2].Y1)) + 10), e);
						break;
					case Pattern.BullishThreeInsideUp:
					case Pattern.BullishThreeOutSideUp:
					case Pattern.BullishThreeWhiteSoldiers:
					case Pattern.BullishAbandonedBaby:
					case Pattern.BullishMorningDojiStar:
					case Pattern.BullishMorningStar:
					case Pattern.BearishThreeInsidedown:
					case Pattern.BearishThreeOutsidedown:
					case Pattern.BearishThreeBlackcrows:
					case Pattern.BearishAbandonedBaby:
					case Pattern.BearishEveningDojiStar:
					case Pattern.BearishEveningStar:
						g.FillRectangle(array[2].Pen.Brush, array[2].X, array[2].Y, array[2].Width, array[2].Height);
						g.FillRectangle(array[1].Pen.Brush, array[1].X, array[1].Y, array[1].Width, array[1].Height);
						g.FillRectangle(array[0].Pen.Brush, array[0].X, array[0].Y, array[0].Width, array[0].Height);
						g.DrawLine(array[2].Pen, array[2].X1, array[2].Y1, array[2].X2, array[2].Y2);
						g.DrawLine(array[1].Pen, array[1].X1, array[1].Y1, array[1].X2, array[1].Y2);
						g.DrawLine(array[0].Pen, array[0].X1, array[0].Y1, array[0].X2, array[0].Y2);
						// Same outline as the three-candle branch above, drawn after all three
						// candles have been repainted so it sits on top.
						g.DrawRectangle(pen, array[0].X - array[0].TickSpace / 4f, min(array[0].Y1, array[1].Y1, array[2].Y1) - 5f, array[0].Width + array[1].Width + array[2].Width + array[2].TickSpace + array[2].TickSpace / 2f, max(array[0].Y2, array[1].Y2, array[2].Y2) - min(array[0].Y1, array[1].Y1, array[2].Y1) + 10f);
						dicToolTip.Add(new System.Drawing.Rectangle((int)(array[0].X - array[0].TickSpace / 4f), (int)min(array[0].Y1, array[1].Y1, array[2].Y1) - 5, (int)(array[0].Width + array[1].Width + array[2].Width + array[2].TickSpace + array[2].TickSpace / 2f), (int)(max(array[0].Y2, array[1].Y2, array[2].Y2) - min(array[0].Y1, array[1].Y1, array[2].Y1)) + 10), e);
						break;
					default:
						GeneralEvents.Reference.WriteLog(this, "Candle Stick Pattern " + e.ToString());
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// Catches every failure in drawing or in recording the tooltip box, so one bad
				// pattern never stops ApplyPattern's loop over the rest.
				GeneralEvents.Reference.WriteErrorLog(this, "Exception in CandleStick, ExpStr" + ex.ToString() + ", StackTrace:" + ex.StackTrace);
			}
			finally
			{
				if (pen != null)
				{
					pen.Dispose();
				}
			}
		}

		/// <summary>
		/// Trace max(1, 3, 2): 1 is not above 3, and 2 is not above 3, so 3 is returned. max(3, 1,
		/// 2) returns 3 from the first branch.
		/// </summary>
		private static float max(float firstCandle, float secondCandle, float thirdCandle)
		{
			if (firstCandle > secondCandle)
			{
				if (firstCandle > thirdCandle)
				{
					return firstCandle;
				}
			}
			if (thirdCandle > secondCandle)
			{
				return thirdCandle;
			}
			return secondCandle;
		}

		/// <summary>
		/// On a tie the second argument is returned, which has the same value.
		/// </summary>
		private static float max(float firstCandle, float secondCandle)
		{
			if (firstCandle > secondCandle)
			{
				return firstCandle;
			}
			return secondCandle;
		}

		/// <summary>
		/// Mirrors max with the comparisons reversed; min(5, 2, 4) fails the first test, 4 is not
		/// below 2, so 2 is returned.
		/// </summary>
		private static float min(float firstCandle, float secondCandle, float thirdCandle)
		{
			if (firstCandle < secondCandle)
			{
				if (firstCandle < thirdCandle)
				{
					return firstCandle;
				}
			}
			if (thirdCandle < secondCandle)
			{
				return thirdCandle;
			}
			return secondCandle;
		}

		private static float min(float firstCandle, float secondCandle)
		{
			if (firstCandle < secondCandle)
			{
				return firstCandle;
			}
			return secondCandle;
		}
	}
}
