/*
 * Draws demonstration curves and shapes on a WinForms window, one figure or sequence per button.
 * Most handlers paint straight onto the window through CreateGraphics, so their pictures vanish at
 * the next repaint. The animated curve persists because each timer tick renders a fresh Bitmap and
 * installs it as BackgroundImage, while the star and colour wheel picture is written to a PNG file
 * instead of the screen. Handlers share formGraphics, which each one reassigns before use;
 * pointsTable, which gets its x and y columns on Load and is refilled by the cardioid and heart
 * handlers; and frame, which carries the animation step between ticks.
 */
using Gradients;
using ShapeEffects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Talranor.UI
{
    public class Form2 : Form
    {
        /// <summary>
        /// Shared by several handlers: each one that uses it first assigns a new window Graphics,
        /// and the cardioid handler disposes its own at the end.
        /// </summary>
        private Graphics formGraphics = null;
        private Button lineDriveButton;
        private Button bangButton;
        /// <summary>
        /// Holds plotted points as double x, y rows. The columns exist only after Form2_Load runs,
        /// and the cardioid handler swaps in a de-duplicated copy that keeps the same columns.
        /// </summary>
        private System.Data.DataTable pointsTable = new System.Data.DataTable("");
        private System.Windows.Forms.Timer secondaryTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Drives the animated curve; its Interval is never set here, so it ticks at the WinForms
        /// default of 100 ms.
        /// </summary>
        private System.Windows.Forms.Timer animationTimer = new System.Windows.Forms.Timer();
        private Label counterLabel;
        private Button cardioidButton;
        private Button heartButton;
        private Button mouthButton;
        private Button taijiButton;
        private Button sourceButton;
        private Button curveButton;
        private Panel hiddenPanel;

        private Brush LineBrush { get; set; } = Brushes.Red;
        /// <summary>
        /// Animation step carried between ticks: it starts at 1, advances by 3 and sets the sine
        /// frequency of the curve.
        /// </summary>
        private int frame = 1;
        private Color[] rainbowColors = new Color[] { Color.Red, Color.Orange, Color.LightYellow, Color.LightGreen, Color.Cyan, Color.LightBlue, Color.Fuchsia, Color.Pink };
        private Color[] starColors = new Color[] { Color.White, Color.Yellow, Color.WhiteSmoke };
        private System.ComponentModel.IContainer components = null;


        public Form2()
        {
            InitializeComponent();
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            // These columns must exist before the cardioid or heart handlers add two-value rows.
            pointsTable.Columns.Add("x", typeof(double));
            pointsTable.Columns.Add("y", typeof(double));
        }

        private void LineDriveButton_Click(object sender, EventArgs e)
        {
            // Removing before adding keeps exactly one subscription, so repeated clicks restart
            // the timer rather than making each tick draw several frames.
            animationTimer.Tick -= new EventHandler(AnimationTimer_Tick);
            animationTimer.Tick += new EventHandler(AnimationTimer_Tick);
            animationTimer.Start();
        }

        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            counterLabel.Text = "" + frame + "";

            // The bitmap is 50 pixels smaller than the client area in each direction, and Bitmap
            // rejects a zero or negative size, so a tiny window skips the frame.
            if (ClientSize.Width <= 50 || ClientSize.Height <= 50)
            {
                return;
            }
            Bitmap bitmap = new Bitmap(ClientSize.Width - 50, ClientSize.Height - 50);
            var bitmapGraphics = System.Drawing.Graphics.FromImage(bitmap);
            bitmapGraphics.SmoothingMode = SmoothingMode.AntiAlias;



            List<PointF> points = new List<PointF> ();
            for (double t = -2.5; t < 2.5; t += 0.01)
            {
                double py = 0;
                // Integer division makes frame / 10 change only every few ticks. Frames 1, 4 and 7
                // give 0, leaving just the cube root of t squared. Frames 10, 13 and 16 give 1,
                // which adds sin(πt) scaled by the square root term, and that term is zero at t =
                // -2.5.
                py = Math.Pow(t * t, 1.0 / 3) + 0.9 * Math.Sqrt(6.25 - Math.Pow(t, 2)) * Math.Sin((frame / 10) * Math.PI * t);
                //上下翻转
                py *= -1;

                // One unit is 100 pixels, and the curve is centred on half the outer form size,
                // which exceeds half the bitmap size, so it lands right of and below the bitmap
                // centre.
                double px = t * 100;
                py *= 100;
                px += this.Width / 2;
                py += this.Height / 2;

                points.Add(new PointF()
                {
                    X = (float)px,
                    Y = (float)py,
                });
            }

            // Joins consecutive samples, about 500 of them, with 2-pixel segments.
            Pen linePen = new Pen(LineBrush, 2);
            for (int i = 1; i < points.Count; i++)
            {
                bitmapGraphics.DrawLine(linePen, points[i - 1], points[i]);
            }

            linePen.Dispose();
            bitmapGraphics.Dispose();
            // The new image is installed before the old one is disposed, so the form never holds a
            // disposed background image.
            Image oldImage = this.BackgroundImage;
            this.BackgroundImage = bitmap;
            oldImage?.Dispose();

            frame += 3;
            // Frames run 1, 4, … 400, which makes 134 drawn frames; the tick that reaches 403
            // resets to 1 and stops, so the next click replays from the start.
            if (frame > 400)
            {
                frame = 1;
                animationTimer.Stop();
            }
        }

        private void BangButton_Click(object sender, EventArgs e)
        {
            // Each step draws straight onto the window and then waits on a message box, so the
            // arc, its filled half ellipse and the smaller fill appear one at a time.
            formGraphics = this.CreateGraphics();
            formGraphics.DrawArc(new Pen(Color.Blue), 20, 10, 60, 80, 0, 180);
            MessageBox.Show("沿指定尺寸的矩形的边框绘制弧");

            using (var path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddArc(20, 10, 60, 80, 0, 180);
                formGraphics.FillPath(Brushes.Red, path);
                MessageBox.Show("把Path填充为指定的颜色");
            }

            using (var path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddArc(10, 20, 40, 40, 0, 180);
                formGraphics.FillPath(Brushes.Red, path);
                MessageBox.Show("把小弧度Path填充为红色");
            }

            // Both arcs go into one path, so they join into a single figure, with a line linking
            // the end of the first arc to the second, and that combined outline is filled.
            formGraphics.Clear(Color.Black);
            using (var path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddArc(20, 10, 60, 80, 0, 180);
                path.AddArc(10, 20, 40, 40, 0, 180);
                formGraphics.FillPath(Brushes.Red, path);//两个弧的Path
            }
        }

        private void CardioidButton_Click(object sender, EventArgs e)
        {
            pointsTable.Rows.Clear();
            formGraphics = this.CreateGraphics();
            int centerX = ClientSize.Width / 2;
            int centerY = ClientSize.Height / 2;
            SetAntiAlias();
            Pen pen = new Pen(Color.Red);
            int radius = 30;
            // The origin moves to the client centre and the axes turn 270 degrees clockwise. The
            // cusp at curve point (30, 0), angle 0, lands 30 pixels above centre, and the far
            // point (-90, 0), angle π, lands 90 pixels below.
            formGraphics.TranslateTransform(centerX, centerY);
            formGraphics.RotateTransform(270);
            // Steps 0.01 radians from 0 to just under 2π, giving 629 points, each plotted as a 1×1
            // rectangle and recorded in pointsTable.
            for (double angle = 0; angle < Math.PI * 2; angle += 0.01)
            {
                //心形线是平摆线中固定滚动圆和滚动圆的半径相等时的轨迹
                double px = radius * (2 * Math.Cos(angle) - Math.Cos(2 * angle));
                double py = radius * (2 * Math.Sin(angle) - Math.Sin(2 * angle));
                formGraphics.DrawRectangle(pen, (int)px, (int)py, 1, 1);
                pointsTable.Rows.Add(new object[] { px, py });
            }
            // Shows centerX as the message text and centerY as the caption.
            MessageBox.Show(centerX.ToString(), centerY.ToString());

            Color[] gradientColors = new DataHelper().CreateColorGradient(Color.Red, Color.GreenYellow, 10);

            // ToTable with distinct set to true drops rows whose x and y match exactly, and the
            // copy gives the inner loop a separate table to walk.
            pointsTable = pointsTable.DefaultView.ToTable(true, "x", "y");
            var pointsCopy = pointsTable.Copy();
            Random random = new Random();
            foreach (DataRow dtrow in pointsTable.Rows)
            {
                int bIndex = 0;

                foreach (DataRow TableDtrow in pointsCopy.Rows)
                {
                    Color randColor = Color.FromArgb(random.Next(256), random.Next(256), random.Next(256));
                    // Joins the current point to every point in the copy; the next call draws the
                    // same segment in red over the random colour.
                    formGraphics.DrawLine(new Pen(randColor), Convert.ToInt32(dtrow[0]), Convert.ToInt32(dtrow[1]),
                        Convert.ToInt32(TableDtrow[0]), Convert.ToInt32(TableDtrow[1]));

                    formGraphics.DrawLine(new Pen(Color.Red), Convert.ToInt32(dtrow[0]), Convert.ToInt32(dtrow[1]),
               Convert.ToInt32(TableDtrow[0]), Convert.ToInt32(TableDtrow[1]));
                    bIndex++;

                    if (bIndex >= gradientColors.Length)
                    {
                        bIndex = 0;
                    }
                }

                // Integer division bounds the outer loop: with 629 rows the limit is 6, so rows at
                // indexes 0 through 7 are each joined to every row before the break. All of these
                // lines are drawn in the translated, rotated space set above.
                if (dtrow.Table.Rows.IndexOf(dtrow) > pointsTable.Rows.Count / 100)
                {
                    break;
                }
            }

            formGraphics.Dispose();
        }

        private void SetAntiAlias()
        {
            formGraphics.SmoothingMode = SmoothingMode.AntiAlias;
        }

        private void HeartButton_Click(object sender, EventArgs e)
        {
            //爱心效果
            formGraphics = this.CreateGraphics();
            formGraphics.Clear(Color.Black);
            formGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            int centerX = ClientSize.Width / 2;
            int centerY = ClientSize.Height / 2;

            int heartWidth = 100;
            int heartHeight = 100;
            pointsTable.Rows.Clear();
            // Samples a 3 by 3 square in about 30 rows of 60 points. A point is inside the heart
            // when (x² + y² - 1)³ - x²y³ is zero or less; for example, x = 0, y = 0 gives -1.
            for (float y = 1.5F; y > -1.5F; y -= 0.1f)
            {
                for (float x = -1.5F; x < 1.5F; x += 0.05f)
                {
                    var value = x * x + y * y - 1;
                    value = value * value * value - x * x * y * y * y;

                    if (value <= 0.0f)
                    {
                        //绘制心形线
                        formGraphics.FillEllipse(Brushes.White, centerX + x * (heartWidth / 2), centerY - y * (heartHeight / 2), 1, 1);
                        // heartHeight / 2 is the integer 50, so one unit is 50 pixels. The white
                        // dots form the upright heart. This gold dot swaps the axes, taking x from
                        // centerY + 50y and y from 50x, so it draws a turned copy near the top
                        // edge. The green 33-pixel circles use a fixed baseline of 400.
                        formGraphics.FillEllipse(Brushes.Gold, centerY + y * (heartHeight / 2), 0 + x * (heartWidth / 2), 1, 1);
                        formGraphics.FillEllipse(Brushes.Green, centerX + x * (heartWidth / 2), 400 - y * (heartHeight / 2), heartWidth / 3, heartHeight / 3);


                        // Stores y with a plus sign where the white dots subtract it, so the
                        // stored points are the vertical mirror of the white heart.
                        pointsTable.Rows.Add(new object[] { centerX + x * (heartWidth / 2), centerY + y * (heartHeight / 2) });
                    }
                }
            }

            Matrix matrix = new Matrix();
            //定义一个2D仿射变换矩阵。
            matrix.Rotate(90);

            // Because it is set after the loops, the rotation leaves everything drawn above
            // unchanged and affects only later drawing through this same Graphics object.
            formGraphics.Transform = matrix;
        }
        private void MouthButton_Click(object sender, EventArgs e)
        {
            formGraphics = this.CreateGraphics();
            formGraphics.Clear(Color.Black);
            formGraphics.SmoothingMode = SmoothingMode.AntiAlias;

            int centerX = ClientSize.Width / 2;
            int centerY = ClientSize.Height / 2;

            // Fixed at (100, 100) rather than tied to the client size.
            PointF mouthCenter = new PointF(100, 100); // 嘴巴中心
            float mouthWidth = 90; // 嘴巴宽度
            float mouthHeight = 60; // 嘴巴高度

            // 用两段弧线绘制嘴巴
            GraphicsPath mouthPath = new GraphicsPath();
            // Both half arcs share one bounding rectangle, so together they trace the whole 90×60
            // ellipse, which CloseFigure ends for filling and outlining.
            mouthPath.AddArc(mouthCenter.X - mouthWidth / 2, mouthCenter.Y - mouthHeight / 2,
                mouthWidth, mouthHeight, 180, 180); // 上半部分
            mouthPath.AddArc(mouthCenter.X - mouthWidth / 2, mouthCenter.Y - mouthHeight / 2,
                mouthWidth, mouthHeight, 0, 180); // 下半部分
            mouthPath.CloseFigure();

            // 绘制嘴巴
            using (Brush brush = new SolidBrush(Color.Red))
            {
                formGraphics.FillPath(brush, mouthPath);
            }

            // 绘制嘴巴轮廓
            using (Pen pen = new Pen(Color.Black, 2))
            {
                formGraphics.DrawPath(pen, mouthPath);
            }
        }
        private void TaijiButton_Click(object sender, EventArgs e)
        {//太极
            int centerX = ClientSize.Width / 2;
            int centerY = ClientSize.Height / 2;



            // Renders to an offscreen 720×1280 bitmap that does not depend on the window size; the
            // result is only saved to a file.
            int width = 720;
            int height = 1280;


            int clientWidth = ClientSize.Width;
            int clientHeight = ClientSize.Height;


            Random random = new Random();

            Bitmap canvasBitmap = new Bitmap(width, height);
            Graphics canvasGraphics = Graphics.FromImage(canvasBitmap);
            canvasGraphics.Clear(Color.Black);
            canvasGraphics.SmoothingMode = SmoothingMode.AntiAlias;





            //创建渐变背景
            LinearGradientBrush colorBlend = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.BlueViolet, Color.Blue, LinearGradientMode.Vertical);


            canvasGraphics.FillRectangle(colorBlend, 0, 0, width, height);

            // Next's upper bound is exclusive, so 90 to 99 stars are drawn. They are placed within
            // 5% to 95% of the canvas (36 to 684 across, 64 to 1216 down), with a size argument of
            // 4 to 7.
            var count = new Random().Next(90, 100);
            for (int i = 0; i < count; i++)
            {
                // With three star colours, Next(0, 2) returns 0 or 1, so only White and Yellow are
                // picked.
                new ShapeDrawer().FillStarPolygon(ref canvasGraphics,
        5,
        random.Next((int)(width * 0.05), (int)(width * 0.95)),
        random.Next((int)(height * 0.05), (int)(height * 0.95)),
        random.Next(4, 8),////要指定循环外的随机数，不然会全部同色。
        starColors[random.Next(0, starColors.Length - 1)],
        128);////获取随机颜色，来设置星光闪烁的效果。
            }



            //绘制扇形色环
            var primaryTriadicColorWheelList = rainbowColors;


            // The slices fill the ellipse inscribed in the whole canvas, covering the stars inside
            // it and leaving the corners with gradient and stars. Colours repeat every 8 slices.
            // Start angles truncate i × 11.25 (i = 4 gives 45), and each sweep truncates to 11.
            int pieCount = 32;

            for (int i = 0; i < pieCount; i++)
            {
                canvasGraphics.FillPie((System.Drawing.Brush)new System.Drawing.SolidBrush(primaryTriadicColorWheelList[i % primaryTriadicColorWheelList.Length]),
         0, 0, width, height, (int)(i * 360.0 / pieCount), (int)(360.0 / pieCount));
            }

            // At 0.95 the white ellipse is 684×1216, offset by 18 and 32 pixels, so only that rim
            // of the colour wheel stays visible.
            double redralIndex = 0.95;
            //绘制背景圆
            canvasGraphics.FillEllipse((System.Drawing.Brush)new System.Drawing.SolidBrush(System.Drawing.Color.White),
                (width - (int)(width * redralIndex)) / 2, (height - (int)(height * redralIndex)) / 2, (int)(width * redralIndex), (int)(height * redralIndex));
            //设置仿透明层
            canvasGraphics.FillEllipse((System.Drawing.Brush)new System.Drawing.SolidBrush(System.Drawing.Color.Transparent),
                (width - (int)(width * redralIndex)) / 2, (height - (int)(height * redralIndex)) / 2, (int)(width * redralIndex), (int)(height * redralIndex));


            canvasBitmap.MakeTransparent(Color.Transparent);
            // The name comes from the current time to the second and is relative to the working
            // directory, so two saves in the same second write the same file.
            canvasBitmap.Save(DateTime.Now.ToString("yyyy年MM月dd日-HH时mm分ss秒") + ".png", ImageFormat.Png);



        }

        /// <summary>
        /// Math.Sin reads angle as radians, and radius serves as both length and polar angle. For
        /// example, petalLength 100, petalFactor 0.5 and angle 3 give radius 100·sin(1.5) ≈ 99.7
        /// and the point (99.7·cos 99.7, 99.7·sin 99.7).
        /// </summary>
        private double[] GetPetalPoint(int petalLength, double petalFactor, int angle)
        {
            double radius = petalLength * Math.Sin(angle * petalFactor);
            return new double[]
             {
                 radius * Math.Cos(radius),

                 radius * Math.Sin(radius)
             };
        }
        private void SourceButton_Click(object sender, EventArgs e)
        {

            formGraphics = this.CreateGraphics();
            formGraphics.Clear(Color.Black);
            formGraphics.SmoothingMode = SmoothingMode.AntiAlias;

            int radius = 100;
            int centerX = ClientSize.Width / 2;
            int centerY = ClientSize.Height / 2;

            int rayCount = 24; // 射线数量

            // Rays sit 15 degrees apart; y is subtracted, so angles increase counterclockwise on
            // screen.
            float rayStep = 360f / rayCount;
            for (int i = 0; i < rayCount; i++)
            {
                float angle = i * rayStep;
                float radian = (float)(angle * Math.PI / 180.0); // 角度转弧度

                float endX = centerX + radius * (float)Math.Cos(radian);
                float endY = centerY - radius * (float)Math.Sin(radian);

                // 曲线的控制点
                float controlX = centerX + (radius / 2) * (float)Math.Cos(radian);
                float controlY = centerY - (radius / 2) * (float)Math.Sin(radian);

                using (Pen pen = new Pen(Color.Red, 3f))
                {
                    // The spline runs from the centre out to the end point at 100 pixels and back
                    // to the control point at 50; all three points lie on one ray, so each curve
                    // stays on that line.
                    formGraphics.DrawCurve(pen, new PointF[] {
            new PointF(centerX, centerY),
            new PointF(endX, endY),
            new PointF(controlX, controlY)
        });
                }
            }
        }

        private void CurveButton_Click(object sender, EventArgs e)
        {

            // The chosen colour is only reported by name; every shape below uses fixed colours.
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MessageBox.Show(colorDialog.Color.Name);
            }
            int centerX = ClientSize.Width / 2;
            int centerY = ClientSize.Height / 2;
            // Each figure is drawn onto the window, held by a message box, then cleared for the
            // next one.
            Graphics graphics = this.CreateGraphics();
            graphics.Clear(Color.Black);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;/* 消锯齿 */
            new ShapeDrawer().DrawPetalBeziers(ref graphics, Color.Red, centerX, centerY, 100, 5, 255);
            MessageBox.Show("5角星");
            graphics.Clear(Color.Black);
            new ShapeDrawer().DrawEllipseRing(ref graphics,
                Color.Red, centerX, centerY, 50, 50, 6, 255);
            MessageBox.Show("6瓣花");
            graphics.Clear(Color.Black);
            new ShapeDrawer().DrawEllipseRing(ref graphics,
                Color.Red, centerX, centerY, 50, 50, 10, 255);
            MessageBox.Show("10瓣花");

            graphics.Clear(Color.Black);

            new ShapeDrawer().Rose(ref graphics,
                Color.Red, centerX, centerY, 50, 50, 255);
            MessageBox.Show("Rose");

            graphics.Clear(Color.Black);
            new ShapeDrawer().FillWavePath(ref graphics,
                Color.Red, centerX, centerY, 300, 20, 0);

            MessageBox.Show("Flower large");

            graphics.Clear(Color.Black);
            new ShapeDrawer().FillWavePath(ref graphics,
                Color.Red, centerX, centerY, 300, 20, 1);
            MessageBox.Show("Flower small");

            // A new window Graphics is taken for the two star calls, which differ in point count,
            // colour and final argument.
            graphics = this.CreateGraphics();
            graphics.SmoothingMode = SmoothingMode.AntiAlias;/* 消锯齿 */
            graphics.Clear(Color.Black);
            new ShapeDrawer().FillStarPolygon(ref graphics,
                5, centerX, centerY, 100, Color.Red, 255);//星星钻
            MessageBox.Show("Start");


            graphics.Clear(Color.Black);
            new ShapeDrawer().FillStarPolygon(ref graphics,
                6, centerX, centerY, 100, Color.Green, 128);//星星钻
        }

        /// <summary>
        /// Releases the component container, if there is one, before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the buttons in one column at x = 697 with the counter label to their right, and
        /// hides hiddenPanel. It wires each button and the Load event to its handler, and the Load
        /// hookup is what creates pointsTable's columns.
        /// </summary>
        private void InitializeComponent()
        {
            lineDriveButton = new Button();
            bangButton = new Button();
            counterLabel = new Label();
            cardioidButton = new Button();
            heartButton = new Button();
            mouthButton = new Button();
            taijiButton = new Button();
            sourceButton = new Button();
            curveButton = new Button();
            hiddenPanel = new Panel();
            SuspendLayout();
            lineDriveButton.Location = new Point(697, 12);
            lineDriveButton.Name = "lineDriveButton";
            lineDriveButton.Size = new Size(91, 47);
            lineDriveButton.TabIndex = 1;
            lineDriveButton.Text = "直线驱动";
            lineDriveButton.UseVisualStyleBackColor = true;
            lineDriveButton.Click += new EventHandler(LineDriveButton_Click);
            bangButton.Location = new Point(697, 290);
            bangButton.Name = "bangButton";
            bangButton.Size = new Size(91, 47);
            bangButton.TabIndex = 2;
            bangButton.Text = "bang";
            bangButton.UseVisualStyleBackColor = true;
            bangButton.Click += new EventHandler(BangButton_Click);
            counterLabel.AutoSize = true;
            counterLabel.Location = new Point(838, 377);
            counterLabel.Name = "counterLabel";
            counterLabel.Size = new Size(55, 15);
            counterLabel.TabIndex = 3;
            counterLabel.Text = "Label1";
            cardioidButton.Location = new Point(697, 198);
            cardioidButton.Name = "cardioidButton";
            cardioidButton.Size = new Size(91, 47);
            cardioidButton.TabIndex = 4;
            cardioidButton.Text = "心形线";
            cardioidButton.UseVisualStyleBackColor = true;
            cardioidButton.Click += new EventHandler(CardioidButton_Click);
            heartButton.Location = new Point(697, 395);
            heartButton.Name = "heartButton";
            heartButton.Size = new Size(91, 47);
            heartButton.TabIndex = 5;
            heartButton.Text = "爱心";
            heartButton.UseVisualStyleBackColor = true;
            heartButton.Click += new EventHandler(HeartButton_Click);
            mouthButton.Location = new Point(697, 476);
            mouthButton.Name = "mouthButton";
            mouthButton.Size = new Size(91, 47);
            mouthButton.TabIndex = 6;
            mouthButton.Text = "嘴";
            mouthButton.UseVisualStyleBackColor = true;
            mouthButton.Click += new EventHandler(MouthButton_Click);
            taijiButton.Location = new Point(697, 546);
            taijiButton.Name = "taijiButton";
            taijiButton.Size = new Size(91, 47);
            taijiButton.TabIndex = 7;
            taijiButton.Text = "太极";
            taijiButton.UseVisualStyleBackColor = true;
            taijiButton.Click += new EventHandler(TaijiButton_Click);
            sourceButton.Location = new Point(697, 106);
            sourceButton.Name = "sourceButton";
            sourceButton.Size = new Size(91, 47);
            sourceButton.TabIndex = 8;
            sourceButton.Text = "Source";
            sourceButton.UseVisualStyleBackColor = true;
            sourceButton.Click += new EventHandler(SourceButton_Click);
            curveButton.Location = new Point(697, 615);
            curveButton.Name = "curveButton";
            curveButton.Size = new Size(91, 47);
            curveButton.TabIndex = 9;
            curveButton.Text = "函数曲线图";
            curveButton.UseVisualStyleBackColor = true;
            curveButton.Click += new EventHandler(CurveButton_Click);
            hiddenPanel.Location = new Point(142, 188);
            hiddenPanel.Name = "hiddenPanel";
            hiddenPanel.Size = new Size(405, 323);
            hiddenPanel.TabIndex = 10;
            hiddenPanel.Visible = false;
            AutoScaleDimensions = new SizeF(8F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(915, 674);
            Controls.Add(hiddenPanel);
            Controls.Add(curveButton);
            Controls.Add(sourceButton);
            Controls.Add(taijiButton);
            Controls.Add(mouthButton);
            Controls.Add(heartButton);
            Controls.Add(cardioidButton);
            Controls.Add(counterLabel);
            Controls.Add(bangButton);
            Controls.Add(lineDriveButton);
            Name = "Form2";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "zenvedex";
            Load += new EventHandler(Form2_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
