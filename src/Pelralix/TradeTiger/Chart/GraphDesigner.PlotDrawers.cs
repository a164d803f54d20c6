/*
 * Holds the state objects and per-point callbacks that GraphDesigner uses to draw indicator lines
 * on a GDI+ Graphics surface. Scope objects pair the owning designer with a Graphics surface and
 * keep only points inside the owner's graphData range. The line drawers share one LinePlotState,
 * so each DrawSegment call advances the bar index and the value index, turns the next value into a
 * Y coordinate and joins it to the point kept from the previous call. Callers must fill in the
 * state, scale and plot before the first call, and must leave PreviousX at zero so the first point
 * starts the line.
 */
namespace Pelralix.TradeTiger.Chart
{
	using A;
	using DevExpress.Data.Filtering;
	using DevExpress.Xpf.Grid;
	using Microsoft.CSharp.RuntimeBinder;
	using Pelralix.TradeTiger.Data;
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.Ignite;
	using Pelralix.TradeTiger.Indicators;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.Research;
	using Pelralix.TradeTiger.Tools;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms;

	public partial class GraphDesigner : IDisposable
	{
		private sealed class PlotScope
		{
			public GraphDesigner Owner;

			public Graphics Graphics;

			/// <summary>
			/// Returns true only when the value read from data lies between the two bounds read
			/// from the owner's graphData, inclusive, with the upper bound widened by one. For
			/// example, with bounds 10 and 50, the values 10 to 51 pass.
			/// </summary>
			internal bool IsInVisibleRange(ResultData data)
			{
				if (global::A.SVH.A(data) >= global::A.XOH.A(this.Owner.graphData))
				{
					return global::A.SVH.A(data) <= global::A.MAI.A(this.Owner.graphData) + 1;
				}
				return false;
			}
		}

		/// <summary>
		/// Holds mutable state that lives across DrawSegment calls, so the caller must create one
		/// instance per line and must not reset it between points.
		/// </summary>
		private sealed class LinePlotState
		{
			public List<ResultData> Values;

			public float X;

			public int Index;

			public float BarWidth;

			public float Value;

			public float Y;

			public float Scale;

			/// <summary>
			/// Zero means no point has been drawn yet, so the next DrawSegment call copies its own
			/// point here and draws a zero-length first segment.
			/// </summary>
			public float PreviousX;

			public float PreviousY;

			/// <summary>
			/// Keeps its value when two points have the same Y, so a flat run remembers the
			/// direction of the last change.
			/// </summary>
			public bool Rising;

			public PlotScope Plot;
		}

		/// <summary>
		/// Draws a line whose vertical offset is measured from the fixed BaseValue set by the
		/// caller.
		/// </summary>
		private sealed class BaseValueLineDrawer
		{
			public int ValueIndex;

			public float BaseValue;

			public LinePlotState State;

			internal void DrawSegment(ResultData data)
			{
				// Places the point half a bar left of the bar's slot: an origin of 100, an Index
				// of 3 and a BarWidth of 10 give 100 + 30 - 5 = 125.
				this.State.X = global::A.LXH.A(this.State.Plot.Owner) + this.State.Index * this.State.BarWidth - this.State.BarWidth / 2f;
				int current = this.State.Index;
				this.State.Index = current + 1;
				this.State.Value = global::A.GRH.A(global::A.HRH.A(this.State.Values, this.ValueIndex));
				LinePlotState state = this.State;
				float top = global::A.FVH.A(this.State.Plot.Owner) + global::A.EVH.A(this.State.Plot.Owner);
				float offset;
				// Y is top minus the scaled distance from the base, so larger values sit higher on
				// screen: with top 300, value 105, base 100 and scale 2, Y = 300 - 10 = 290.
				if (this.State.Value - this.BaseValue != 0f)
				{
					offset = (this.State.Value - this.BaseValue) * this.State.Scale;
				}
				else
				{
					offset = 0f;
				}
				state.Y = top - offset;
				// Seeds the previous point on the first call so that no segment is drawn in from
				// the corner.
				if (this.State.PreviousX == 0f)
				{
					this.State.PreviousX = this.State.X;
					this.State.PreviousY = this.State.Y;
				}
				Rectangle bounds;
				// A smaller Y than before means the value rose, because Y grows downward on
				// screen.
				if (this.State.Y < this.State.PreviousY)
				{
					float x = this.State.X;
					bounds = global::A.RZH.A(this.State.Plot.Owner);
					// The segment is drawn only while X is below the limit taken from the
					// rectangle the owner provides, and the Rising flag is still updated when it
					// is not drawn.
					if (x < global::A.RAI.A(ref bounds))
					{
						global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
					}
					this.State.Rising = true;
				}
				else
				{
					if (this.State.Y > this.State.PreviousY)
					{
						float x = this.State.X;
						bounds = global::A.RZH.A(this.State.Plot.Owner);
						if (x < global::A.RAI.A(ref bounds))
						{
							global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
						}
						this.State.Rising = false;
					}
					else
					{
						if (this.State.Rising)
						{
							float x = this.State.X;
							bounds = global::A.RZH.A(this.State.Plot.Owner);
							if (x < global::A.RAI.A(ref bounds))
							{
								global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
							}
						}
						else
						{
							float x = this.State.X;
							bounds = global::A.RZH.A(this.State.Plot.Owner);
							if (x < global::A.RAI.A(ref bounds))
							{
								global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
							}
						}
					}
				}
				// Stores this point so that the next call draws from it.
				this.State.PreviousX = this.State.X;
				this.State.PreviousY = this.State.Y;
				// ValueIndex moves on one step per call, the same as Index, so the value list and
				// the bar positions stay in step.
				current = this.ValueIndex;
				this.ValueIndex = current + 1;
			}
		}

