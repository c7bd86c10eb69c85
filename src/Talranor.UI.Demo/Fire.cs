/*
 * Animates a firework on a supplied Graphics surface using two 20 ms WinForms timers. Calling rise
 * starts the first timer, which moves top up by 10 per tick toward the launch point's Y, then
 * hands off to the second. Each tick of the second calls fire, which grows 14 or 15 spokes outward
 * until a random step limit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace Talranor.UI
{
    public class Fire
    {
        Point p时光旅行器;
        int top时光旅行器;
        Graphics 时光旅行人;//面板上创建的画板
        Color daiwei;

        Timer time1时光旅行器 = new Timer();
        Timer time2时光旅行器 = new Timer();
        int step时光旅行器 = 0;
        /// <summary>
        /// One row per spoke holding its last six positions; 16 rows cover the at most 15 spokes.
        /// </summary>
        Point[,] qqq时光旅行器 = new Point[16, 6];
        Random r = new Random();


        public Fire(int x, int y, int top, Color c, Graphics g)
        {
            p时光旅行器 = new Point(x, y);
            top时光旅行器 = top;
            时光旅行人 = g;
            daiwei = c;


            time1时光旅行器.Tick += new EventHandler(time1_Tick);
            time1时光旅行器.Interval = 20;

            time2时光旅行器.Tick += new EventHandler(this.time2_Tick);
            time2时光旅行器.Interval = 20;


        }

        void time2_Tick(Object sender, EventArgs e)
        {
            fire();
        }


        void time1_Tick(Object sender, EventArgs e)
        {

            // With top 100 and Y 50, top drops five times; the sixth tick switches timers.
            if (top时光旅行器 > p时光旅行器.Y)
            {
                draw_white();
                top时光旅行器 -= 10;
                draw_color();

            }
            else
            {
                draw_white();
                time1时光旅行器.Enabled = false;
                time2时光旅行器.Enabled = true;

            }
        }



        public void rise()
        {

            time1时光旅行器.Enabled = true;
        }

        /// <summary>
        /// 光
        /// </summary>
        void draw_color()
        {
            Color color = Color.FromArgb(r.Next(256), r.Next(256), r.Next(256));

            时光旅行人.FillEllipse(new SolidBrush(color), p时光旅行器.X, p时光旅行器.Y, 2, 2);


        }

        void draw_white()
        {
            Color color = Color.FromArgb(r.Next(256), r.Next(256), r.Next(256));

            时光旅行人.FillEllipse(new SolidBrush(color), p时光旅行器.X, top时光旅行器, 2, 2);

        }

        /// <summary>
        /// 烟花
        /// </summary>
        void fire()
        {

            // step is never reset, so spokes move 2 pixels farther per tick; exclusive upper
            // bounds make a 14 or 15 and all 10 to 39.
            step时光旅行器++;

            //炸成14到16股
            int a = r.Next(14, 16);

            //总步长10到40
            int all = r.Next(10, 40);

            int l;

            //这里是每一股上的长度
            for (int i = 0; i < a; i++)
            {
                double sin = Math.Abs(Math.Sin(i * Math.PI / 8));
                double cos = Math.Abs(Math.Cos(i * Math.PI / 8));
                int x = i > 4 && i < 12 ? -1 : 1;
                int y = i <= 8 ? -1 : 1;
                // Slots rotate: the point stored six ticks ago is drawn over again before being
                // replaced.
                int x1 = step时光旅行器 % 6;

                画上这个颜色(qqq时光旅行器[i, x1], daiwei);
                //计算坐标
                qqq时光旅行器[i, x1].X = Convert.ToInt32(p时光旅行器.X + 3 + x * step时光旅行器 * 2 * cos);
                // For step 3, i 2: X = p.X + 3 + 4.24 → p.X + 7; Y = p.Y + 3 − 4.24 + 1 → p.Y;
                // integer step / 3 pulls points downward.
                qqq时光旅行器[i, x1].Y = Convert.ToInt32(p时光旅行器.Y + 3 + y * step时光旅行器 * 2 * sin + step时光旅行器 / 3);
                //显示

                画上这个颜色(qqq时光旅行器[i, x1], daiwei);
            }

            l = 6;

            if (step时光旅行器 >= all)
            {
                time2时光旅行器.Enabled = false;

                for (int i = 0; i < a; i++)
                {
                    // Last tick repaints 4 or 5 stored slots per spoke.
                    l = r.Next(4, 6);

                    for (int j = 0; j < l; j++)
                    {
                        画上这个颜色(qqq时光旅行器[i, j], daiwei);
                    }
                }

            }


            // Diameter is 6 mid-burst, or the last random 4 or 5 at the end.
            时光旅行人.FillEllipse(new SolidBrush(Color.YellowGreen), p时光旅行器.X - l / 2, p时光旅行器.Y - l / 2, l, l);



        }


        /// <summary>
        /// 绘制
        /// </summary>
        void 画上这个颜色(Point a, Color b)
        {

            Random r = new Random();
            Color color = Color.FromArgb(r.Next(256), r.Next(256), r.Next(256));
            // Each dot is 1 to 4 pixels per side.
            float w = this.r.Next(1, 5);
            float h = this.r.Next(1, 5);
            时光旅行人.FillEllipse(new SolidBrush(color), a.X, a.Y, w, h);

        }








    }
}
