/*
 * Decides whether a pointer location hits a drawn rectangle tool or a Fibonacci time tool on the
 * chart. Each test gets a tag for the drawing from nut and stops with false unless
 * graphInstContainer holds that tag. It then turns the drawing's bar indexes and values into
 * screen coordinates. Finally it passes segments built from those coordinates, and where needed
 * from the chart panel's bounds, to a segment test, returning true on the first match. Any
 * exception is reported through GeneralEvents.Reference.SendExceptionInfo and turns into a miss
 * (false) rather than escaping to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Returns true when the location lies on one of the sides of the box spanned by the
		/// drawing's start and end points. The work splits first on x1 &lt; x2, then on y1 &lt; y2,
		/// giving four orientation branches. In each branch, when both points are accepted against
		/// rect, all four full sides are tested. Otherwise only the side segments that fit the
		/// point placement are tested, some of them ending on a rect bound instead of a corner. The
		/// branches are tried in order, and a branch that neither hits nor returns falls through to
		/// the final false.
		/// </summary>
		private bool hitDetectionRectangleTool(RectangleBox rectangleBox, System.Drawing.Point location)
		{
			System.Drawing.Rectangle rect = default(System.Drawing.Rectangle);
			try
			{
				// A null or empty tag means the drawing has no chart instance to measure against,
				// so it counts as a miss.
				string tag = nut(rectangleBox);
				if (string.IsNullOrEmpty(tag))
				{
					return false;
				}
				if (tag != null)
				{
					// The tag is the key into graphInstContainer; without an entry there are no
					// panel bounds to build rect from.
					if (!this.graphInstContainer.ContainsKey(tag))
					{
						return false;
					}
					GraphDesigner graphDesigner = this.graphInstContainer[tag];
					// Uses the smaller of the two indexes, so the exit below works whichever way
					// the box was drawn. For example, startIndex 10 and endIndex 4 give firstIndex
					// 4.
					int firstIndex = rectangleBox.startIndex <= rectangleBox.endIndex ? rectangleBox.startIndex : rectangleBox.endIndex;
					float firstX = this.GetXFromINDEX(firstIndex);
					// Early exit: a pointer left of the x for the earliest bar can't touch any
					// side, so the coordinate work below is skipped.
					if (location.X < firstX)
					{
						return false;
					}
					// (x1, y1) comes from the start index and value and (x2, y2) from the end
					// ones. All later segments are built from these four floats, truncated to int
					// by the casts.
					float x1 = this.GetXFromINDEX(rectangleBox.startIndex);
					float y1 = this.GetYFromVAL(rectangleBox.startValue, tag);
					float x2 = this.GetXFromINDEX(rectangleBox.endIndex);
					float y2 = this.GetYFromVAL(rectangleBox.endValue, tag);
					// rect is built from the panel's four bounds and is the area that the corners
					// are checked against and the sides are clipped to.
					rect = new System.Drawing.Rectangle((int)graphDesigner.ChartPanelLeft, (int)graphDesigner.ChartPanelTop, (int)graphDesigner.ChartPanelRight, (int)graphDesigner.ChartPanelBottom);
					// When x1 equals x2 this test fails, so the drawing is handled by the x1 >= x2
					// branches below.
					if (x1 < x2)
					{
						if (y1 < y2)
						{
							// Both corners accepted: the four sides are tested in the order first
							// horizontal at y1, vertical at x1, horizontal at y2, and vertical at
							// x2. The last test's result is returned directly.
							if (this.IsEnteredPoint(rect, x1, y1))
							{
								if (this.IsEnteredPoint(rect, x2, y2))
								{
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
									{
										return true;
									}
									// Reached only if none of the other three sides matched.
									return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
								}
							}
							if (!this.IsEnteredPoint(rect, x1, y1))
							{
								if (y2 < rect.Bottom)
								{
									if (y1 < rect.Top)
									{
										if (x1 < rect.Left)
										{
											// First corner is above rect.Top and left of
											// rect.Left. Only the y2 side from rect.Left to x2 and
											// the x2 side from rect.Top down to y2 are tested.
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
											{
												return true;
											}
											return this.IsContainedOnLine(new System.Drawing.Point((int)x2, rect.Top), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
										}
										// Mirror case on the right: the y2 side runs from
										// rect.Right to x1, and the x1 side from rect.Top to y2.
										if (x2 > rect.Right)
										{
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
											{
												return true;
											}
											return this.IsContainedOnLine(new System.Drawing.Point((int)x1, rect.Top), new System.Drawing.Point((int)x1, (int)y2), location, false, false);
										}
										// Corner above the top but horizontally within range: both
										// verticals start at rect.Top, and the y2 side is tested
										// in full.
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, rect.Top), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, rect.Top), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
										{
											return true;
										}
										return this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
									}
									// From here y1 is not above rect.Top, so the first corner lies
									// off to the side. The sides are clipped at rect.Left, and
									// only when x2 is left of rect.Right.
									if (!(x2 < rect.Right))
									{
										return false;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
									{
										return true;
									}
									return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
								}
							}
							// Reached when the second corner was rejected, and only handled when
							// y1 is above rect.Bottom. Otherwise control falls through to the
							// final false.
							if (!this.IsEnteredPoint(rect, x2, y2) && y1 < rect.Bottom)
							{
								// Second corner is below rect.Bottom, so the vertical sides are
								// cut off at rect.Bottom. Which sides are tested depends on where
								// x1 and x2 sit against rect.Left and rect.Right.
								if (y2 > rect.Bottom)
								{
									// The y1 side starts at rect.Left and the x2 side ends at
									// rect.Bottom.
									if (x1 < rect.Left)
									{
										if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, rect.Bottom), location, false, false))
										{
											return true;
										}
									}
									else if (x2 > rect.Right)
									{
										if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, rect.Bottom), location, false, false))
										{
											return true;
										}
									}
									else
									{
										// Both x values lie within range: both verticals from y1
										// down to rect.Bottom, then the y1 side in full.
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, rect.Bottom), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, rect.Bottom), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
										{
											return true;
										}
									}
								}
								else
								{
									// Second corner is not below rect.Bottom, so the horizontals
									// run from rect.Right back to x1, along with the full x1 side.
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
									{
										return true;
									}
								}
							}
						}
						else
						{
							// y1 >= y2 with x1 < x2: the same case order as above, with the roles
							// of rect.Top and rect.Bottom swapped where the corners lie vertically
							// outside.
							if (this.IsEnteredPoint(rect, x1, y1))
							{
								if (this.IsEnteredPoint(rect, x2, y2))
								{
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
									{
										return true;
									}
									return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
								}
							}
							if (!this.IsEnteredPoint(rect, x1, y1))
							{
								if (y2 < rect.Bottom)
								{
									// First corner is below rect.Bottom. The verticals run from
									// rect.Bottom up to y2, clipped on the left or right when x1
									// or x2 lie beyond the matching bound.
									if (y1 > rect.Bottom)
									{
										if (x1 < rect.Left)
										{
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
											{
												return true;
											}
											return this.IsContainedOnLine(new System.Drawing.Point((int)x2, rect.Bottom), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
										}
										if (x2 > rect.Right)
										{
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
											{
												return true;
											}
											return this.IsContainedOnLine(new System.Drawing.Point((int)x1, rect.Bottom), new System.Drawing.Point((int)x1, (int)y2), location, false, false);
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, rect.Bottom), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, rect.Bottom), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
										{
											return true;
										}
										return this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
									}
									// First corner is not below the bottom, so the sides are
									// clipped at rect.Left and tested only when x2 is left of
									// rect.Right.
									if (!(x2 < rect.Right))
									{
										return false;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
									{
										return true;
									}
									return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
								}
							}
							// Second corner rejected: when y2 is above rect.Top, the verticals run
							// from y1 up to rect.Top. Otherwise the horizontals are clipped at
							// rect.Right.
							if (!this.IsEnteredPoint(rect, x2, y2) && y1 < rect.Bottom)
							{
								if (y2 < rect.Top)
								{
									if (x1 < rect.Left)
									{
										if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, rect.Top), location, false, false))
										{
											return true;
										}
									}
									else if (x2 > rect.Right)
									{
										if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, rect.Top), location, false, false))
										{
											return true;
										}
									}
									else
									{
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, rect.Top), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, rect.Top), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
										{
											return true;
										}
									}
								}
								else
								{
									// Horizontals run from rect.Right to x1, plus the full x1
									// side; a miss here falls to the final false.
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
									{
										return true;
									}
								}
							}
						}
					}
					else if (y1 < y2)
					{
						// x1 >= x2 with y1 < y2. This branch checks the second corner with
						// Rectangle.Contains on truncated ints, which accepts x in [Left, Right)
						// and y in [Top, Bottom).
						if (this.IsEnteredPoint(rect, x1, y1))
						{
							if (rect.Contains((int)x2, (int)y2))
							{
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
								{
									return true;
								}
								return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
							}
						}
						// First corner rejected and second not contained: every path in this block
						// returns, so later code only sees other placements.
						if (!this.IsEnteredPoint(rect, x1, y1))
						{
							if (!rect.Contains((int)x2, (int)y2))
							{
								// When x1 is left of rect.Right, only the y2 side from rect.Left
								// to x1 and the x1 side from y2 to rect.Top are tested.
								if (x1 < rect.Right)
								{
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
									{
										return true;
									}
									return this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x1, rect.Top), location, false, false);
								}
								// Otherwise y1 must be above rect.Bottom. The y1 side is then
								// clipped at rect.Right and the x2 side at rect.Bottom.
								if (!(y1 < rect.Bottom))
								{
									return false;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
								{
									return true;
								}
								return this.IsContainedOnLine(new System.Drawing.Point((int)x2, rect.Bottom), new System.Drawing.Point((int)x2, (int)y1), location, false, false);
							}
						}
						// Because the block above always returns, reaching this point with the
						// first corner rejected means the second corner was contained.
						if (!this.IsEnteredPoint(rect, x1, y1))
						{
							// x1 beyond rect.Right and y1 above rect.Top: the y2 side from
							// rect.Right and the x2 side up to rect.Top.
							if (x1 > rect.Right)
							{
								if (y1 < rect.Top)
								{
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
									{
										return true;
									}
									return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y2), new System.Drawing.Point((int)x2, rect.Top), location, false, false);
								}
							}
							// x1 beyond rect.Right with y1 below rect.Top: two horizontals clipped
							// at rect.Right, plus the full x2 side. When y1 equals rect.Top,
							// neither case applies and control goes on to the test below.
							if (x1 > rect.Right)
							{
								if (y1 > rect.Top)
								{
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
									{
										return true;
									}
									return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
								}
							}
							// Second corner below rect.Bottom: both verticals run from y2 up to
							// rect.Top, then the y2 side.
							if (y2 > rect.Top && y2 > rect.Bottom)
							{
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y2), new System.Drawing.Point((int)x2, rect.Top), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x1, rect.Top), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
								{
									return true;
								}
							}
						}
						else if (!rect.Contains((int)x2, (int)y2))
						{
							// First corner accepted but second not contained. When x2 is right of
							// rect.Left, the sides depend on x1 against rect.Right.
							if (x2 > rect.Left)
							{
								if (x1 < rect.Right)
								{
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, rect.Bottom), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, rect.Bottom), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
								}
								else
								{
									if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
									if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, rect.Bottom), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
									{
										return true;
									}
								}
							}
							else if (y1 < rect.Bottom && y1 > rect.Top)
							{
								// x2 at or left of rect.Left, with y1 strictly between Top and
								// Bottom: the y1 side from rect.Left and the x1 side from
								// rect.Bottom.
								if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y1), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, rect.Bottom), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
								{
									return true;
								}
							}
						}
					}
					else
					{
						// x1 >= x2 and y1 >= y2, which also covers a drawing whose start and end
						// map to the same point. Both corners accepted again means a four-side
						// test.
						if (this.IsEnteredPoint(rect, x1, y1))
						{
							if (this.IsEnteredPoint(rect, x2, y2))
							{
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
								{
									return true;
								}
								return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
							}
						}
						// First corner rejected and second not contained: either the nested case
						// returns, or the guard below returns.
						if (!this.IsEnteredPoint(rect, x1, y1))
						{
							if (!rect.Contains((int)x2, (int)y2))
							{
								if (x2 > rect.Left)
								{
									if (y1 < rect.Bottom)
									{
										if (y1 > rect.Top)
										{
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
											{
												return true;
											}
											return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, rect.Top), location, false, false);
										}
									}
								}
								// The guard returns false unless y2 lies strictly between rect.Top
								// and rect.Bottom. Past it, the y2 side is clipped at rect.Left
								// and the x1 side at rect.Bottom.
								if (!(y2 < rect.Bottom) || !(y2 < rect.Bottom) || !(y2 > rect.Top))
								{
									return false;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
								{
									return true;
								}
								return this.IsContainedOnLine(new System.Drawing.Point((int)x1, rect.Bottom), new System.Drawing.Point((int)x1, (int)y2), location, false, false);
							}
						}
						// Second corner rejected and first accepted: every path in this block
						// returns.
						if (!this.IsEnteredPoint(rect, x2, y2))
						{
							if (this.IsEnteredPoint(rect, x1, y1))
							{
								if (x2 < rect.Left)
								{
									if (x2 < rect.Top)
									{
										if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y1), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
										{
											return true;
										}
										return this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, rect.Top), location, false, false);
									}
								}
								// x2 left of rect.Left with y2 below rect.Top: two horizontals
								// from rect.Left to x1, then the x2 side.
								if (x2 < rect.Left)
								{
									if (y2 > rect.Top)
									{
										if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point(rect.Left, (int)y1), new System.Drawing.Point((int)x1, (int)y1), location, false, false))
										{
											return true;
										}
										return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
									}
								}
								// Otherwise y1 must be strictly inside the vertical range. Both
								// verticals then run from y1 to rect.Top, followed by the y1 side.
								if (!(y1 > rect.Top) || !(y1 < rect.Bottom))
								{
									return false;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x1, rect.Top), location, false, false))
								{
									return true;
								}
								if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, rect.Top), location, false, false))
								{
									return true;
								}
								return this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false);
							}
						}
						// Remaining case: first corner rejected, second contained, so the test on
						// the next line holds here.
						if (!this.IsEnteredPoint(rect, x1, y1))
						{
							if (rect.Contains((int)x2, (int)y2))
							{
								// x1 beyond rect.Right with y1 strictly inside the vertical range:
								// two horizontals clipped at rect.Right, then the full x2 side.
								if (x1 > rect.Right)
								{
									if (y1 < rect.Bottom)
									{
										if (y1 > rect.Top)
										{
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
											{
												return true;
											}
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y1), new System.Drawing.Point((int)x2, (int)y1), location, false, false))
											{
												return true;
											}
											return this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y1), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
										}
									}
								}
								// Same x1 placement, but checked on y2: the y2 side from
								// rect.Right and the x2 side down to rect.Bottom.
								if (x1 > rect.Right)
								{
									if (y2 < rect.Bottom)
									{
										if (y2 > rect.Top)
										{
											if (this.IsContainedOnLine(new System.Drawing.Point(rect.Right, (int)y2), new System.Drawing.Point((int)x2, (int)y2), location, false, false))
											{
												return true;
											}
											return this.IsContainedOnLine(new System.Drawing.Point((int)x2, rect.Bottom), new System.Drawing.Point((int)x2, (int)y2), location, false, false);
										}
									}
								}
								// Fallback with y2 strictly inside the range: both verticals from
								// y2 to rect.Bottom, then the y2 side.
								if (y2 < rect.Bottom)
								{
									if (y2 > rect.Top)
									{
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x1, (int)y2), new System.Drawing.Point((int)x1, rect.Bottom), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y2), new System.Drawing.Point((int)x2, rect.Bottom), location, false, false))
										{
											return true;
										}
										if (this.IsContainedOnLine(new System.Drawing.Point((int)x2, (int)y2), new System.Drawing.Point((int)x1, (int)y2), location, false, false))
										{
											return true;
										}
									}
								}
							}
						}
					}
				}
				// Reached when no branch found a hit or returned early.
				return false;
			}
			catch (Exception e)
			{
				// Failures are reported with the stack trace and message, and the result is a miss
				// instead of an exception reaching the caller.
				GeneralEvents.Reference.SendExceptionInfo(this, "exception in hitDitectionRectangleTool" + e.StackTrace + " " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Returns true when the location matches the segment between the tool's two anchor points,
		/// or one of the full-height vertical lines placed at each multiple in fibLines. The tag
		/// checks mirror the rectangle test.
		/// </summary>
		private bool hitDetectionFibonacciTimeTool(FibonacciTime fibonacciTime, System.Drawing.Point location)
		{
			try
			{
				// A null or empty tag, or one missing from graphInstContainer, gives false before
				// any coordinates are computed.
				string tag = nut(fibonacciTime);
				if (string.IsNullOrEmpty(tag))
				{
					return false;
				}
				if (tag != null)
				{
					if (!this.graphInstContainer.ContainsKey(tag))
					{
						return false;
					}
					// The smaller of the two indexes, so firstX is computed for the earliest bar
					// whichever way the tool was placed.
					int firstIndex = fibonacciTime.startIndex <= fibonacciTime.endIndex ? fibonacciTime.startIndex : fibonacciTime.endIndex;
					float firstX = df(firstIndex);
					// The pointer must be at or right of the drawing's earliest bar, using the
					// same early exit as the rectangle test. A drawing placed right to left has its
					// time lines left of that bar, so it skips this exit.
					if (fibonacciTime.startIndex <= fibonacciTime.endIndex && location.X < firstX)
					{
						return false;
					}
					// Anchor coordinates come from df for the indexes and A for the values, with
					// the tag passed to A.
					float startX = df(fibonacciTime.startIndex);
					float startY = A(fibonacciTime.startValue, tag);
					float endX = df(fibonacciTime.endIndex);
					float endY = A(fibonacciTime.endValue, tag);

					// The two anchor points and the location go to B first; a true result returns
					// at once without looking at fibLines.
					if (B(new System.Drawing.Point((int)startX, (int)startY), new System.Drawing.Point((int)endX, (int)endY), location, false, false))
					{
						return true;
					}
					// A signed bar span: it is negative when endIndex is less than startIndex,
					// which places the lines before the start.
					int range = fibonacciTime.endIndex - fibonacciTime.startIndex;
					GraphDesigner graphDesigner = graphInstContainer[tag];
					// An explicit enumerator disposed by the using block; an empty fibLines list
					// leaves the anchor test as the only chance of a hit.
					using (List<int>.Enumerator enumerator = fibonacciTime.fibLines.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							int current = enumerator.Current;
							// Line position in bars from the start. For example, startIndex 100
							// and endIndex 105 give a range of 5, so an entry of 3 gives an offset
							// of 15.
							int offset = range * current;
							// The index passed to df is startIndex + offset - UFactor, which is
							// 115 - UFactor in that example.
							float lineX = df(fibonacciTime.startIndex + offset - UFactor);
							// Each line spans the whole chart panel height, from ChartPanelTop to
							// ChartPanelBottom, at the truncated lineX.
							float lineTop = (float)graphDesigner.ChartPanelTop;
							float lineBottom = (float)graphDesigner.ChartPanelBottom;
							// The first line that B reports for the location ends the loop with
							// true.
							if (B(new System.Drawing.Point((int)lineX, (int)lineTop), new System.Drawing.Point((int)lineX, (int)lineBottom), location, false, false))
							{
								return true;
							}
						}
					}
				}
				// No anchor segment or time line matched.
				return false;
			}
			catch (Exception e)
			{
				// As in the rectangle test, an exception is reported and counted as a miss.
				GeneralEvents.Reference.SendExceptionInfo(this, "exception in hitDitectionFibonacciTimeTool" + e.StackTrace + " " + e.Message);
				return false;
			}
		}
	}
}