		/// <summary>
		/// Works like BaseValueLineDrawer, but reads the base value again from the owner on every
		/// call instead of holding it in a field.
		/// </summary>
		private sealed class ReferenceLineDrawer
		{
			public int ValueIndex;

			public LinePlotState State;

			internal void DrawSegment(ResultData data)
			{
				this.State.X = global::A.LXH.A(this.State.Plot.Owner) + this.State.Index * this.State.BarWidth - this.State.BarWidth / 2f;
				int current = this.State.Index;
				this.State.Index = current + 1;
				this.State.Value = global::A.GRH.A(global::A.HRH.A(this.State.Values, this.ValueIndex));
				LinePlotState state = this.State;
				float top = global::A.FVH.A(this.State.Plot.Owner) + global::A.EVH.A(this.State.Plot.Owner);
				float offset;
				if (this.State.Value - global::A.DVH.A(this.State.Plot.Owner) != 0f)
				{
					offset = (this.State.Value - global::A.DVH.A(this.State.Plot.Owner)) * this.State.Scale;
				}
				else
				{
					offset = 0f;
				}
				state.Y = top - offset;
				if (this.State.PreviousX == 0f)
				{
					this.State.PreviousX = this.State.X;
					this.State.PreviousY = this.State.Y;
				}
				Rectangle bounds;
				if (this.State.Y < this.State.PreviousY)
				{
					float x = this.State.X;
					bounds = global::A.RZH.A(this.State.Plot.Owner);
					if (x < global::A.RAI.A(ref bounds))
					{
						global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
					}
					this.State.Rising = true;
				}
				else
				{
					if (this.State.Y > this.State.PreviousY)
					{
						float x = this.State.X;
						bounds = global::A.RZH.A(this.State.Plot.Owner);
						if (x < global::A.RAI.A(ref bounds))
						{
							global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
						}
						this.State.Rising = false;
					}
					else
					{
						if (this.State.Rising)
						{
							float x = this.State.X;
							bounds = global::A.RZH.A(this.State.Plot.Owner);
							if (x < global::A.RAI.A(ref bounds))
							{
								global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
							}
						}
						else
						{
							float x = this.State.X;
							bounds = global::A.RZH.A(this.State.Plot.Owner);
							if (x < global::A.RAI.A(ref bounds))
							{
								global::A.DMG.A(this.State.Plot.Graphics, this.State.Plot.Owner.greenPen, this.State.PreviousX, this.State.PreviousY, this.State.X, this.State.Y);
							}
						}
					}
				}
				this.State.PreviousX = this.State.X;
				this.State.PreviousY = this.State.Y;
				current = this.ValueIndex;
				this.ValueIndex = current + 1;
			}
		}

		/// <summary>
		/// Bundles the owner, pen, surface, name and visibility filter that one indicator's drawing
		/// callbacks need.
		/// </summary>
		private sealed class IndicatorScope
		{
			public GraphDesigner Owner;

			public Pen Pen;

			public Graphics Graphics;

			public string Name;

			public Func<ResultData, bool> VisibleFilter;

			internal bool IsInVisibleRange(ResultData data)
			{
				if (global::A.SVH.A(data) >= global::A.XOH.A(this.Owner.graphData))
				{
					return global::A.SVH.A(data) <= global::A.MAI.A(this.Owner.graphData) + 1;
				}
				return false;
			}
		}

		private sealed class IchimokuScope
		{
			public Ichimoku Ichimoku;

			public IndicatorScope Scope;

			public Func<ResultData, bool> VisibleFilter;

			/// <summary>
			/// Like the visible-range check, but the upper bound is also extended by the value
			/// obtained from the Ichimoku instance. For example, with bounds 10 and 50 and an extra
			/// 26, the values 10 to 77 pass.
			/// </summary>
			internal bool IsInShiftedRange(ResultData data)
			{
				if (global::A.SVH.A(data) >= global::A.XOH.A(this.Scope.Owner.graphData))
				{
					return global::A.SVH.A(data) <= global::A.MAI.A(this.Scope.Owner.graphData) + global::A.QFM.A(this.Ichimoku) + 1;
				}
				return false;
			}
		}

		/// <summary>
		/// Carries the current Ichimoku values along with both point lists, unshifted and shifted,
		/// for the Ichimoku drawing callbacks.
		/// </summary>
		private sealed class IchimokuPlotState
		{
			public float Value1;

			public float Value2;

			public float Value3;

			public float Value4;

			public float Value5;

			public float Value6;

			public float Value7;

			public List<IchiMokuData> Points;

			public List<IchiMokuData> ShiftedPoints;

			public IchimokuScope Scope;
		}

		private sealed partial class JXF
		{
			public string Text;

			public int Index;

			/// <summary>
			/// Through this shared state, the Ichimoku scope and its owning designer can be
			/// reached.
			/// </summary>
			public IchimokuPlotState State;
		}
	}
}
