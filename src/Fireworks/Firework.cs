/*
 * Animates one firework on a caller-supplied Graphics, one frame per DrawFrame call. A spark rises
 * from the lower part of the image to a random burst height. It then spreads into evenly spaced
 * petals. Near the end the petals drift down, and then Initialize re-randomizes every value so the
 * same object launches again. Every random choice comes from the Random passed to the constructor,
 * and burstSize is the shared counter that drives both the explosion radius and the timing of its
 * phases.
 */
using System;
using System.Drawing;
using System.CodeDom;

namespace Fireworks
{
    class Firework
    {

        private float sparkSpeed;//火花上升速度
        private float sparkX;//火花X位置
        private float sparkY;//火花Y位置
        private Color[] petalColors;//花瓣颜色集合
        private int petal;//花瓣
        private int petalRadius;//花瓣半径
        private int[] petalRadii;//单个烟花花瓣半径集合
        private int[] petalFallSpeeds;//花瓣坠落速度
        private int[] petalX;//花瓣X位置
        private int[] petalY;//花瓣Y位置
        /// <summary>
        /// Stored from the constructor rather than created here, so all randomness follows the
        /// caller's generator.
        /// </summary>
        private Random random;//随机产生器
        private int petalDistance;//花瓣到爆炸中心的距离
        private int pointX;//花瓣点X坐标
        private int pointY;//花瓣点Y坐标
        private int width;//图片尺寸X
        private int height;//图片尺寸Y
        private double angle;
        private int sparkSize;//加载火花的尺寸
        private int trailLength;//火花尾迹长度
        private int burstHeight;//爆炸高度
        private Color sparkColor;//火花颜色
        private Color fireworkColor;//烟花颜色
        private Color fireworkColor2;//烟花颜色
        /// <summary>
        /// Starts at 6 and goes up by one per explosion frame. It is at once the current expansion
        /// radius and the clock compared against burstDuration.
        /// </summary>
        private int burstSize;//烟花从小到大的大小
        private int burstDuration;//烟花爆炸后保持的时间
        private int petalCount;//烟花花色数量

        /// <summary>
        /// Palette for the rising spark, for petal colors and for one of the three colors that
        /// petals cycle through.
        /// </summary>
        private Color[] sparkColors = new Color[] {
        Color.White,
        Color.WhiteSmoke,
        Color.Orange,
        Color.Yellow,
        Color.Pink,
        Color.LightSalmon
        };
        private Color[] rainbowColors = new Color[] {
        Color.Red,
        Color.Orange,
        Color.Yellow,
        Color.Green,
        Color.Cyan,
        Color.Blue,
        Color.Purple
        };
        private Color[] lightColors = new Color[] {
        Color.WhiteSmoke,
        Color.Orange,
        Color.LightYellow,
        Color.LightPink,
        Color.Salmon,
        Color.LightGoldenrodYellow,
        Color.Yellow
        };

        /// <summary>
        /// Random.Next throws when its lower bound exceeds the upper one, so width must be at least
        /// 20 for the sparkX range to be valid.
        /// </summary>
        public Firework(Random random, int width, int height)
        {
            this.random = random;
            this.width = width;
            this.height = height;
            Initialize();
        }

        /// <summary>
        /// 烟花赋值初始化
        /// </summary>
        private void Initialize()
        {
            sparkSize = 1;//火花大小初始化
            trailLength = random.Next((int)(height * 0.1), (int)(height * 0.4));//火花尾迹长度

            // The trail length later becomes the alpha of the brightest trail segment, and alpha
            // cannot go above 255.
            if (trailLength > 255) trailLength = 255;
            sparkSpeed = random.Next(4, 10);//火花上升速度
            sparkX = random.Next(10, width - 10);//火花X位置
            // Screen y grows downward, so the spark starts between 60% and 90% of the height, near
            // the bottom.
            sparkY = random.Next((int)(height * 0.6), (int)(height * 0.9));//火花Y位置

            burstHeight = random.Next((int)(height * 0.1), (int)(height * 0.5));//爆炸高度
            // For a width of 800 this is Next(32, 100) + 50, giving 82 to 149 frames of explosion.
            burstDuration = random.Next(width / 25, width / 8) + 50;//烟花爆炸后保持时间
            burstSize = 6;//烟花从小到大的大小
            petalCount = random.Next(30, 50);//烟花花色数量

            petalColors = new Color[petalCount];//花瓣颜色集合
            for (int i = 0; i < petalColors.Length; i++)
            {
                petalColors[i] = sparkColors[random.Next(0, sparkColors.Length - 1)];//产生随机的烟花颜色
            }
            petalRadii = new int[petalCount];//单个烟花花瓣半径集合
            for (int i = 0; i < petalRadii.Length; i++)
            {
                // A per-petal offset of 1 to 5 added to burstSize, so petal tips sit at slightly
                // different distances.
                petalRadii[i] = random.Next(1, 6);
            }
            sparkColor = sparkColors[random.Next(0, sparkColors.Length - 1)];//产生随机的火花颜色
            fireworkColor = rainbowColors[random.Next(0, rainbowColors.Length - 1)];//产生随机的烟花颜色
            fireworkColor2 = lightColors[random.Next(0, lightColors.Length - 1)];

            petalFallSpeeds = new int[petalCount];//花瓣坠落速度
            petalX = new int[petalCount];//花瓣X位置
            petalY = new int[petalCount];//花瓣Y位置
            for (int i = 0; i < petalFallSpeeds.Length; i++)
            {
                // Values run from -6 to 5; in the falling phase only petals with a positive speed
                // are drawn or moved.
                petalFallSpeeds[i] = random.Next(-6, 6);
                petalX[i] = 0;
                petalY[i] = 0;
            }
            pointX = 0;
            pointY = 0;
        }

