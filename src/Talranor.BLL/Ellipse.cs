/*
 * Animates one frame per Draw call. Small dots drift diagonally, and a central figure is chosen by
 * reply1. With reply1 = 0 the figure is a ring of gradient pie slices with a white core. With
 * reply1 = 1 it is a white ellipse with 50 concentric gradient outlines whose colors change every
 * 20 calls. Inin creates the random dots and gradient state, and Draw paints them and advances the
 * dots and the counter i.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Talranor.BLL
{
    public class Ellipse
    {
        Random random;
        int w, h, reply1;
        int flowerlen;

        int[] vlen;
        int[] Speed;

        Color[] Colors;
        Color[] Colorsend;
        Point[] ellipse;
        int j;
        int i;
        int FlowerS;
        Color[] colz = { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Cyan, Color.Blue, Color.Purple, Color.Fuchsia, Color.Pink };
        Color[] col = { Color.White, Color.Orange, Color.Yellow, Color.Gold };
        Color[] col1 = { Color.Red, Color.Pink, Color.Fuchsia, Color.Red, Color.Fuchsia, Color.FromArgb(255, 255, 128, 255), Color.IndianRed, Color.Fuchsia };
        Color[] collor2 = { Color.Orange, Color.Yellow, Color.Gold, Color.Lime, Color.Cyan, Color.FromArgb(255, 0, 128, 255), Color.GreenYellow, Color.Pink };
        public Ellipse(int W, int H, int reply1)
        {
            w = W;
            h = H;

            this.reply1 = reply1;
            Inin();
        }
        public void Inin()
        {
            random = new Random();
            // Random.Next excludes the upper bound, so there are 30 to 49 dots.
            flowerlen = random.Next(30, 50);
            Colors = new Color[flowerlen];

            ellipse = new Point[flowerlen];
            vlen = new int[flowerlen];
            Speed = new int[flowerlen];
           

            for (int i = 0; i < Colors.Length; i++)
            {
                Colors[i] = col[random.Next(0, 3)];
                // Dots start within the middle 90% of w and h.
                ellipse[i].X = random.Next((int)(w * 0.05), (int)(w * 0.95));
                ellipse[i].Y = random.Next((int)(h * 0.05), (int)(h * 0.95));
                vlen[i] = random.Next(3, 6);
                // Next(1, 2) always returns 1, so each dot moves by (1, 1) per Draw.
                Speed[i] = random.Next(1, 2);
            }
            // j is both the number of concentric outlines and the gradient length. The field i
            // counts reply1 == 1 frames.
            j = 50;
            i = 0;
            FlowerS = 1;
            Colorsend = new Gradients.DataHelper().CreateColorGradient(colz[0], colz[1], j);
        }
        public void Draw(ref Graphics g, int width, int height)
        {
            for (int i = 0; i < flowerlen; i++)
            {
                g.FillEllipse(new SolidBrush(Colors[i]), ellipse[i].X, ellipse[i].Y, vlen[i], vlen[i]);
                ellipse[i].X += Speed[i];
                ellipse[i].Y += Speed[i];
            }
            if (reply1 == 0)
            {
                // With 9 colors, n = 8 slices of 45° each. Each slice's gradient runs from colz[i]
                // at half alpha to colz[i + 1] opaque. The slices are centred in the w×h area.
                int n = colz.Length - 1; int k = 255;
                for (int i = 0; i < n; i++)
                {
                    LinearGradientBrush brush = new LinearGradientBrush(
                    new Rectangle(0, 0, width, height),
                    Color.FromArgb(128, colz[i]),
                    Color.FromArgb(k, colz[i + 1]),
                    LinearGradientMode.Vertical);

                    g.FillPie(brush, (w - width) / 2, (h - height) / 2, width, height, (int)(i * 360d / n), (int)(360d / n));
                    brush.Dispose();
                }
                double x = 0.9;
                // The white ellipse covers the centre at 90% size, leaving only a rim of the
                // slices visible.
                g.FillEllipse(new SolidBrush(Color.White), (w - (int)(width * x)) / 2, (h - (int)(height * x)) / 2, (int)(width * x), (int)(height * x));
            }
            if (reply1 == 1)
            {
                g.FillEllipse(new SolidBrush(Color.White), (w - width) / 2, (h - height) / 2, width, height);
                // Here i is the field, because the loop variables are out of scope. The palette
                // changes at i = 20, 40 and so on. FlowerS starts at 1 and wraps to 0 after col1's
                // 8 entries.
                if (i % 20 == 0 && i > 0)
                {
                    FlowerS++;
                    if (FlowerS >= col1.Length) FlowerS = 0;
                    Colorsend = new Gradients.DataHelper().CreateColorGradient(col1[FlowerS], collor2[FlowerS], j);
                }
                for (int f = 0; f < j; f++)
                {
                    // Each outline shrinks by 1 px from the full size, with f from 0 to j − 1, and
                    // is centred on (w/2, h/2). Colorsend is read at index f.
                    g.DrawEllipse(new Pen(Color.FromArgb(255, Colorsend[f])), w / 2 - (width - f) / 2, h / 2 - (height - f) / 2, width - f, height - f);
                }
                i++;
            }
        }
    }
}
