using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Talranor.BLL
{
    // A falling meteor with a fading tail, drawn frame by frame like LoveHeart (mode 0: passing across, 1: a shower, 2: fewer, larger ones).
    public class Meteor
    {
        Random random;
        float x, y, speed, length, width;
        int w, h, mode;
        Color color;

        public Meteor(Random random, int w, int h, int mode)
        {
            this.random = random;
            this.w = w;
            this.h = h;
            this.mode = mode;
            Inin();
            y = random.Next(0, h);
        }

        public void Inin()
        {
            x = random.Next(0, w + h / 2);
            y = -random.Next(0, h / 2 + 1);
            speed = random.Next(4, 12) * (mode + 1);
            length = random.Next(40, 120) * (mode + 1);
            width = mode == 2 ? 3f : 1.5f;
            color = Color.FromArgb(255, 255, 255 - random.Next(0, 60), 200 + random.Next(0, 56));
        }

        public void Move()
        {
            x -= speed * 0.6f;
            y += speed;
            if (y - length > h || x + length < 0)
                Inin();
        }

        public void Draw(ref Graphics g)
        {
            PointF head = new PointF(x, y);
            PointF tail = new PointF(x + length * 0.6f, y - length);
            using (LinearGradientBrush brush = new LinearGradientBrush(tail, head, Color.FromArgb(0, color), color))
            using (Pen pen = new Pen(brush, width))
            {
                g.DrawLine(pen, tail, head);
            }
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillEllipse(brush, x - width, y - width, width * 2, width * 2);
            }
        }
    }
}