        /// <summary>
        /// 烟花爆炸效果
        /// </summary>
        private void Explode(ref Graphics a)
        {
            // Once burstSize passes burstDuration nothing is drawn, though DrawFrame resets before
            // that happens.
            if (burstSize <= burstDuration)
            {
                for (int i = 0; i < petalCount; i++)
                {
                    // The expansion lasts until 80 frames before the end. With burstDuration 130,
                    // petals spread while burstSize is 6 to 50 and fall from 51 to 129.
                    if (burstSize <= (burstDuration - 80))
                    {
                        //花瓣向外扩散的效果
                        angle = i * 2 * Math.PI / petalCount;
                        // Petal angles are evenly spaced around the circle, and the distance grows
                        // by one pixel each frame.
                        petalDistance = petalRadii[i] + burstSize;//花瓣
                        pointX = (int)(sparkX + petalDistance * Math.Cos(angle));
                        pointY = (int)(sparkY + petalDistance * Math.Sin(angle));
                        //draw flash
                        a.FillEllipse(new SolidBrush(Color.FromArgb(1, sparkColor)),
                            sparkX - burstSize - 5, sparkY - burstSize - 5,
                            2 * burstSize + 10, 2 * burstSize + 10);
                        // A thin triangle from the petal tip back to the burst center. Its side
                        // point moves right when the tip is right of center, which mirrors the
                        // shape.
                        Point[] points = {new Point(pointX,pointY),
                        new Point(pointX-2,pointY+2),
                        new Point((int)sparkX, (int)sparkY) };
                        if (pointX > sparkX) points = new Point[] {
                            new Point(pointX,pointY),
                            new Point(pointX+2,pointY+2),
                            new Point((int)sparkX,(int)sparkY)
                        };
                        // Colors cycle each frame by burstSize mod 3: 0 gives sparkColor, 1
                        // fireworkColor and 2 fireworkColor2.
                        a.FillPolygon(new SolidBrush((burstSize % 3 == 0 ? sparkColor
                        : (burstSize % 3 == 1 ? fireworkColor : fireworkColor2))), points);
                        // The last expanded tip becomes the starting point for the falling phase.
                        petalX[i] = pointX;
                        petalY[i] = pointY;
                    }
                    else
                    {
                        //花瓣坠落的效果
                        if ((burstSize % 5) == 0 && petalFallSpeeds[i] > 0)
                            petalY[i] += petalFallSpeeds[i];
                        if (petalFallSpeeds[i] > 0)
                            a.FillEllipse(new SolidBrush((burstSize % 3 == 0 ? sparkColor
                       : (burstSize % 3 == 1 ? fireworkColor : fireworkColor2))), petalX[i], petalY[i], 2, 2);
                        if (petalFallSpeeds[i] > 0) petalY[i]++;
                    }

                }
                // Advances once per frame, not once per petal.
                burstSize++;
            }

        }

        /// <summary>
        /// 绘制随机颜色的虚线圆环
        /// </summary>
        /// <param name="a"></param>
        private void DrawRings(ref Graphics a)
        {
            if (burstSize <= burstDuration)
            {
                int RD;
                // Draws burstSize concentric dashed circles, from radius burstSize down to 1, each
                // in a randomly picked petal color.
                for (int i = burstSize; i >= 1; i--)
                {

                    RD = random.Next(0, petalColors.Length - 1);
                    Pen pen = new Pen(petalColors[RD], 1);
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    a.DrawEllipse(pen, (int)sparkX - i, (int)sparkY - i, 2 * i, 2 * i);
                    pen.Dispose();
                }
                // Increments the same counter Explode uses, so calling both in one frame would
                // advance the explosion twice.
                burstSize++;
            }

        }

        /// <summary>
        /// 绘制烟花的一帧
        /// </summary>
        /// <param name="a"></param>
        public void DrawFrame(ref Graphics a)
        {
            // A smaller y is higher on screen, so the spark bursts once it rises above
            // burstHeight.
            if (sparkY < burstHeight)
            {
                //起爆后运动
                Explode(ref a);
                // Explode stops at burstDuration - 1 and then raises the counter to burstDuration,
                // so the firework restarts right after its last drawn frame.
                if (burstSize >= burstDuration)//烟花爆炸点消失后再次初始化烟花所有参数
                    this.Initialize();
            }
            else
            {
                //火花上升，直到爆炸点
                sparkY -= sparkSpeed;//火花上升速度
                                         //火花发光效果
                a.FillEllipse(new SolidBrush(Color.FromArgb(128, sparkColor)),
                    sparkX - 4, sparkY - 4, 10 * sparkSize, 10 * sparkSize);
                // The solid core is drawn over the half-transparent glow drawn just before it.
                a.FillEllipse(new SolidBrush(Color.FromArgb(255, sparkColor)),
                    sparkX, sparkY, 5 * sparkSize, 5 * sparkSize);
                #region 火花
                // Each one-pixel segment below the spark is more transparent than the last. With
                // trailLength 100, alpha falls from 100 at the head to 1 at the bottom.
                for (int i = 0; i < trailLength; i++)
                {
                    Pen pen = new Pen(Color.FromArgb(trailLength - i, sparkColor), 2 * sparkSize);
                    pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
                    a.DrawLine(pen, sparkX + 2, sparkY + i, sparkX + 2, sparkY + i + 1);
                    pen.Dispose();
                }
                #endregion
            }
        }
    }
}
