/*
 * Builds a closed GDI+ path that traces a polygon with each corner replaced by a circular arc of
 * the given radius. For every vertex, the two adjacent edges are shifted inward by the radius, and
 * their intersection becomes the arc's centre. GraphicsPath joins each arc to the one before it
 * with a straight segment, and CloseFigure adds the last edge back to the first arc. The WPF
 * Vector type supplies the signed angles and the normalisation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using System.Drawing.Drawing2D;
using System.Windows;

namespace Pelralix.TradeTiger.Chart
{ 
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        public bool IsCandleHide;

        public static GraphicsPath RoundCorners(PointF[] points, float radius)
        {
            GraphicsPath path = new GraphicsPath();

            // Fewer than three points cannot form a polygon with corners, so the call throws
            // instead of returning an empty path.
            if (points.Length < 3)
            {
                throw new NotSupportedException();
            }

            RectangleF[] markers = new RectangleF[points.Length];
            PointF current,
                neighbour;
            Vector toNext,
                toPrevious,
                offsetNext;
            Vector offsetPrevious;
            SizeF arcSize = new SizeF(2 * radius,
                2 * radius);
            PointF corner = new PointF();
            
            for (int i = 0;
                i < points.Length;
                i++)
            {
                current = points[i];
                // Indices wrap around, so the last vertex pairs with the first and the first with
                // the last.
                neighbour = points[i == points.Length - 1 ? 0 : i + 1];
                toNext = new Vector(neighbour.X,
                    neighbour.Y) - new Vector(current.X,
                    current.Y);
                neighbour = points[i == 0 ? points.Length - 1 : i - 1];
                toPrevious = new Vector(neighbour.X,
                    neighbour.Y) - new Vector(current.X,
                    current.Y);

                // A vertex on a straight line between its neighbours has no corner to round; the
                // line joining the neighbouring arcs already passes through it.
                if (Vector.CrossProduct(toNext, toPrevious) == 0)
                {
                    continue;
                }

                float angle;

                angle =
                    (float)Vector.AngleBetween(toNext,
                    toPrevious);

                // The sign of the angle shows which way the outline turns here and picks the
                // perpendicular of each edge that points into the corner; both offsets must lie on
                // that side for their lines to meet at the arc centre.
                if (angle < 0)
                {
                    offsetNext = new Vector(toNext.Y,
                        -toNext.X);

                    offsetPrevious = new Vector(-toPrevious.Y,
                        toPrevious.X);
                }
                else
                {
                    offsetNext = new Vector(-toNext.Y,
                        toNext.X);

                    offsetPrevious = new Vector(toPrevious.Y,
                        -toPrevious.X);
                }

                offsetNext.Normalize();
                offsetPrevious.Normalize();

                offsetNext *= radius;
                offsetPrevious *= radius;

                PointF vertex = points[i];

                // Shifting the vertex by each offset gives one point on each edge's parallel line,
                // at a distance of radius from that edge.
                current = new PointF((float)(vertex.X + offsetNext.X),
                    (float)(vertex.Y + offsetNext.Y));
                neighbour = new PointF((float)(vertex.X + offsetPrevious.X),
                    (float)(vertex.Y + offsetPrevious.Y));

                double slopeNext;
                double slopePrevious;

                // Vector components are doubles, so a zero X gives an infinite or NaN slope
                // instead of throwing; the branches below avoid relying on the slope of a vertical
                // edge.
                slopeNext = toNext.Y / toNext.X;
                slopePrevious = toPrevious.Y / toPrevious.X;

                // Vertical and horizontal edges are handled separately. The collinear check above
                // keeps the two edges from being parallel, so the shifted lines always meet.
                // Example: for the square (0,0),(10,0),(10,10),(0,10) with radius 2, the offsets
                // at vertex (0,0) are (0,2) and (2,0), toNext is horizontal, and the centre comes
                // out at (2,2).
                if (toNext.X == 0)
                {
                    corner.X = current.X;
                    corner.Y =
                        (float)(slopePrevious * (current.X - neighbour.X) +
                        neighbour.Y);
                }
                else if (toNext.Y == 0)
                {
                    corner.X =
                        (float)((current.Y - neighbour.Y) / slopePrevious +
                        neighbour.X);

                    corner.Y = current.Y;
                }
                else if (toPrevious.X == 0)
                {
                    corner.X = neighbour.X;
                    corner.Y =
                        (float)(slopeNext * (neighbour.X - current.X) +
                        current.Y);
                }
                else if (toPrevious.Y == 0)
                {
                    corner.X =
                        (float)((neighbour.Y - current.Y) / slopeNext +
                        current.X);
                    corner.Y = neighbour.Y;
                }
                else
                {
                    // In the general case, x solves slopeNext(x − current.X) + current.Y =
                    // slopePrevious(x − neighbour.X) + neighbour.Y.
                    corner.X =
                        (float)((neighbour.Y -
                        current.Y + slopeNext * current.X -
                        slopePrevious * neighbour.X) / (slopeNext - slopePrevious));

                    corner.Y =
                        (float)(current.Y + slopeNext *
                        (corner.X - current.X));
                }

                markers[i] = new RectangleF(corner.X - 2f,
                    corner.Y - 2f,
                    4f,
                    4f);

                // Once negated, the offsets point from the centre back out to where the circle
                // touches each edge.
                offsetNext.Negate();
                offsetPrevious.Negate();
                current = new PointF((float)(corner.X + offsetNext.X),
                    (float)(corner.Y + offsetNext.Y));
                neighbour = new PointF((float)(corner.X + offsetPrevious.X),
                    (float)(corner.Y + offsetPrevious.Y));
                RectangleF arcBounds;

                arcBounds =
                    new RectangleF(new PointF(corner.X - radius,
                    corner.Y - radius),
                    arcSize);

                // The arc starts at the touching point on the previous edge and sweeps to the one
                // on the next edge. In the square example the start is 180° and the sweep is 90°,
                // which covers the top-left quarter on screen.
                angle = (float)Vector.AngleBetween(offsetPrevious,
                    offsetNext);

                path.AddArc(arcBounds,
                    (float)Vector.AngleBetween(new Vector(1,
                        0),
                        offsetPrevious),
                    angle);
            }
            path.CloseFigure();

            return path;
        }
    }
}
