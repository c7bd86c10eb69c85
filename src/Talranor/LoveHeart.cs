/*
 * A single drifting sprite, drawn as a translucent heart when reply1 is 0 or a spline flower when
 * reply1 is 1. Inin randomizes position, speed, size, color and petal jitter from the shared
 * Random passed in. Move advances the sprite diagonally, grows it every tenth tick and
 * re-randomizes it when it passes the right or bottom edge or grows wider than w/10. DrawFlower1
 * is an alternative rose-curve flower that Draw does not call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Talranor.BLL
{
    public class LoveHeart
    {
        Random random;
        float x, y, xspeed, yspeed, sm;
        Color[] col = { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Cyan, Color.Blue, Color.Purple };
        Size HeartSize;
        int size, sp, delay, plen, w, h, reply1;
        int w1, h1;
        /// <summary>
        /// The walls span 20 units on each axis, which sets the heart's scale. sx equals w1/20.
        /// </summary>
        int walll =-10, wallr = 10, walld =-10, wallu = 10;
        double r = 1;
        public LoveHeart(Random random, int w, int h, int reply1)
        {
            this.random = random;
            this.reply1 = reply1;
            this.w = w;
            this.h = h;
            sm = 1;
            Inin();
        }
        public void Inin()
        {
            sp = random.Next(1, 3);
            // Next(1, 3) gives a step of 1 or 2 per Move on each axis.
            xspeed = random.Next(1, 3);
            yspeed = random.Next(1, 3);
            size = random.Next(20, 50);
            HeartSize = new Size((int)size, (int)size);
            // Spawn points lie within the first 80% of each side.
            x = random.Next(0, (int)(w * 0.8));
            y = random.Next(0, (int)(h * 0.8));
            delay = random.Next(0, 12);
            color = col[random.Next(0, 6)];
            plen = random.Next(3, 10);
            pspeed = new int[plen];
            for (int st = 0; st < pspeed.Length; st++)
            {
                // Each petal point gets a jitter from -3 to 2, added to both x and y.
                pspeed[st] = random.Next(-3, 3);
            }
        }
        public void Move()
        {
            x += xspeed;
            y += yspeed;
            // Since delay increases every call, the sprite grows by sm (1 px) once per 10 Move
            // calls. For example, with w = 800 a size-30 sprite respawns after growing past 80,
            // about 510 calls, unless it leaves the area first.
            if (delay % 10 == 0)
            {
                HeartSize = new Size(HeartSize.Width + (int)sm, HeartSize.Height + (int)sm);
            }
            delay++;
            if (y > h || x > w || HeartSize.Width > w / 10)
                Inin();
        }

        public void Draw(ref Graphics g)
        {
            if (reply1 == 0)
            {
                DrawHeart(ref g);
            }
            else if (reply1 == 1)
            {
                DrawFlower(ref g);
            }
        }

        public void DrawHeart(ref Graphics g)
        {
            w1 = HeartSize.Width;
            h1 = HeartSize.Height;

            // The heart curve spans x in ±16 and y in about -17 to 5. With w1 = 40, sx = 2, and
            // the halving in the loop maps this to x ±16 px and y -17 to 5 px, inside the 40×40
            // bitmap.
            double sx = System.Convert.ToDouble(w1) / System.Convert.ToDouble((wallr - walll));
            double sy = System.Convert.ToDouble(h1) / System.Convert.ToDouble((wallu - walld));

            Bitmap bmp = new Bitmap(w1, h1);
            Graphics g1 = Graphics.FromImage(bmp);
            g1.TranslateTransform(w1 / 2, h1 / 2);
            // The parametric heart's y axis points up while screen y points down. The 180° turn
            // about the bitmap centre puts the point at the bottom, and the heart's symmetry hides
            // the x mirroring.
            g1.RotateTransform(180);

            List<Point> points = new List<Point>();
            for (int i = 0; i < 100; i++)
            {
                double t = i / 100d * Math.PI * 2;
                double lx = 16 * Math.Pow(Math.Sin(t), 3);
                double ly = 13 * Math.Cos(t) - 5 * Math.Cos(2 * t) - 2 * Math.Cos(3 * t) - Math.Cos(4 * t);
                points.Add(new Point((int)((lx * sx / 2) * r), (int)((ly * sy / 2) * r)));
            }
            GraphicsPath graphicsPath2 = new GraphicsPath();
            for (int i = 0; i < points.Count - 1; i++)
            {
                graphicsPath2.AddLine(points[i], points[i + 1]);
            }
            graphicsPath2.AddLine(points[points.Count - 1], points[0]);
            graphicsPath2.CloseFigure();
            System.Drawing.Brush brush1 = new SolidBrush(Color.FromArgb(128, Color.Red));
            g1.FillPath(brush1, graphicsPath2);

            // The bitmap is drawn centred on (x, y).
            g.DrawImage(bmp, new Rectangle(new Point((int)x - w1 / 2, (int)y - h1 / 2), new Size(w1, h1)));
            // A white cross shows for 12 of every 25 ticks, with arms of w1/10 px in each
            // direction (integer division), e.g. 4 px when w1 = 40.
            if (delay % 25 < 12)
            {
                g.DrawLine(new Pen(Color.White), x - w1 / 10, y, x + w1 / 10, y);
                g.DrawLine(new Pen(Color.White), x, y - h1 / 10, x, y + h1 / 10);
            }
            g1.Dispose();
            bmp.Dispose();
            graphicsPath2.Dispose();
            brush1.Dispose();
            graphicsPath2.Dispose();
        }
        int[] pspeed;
        Color color;
        Color Colorend;
        public void DrawFlower(ref Graphics g)
        {
            // The flower radius is a quarter of the heart size. w1 is used for both axes, so the
            // points lie on a circle before jitter.
            w1 = HeartSize.Width / 4;
            h1 = HeartSize.Height / 4;
            PointF[] ellipse = new PointF[plen];
            double dr = 2 * Math.PI / plen;
            for (int i = 0; i < plen; i++)
            {
                double angle = i * dr;
                ellipse[i] =
                    new PointF((float)(x + w1 * Math.Cos(angle)) + pspeed[i],
                    (float)(y + w1 * Math.Sin(angle)) + pspeed[i]);
            }
            GraphicsPath graphicsPath = new GraphicsPath();
            // AddCurve draws a smooth spline through the 3 to 9 jittered points, and CloseFigure
            // joins its ends.
            graphicsPath.AddCurve(ellipse);
            graphicsPath.CloseFigure();
            System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(128, color));
            g.FillPath(brush, graphicsPath);
            graphicsPath.Dispose();
            brush.Dispose();
        }
        public void DrawFlower1(ref Graphics g)
        {
            w1 = HeartSize.Width*2;
            h1 = HeartSize.Height*2;
            // HeartSize starts at 20 or more, so w1 ≥ 40 and maxRadius ≥ 12, which guarantees
            // points. At width 20, rings are at radii 4, 6, 8 and 10, with 1024 points each,
            // tracing r = i·sin(8θ).
            int maxRadius = (int)(w1 * 0.303);
            int n = 8;
            List<Point> points = new List<Point>();
            int startRadius = (int)(0.4 * maxRadius);
            int step = (int)(0.2 * maxRadius);
            // Clamping both values to at least 1 keeps the ring loop advancing for small sizes.
            startRadius = startRadius <= 0 ? 1 : startRadius;
            step = step <= 0 ? 1 : step;
            for (int i = startRadius; i < maxRadius; i += step)
            {
                for (int j = 0; j < 1024; j++)
                {
                    double ang = j * Math.PI / 512;
                    double dis = i * Math.Sin(n * ang);
                    int dx = (int)Math.Round(dis * Math.Cos(ang) * 2);
                    int dy = (int)Math.Round(dis * Math.Sin(ang));
                    points.Add(new Point((int)(x + dx), (int)(y + dy * 2)));
                }
            }
            GraphicsPath graphicsPath = new GraphicsPath();
            for (int i = 0; i < points.Count - 1; i++)
            {
                graphicsPath.AddLine(points[i], points[i + 1]);
            }
            graphicsPath.AddLine(points[points.Count - 1], points[0]);
            graphicsPath.CloseFigure();
            System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(128, color));
            g.FillPath(brush, graphicsPath);
            graphicsPath.Dispose();
            brush.Dispose();
            graphicsPath.Dispose();
        }
    }
}
