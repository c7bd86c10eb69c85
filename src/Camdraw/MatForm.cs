/*
 * An image editor form: a picture is loaded into second_Bitmap, which ShowImage sets as
 * panelDraw's background while also sizing the panel to it, so panel mouse coordinates are bitmap
 * pixel coordinates. A set of toggle checkboxes writes a mode number into SaveImageIndex, and the
 * panelDraw mouse and paint handlers branch on it for rectangle, ellipse, polyline, stamp,
 * single-pixel and move-selection tools. Each committed edit calls RemoveBg, which appends a copy
 * to the SaveImage history that ReserveLast and Redo walk through maxSaveImageIndex. Colour-range
 * and colour-library removal, resizing, overlaying a second picture and an external matting step
 * gated by TestPay and the licence state set in MatForm_Load complete the form, and two side
 * panels draw rulers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OpenCvSharp;
using AppStartup;
using BackgroundMatting;
using Gradients;
using HostInfo;
using SpeechTranslationConfig;
using SqliteStorage;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Talranor.UI
{
    public partial class MatForm : Form
    {
        /// <summary>
        /// Where a mouse point lies relative to a rectangle of a given size; CheckSizeRec produces
        /// it using 5-pixel bands along the edges, and panelDraw_Down, SeekCursor and
        /// picImg_MouseMove read it from currentHitZone.
        /// </summary>
        private enum HitZone
        {
            None = 0,
            Right = 1,
            Left = 2,
            Bottom = 3,
            Top = 4,
            TopLeft = 5,
            TopRight = 6,
            BottomLeft = 7,
            BottomRight = 8,
            Inside = 9
        }

        /// <summary>
        /// Colour library with a single "颜色" column of HTML colour strings; bound to dataGridView1
        /// in MatForm_Load, filled by rectangle selections when the combo box is at index 2, then
        /// consumed and emptied by ReplaceTo.
        /// </summary>
        private System.Data.DataTable DtPart = new System.Data.DataTable();
        private DataHelper dataHelper = new DataHelper();
        private ServiceSettings settings = new ServiceSettings();
        #region 全局变量
        /// <summary>
        /// Snapshot of the working image. It is set on open, on full reset and when polyline mode
        /// is switched on; Escape and leaving polyline mode restore from it, and the two polygon
        /// menu actions edit it and copy the result back.
        /// </summary>
        Bitmap first_Bitmap = new Bitmap(10, 10);
        /// <summary>
        /// Working image shown on panelDraw; every tool draws into this bitmap, and it is replaced
        /// outright by open, undo, redo, zoom and resize.
        /// </summary>
        Bitmap second_Bitmap = new Bitmap(10, 10);

        /// <summary>
        /// Tool mode: -1 means none (after open or reset), 0 rectangle, 1 ellipse, 2 polyline, 3
        /// stamp, 4 single pixel, 5 move selection; only the toggle handlers set 0 to 5.
        /// </summary>
        int SaveImageIndex = -1;
        /// <summary>
        /// Undo history of bitmap copies. After an open or a full reset the list is cleared and
        /// RemoveBg adds the first entry, so index 0 is the starting image that butsave_Click and
        /// btnclear_Click rely on.
        /// </summary>
        List<Bitmap> SaveImage = new List<Bitmap>();
        /// <summary>
        /// Index of the current state in SaveImage. RemoveBg sets it to the last index; ReserveLast
        /// lowers it but not below 0, and Redo raises it but not past Count - 1.
        /// </summary>
        int maxSaveImageIndex = 0;

        /// <summary>
        /// True while a drawing gesture on panelDraw is under way. panelDraw_Down sets it only when
        /// it is false; mouse-up in modes 0 to 2 and 5, Escape and the resets clear it.
        /// </summary>
        bool mouseDown = false;
        int currentRectValue = 0;//0--无 1--右边 2--右下角 3--下边
        /// <summary>
        /// Shared by the panelDraw and pictureBoxImg gestures: it holds the zone from whichever
        /// control received the most recent mouse-down.
        /// </summary>
        HitZone currentHitZone = HitZone.None;
        /// <summary>
        /// Anchor of the current gesture, in panelDraw (and so bitmap) coordinates.
        /// </summary>
        Point startPoint;
        /// <summary>
        /// Set on every mouse move over panelDraw, even with no button pressed, so on mouse-up it
        /// holds the last move position; panelDraw_Paint draws nothing while it equals startPoint.
        /// </summary>
        Point currentPoint = new Point(0, 0);
        /// <summary>
        /// Point inside pictureBoxImg where its drag began, in that box's own coordinates.
        /// </summary>
        Point dragStartPoint;
        /// <summary>
        /// Last committed polyline vertex. (0,0) means none yet, so the first segment starts from
        /// startPoint; a vertex that really is at (0,0) is treated the same way.
        /// </summary>
        Point uPointLastSetDrawBackGround = new Point(0, 0);

        /// <summary>
        /// Polyline vertices in mode 2. The first mouse-up adds both startPoint and currentPoint,
        /// each later one adds only currentPoint; the context-menu actions turn the list into a
        /// polygon.
        /// </summary>
        List<Point> ePointList = new List<Point>();
        /// <summary>
        /// Copy of the vertices of the last polygon action, which ReserveLast puts back when the
        /// live list is empty.
        /// </summary>
        List<Point> ePointLast = new List<Point>();

        /// <summary>
        /// Pixels cut from the selection in mode 5, shown on pictureBoxClip and drawn back into the
        /// image when the box is dropped.
        /// </summary>
        Bitmap bitmapTempForClip = null;

        /// <summary>
        /// Running product of the zoom factors passed to ImageResize, e.g. zooming in twice gives
        /// 1.1 × 1.1 = 1.21; open and reset set it back to 1.
        /// </summary>
        double Yrate = 1f;

        /// <summary>
        /// True while the right or bottom edge of panelDraw is being dragged to resize the canvas.
        /// </summary>
        bool mouseDownMove = false;
        /// <summary>
        /// Set by a mouse-down on pictureBoxClip in mode 5; while it is true the box follows the
        /// mouse and the next mouse-up drops it.
        /// </summary>
        bool isLeftUp = false;
        /// <summary>
        /// True between mouse-down and mouse-up on pictureBoxImg, so moves without a pressed button
        /// leave the box alone.
        /// </summary>
        bool picImgMouseDown = false;
        #endregion

        public MatForm()
        {
            InitializeComponent();//窗体初始化
        }

        /// <summary>
        /// Handles Ctrl+Z and Escape before the focused control does; every branch still calls the
        /// base method, so the key goes on to its usual processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Z steps back one history entry through the same path as btnUndo.
            if (keyData == (Keys.Control | Keys.Z))
            {
                //撤销
                ReserveLast();
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else if (keyData == Keys.Escape)
            {
                // Escape acts only in polyline mode: it puts back the snapshot taken on entering
                // the mode or by the last polygon action, dropping drawn segments, and clears the
                // vertex lists so the next click starts a new outline; the history entries for
                // those segments stay in SaveImage.
                if (SaveImageIndex == 2)
                {
                    second_Bitmap = (Bitmap)first_Bitmap.Clone();
                    ShowImage();
                    uPointLastSetDrawBackGround = new Point(0, 0);
                    ePointList.Clear();
                    ePointLast.Clear();
                    mouseDown = false;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    
        /// <summary>
        /// DoubleBuffered is a protected property, so reflection is used to switch it on for the
        /// form, the canvas and the overlay box and cut flicker while the image is redrawn.
        /// </summary>
        private void MatForm_Load(object sender, EventArgs e)
        {

            //窗体加载
            this.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, true, null);
            panelDraw.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(panelDraw, true, null);
            pictureBoxImg.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(pictureBoxImg, true, null);

            settings.SetSpeechKey("SPEECH_KEY_PLACEHOLDER");
            // Loads the parameter file and makes sure the database exists before the licence row
            // is read; the feature flag starts off and the end time comes from
            // dataHelper.GetNetworkTime.
            new StartupChecker().LoadParameterFile();
            new SqliteDatabase().CreateDatabaseIfMissing();
            settings.SetIsEnabled(false);
            settings.SetEndTime(dataHelper.GetNetworkTime());

            // The licence values come from the first row of table Xuke, so the table needs at
            // least one row; an empty table makes Rows[0] throw here.
            DataTable dtn = new SqliteDatabase().GetDataTable("select * from Xuke", null);
            // Each stored column is decrypted with DecryptText using GetTranslationTimeoutSeconds
            // as its second argument; the "Day" value is parsed as a date and becomes the start
            // time.
            settings.SetStartTime(Convert.ToDateTime(dataHelper.DecryptText(dtn.Rows[0]["Day"].ToString(), settings.GetTranslationTimeoutSeconds())));
            settings.SetSourceLanguage(dataHelper.DecryptText(dtn.Rows[0]["SysMac"].ToString(), settings.GetTranslationTimeoutSeconds()));
            // The trimmed decrypted "RegCode" value is kept both in settings and in s_SysMac,
            // whose length is checked below.
            string s_SysMac = dataHelper.DecryptText(dtn.Rows[0]["RegCode"].ToString(), settings.GetTranslationTimeoutSeconds()).Trim();
            settings.SetVoiceName(s_SysMac);

            SystemInventory mac = new SystemInventory();
            // Builds the current machine value from two values read by SystemInventory joined with
            // "/", for comparison with the decrypted "SysMac" value.
            settings.SetTargetLanguage(mac.GetFirstInstanceProperty().Trim() + "/" + mac.GetFirstQueryValue().Trim());

            string DogCode = dataHelper.DecryptText(dtn.Rows[0]["Banben"].ToString(), settings.GetTranslationTimeoutSeconds()).Trim();

            // tStr starts as the whole decrypted code, and a string always contains itself, so
            // when the key starts with "A" or "B" the IndexOf test below passes on that part; any
            // other first character must itself occur in the code.
            string tStr = DogCode;

            if (settings.GetSpeechKey().Substring(0, 1) != "A" && settings.GetSpeechKey().Substring(0, 1) != "B")
            {
                tStr = settings.GetSpeechKey().Substring(0, 1);
            }


            // Full enable needs three things at once: the code test, a "RegCode" value exactly 29
            // characters long, and the stored machine value equal to the current one.
            if (DogCode.IndexOf(tStr) >= 0 && s_SysMac.Length == 29 && settings.GetSourceLanguage().Trim() == settings.GetTargetLanguage().Trim())
            {
                settings.SetIsEnabled(true);
            }
            else
            {
                // Otherwise the title marker "_v" becomes "_b" and a trial applies: enabled while
                // the whole days between start and end time are at most 7, so a gap of 7 days 5
                // hours gives Days = 7 and is enabled, while 8 days is not.
                this.Text = this.Text.Replace("_v", "_b");
                if ((settings.GetEndTime() - settings.GetStartTime()).Days <= 7)
                {
                    settings.SetIsEnabled(true);
                }
                else
                {
                    settings.SetIsEnabled(false);
                    // The warning is appended to the title only when the code and length pass but
                    // the machine values differ.
                    if (DogCode.IndexOf(tStr) >= 0 && s_SysMac.Length == 29 && settings.GetSourceLanguage().Trim() != settings.GetTargetLanguage().Trim())
                    {
                        this.Text = this.Text + "     许可证遇到异常，请技术人员尽快排查！";
                    }
                }

            }
          
            // The final title text, trial marker and any warning included, is stored in settings.
            settings.SetSpeechTimeoutSeconds(this.Text);
            //可以添加颜色选择项目
            DtPart.Columns.Add("颜色", Type.GetType("System.String"));
            dataGridView1.DataSource = DtPart;
            dataGridView1.Columns[0].HeaderText = "剔除颜色";
            // The colour column fills the grid less the row header and 24 pixels, e.g. 151 - 32 -
            // 24 = 95 with the designer sizes.
            dataGridView1.Columns[0].Width = dataGridView1.Width - dataGridView1.RowHeadersWidth-24;
            dataGridView1.ShowIndex();

            //这些控件的操作说明
            ToolTip T14 = new ToolTip();
            ToolTip T15 = new ToolTip();
            ToolTip T16 = new ToolTip();
            ToolTip T17 = new ToolTip();
            ToolTip T18 = new ToolTip();
            ToolTip T19 = new ToolTip();
            ToolTip T20 = new ToolTip();
            ToolTip T21 = new ToolTip();
            ToolTip T22 = new ToolTip();
            ToolTip T24 = new ToolTip();
            ToolTip T25 = new ToolTip();
            ToolTip T26 = new ToolTip();
            ToolTip T27 = new ToolTip();
            ToolTip T28 = new ToolTip();

            T14.SetToolTip(this.btnclear, "Ctrl+Z");
            T15.SetToolTip(this.btnopen, "自由剪切");
            T16.SetToolTip(this.butsave, "Ctrl+Z");
            T17.SetToolTip(this.btnRedoLastOper, "保存");
            T18.SetToolTip(this.btnUndo, "加载图片");
            T19.SetToolTip(this.radioPencil, "自由绘制");
            T20.SetToolTip(this.radiodo, "选区保存");
            T21.SetToolTip(this.radioClip, "绘制");
            T22.SetToolTip(this.radioCulling, "加载选区");
            T24.SetToolTip(this.radioPan, "矩形删除");
            T25.SetToolTip(this.radioRect, "删除-矩形");
            T26.SetToolTip(this.radioClear, "清除");
            T27.SetToolTip(this.btnclip, "移动图像");
            T28.SetToolTip(this.btnundoright, "铅笔绘图");

            // Setting the index fires comboboxImageType_SelectedIndexChanged, which enables all
            // tool toggles and hides the colour grid.
            comboboxImageType.SelectedIndex = 0;
            // Tag keeps the bare title: btnopen_Click appends file details to it, and
            // btnRemoveSky_Click treats Text equal to Tag as "no image opened yet".
            this.Tag = this.Text;

            // The two guide panels become one-pixel lines; panelDraw_MouseMove stretches and
            // places them during a canvas-resize drag.
            panelLeftMove.Height = 1;
            panelDownMove.Width = 1;

            DrawYLine(panellefttube, 1);
            DrawXLine(panelDowntube, 1);
        }

        //执行
        private void btnImportAndExport_Click(object sender, System.EventArgs e)
        {
            // The button is disabled while the work runs, which is synchronous on the UI thread.
            // Index 1 whitens the colour range through OpenCV and records the result; index 2
            // clears the library colours.
            btnImportAndExport.Enabled = false;
            if (comboboxImageType.SelectedIndex == 1)
            {
                this.ImageColorChangeAlpha(ref second_Bitmap);
                ShowImage();
                RemoveBg();
            }
            if (comboboxImageType.SelectedIndex == 2)
            {
                ReplaceTo();
            }
            btnImportAndExport.Enabled = true;
        }

        /// <summary>
        /// 剔除颜色库中的颜色
        /// </summary>
        private void ReplaceTo()
        {
            // DoEvents lets the "processing" label paint before the long pixel loop blocks the UI
            // thread.
            labelProcessing.Visible = true;
            Application.DoEvents();
            using (Graphics g = Graphics.FromImage(second_Bitmap))
            {

                // Every library colour triggers a full GetPixel scan, so the cost is colours ×
                // width × height, e.g. 3 colours on a 1000×500 image is 1.5 million reads; only
                // exact ARGB matches become Transparent.
                foreach (System.Data.DataRow rw in DtPart.Rows)
                {
                    System.Drawing.Color frm = ColorTranslator.FromHtml(rw[0].ToString());
                    for (int n = 0; n < second_Bitmap.Height; n++)
                    {

                        for (int m = 0; m < second_Bitmap.Width; m++)
                        {

                            Color pixel = second_Bitmap.GetPixel(m, n);

                            if (pixel.ToArgb() == frm.ToArgb()) // Mono's FromHtml gives a known colour its name, never == to a pixel
                            {
                                second_Bitmap.SetPixel(m, n, Color.Transparent);
                            }
                        }
                    }
                }
            }
            // One history entry covers all replaced colours, and the library is emptied afterwards
            // so the next run starts from a fresh selection.
            RemoveBg();
            DtPart.Rows.Clear();
            dataGridView1.Refresh();
            labelProcessing.Visible = false;
        }

        /// <summary>
        /// 矩形区域剔除
        /// </summary>
        private void ClipRect()
        {

            // The callers in panelDraw_Up put the top-left corner into startPoint and the
            // bottom-right into currentPoint first, so width and height are not negative; only the
            // bottom-right corner is clamped to the bitmap.
            using (Graphics g = Graphics.FromImage(second_Bitmap))
            {
                if (currentPoint.Y > second_Bitmap.Height)
                {
                    currentPoint.Y = second_Bitmap.Height;
                }
                if (currentPoint.X > second_Bitmap.Width)
                {
                    currentPoint.X = second_Bitmap.Width;
                }


                // The rectangle is filled white and then with a Transparent brush, followed by a
                // history entry and a redraw.
                g.FillRectangle(Brushes.White, startPoint.X, startPoint.Y, currentPoint.X - startPoint.X, currentPoint.Y - startPoint.Y);

                g.FillRectangle(Brushes.Transparent, startPoint.X, startPoint.Y, currentPoint.X - startPoint.X, currentPoint.Y - startPoint.Y);
                RemoveBg();
                this.ShowImage();
            }

        }

        /// <summary>
        /// 鼠标单击事件
        /// </summary>
        private void panelDraw_MouseClick(object sender, MouseEventArgs e)
        {

            // Only the single-pixel tool (mode 4) reacts to clicks, and only with the left button.
            if (SaveImageIndex == 4)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (comboboxImageType.SelectedIndex == 0)
                    {
                        using (Graphics g = Graphics.FromImage(second_Bitmap))
                        {
                            // Paints one pixel in the radioClear colour; when that colour is white
                            // a Transparent fill follows. Every click adds its own history entry.
                            g.FillRectangle(new SolidBrush(radioClear.BackColor), e.X, e.Y, 1, 1);
                            if (radioClear.BackColor == Color.White)
                            {
                                g.FillRectangle(Brushes.Transparent, e.X, e.Y, 1, 1);
                            }

                        }
                        RemoveBg();
                    }
                    if (comboboxImageType.SelectedIndex == 1)
                    {
                        // With the colour-range mode the click samples the pixel as the lower
                        // bound of the range, shown as btnclip's colour.
                        btnclip.BackColor = second_Bitmap.GetPixel(e.X, e.Y);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        private void panelDraw_Down(object sender, MouseEventArgs e)
        {
            // The press is tested against panelDraw's own size; a press within 5 pixels of its
            // right or bottom edge starts a canvas resize instead of a tool gesture, while left
            // and top zones fall through to the tools.
            currentHitZone = CheckSizeRec(panelDraw.Size, e);

            if (currentHitZone == HitZone.BottomRight)
            {
                mouseDownMove = true;
                this.Cursor = Cursors.SizeNWSE;
                // currentRectValue records which edge is dragged: 2 for the corner, 3 for the
                // bottom, 1 for the right.
                currentRectValue = 2;
            }
            else if (currentHitZone == HitZone.Bottom)
            {

                mouseDownMove = true;
                this.Cursor = Cursors.SizeNS;
                currentRectValue = 3;
            }
            else if (currentHitZone == HitZone.Right)
            {

                mouseDownMove = true;
                this.Cursor = Cursors.SizeWE;
                currentRectValue = 1;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                // Nothing to do without an image or before a tool has been chosen.
                if (second_Bitmap == null || SaveImageIndex == -1)
                {
                    return;
                }
                //吸管
                if (SaveImageIndex == 4 && comboboxImageType.SelectedIndex == 1 && e.Button == MouseButtons.Right)
                {
                    // A right-click in pixel mode with the colour-range setting samples the upper
                    // bound of the range into btnundoright.
                    btnundoright.BackColor = second_Bitmap.GetPixel(e.X, e.Y);
                    return;
                }
                else if (SaveImageIndex == 2 && e.Button == MouseButtons.Right)
                {
                    //画笔弹出菜单
                    contextMenuStrip1.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
                    return;
                }
                else if (SaveImageIndex >= 3 && SaveImageIndex < 5)
                {
                    // Stamp and single-pixel modes do their work on click, so they start no drag
                    // gesture.
                    return;
                }
                if (mouseDown == false)
                {
                    mouseDown = true;
                    // The anchor is set once per gesture; both points start equal so
                    // panelDraw_Paint draws nothing until the mouse moves.
                    startPoint = e.Location;
                    currentPoint = e.Location;
                }
            }

        }

        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        private void panelDraw_Up(object sender, MouseEventArgs e)
        {
            // Finishing a canvas resize: the release point becomes the new size, keeping the
            // height for a right-edge drag and the width for a bottom-edge drag, e.g. a right-edge
            // release at (800, 40) on a 1037×572 panel gives 800×572.
            if (mouseDownMove && currentRectValue > 0)
            {
                currentPoint = e.Location;
                int W = currentPoint.X;
                int H = currentPoint.Y;
                if (currentRectValue == 1)
                {
                    H = panelDraw.Height;
                }
                if (currentRectValue==3)
                {
                    W = panelDraw.Width;
                }                              
                panelDraw.Size = new Size(W, H);
                // The new canvas is cleared to white and the old image is copied 1:1 into its
                // top-left corner, so growing pads with white and shrinking crops from the right
                // and bottom.
                Bitmap temp = new Bitmap(panelDraw.Width, panelDraw.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                using (Graphics g = Graphics.FromImage(temp))
                {
                    g.Clear(Color.White);
                    g.DrawImage(second_Bitmap, new System.Drawing.Rectangle(0, 0, panelDraw.Width, panelDraw.Height),
                        new System.Drawing.Rectangle(0, 0, panelDraw.Width, panelDraw.Height), System.Drawing.GraphicsUnit.Pixel);
                    second_Bitmap = (Bitmap)temp.Clone();
                    this.ShowImage();
                    RemoveBg();
                    temp.Dispose();
                }
                currentRectValue = 0;
                this.Cursor = Cursors.Arrow;
                mouseDownMove = false;
                panelLeftMove.Visible = false;
                panelDownMove.Visible = false;
                return;
            }


            if (second_Bitmap == null)
            {
                return;
            }
            // Right-button releases never commit a tool gesture.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            if (SaveImageIndex == 0 || SaveImageIndex == 5)
            {
                // Normalises the rectangle for modes 0 and 5, e.g. start (50,80) and current
                // (10,120) become start (10,80) and current (50,120).
                Point corner = startPoint;
                startPoint = new Point(Math.Min(corner.X, currentPoint.X), Math.Min(corner.Y, currentPoint.Y));
                currentPoint = new Point(Math.Max(corner.X, currentPoint.X), Math.Max(corner.Y, currentPoint.Y));
            }
            if (SaveImageIndex == 5)
            {
                if (mouseDown == false)
                {
                    return;
                }
                if (currentPoint.Y > second_Bitmap.Height)
                {
                    currentPoint.Y = second_Bitmap.Height;
                }
                if (currentPoint.X > second_Bitmap.Width)
                {
                    currentPoint.X = second_Bitmap.Width;
                }
                // With the bottom-right clamped to the bitmap, a selection of zero width or height
                // is ignored.
                int imw = Math.Abs(currentPoint.X - startPoint.X);
                int imh = Math.Abs(currentPoint.Y - startPoint.Y);
                if (imw == 0 || imh == 0)
                    return;
                // Copies the selected pixels into a separate bitmap so they survive the source
                // area being cleared below.
                bitmapTempForClip = new Bitmap(imw, imh, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                using (Graphics g = Graphics.FromImage(bitmapTempForClip))
                {
                    g.DrawImage(second_Bitmap, new System.Drawing.Rectangle(0, 0, imw, imh), new System.Drawing.Rectangle(startPoint.X, startPoint.Y, imw, imh), System.Drawing.GraphicsUnit.Pixel);
                }
                // The floating box shows the cut-out at its original spot on top of the canvas;
                // ClipRect then clears the source area and records history, and pictureBoxClip's
                // own mouse handlers move and drop it.
                pictureBoxClip.Size = bitmapTempForClip.Size;
                pictureBoxClip.BackgroundImage = bitmapTempForClip;
                pictureBoxClip.Visible = true;
                pictureBoxClip.BringToFront();

                pictureBoxClip.Location = startPoint;
                pictureBoxClip.Refresh();
                ClipRect();
                mouseDown = false;
                panelDraw.Refresh();
                return;
            }


            // Modes 3 and 4, and no mode, have nothing to finish on mouse-up.
            if (SaveImageIndex >= 3 || SaveImageIndex < 0)
            {
                return;
            }
            mouseDown = false;
            if (SaveImageIndex == 0)
            {
                if (comboboxImageType.SelectedIndex == 0)
                {
                    ClipRect();
                    return;
                }

                //取选区内颜色范围
                if (comboboxImageType.SelectedIndex == 1)
                {
                    // Collects the R, G and B of every selected pixel and takes their separate
                    // minima and maxima as the range bounds, e.g. pixels (10,200,30) and
                    // (40,100,90) give min (10,100,30) and max (40,200,90).
                    int minX = Math.Min(startPoint.X, currentPoint.X);
                    int minY = Math.Min(startPoint.Y, currentPoint.Y);
                    int maxX = Math.Max(startPoint.X, currentPoint.X);
                    int maxY = Math.Max(startPoint.Y, currentPoint.Y);
                    minX = minX < 0 ? 0 : minX;
                    minY = minY < 0 ? 0 : minY;
                    maxX = maxX > second_Bitmap.Width ? second_Bitmap.Width : maxX;
                    maxY = maxY > second_Bitmap.Height ? second_Bitmap.Height : maxY;
                    DataTable dtColor = new DataTable();
                    dtColor.Columns.Add("R", typeof(int));
                    dtColor.Columns.Add("G", typeof(int));
                    dtColor.Columns.Add("B", typeof(int));
                    for (int x = minX; x < maxX; x++)
                    {
                        for (int y = minY; y < maxY; y++)
                        {
                            Color pixel = second_Bitmap.GetPixel(x, y);
                            dtColor.Rows.Add(new object[] { pixel.R, pixel.G, pixel.B });
                        }
                    }
                    // An empty selection leaves Compute returning DBNull, so the int casts throw
                    // and the catch leaves both bound colours unchanged.
                    try
                    {
                        object minR = dtColor.Compute("Min(R)", "");
                        object minG = dtColor.Compute("Min(G)", "");
                        object minB = dtColor.Compute("Min(B)", "");
                        object maxR = dtColor.Compute("Max(R)", "");
                        object maxG = dtColor.Compute("Max(G)", "");
                        object maxB = dtColor.Compute("Max(B)", "");
                        btnclip.BackColor = Color.FromArgb((int)minR, (int)minG, (int)minB);
                        btnundoright.BackColor = Color.FromArgb((int)maxR, (int)maxG, (int)maxB);
                    }
                    catch
                    {
                    }
                    return;
                }

                //选区颜色加入颜色库
                if (comboboxImageType.SelectedIndex == 2)
                {
                    int minX = Math.Min(startPoint.X, currentPoint.X);
                    int minY = Math.Min(startPoint.Y, currentPoint.Y);
                    int maxX = Math.Max(startPoint.X, currentPoint.X);
                    int maxY = Math.Max(startPoint.Y, currentPoint.Y);
                    minX = minX < 0 ? 0 : minX;
                    minY = minY < 0 ? 0 : minY;
                    maxX = maxX > second_Bitmap.Width ? second_Bitmap.Width : maxX;
                    maxY = maxY > second_Bitmap.Height ? second_Bitmap.Height : maxY;
                    // Each selected pixel becomes an HTML colour string in a table shaped like
                    // DtPart; ToTable(true, ...) collapses duplicates before the two dataHelper
                    // calls merge the result into the library.
                    DataTable dtColor = DtPart.Clone();
                    for (int x = minX; x < maxX; x++)
                    {
                        for (int y = minY; y < maxY; y++)
                        {
                            Color pixel = second_Bitmap.GetPixel(x, y);
                            dtColor.Rows.Add(new object[] { ColorTranslator.ToHtml(pixel) });
                        }
                    }
                    dtColor = dtColor.DefaultView.ToTable(true, new string[] { "颜色" });
                    dtColor = dataHelper.DeleteRowsMatchingSelect(dtColor, "颜色", DtPart, "颜色");
                    dataHelper.CopyMatchingRows(DtPart, dtColor);
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // Colours each grid row's cell with the colour it names so the library can
                        // be checked by eye.
                        row.Cells[0].Style.BackColor = ColorTranslator.FromHtml(row.Cells[0].Value.ToString());
                    }
                    dataGridView1.Refresh();
                    // The selected area is filled over so the sampled pixels no longer show; no
                    // history entry is recorded for this fill.
                    using (Graphics g = Graphics.FromImage(second_Bitmap))
                    {
                        g.FillRectangle(Brushes.White, startPoint.X, startPoint.Y, currentPoint.X - startPoint.X, currentPoint.Y - startPoint.Y);
                        g.FillRectangle(Brushes.Transparent, startPoint.X, startPoint.Y, currentPoint.X - startPoint.X, currentPoint.Y - startPoint.Y);
                        ShowImage();
                    }
                    return;
                }

            }

            //区域去除
            if (SaveImageIndex == 1)
            {
                using (Graphics g = Graphics.FromImage(second_Bitmap))
                {
                    // The ellipse tool needs two distinct corners that both lie within the bitmap;
                    // otherwise the release does nothing.
                    if (startPoint != currentPoint && startPoint.X >= 0 && startPoint.X <= second_Bitmap.Width && startPoint.Y >= 0 && startPoint.Y <= second_Bitmap.Height && currentPoint.X >= 0 && currentPoint.X <= second_Bitmap.Width && currentPoint.Y >= 0 && currentPoint.Y <= second_Bitmap.Height)
                    {

                        Rectangle rect = new Rectangle(Math.Min(startPoint.X, currentPoint.X), Math.Min(startPoint.Y, currentPoint.Y),
                            Math.Abs(currentPoint.X - startPoint.X), Math.Abs(currentPoint.Y - startPoint.Y));
                        GraphicsPath path = new GraphicsPath();

                        path.AddEllipse(rect);
                        // The region covers the whole bitmap minus the ellipse inscribed in the
                        // dragged rectangle, so everything outside the ellipse is filled and the
                        // inside is kept.
                        Region reg = new Region(path);

                        using (Region r = new Region(new Rectangle(0, 0, second_Bitmap.Width, second_Bitmap.Height)))
                        {
                            r.Exclude(reg);
                            g.FillRegion(new System.Drawing.SolidBrush(System.Drawing.Color.White), r);
                            g.FillRegion(new System.Drawing.SolidBrush(System.Drawing.Color.Transparent), r);
                            RemoveBg();
                        }
                    }
                }
            }
            else if (SaveImageIndex == 2)
            {
                // Each release commits one dashed segment in the radioClear colour, starting from
                // the last vertex, or from the press point for the first segment.
                Pen pan = new Pen(radioClear.BackColor, 1);
                pan.DashStyle = DashStyle.Dash;
                using (Graphics g = Graphics.FromImage(second_Bitmap))
                {
                    if (uPointLastSetDrawBackGround.X == 0 && uPointLastSetDrawBackGround.Y == 0)
                    {
                        g.DrawLine(pan, startPoint, currentPoint);
                    }
                    else
                    {
                        g.DrawLine(pan, uPointLastSetDrawBackGround, currentPoint);
                    }
                }

                pan.Dispose();
                uPointLastSetDrawBackGround = currentPoint;

                // Every segment gets its own history entry, which lets ReserveLast take segments
                // back one at a time.
                RemoveBg();
                if (ePointList.Count == 0)
                {
                    ePointList.Add(startPoint);
                }

                ePointList.Add(currentPoint);
            }

        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        private void panelDraw_MouseMove(object sender, MouseEventArgs e)
        {
            // Stored before any branch so panelDraw_Up and panelDraw_Paint always see the latest
            // position.
            currentPoint = e.Location;
            if (mouseDownMove)
            {
                // During a canvas-resize drag the two one-pixel guides show the new bottom and
                // right edges, placed in form coordinates by adding panelDraw's Left and Top.
                panelLeftMove.Visible = true;
                panelDownMove.Visible = true;
                int aa = currentPoint.X;
                int bb = currentPoint.Y;
                if (currentRectValue == 1)
                {
                    bb = panelDraw.Height;
                }
                if (currentRectValue == 3)
                {
                    aa = panelDraw.Width;
                }
                panelLeftMove.Width = aa;
                panelDownMove.Height = bb;
                panelLeftMove.Location = new Point(panelDraw.Left, bb + panelDraw.Top);
                panelDownMove.Location = new Point(aa + panelDraw.Left, panelDraw.Top);

            }
            else
            {
                if (second_Bitmap == null || e.Button == MouseButtons.Right || SaveImageIndex < 0)
                    return;
                if (SaveImageIndex == 3)
                {
                    // The 10×10 stamp marker follows the cursor, centred by the 5-pixel offset,
                    // even with no button pressed.
                    picSign.Location = new Point(e.X - 5, e.Y - 5);
                    return;
                }
                if (mouseDown == false)
                {
                    return;
                }
                if (SaveImageIndex >= 3 && SaveImageIndex != 5 && SaveImageIndex != 2)
                {
                    Control ctr = (Control)sender;
                    Point locationMousePosition = currentPoint;
                    if (e.Button == MouseButtons.Left)
                    {
                        if (currentHitZone == HitZone.BottomRight)
                        {
                            locationMousePosition.X = e.X;
                            locationMousePosition.Y = e.Y;
                            this.Cursor = Cursors.Arrow;
                        }
                    }
                }
                else
                {
                    // Rectangle, ellipse, polyline and move modes repaint on each move so
                    // panelDraw_Paint can draw the rubber band.
                    currentPoint = e.Location;
                    panelDraw.Refresh();
                }
            }
        }
        /// <summary>
        /// 窗体重绘事件Paint
        /// </summary>
        private void panelDraw_Paint(object sender, PaintEventArgs e)
        {
            // Draws only the rubber-band preview; the image itself is the panel's BackgroundImage
            // and is painted by the control.
            if (SaveImageIndex == -1)
            {
                return;
            }
            // Stamp and single-pixel modes have no preview.
            if (SaveImageIndex >= 3 && SaveImageIndex < 5)
            {
                return;
            }
            if (startPoint == currentPoint)
            {
                return;
            }
            if (SaveImageIndex == 0 || SaveImageIndex == 5)
            {
                if (mouseDown)
                {
                    Rectangle rect = new Rectangle(Math.Min(startPoint.X, currentPoint.X), Math.Min(startPoint.Y, currentPoint.Y),
                        Math.Abs(currentPoint.X - startPoint.X), Math.Abs(currentPoint.Y - startPoint.Y));
                    Pen pan = new Pen(radioClear.BackColor, 1);
                    pan.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pan, rect);
                    pan.Dispose();
                    return;
                }
            }
            if (SaveImageIndex == 1)
            {
                if (mouseDown)
                {
                    Rectangle rect = new Rectangle(Math.Min(startPoint.X, currentPoint.X), Math.Min(startPoint.Y, currentPoint.Y),
                   Math.Abs(currentPoint.X - startPoint.X), Math.Abs(currentPoint.Y - startPoint.Y));
                    Pen pan = new Pen(radioClear.BackColor, 1);
                    pan.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawEllipse(pan, rect);
                    pan.Dispose();
                    return;
                }
            }
            else if (SaveImageIndex == 2)
            {
                if (mouseDown)
                {
                    Pen pan = new Pen(radioClear.BackColor, 1);
                    pan.DashStyle = DashStyle.Dash;
                    // The polyline preview runs from the press point, not from the last committed
                    // vertex.
                    e.Graphics.DrawLine(pan, startPoint, currentPoint);
                    pan.Dispose();
                }
            }
        }

        //打开图片
        private void btnopen_Click(object sender, EventArgs e)
        {
            OpenFileDialog ddd = new OpenFileDialog();
            ddd.Filter = "图片文件(*.jpg,*.gif,*.png)|*.jpg;*.gif;*.png";
            if (ddd.ShowDialog() == DialogResult.OK)
            {
                // Reading the bytes first builds the Bitmap from a MemoryStream rather than
                // directly from the file path.
                byte[] MyData = File.ReadAllBytes(ddd.FileName);
                second_Bitmap = new Bitmap(new MemoryStream(MyData));
                if (second_Bitmap == null)
                    return;
                first_Bitmap = (Bitmap)second_Bitmap.Clone();
                panelDraw.Tag = ddd.FileName;
                btnopen.Enabled = true;
                butsave.Enabled = true;
                btnclear.Enabled = true;
                btnRedoLastOper.Enabled = true;
                btnUndo.Enabled = true;
                btnImageOpen.Enabled = true;
                btnBigImage.Enabled = true;
                btnSmallImage.Enabled = true;
                btnsave.Enabled = true;
                // Clearing the history before RemoveBg makes the opened image entry 0, which
                // butsave_Click and btnclear_Click use as the original.
                SaveImage.Clear();
                RemoveBg();
                ShowImage();
                uPointLastSetDrawBackGround = new Point(0, 0);
                ePointList.Clear();
                ePointLast.Clear();
                DtPart.Rows.Clear();
                mouseDown = false;
                Yrate = 1;
                // With no tool chosen, panelDraw_Down ignores presses until a toggle sets a mode.
                SaveImageIndex = -1;
                radioPencil.Checked = false;
                radiodo.Checked = false;
                radioClip.Checked = false;
                radioCulling.Checked = false;
                radioPan.Checked = false;
                pictureBoxClip.Visible = false;
                textBoxFileName.Text = "";
                // The title shows the saved bare title, the path and the pixel size.
                this.Text = this.Tag.ToString() + " - " + ddd.FileName + "  (" + second_Bitmap.Width.ToString() + "x" + second_Bitmap.Height.ToString() + ")";
            }
        }

        /// <summary>
        /// 重绘制图形
        /// </summary>
        private void ShowImage()
        {
            panelDraw.BackgroundImage = second_Bitmap;
            // The panel is resized to the image, so the canvas grows and shrinks with every image
            // change.
            panelDraw.Size = second_Bitmap.Size;
            panelDraw.Refresh();
        }

        /// <summary>
        /// 保存图片并去除背景
        /// </summary>
        private void saveImage()
        {
            // The file name has one-second resolution, so two runs within the same second write to
            // the same file.
            textBoxFileName.Text = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            string path = Path.Combine(textBoxPath.Text.Trim(), textBoxFileName.Text.Trim());
            second_Bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            byte[] bytes = File.ReadAllBytes(path);
            if (second_Bitmap == null)
                return;
            // MattingRunner reads and writes the same path; the result is read back into the
            // working image, and no history entry is recorded for it.
            new MattingRunner().ProcessImage(path, path);
            bytes = File.ReadAllBytes(path);
            second_Bitmap = new Bitmap(new MemoryStream(bytes));
            ShowImage();
        }

        //保存
        private void butsave_Click(object sender, EventArgs e)
        {
            // The button is only enabled after an open, which sets panelDraw.Tag to the opened
            // path.
            if (panelDraw.Tag.ToString() == "")
                return;
            string fileInfo = panelDraw.Tag.ToString();
            // Scales the working image back to the size of history entry 0, so a zoomed image is
            // saved at the original size, e.g. 440×330 after one zoom-in is written as 400×300;
            // the data is always PNG, whatever the extension of the opened path.
            Bitmap papNew = new Bitmap(second_Bitmap, SaveImage[0].Width, SaveImage[0].Height);
            papNew.MakeTransparent(Color.Transparent);
            papNew.Save(fileInfo, System.Drawing.Imaging.ImageFormat.Png);
            papNew.Dispose();
        }
       
        //btnsave另存
        private void btnsave_Click(object sender, EventArgs e)
        {
            if (panelDraw.Tag.ToString() == "")
                return;
            // A name is generated only when the box is empty, so repeated Save As writes to the
            // same file until open or reset clears the name.
            if (textBoxFileName.Text == "")
            {
                textBoxFileName.Text = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            }
            string path = Path.Combine(textBoxPath.Text.Trim(), textBoxFileName.Text.Trim());
            second_Bitmap = new Bitmap(second_Bitmap); // libgdiplus makes no colour of a 24-bit bitmap transparent: a 32-bit copy, as 保存 has
            second_Bitmap.MakeTransparent(Color.Transparent);
            second_Bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        }

        //撤销全部操作
        private void btnclear_Click(object sender, EventArgs e)
        {

            // After confirmation the image goes back to history entry 0, and history, vertices,
            // colour library and tool mode are all reset as after an open.
            if (MessageBox.Show("撤销所有操作", "消息", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.OK)
                return;
            second_Bitmap = SaveImage[0];
            first_Bitmap = (Bitmap)second_Bitmap.Clone();
            SaveImage.Clear();
            RemoveBg();
            ShowImage();
            uPointLastSetDrawBackGround = new Point(0, 0);
            ePointList.Clear();
            ePointLast.Clear();
            DtPart.Rows.Clear();
            mouseDown = false;
            Yrate = 1;
            SaveImageIndex = -1;
            textBoxFileName.Text = "";

        }

        //撤销
        private void btnUndo_Click(object sender, EventArgs e)
        {
            ReserveLast();
        }

        /// <summary>
        /// 撤销最后一次操作
        /// </summary>
        private void ReserveLast()
        {
            // Steps the index back but never below 0, so undoing at entry 0 keeps reloading entry
            // 0.
            if (maxSaveImageIndex > 0)
            {
                maxSaveImageIndex--;
            }
            if (maxSaveImageIndex >= 0 && maxSaveImageIndex < SaveImage.Count)
            {

                // Works on a copy so later drawing leaves the stored history entry unchanged.
                second_Bitmap = new Bitmap(SaveImage[maxSaveImageIndex]);
                ShowImage();
            }

            if (SaveImageIndex == 2)
            {
                // In polyline mode, undo after a polygon action brings back that polygon's
                // vertices so the menu can apply it again; otherwise it drops the last vertex and
                // moves the segment start back to the new last one.
                if (ePointList.Count == 0)
                {
                    // Building a new list from ePointLast gives the live list its own copy of
                    // those points.
                    ePointList = ePointLast.Concat(new List<Point>()).Concat(new List<Point>()).ToList();
                }
                else
                {
                    if (ePointList.Count > 0)
                    {
                        ePointList.RemoveAt(ePointList.Count - 1); //去除最后一个像素
                        if (ePointList.Count > 0)
                        {
                            uPointLastSetDrawBackGround = ePointList[ePointList.Count - 1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重做最后一次操作
        /// </summary>
        private void Redo(object sender, EventArgs e)
        {

            // Mirror of ReserveLast: moves forward one entry, never past the last one, and loads a
            // copy.
            if (maxSaveImageIndex < SaveImage.Count - 1)
            {
                maxSaveImageIndex++;
            }
            if (maxSaveImageIndex >= 0 && maxSaveImageIndex < SaveImage.Count)
            {
                second_Bitmap = new Bitmap(SaveImage[maxSaveImageIndex]);
                ShowImage();
            }
        }

        //显示/隐藏颜色库
        private void btndel_Click(object sender, EventArgs e)
        {
            // Shows or hides the colour library grid, bringing it in front of the canvas when
            // shown.
            if (dataGridView1.Visible)
            {
                dataGridView1.Visible = false;
            }
            else
            {
                dataGridView1.Visible = true;
                dataGridView1.BringToFront();
            }
        }

        //矩形
        private void radioPencil_CheckedChanged(object sender, EventArgs e)
        {
            // The toggles act as a radio group: checking one sets the mode and unchecks the
            // others, which fires their handlers too (radiodo's may restore its snapshot,
            // radioCulling's hides the marker). Unchecking a toggle directly leaves the mode
            // unchanged.
            if (radioPencil.Checked)
            {
                SaveImageIndex = 0;
                radiodo.Checked = false;
                radioClip.Checked = false;
                radioCulling.Checked = false;
                radioPan.Checked = false;
                radioRect.Checked = false;
            }
        }

        //椭圆
        private void radioClip_CheckedChanged(object sender, EventArgs e)
        {
            if (radioClip.Checked)
            {
                SaveImageIndex = 1;
                radioPencil.Checked = false;
                radiodo.Checked = false;
                radioCulling.Checked = false;
                radioPan.Checked = false;
                radioRect.Checked = false;
            }

        }

        //绘制填充
        private void radiodo_CheckedChanged(object sender, EventArgs e)
        {
            if (radiodo.Checked)
            {
                SaveImageIndex = 2;
                radioPencil.Checked = false;
                radioClip.Checked = false;
                radioCulling.Checked = false;
                radioPan.Checked = false;
                radioRect.Checked = false;
                // Entering polyline mode resets the vertex state and snapshots the image, which
                // Escape, leaving the mode and the polygon actions use as the base.
                uPointLastSetDrawBackGround = new Point(0, 0);
                ePointList.Clear();
                ePointLast.Clear();
                mouseDown = false;
                first_Bitmap = (Bitmap)second_Bitmap.Clone();
            }
            else
            {
                // Leaving with unfinished vertices throws away the drawn segments by restoring the
                // snapshot, without a history entry.
                if (ePointList.Count > 0)
                {
                    second_Bitmap = (Bitmap)first_Bitmap.Clone();
                    ShowImage();
                }
            }
           
        }

        //橡皮擦
        private void radioCulling_CheckedChanged(object sender, EventArgs e)
        {
            if (radioCulling.Checked)
            {
                SaveImageIndex = 3;
                radioPencil.Checked = false;
                radioClip.Checked = false;
                radiodo.Checked = false;
                radioPan.Checked = false;
                radioRect.Checked = false;
                // The stamp marker is shown above the canvas, starting at the point (form width /
                // 2, form height / 2), and then follows the mouse.
                picSign.Visible = true;
                picSign.BringToFront();
                picSign.Location = new Point(this.Width / 2, this.Height / 2);
            }
            else
            {
                picSign.Visible = false;
            }
            
        }

        //画笔
        private void radioPan_CheckedChanged(object sender, EventArgs e)
        {
            if (radioPan.Checked)
            {
                SaveImageIndex = 4;
                radioPencil.Checked = false;
                radioClip.Checked = false;
                radiodo.Checked = false;
                radioCulling.Checked = false;
                radioRect.Checked = false;
            }
        }

        //移动选区
        private void radioRect_CheckedChanged(object sender, EventArgs e)
        {
            if (radioRect.Checked)
            {
                SaveImageIndex = 5;
                radioPan.Checked = false;
                radioPencil.Checked = false;
                radioClip.Checked = false;
                radiodo.Checked = false;
                radioCulling.Checked = false;
            }
        }

        private void picSign_MouseClick(object sender, MouseEventArgs e)
        {
            // The marker's location in panelDraw is its position in the bitmap; its 10×10 area is
            // filled white then Transparent when the chosen colour is white, or with that colour
            // otherwise, and one history entry is added.
            using (Graphics g = Graphics.FromImage(second_Bitmap))
            {
                //去除指定区域背景
                if (radioClear.BackColor == Color.White)
                {
                    g.FillRectangle(Brushes.White, picSign.Location.X, picSign.Location.Y, picSign.Width, picSign.Height);
                    g.FillRectangle(Brushes.Transparent, picSign.Location.X, picSign.Location.Y, picSign.Width, picSign.Height);
                }
                else
                {
                    g.FillRectangle(new SolidBrush(radioClear.BackColor), picSign.Location.X, picSign.Location.Y, picSign.Width, picSign.Height);
                }
            }
            RemoveBg();
        }
        private void radio_Click(object sender, EventArgs e)
        {
            // Shared by btnclip, btnundoright and radioClear: the chosen colour is stored as the
            // button's BackColor, which the code reads as the lower bound, upper bound and pen
            // colour respectively, and it also colours the stamp marker.
            Button button = (Button)sender;
            ColorDialog ccc = new ColorDialog();
            if (ccc.ShowDialog() == DialogResult.OK)
            {
                button.BackColor = ccc.Color;
                picSign.BackColor = ccc.Color;
            }
        }
        private void rectrefdo_Click(object sender, EventArgs e)
        {
            if (ePointList.Count == 0)
            {
                return;
            }
            // Turns the polyline vertices into a closed polygon; it is applied to the snapshot
            // taken before the dashed segments were drawn, so those segments do not remain in the
            // result.
            PointF[] pointF = new PointF[ePointList.Count];
            for (int i = 0; i < ePointList.Count; i++)
            {
                pointF[i] = ePointList[i];
            }
            using (Graphics g = Graphics.FromImage(first_Bitmap))
            {
                GraphicsPath p = new GraphicsPath();
                p.AddPolygon(pointF);
                Region r = new Region(p);
                using (Region r1 = new Region(new Rectangle(0, 0, first_Bitmap.Width, first_Bitmap.Height)))
                {
                    // Everything outside the polygon is filled, then the result is copied into the
                    // working image and recorded.
                    r1.Exclude(r);
                    g.FillRegion(new System.Drawing.SolidBrush(System.Drawing.Color.White), r1);
                    g.FillRegion(new System.Drawing.SolidBrush(System.Drawing.Color.Transparent), r1);
                    second_Bitmap = (Bitmap)first_Bitmap.Clone();
                    RemoveBg();
                }
            }
            // The applied vertices move to ePointLast so undo can restore them, and the live list
            // is emptied for a new outline.
            ePointLast = ePointList.Concat(new List<Point>()).Concat(new List<Point>()).ToList();
            ePointList.Clear();
        }

        private void rectdo_Click(object sender, EventArgs e)
        {
            if (ePointList.Count == 0)
            {
                return;
            }

            PointF[] pointF = new PointF[ePointList.Count];
            for (int i = 0; i < ePointList.Count; i++)
            {
                pointF[i] = ePointList[i];
            }

            using (Graphics g = Graphics.FromImage(first_Bitmap))
            {
                // Counterpart of rectrefdo_Click that fills the polygon interior instead of the
                // area outside it.
                g.FillPolygon(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb( 255,Color.White)), pointF);
                g.FillPolygon(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, Color.Transparent)), pointF);
                second_Bitmap = (Bitmap)first_Bitmap.Clone();
                RemoveBg();
            }

            ePointLast = ePointList.Concat(new List<Point>()).Concat(new List<Point>()).ToList();
            ePointList.Clear();
        }

        private void RemoveBg()
        {

            // Records history despite its name: it stores a copy so later drawing on the working
            // image cannot alter it. When undo has moved the index back, the entries after it are
            // dropped first, e.g. with 5 entries at index 2, entries 3 and 4 go and the new one
            // becomes index 3.
            Bitmap temp = (Bitmap)second_Bitmap.Clone();
            if (maxSaveImageIndex >= 0 && maxSaveImageIndex < SaveImage.Count - 1)
            {
                SaveImage.RemoveRange(maxSaveImageIndex + 1, SaveImage.Count - maxSaveImageIndex - 1);
            }
            SaveImage.Add(temp);
            maxSaveImageIndex = SaveImage.Count - 1;
            ShowImage();
        }

        private void btnBigImage_Click(object sender, EventArgs e)
        {
            // Each click scales the current size by 10 percent up or down.
            ImageResize(1.1);
        }

        private void btnSmallImage_Click(object sender, EventArgs e)
        {
            ImageResize(0.9);
        }

        private void ImageResize(double yr)
        {
            int nWidth;//转换后的图片宽度
            int nHeight;//转换后的图片高度
            // The target size comes from the current image, truncated to whole pixels, but the
            // pixels are resampled from the current history entry, e.g. 500×300 becomes 550×330
            // then 605×363, both drawn from the unzoomed entry; the zoom itself adds no history
            // entry.
            nWidth = (int)(second_Bitmap.Width * yr);
            nHeight = (int)(second_Bitmap.Height * yr);

            second_Bitmap = new Bitmap(SaveImage[maxSaveImageIndex], nWidth, nHeight);
            ShowImage();
            Yrate *= yr;
        }

        /// <summary>
        /// 通过去色法去除背景图像
        /// </summary>
        /// <param name="bitmap">抠图源图像</param>
        private void  ImageColorChangeAlpha(ref Bitmap bitmap)
        {
            // Two Mats come from the same bitmap: one is edited and returned, the other is brought
            // to four channels because Get_Mask reads each pixel as four bytes.
            Mat srcbitmap = OpenCvSharp.Extensions.BitmapConverter.ToMat(bitmap);
            Mat maskmap = OpenCvSharp.Extensions.BitmapConverter.ToMat(bitmap);
            if (maskmap.Channels() == 3)
                Cv2.CvtColor(maskmap, maskmap, ColorConversionCodes.BGR2BGRA);

            Mat bitmask = new Mat(maskmap.Rows, maskmap.Cols, MatType.CV_8UC4);

            // The mask is 255 where a pixel lies inside the btnclip…btnundoright range; two
            // erosions shrink the marked areas before use.
            Get_Mask(maskmap, bitmask, btnclip.BackColor, btnundoright.BackColor);
            Mat s1 = new Mat();
            Cv2.Erode(bitmask, s1, 1);
            Mat s2 = new Mat();
            Cv2.Erode(s1, s2, 1);
            for (int i = 0; i < srcbitmap.Rows; i++)
            {
                for (int j = 0; j < srcbitmap.Cols; j++)
                {
                    // Pixels still marked after the erosions are set to white in the source image,
                    // which goes back to the caller through the ref parameter.
                    if (s2.At<byte>(i, j) == 255)
                    {
                        var color = s2.At<Vec3b>(i, j);
                        color.Item0 = 255;
                        color.Item1 = 255;
                        color.Item2 = 255;
                        srcbitmap.Set(i, j, color);
                    }
                }
            }
            bitmap = OpenCvSharp.Extensions.BitmapConverter.ToBitmap(srcbitmap);
            // Closes any OpenCV HighGUI windows, such as the one RemoveBackground opens.
            Cv2.DestroyAllWindows();
        }

        /// <summary>
        /// Walks each row through raw pointers, treating both images as four bytes per pixel in B,
        /// G, R, A order; both Mats must be four-channel and of equal size.
        /// </summary>
        private unsafe void  Get_Mask(Mat imagematp, Mat bitmask, System.Drawing.Color MinCol, System.Drawing.Color MaxCol)
        {
            byte minR = MinCol.R;
            byte minG = MinCol.G;
            byte minB = MinCol.B;
            byte maxR = MaxCol.R;
            byte maxG = MaxCol.G;
            byte maxB = MaxCol.B;
            int rows = imagematp.Rows;
            int cols = imagematp.Cols;
            for (int i = 0; i < rows; i++)
            {
                //获取第i行首地址
                Vec4b* p0 = (Vec4b*)(void*)imagematp.Ptr(i);
                Vec4b* p1 = (Vec4b*)(void*)bitmask.Ptr(i);
                for (int j = 0; j < cols; j++)
                {
                    //获取每个像素点的起始地址
                    Vec4b* p2 = p0 + j;
                    Vec4b* p3 = p1 + j;
                    byte B = p2->Item0;
                    byte G = p2->Item1;
                    byte R = p2->Item2;
                    byte A = p2->Item3;
                    // Bounds are inclusive on each channel, e.g. with min (10,100,30) and max
                    // (40,200,90) the pixel R=20, G=150, B=30 is inside even though B equals the
                    // lower bound; alpha is ignored.
                    if (R >= minR && R <= maxR && G >= minG && G <= maxG && B >= minB && B <= maxB)
                    {
                        p3->Item0 = 255;
                        p3->Item1 = 255;
                        p3->Item2 = 255;
                        p3->Item3 = 255;
                    }
                    else
                    {
                        p3->Item0 = 0;
                        p3->Item1 = 0;
                        p3->Item2 = 0;
                        p3->Item3 = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 图像去除背景
        /// </summary>
        /// <param name="imagePath">图像路径</param>
        /// <returns></returns>
        public Mat RemoveBackground(string imagePath)
        {
            Mat image = Cv2.ImRead(imagePath);
            Mat grayImage = image.CvtColor(ColorConversionCodes.BGR2GRAY);
            Mat binaryImage = new Mat();
            Cv2.Threshold(grayImage, binaryImage, 50, 255, ThresholdTypes.Binary);

            //通过膨胀腐蚀处理mask
            Mat mask = binaryImage.Clone();
            Mat kernel = Cv2.GetStructuringElement(MorphShapes.Rect, new OpenCvSharp.Size(3, 3), new OpenCvSharp.Point(-1, -1));
            Cv2.Dilate(mask, mask, kernel, new OpenCvSharp.Point(-1, -1), 2);
            Cv2.Erode(mask, mask, kernel, new OpenCvSharp.Point(-1, -1), 2);
            //根据mask获得result(前景)
            Mat result = (Mat)image.BitwiseAnd(mask.CvtColor(ColorConversionCodes.GRAY2BGR));
            Cv2.ImShow("res", result);
            return result;
        }
      
        private void comboboxImageType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 enables every tool; indexes 1 and 2 check the rectangle toggle, whose
            // handler sets mode 0, and disable the other tools; only index 2 shows the colour grid
            // and its toggle button, and the run button is enabled for indexes 1 and 2.
            dataGridView1.Visible = false;
            btnclip.Enabled = true;
            btnundoright.Enabled = true;
            switch (comboboxImageType.SelectedIndex)
            {
                case 0:
                    radioPencil.Enabled = true;
                    radiodo.Enabled = true;
                    radioClip.Enabled = true;
                    radioCulling.Enabled = true;
                    radioPan.Enabled = true;
                    radioRect.Enabled = true;
                    break;
                case 1:
                    radioPencil.Checked = true;
                    radioPencil.Enabled = true;
                    radiodo.Enabled = false;
                    radioClip.Enabled = false;
                    radioCulling.Enabled = false;
                    radioPan.Enabled = false;
                    radioRect.Enabled = false;
                    btnclip.Enabled = true;
                    btnundoright.Enabled = true;
                    break;
                case 2:
                    radioPencil.Checked = true;
                    radioPencil.Enabled = true;
                    radiodo.Enabled = false;
                    radioClip.Enabled = false;
                    radioCulling.Enabled = false;
                    radioPan.Enabled = false;
                    radioRect.Enabled = false;
                    dataGridView1.Visible = true;
                    dataGridView1.BringToFront();
                    break;
            }

            if (comboboxImageType.SelectedIndex == 2)
            {
                btndel.Visible = true;
            }
            else
            {
                btndel.Visible = false;
            }
            if (comboboxImageType.SelectedIndex >= 1)
            {
                btnImportAndExport.Enabled = true;
            }
            else
            {
                btnImportAndExport.Enabled = false;
            }
            if (comboboxImageType.SelectedIndex != 2)
            {
                dataGridView1.Visible = false;
            }
        }

        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            // Lets the user pick the folder used by Save As and by the matting step.
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();//选择文件夹
            folderBrowserDialog.Description = "选择图片保存目录";//提示
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxPath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        //打开目录
        private void btnOpenPath_Click(object sender, EventArgs e)
        {
            // Any quotes are removed from the path before it is wrapped in quotes for
            // explorer.exe.
            System.Diagnostics.Process.Start("explorer.exe", "\"" + textBoxPath.Text.Trim().Replace("\"", "") + "\"");
        }

        private void btnRemoveSky_Click(object sender, EventArgs e)
        {
            // The title equals the stored bare title only before an image has been opened.
            if (this.Text == this.Tag.ToString())
            {
                MessageBox.Show("请先选择图片", "");
                return;
            }
            if (TestPay() == false)
            {
                return;
            }
            // Once TestPay passes, the paid amount is set back to zero, so without full enablement
            // each run needs TestPay to pass again.
            settings.SetMaxCost(decimal.Zero);
            if (second_Bitmap == null)
                return;

            // 如果输出路径不存在，则新建文件夹
            if (!Directory.Exists(textBoxPath.Text.Trim()))
            {
                Directory.CreateDirectory(textBoxPath.Text.Trim());
            }

            //去除背景
            btnRemoveSky.Enabled = false;
            saveImage();
            btnRemoveSky.Enabled = true;
        }


        //测试剩余支付次数
        public bool TestPay()
        {
            // Returns true at once when the feature is enabled; otherwise a zero paid amount opens
            // the WxPayment dialog modally, and the result is true only if the amount is above
            // zero afterwards.
            bool result = false;
            if (settings.GetIsEnabled() == true)
            {
                result = true;
                return result;
            }
            if (settings.GetIsEnabled() == false && settings.GetMaxCost() == decimal.Zero)
            {
                //支付窗口
                WxPayment w = new WxPayment();
                w.ShowDialog();
            }
            if (settings.GetIsEnabled() == false && settings.GetMaxCost() > decimal.Zero)
            {
                result = true;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Wired to pictureBoxClip's MouseDown: in move mode a press on the floating cut-out starts
        /// its drag.
        /// </summary>
        private void panelDraw_MouseMove_toLeftDown(object sender, MouseEventArgs e)
        {

            if (SaveImageIndex != 5)
            {
                return;
            }
            if (!isLeftUp)
                isLeftUp = true;
        }

        /// <summary>
        /// On release of a started drag, the cut-out is drawn into the image at the box's current
        /// location, the box is hidden and a history entry is added.
        /// </summary>
        private void panelDraw_MouseUp_toLeftDown(object sender, MouseEventArgs e)
        {

            if (SaveImageIndex != 5)
            {
                return;
            }
            if (!isLeftUp)
                return;
            isLeftUp = false;

            using (Graphics g = Graphics.FromImage(second_Bitmap))
            {
                Rectangle NewRect = new Rectangle(0, 0, pictureBoxClip.Width, pictureBoxClip.Height);
                g.DrawImage(bitmapTempForClip, pictureBoxClip.Location.X, pictureBoxClip.Location.Y, NewRect, System.Drawing.GraphicsUnit.Pixel);               
                ShowImage();
                pictureBoxClip.Visible = false;

                RemoveBg();
            }
        }

        /// <summary>
        /// e is relative to the box, so the new location centres the box under the cursor, e.g. a
        /// 100×60 box at (50,50) with the mouse at (70,40) moves to (70,60).
        /// </summary>
        private void MyPanel_MouseMove_toLeftDown(object sender, MouseEventArgs e)
        {
            if (SaveImageIndex != 5)
            {
                return;
            }
            if (!isLeftUp)
            {
                return;
            }
            pictureBoxClip.Location = new Point(e.X + pictureBoxClip.Left - pictureBoxClip.Width / 2, e.Y + pictureBoxClip.Top - pictureBoxClip.Height / 2);

        }


        /// <summary>
        /// 窗体关闭执行
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which holds the context menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void MatForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Opens the about window with a fixed title, the same as btnAbout_Click.
            AboutUs about = new AboutUs();
            about.myTitle = "雄领简绘_v15.1.0";
            about.Show();
        }

        private void btnImgResize_Click(object sender, EventArgs e)
        {
            // A modal dialog is seeded with the current size; a positive width_ after it closes
            // means the image is rescaled to the entered size and recorded.
            ImageSize imgsize = new ImageSize();
            imgsize.width_ = second_Bitmap.Width;
            imgsize.height_ = second_Bitmap.Height;
            imgsize.ShowDialog();
            if (imgsize.width_ > 0)
            {
                second_Bitmap = new Bitmap(second_Bitmap, imgsize.width_, imgsize.height_);
                ShowImage();
                RemoveBg();
            }
        }
       
        //原比例
        private void btnSetPicSize_Click(object sender, EventArgs e)
        {
            ImageSize imgsize = new ImageSize();
            imgsize.width_ = second_Bitmap.Width;
            imgsize.height_ = second_Bitmap.Height;
            imgsize.Text = "放大/缩小图像";
            imgsize.ShowDialog();
            if (imgsize.width_ > 0)
            {
                // Unlike btnImgResize_Click this changes the canvas, not the scale: the old image
                // is copied 1:1 into the top-left of the new size, and areas beyond it keep the
                // new bitmap's initial pixels, since no white clear is done as in panelDraw_Up.
                Bitmap temp = new Bitmap(imgsize.width_, imgsize.height_, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                using (Graphics g = Graphics.FromImage(temp))
                {
                    g.DrawImage(second_Bitmap, new System.Drawing.Rectangle(0, 0, imgsize.width_, imgsize.height_),
                        new System.Drawing.Rectangle(0, 0, imgsize.width_, imgsize.height_), System.Drawing.GraphicsUnit.Pixel);
                    second_Bitmap = (Bitmap)temp.Clone();
                    this.ShowImage();
                    RemoveBg();
                    temp.Dispose();
                }
            }
        }
        
        private void btnImageOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog ddd = new OpenFileDialog();
            ddd.Filter = "图片文件(*.jpg,*.gif,*.png)|*.jpg;*.gif;*.png";
            if (ddd.ShowDialog() == DialogResult.OK)
            {
                // Loads a second picture into the overlay box at native size at the canvas origin;
                // the picImg handlers move and resize it, and a double-click merges it through
                // button18_Click.
                byte[] MyData = File.ReadAllBytes(ddd.FileName);
                Bitmap bitmap = new Bitmap(new MemoryStream(MyData));
                pictureBoxImg.Size = bitmap.Size;//copy图片大小
                pictureBoxImg.Image = bitmap;//加载图片
                pictureBoxImg.Visible = true;
                pictureBoxImg.Location = new Point(0, 0);
                pictureBoxImg.BackColor = Color.Transparent;
            }

        }
        private void picImg_MouseDown(object sender, MouseEventArgs e)
        {
            picImgMouseDown = true;
            dragStartPoint = e.Location;
            // The zone decides whether the drag moves the box or resizes it from an edge or
            // corner, and the cursor is set to match.
            currentHitZone = CheckSizeRec(pictureBoxImg.Size, e);
            SeekCursor();
        }

        private HitZone CheckSizeRec(Size size, MouseEventArgs e)
        {			
			// Points outside the size (with 5 pixels of slack above and to the left) give None;
			// otherwise 5-pixel bands give edges and corners, e.g. for 100×80: (2,40) Left,
			// (98,78) BottomRight, (50,40) Inside, (101,40) None.
			if (e.X < -5 || e.X > size.Width || e.Y < -5 || e.Y > size.Height) return HitZone.None;
			else if (e.X < 5)
			{
				if (e.Y < 5) return HitZone.TopLeft;
				else if (e.Y > size.Height - 5) return HitZone.BottomLeft;
				else return HitZone.Left;
			}
			else if (e.X > size.Width - 5)
			{
				if (e.Y < 5) return HitZone.TopRight;
				else if (e.Y > size.Height - 5) return HitZone.BottomRight;
				else return HitZone.Right;
			}			
			else
			{
				if (e.Y < 5) return HitZone.Top;
				else if (e.Y > size.Height - 5) return HitZone.Bottom;
				else return HitZone.Inside;
			}
		}
        /// <summary>
        /// Sets the form's cursor to the move or resize arrow for the current zone; a corner uses
        /// the diagonal arrow along its direction.
        /// </summary>
        private void SeekCursor()
        {
            switch (currentHitZone)
            {
                case HitZone.None:
                    this.Cursor = Cursors.Arrow;
                    break;
                case HitZone.Inside:
                    this.Cursor = Cursors.SizeAll;
                    break;
                case HitZone.Bottom:
                    this.Cursor = Cursors.SizeNS;
                    break;
                case HitZone.Top:
                    this.Cursor = Cursors.SizeNS;
                    break;
                case HitZone.Left:
                    this.Cursor = Cursors.SizeWE;
                    break;
                case HitZone.Right:
                    this.Cursor = Cursors.SizeWE;
                    break;
                case HitZone.BottomLeft:
                    this.Cursor = Cursors.SizeNESW;
                    break;
                case HitZone.BottomRight:
                    this.Cursor = Cursors.SizeNWSE;
                    break;
                case HitZone.TopLeft:
                    this.Cursor = Cursors.SizeNWSE;
                    break;
                case HitZone.TopRight:
                    this.Cursor = Cursors.SizeNESW;
                    break;
                default:
                    this.Cursor = Cursors.Arrow;
                    break;
            }
        }

        private void picImg_MouseMove(object sender, MouseEventArgs e)
        {
           
            if (!picImgMouseDown)return ;
			if (e.Button== MouseButtons.Right)return ;                       
           Control ctr=(Control)sender;
           // Offsets are measured against dragStartPoint in the box's own coordinates. Moving the
           // box with Inside, Left or Top keeps the grabbed point at the same spot relative to the
           // box, so the reference stays; right and bottom edges grow without moving the origin.
           switch (currentHitZone)
            {
                case HitZone.Inside:
                    ctr.Left = ctr.Left + e.X - dragStartPoint.X;
                    ctr.Top = ctr.Top + e.Y - dragStartPoint.Y;
                    break;

                case HitZone.Bottom:
                    ctr.Height = ctr.Height + e.Y - dragStartPoint.Y;
                    break;

                case HitZone.BottomRight:
                    ctr.Width =ctr.Width + e.X - dragStartPoint.X;
                    ctr.Height = ctr.Height + e.Y - dragStartPoint.Y;
                    break;

                case HitZone.Right:
                    ctr.Width = ctr.Width + e.X - dragStartPoint.X;
                    break;

                case HitZone.Top:
                    ctr.Top = ctr.Top + (e.Y - dragStartPoint.Y);
                    ctr.Height = ctr.Height - (e.Y - dragStartPoint.Y);
                    break;

                case HitZone.Left:
                    ctr.Left = ctr.Left + (e.X - dragStartPoint.X);
                    ctr.Width =ctr.Width - (e.X - dragStartPoint.X);
                   break;

                case HitZone.TopRight:
                    ctr.Top = ctr.Top + (e.Y - dragStartPoint.Y);
                    ctr.Width =ctr.Width + (e.X - dragStartPoint.X);
                    ctr.Height = ctr.Height - (e.Y - dragStartPoint.Y);
                    break;

                case HitZone.BottomLeft:
                    ctr.Left = ctr.Left + (e.X - dragStartPoint.X);
                    ctr.Width =ctr.Width - (e.X- dragStartPoint.X);
                    ctr.Height = ctr.Height + e.Y - dragStartPoint.Y;                    
                   break;

                case HitZone.TopLeft:
                    ctr.Left = ctr.Left + (e.X - dragStartPoint.X);
                    ctr.Top = ctr.Top+ (e.Y - dragStartPoint.Y);
                    ctr.Width =ctr.Width - (e.X - dragStartPoint.X);
                    ctr.Height =ctr.Height - (e.Y - dragStartPoint.Y);
                   break;

            }
			// For right and bottom edges the reference follows the mouse so each move adds only
			// its own delta, e.g. Right from X=98 to 108 widens the box by 10 and sets the
			// reference to 108.
			if (currentHitZone == HitZone.Right || currentHitZone == HitZone.BottomRight || currentHitZone == HitZone.TopRight)
				dragStartPoint.X=e.X;
			if (currentHitZone == HitZone.Bottom || currentHitZone == HitZone.BottomRight || currentHitZone == HitZone.BottomLeft)
				dragStartPoint.Y=e.Y;
            this.Invalidate();
        }

        private void picImg_MouseUp(object sender, MouseEventArgs e)
        {

            // Ends the drag and hides the resize guides.
            picImgMouseDown = false;
            panelLeftMove.Visible = false;
            panelDownMove.Visible = false;
            this.Cursor = Cursors.Arrow;
        }

        private void button18_Click(object sender, EventArgs e)
        {
            using (Graphics g = Graphics.FromImage(second_Bitmap))
            {
                // Rescales the overlay to the box's current size and draws it at the box location,
                // which is also the bitmap position, then records history and hides the box.
                Bitmap tempImage = new Bitmap(pictureBoxImg.Image, pictureBoxImg.Width, pictureBoxImg.Height);
                g.DrawImage(tempImage, pictureBoxImg.Location.X, pictureBoxImg.Location.Y);
                tempImage.Dispose();
                this.ShowImage();
                RemoveBg();

                pictureBoxImg.Visible = false;
            }
            panelLeftMove.Visible = false;
            panelDownMove.Visible = false;
        }

        /// <summary>
        /// 窗体绘制（纵向刻度尺）
        /// </summary>
        /// <param name="mypanel">绘制区域</param>
        /// <param name="Yrate">垂直方向放大倍数</param>
        public static void DrawYLine(System.Windows.Forms.Panel mypanel, double Yrate)
        {
            // Panels under 30 pixels tall get no ruler. A tick falls every 7.54 × Yrate pixels;
            // every fifth is full width with a label, the others are a quarter width at the right
            // edge.
            if (mypanel.Height < 30)
            {
                return;
            }
            double YLineRate = 7.54 * Yrate;//每1厘米对应的坐标间隔
            System.Drawing.Bitmap tempImage = new System.Drawing.Bitmap(mypanel.Width, mypanel.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(tempImage);
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, 1);
            int mywidth = mypanel.Width - 1;
            int step = 5;//画出几条线后，出现数字 
            int count = 0;

            //垂直线
            g.DrawLine(pen, mywidth, 0, mywidth, mypanel.Height);

            //水平线（每个刻度基线）
            for (double i = 0; i < mypanel.Height; i += YLineRate)
            {
                if (count % 5 == 0)
                {
                    g.DrawLine(pen, 0, (int)i, mywidth, (int)i);
                    // The label is the tick position divided by five tick spacings, so it counts
                    // the labelled ticks, e.g. i = 37.7 at scale 1 gives 37.7 / 37.7 = 1.
                    g.DrawString(System.Convert.ToInt32(i / (YLineRate * step)).ToString(), new System.Drawing.Font("微软雅黑", 9, System.Drawing.FontStyle.Regular),
                        new System.Drawing.SolidBrush(System.Drawing.Color.Black), 0, (int)i + 5);
                }
                else
                {
                    g.DrawLine(pen, (int)(mywidth * 0.75f), (int)i, mywidth, (int)i);
                }
                count += 1;
            }
            mypanel.BackgroundImage = tempImage;
            g.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// 窗体绘制(横向刻度尺)
        /// </summary>
        public static void DrawXLine(System.Windows.Forms.Panel mypanel, double Xrate)
        {
            // Same ruler laid out horizontally: labelled ticks run the full height with text at
            // the top, the others cover the bottom quarter.
            if (mypanel.Width < 30)
            {
                return;
            }
            double YLineRate = 7.54 * Xrate;//每1厘米对应的坐标间隔
            System.Drawing.Bitmap tempImage = new System.Drawing.Bitmap(mypanel.Width, mypanel.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(tempImage);
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black, 1);
            int step = 5;//画出几条线后，出现数字 
            int count = 0;

            //水平线
            g.DrawLine(pen, 0, mypanel.Height - 1, mypanel.Width, mypanel.Height - 1);

            //垂直线（每个刻度基线）
            for (double i = 0; i < mypanel.Width; i += YLineRate)
            {
                if (count % 5 == 0)
                {
                    g.DrawLine(pen, (int)i, 0, (int)i, mypanel.Height - 1);
                    g.DrawString(System.Convert.ToInt32(i / (YLineRate * step)).ToString(),
                        new System.Drawing.Font("微软雅黑", 9, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), (int)i+1, 2);
                }
                else
                {
                    g.DrawLine(pen, (int)i, (int)(mypanel.Height * 0.75f), (int)i, mypanel.Height - 1);
                }
                count += 1;
            }
            mypanel.BackgroundImage = tempImage;
            g.Dispose();
            pen.Dispose();
        }
        /// <summary>
        /// The ruler panels are anchored and resize with the form, so their images are redrawn to
        /// fit the new size.
        /// </summary>
        private void MatForm_SizeChanged(object sender, EventArgs e)
        {
            DrawYLine(panellefttube, 1);
            DrawXLine(panelDowntube, 1);
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            // Opens the about window, the same as the title-bar help button.
            AboutUs about = new AboutUs();
            about.myTitle = "雄领简绘_v15.1.0";
            about.Show();
        }
    }
}
