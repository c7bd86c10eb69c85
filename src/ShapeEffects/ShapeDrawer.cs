/*
 * Draws decorative figures with GDI+ on a caller's Graphics: a wave curve made of rings, a star,
 * Bezier petals, a ring of circles and a dotted rose. Each method sets SmoothingMode on the passed
 * Graphics, and that setting stays in effect for later drawing. FillStarPolygon builds its
 * vertices with CreateAngles and PolarToPoints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ShapeEffects
{
    class ShapeDrawer
    {
        public void FillWavePath(ref Graphics g, Color color, int x, int y, int w, int h, int w1)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // pi is 30.3% of w, so w = 100 gives pi = 30. h is halved by integer division and
            // becomes the frequency in the polar curve r = i·sin(h·θ).
            int pi = (int)(w * 0.303); h /= 2;
            List<Point> points = new List<Point>();
            int stop = pi;
            // A positive w1 leaves exactly one ring at radius 0.4·pi. Otherwise the rings run from
            // 0.4·pi up to pi in steps of 0.2·pi. With pi = 30 the radii are 12, 18 and 24.
            if (w1 > 0)
            {
                stop = (int)(0.4 * pi) + 1;
            }
            // Math.Max keeps the step at least 1 when pi is below 5, so the loop always advances.
            for (int i = (int)(0.4 * pi); i < stop; i += Math.Max(1, (int)(0.2 * pi)))
            {
                for (int j = 0; j < 1024; j++)
                {
                    double ang = j * Math.PI / 512;
                    double dis = i * Math.Sin(h * ang);
                    // x is doubled before rounding. dy is doubled after rounding on the next line,
                    // so y moves in even pixels.
                    int dx = (int)Math.Round(dis * Math.Cos(ang) * 2);
                    int dy = (int)Math.Round(dis * Math.Sin(ang));
                    points.Add(new Point(x + dx, y + dy * 2));
                }
            }
            // The list is empty only when w1 ≤ 0 and pi is 0 (w of 3 or less). The return avoids
            // reading points[0] in that case.
            if (points.Count == 0) return;
            GraphicsPath graphicsPath = new GraphicsPath();
            for (int i = 0; i < points.Count - 1; i++)
            {
                graphicsPath.AddLine(points[i], points[i + 1]);
            }
            // This line joins the last point to the first, so all rings form one figure. The
            // path's default alternate fill makes overlapping rings alternate between filled and
            // unfilled.
            graphicsPath.AddLine(points[points.Count - 1], points[0]);
            graphicsPath.CloseFigure();
            // Alpha is fixed at 128, and the alpha channel of color is replaced.
            System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(128, color));
            g.FillPath(brush, graphicsPath);
            graphicsPath.Dispose();
            brush.Dispose();
        }
        /// <summary>
        /// Tips lie on outerRadius, and notches lie on outerRadius/2 (integer division). Both start
        /// at -π/2, which is straight up because screen y grows downward. The notches are offset by
        /// half a step, π/points. With points = 5, tips are at -90°, -18°, 54° and so on, and
        /// notches at -54°, 18° and so on. A points value of 0 makes CreateAngles index an empty
        /// array and throw.
        /// </summary>
        public void FillStarPolygon(ref Graphics g, int points, int centerX, int centerY, int outerRadius, Color color1, int tran1)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.CompositingQuality = CompositingQuality.HighQuality;
            Pen pen = new Pen(color1);
            double[] sharpAngle = CreateAngles(-Math.PI / 2, points);
            double[] darpAngle = CreateAngles(-Math.PI / 2 + Math.PI / points, points);
            PointF[] sharpPoint = PolarToPoints(new PointF((float)centerX, (float)centerY), outerRadius, sharpAngle);
            PointF[] darpPoint = PolarToPoints(new PointF((float)centerX, (float)centerY), outerRadius / 2, darpAngle);
            // 将角点连续起来
            PointF[] starPoints = new PointF[sharpPoint.Length + darpPoint.Length];

            // Tips and notches alternate, giving 2·points vertices in order around the star.
            for (int i = 0, j = 0; i < starPoints.Length; i += 2, j++)
            {
                starPoints[i] = sharpPoint[j];
                starPoints[i + 1] = darpPoint[j];
            }
            g.FillPolygon(new SolidBrush(Color.FromArgb(tran1, color1)), starPoints);
        }
        /// <summary>
        /// Each angle maps to center + side·(cos, sin).
        /// </summary>
        public PointF[] PolarToPoints(PointF center, double side, params double[] angles)
        {
            PointF[] points = new PointF[angles.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new PointF(
                (float)(center.X + side * Math.Cos(angles[i])),
                (float)(center.Y + side * Math.Sin(angles[i])));
            }
            return points;
        }
        /// <summary>
        /// Returns length angles spaced 2π/length apart. For example, 0 with length 4 gives 0, π/2,
        /// π and 3π/2.
        /// </summary>
        public double[] CreateAngles(double firstValue, int length)
        {
            double[] array = new double[length];
            array[0] = firstValue;
            for (int i = 1; i < array.Length; i++)
            {
                array[i] = array[i - 1] + 2 * Math.PI / length;
            }
            return array;
        }

        /// <summary>
        /// h is the petal count, but the angle step is fixed at 2π/5, so petals after the fifth
        /// overlap earlier ones. Each petal runs from p1 at radius w to p3 at half radius on the
        /// opposite side.
        /// </summary>
        public void DrawPetalBeziers(ref Graphics g, Color color, int x, int y, int w, int h, int tran)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(tran, color));
            PointF center = new PointF((float)x, (float)y);
            float radius = (float)w;
            for (int i = 0; i < h; i++)
            {
                float a = (float)(i * 2 * Math.PI / 5);
                PointF p1 = new PointF(
                center.X + radius * (float)Math.Cos(a),
                center.Y + radius * (float)Math.Sin(a)
                );
                PointF p3 = new PointF(
                center.X + radius * 0.5f * (float)Math.Cos(a + Math.PI),
                center.Y + radius * 0.5f * (float)Math.Sin(a + Math.PI)
                );
                GraphicsPath rosePath = new GraphicsPath();
                // The control points sit 50·sin45° (about 35.4 px) from the p1–p3 midpoint along a
                // fixed diagonal, one on each side. This offset does not scale with w.
                PointF cp1 = new PointF(
                p1.X + (p3.X - p1.X) / 2 + 50 * (float)Math.Sin((float)(45 * Math.PI / 180)),
                p1.Y + (p3.Y - p1.Y) / 2 - 50 * (float)Math.Cos((float)(45 * Math.PI / 180))
                );
                PointF cp2 = new PointF(
                p1.X + (p3.X - p1.X) / 2 - 50 * (float)Math.Sin((float)(45 * Math.PI / 180)),
                p1.Y + (p3.Y - p1.Y) / 2 + 50 * (float)Math.Cos((float)(45 * Math.PI / 180))
                );
                rosePath.AddBezier(p1, cp1, cp2, p3);
                g.FillPath(brush, rosePath);
            }
        }
        /// <summary>
        /// Each circle has radius width/2, and its center lies width/2 from the point (centerX +
        /// width/2, centerY + height/2). Every circle therefore passes through that point. A
        /// numCircles of 0 draws nothing.
        /// </summary>
        public void DrawEllipseRing(ref Graphics g, Color color, int centerX, int centerY,
          int width, int height, int numCircles, int thickness)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = new Rectangle(0, 0, width, height);
            Pen p = new Pen(color, 2);
            int radius = width / 2;
            for (int i = 0; i < numCircles; i++)
            {
                float angle = i * 2 * (float)Math.PI / numCircles;
                int x = (int)(r.X + r.Width / 2 + radius * Math.Cos(angle));
                int y = (int)(r.Y + r.Height / 2 + radius * Math.Sin(angle));
                g.DrawEllipse(p, centerX + x - radius, centerY + y - radius, radius * 2, radius * 2);
            }
            p.Dispose();
        }
        /// <summary>
        /// Plots 4×4 dots along the polar rose r = a·sin(0.625k), where a is half the smaller side
        /// and k sweeps 0 to 2π in steps of 0.01 (about 629 steps). Past k = 1.6π, sin turns
        /// negative, so those dots land on the opposite side of (x, y).
        /// </summary>
        public void Rose(ref Graphics g, Color color1, int x, int y, int w, int h, int tran1)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            double a = 0.5 * Math.Min(w, h);
            double n = 0.625d;
            SolidBrush brush = new SolidBrush(Color.FromArgb(tran1, color1));
            for (double k = 0; k < Math.PI * 2; k += 0.01)
            {
                double len = a * Math.Sin(n * k);
                int rx = (int)(x + len * Math.Cos(k));
                int ry = (int)(y + len * Math.Sin(k));
                g.FillEllipse(brush, rx, ry, 4, 4);
                g.FillEllipse(brush, rx, ry, 4, 4);
            }
            brush.Dispose();
        }
    }
}
