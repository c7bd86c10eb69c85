/*
 * Implements an image editor window around one working bitmap, TempBitmap, which is shown as the
 * background of the TempImage panel and changed by six mutually exclusive tools chosen through
 * ModleTag, by colour-range and colour-list operations chosen through ResizeComboBox, and by an
 * external background-matting step. Mouse events on TempImage are routed by ModleTag: MouseDown
 * records the start point or begins a canvas resize from the right or bottom edge, MouseMove
 * updates EndPoint and repaints a dashed preview, and MouseUp commits the change. Most commits
 * call UpdateHisory, which pushes a clone onto the lishialbe snapshot list that undo, redo, reset
 * and Save read back. Polygon mode draws against a snapshot kept in sourceBitmap and holds its
 * vertices in polyPoints until a context-menu fill uses them. A second image can be laid over the
 * canvas in pictureBox1, moved and resized with edge handles found by Getpoint, then stamped in by
 * double-click.
 */
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Talranor.UI
{
    public partial class MatImage : Form
    {

        /// <summary>
        /// Colour codes in HTML form, one per row in the single string column added in Form1_Load.
        /// Rectangle selections fill it when ResizeComboBox index is 2, dataGridView1 displays it,
        /// and ClearSelectedColors consumes it and then empties it.
        /// </summary>
        DataTable maxcolordatatable = new DataTable();
        Gradients.DataHelper sc = new Gradients.DataHelper();
        /// <summary>
        /// Gate for the matting run. TestPay reads its enabled flag and max cost, and
        /// OutBitmapButton_Click sets the max cost back to 0 after each permitted run.
        /// </summary>
        SpeechTranslationConfig.ServiceSettings payment = new SpeechTranslationConfig.ServiceSettings();

        /// <summary>
        /// Baseline image. Polygon fills are drawn onto it rather than onto TempBitmap, so the
        /// dashed outline segments drawn during tracing are not kept. Escape and unchecking polygon
        /// mode restore TempBitmap from it.
        /// </summary>
        Bitmap sourceBitmap = new Bitmap(10, 10);
        /// <summary>
        /// Working image that every tool edits. ShowImage assigns it to TempImage.BackgroundImage
        /// and sizes the panel to match, so panel coordinates equal bitmap pixel coordinates at
        /// 1:1.
        /// </summary>
        Bitmap TempBitmap = new Bitmap(10, 10);
        /// <summary>
        /// Active tool: -1 none, 0 rectangle (YdyCheckBox), 1 ellipse, 2 polygon, 3 eraser, 4 pen,
        /// 5 move. It is set by the checkbox handlers and reset to -1 on open and on reset.
        /// </summary>
        int ModleTag = -1;
        /// <summary>
        /// Undo history of bitmap clones. Entry 0 is the image as opened or as reset; BloadButton
        /// restores it and SaveButton takes its output size from it.
        /// </summary>
        List<Bitmap> lishialbe = new List<Bitmap>();
        /// <summary>
        /// Index of the history entry currently shown. Undo moves it down, redo moves it up, and
        /// UpdateHisory sets it to the last entry.
        /// </summary>
        int lishicurrentIndex = 0;
        /// <summary>
        /// True while a canvas edge drag started in TempImage_MouseDown is in progress. While it is
        /// set, mouseTag says which edge is being dragged: 1 right, 2 bottom-right corner, 3
        /// bottom.
        /// </summary>
        bool StartResize = false;
        /// <summary>
        /// True between MouseDown and MouseUp of a shape or move drag. MouseMove and Paint draw a
        /// preview only while it is set.
        /// </summary>
        bool IsDrawing = false;
        int mouseTag = 0;
        Point startPoint = default(Point);
        Point EndPoint = default(Point);
        /// <summary>
        /// Last committed polygon vertex. The value (0,0) is read as no vertex yet, so the first
        /// segment starts from startPoint instead.
        /// </summary>
        Point PolyPoint = new Point(0, 0);
        /// <summary>
        /// Vertices of the polygon being traced, in order. FillImage and ClearInsideMenuItem_Click
        /// need at least one and empty the list after use.
        /// </summary>
        List<Point> polyPoints = new List<Point>();
        /// <summary>
        /// Copy of the last filled polygon's vertices, so that an undo right after a fill can put
        /// them back into polyPoints.
        /// </summary>
        List<Point> lastPolyPoints = new List<Point>();
        /// <summary>
        /// Pixels lifted by a move-mode selection. CopyPanel shows them while they are dragged, and
        /// CopyPanel_MouseUp draws them back into TempBitmap.
        /// </summary>
        Bitmap SourecRefer = null;
        /// <summary>
        /// Product of all zoom factors applied since the image was opened. For example, 1.1
        /// followed by 0.9 gives 0.99.
        /// </summary>
        double ZoomRate = 1;
        /// <summary>
        /// Set by CopyPanel_MouseDown and cleared by CopyPanel_MouseUp, which is the step that
        /// pastes. CopyPanel_MouseMove repositions the panel only while it is set.
        /// </summary>
        bool copyPanelDragging = false;
        /// <summary>
        /// True while a mouse button is held on pictureBox1. pictureBox1_MouseMove moves or resizes
        /// the overlay only then.
        /// </summary>
        bool IsResize = false;
        /// <summary>
        /// Guide-line positions in TempImage coordinates while a canvas edge is dragged.
        /// pannelBottom and pannelLeft are sized and placed from them.
        /// </summary>
        int horizontalValue;
        int verticalValue;
        /// <summary>
        /// Reference point inside pictureBox1 for overlay drags. pictureBox1_MouseMove decides when
        /// it is advanced.
        /// </summary>
        Point mousePoin;
        /// <summary>
        /// Handle under the cursor at the last MouseDown on TempImage or pictureBox1, as classified
        /// by Getpoint.
        /// </summary>
        ResizeHandle SpeCursorModle;

        #region 初始化
        public MatImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles keys before the focused control does: Ctrl+Z undoes one step and Escape cancels
        /// an unfinished polygon. keyData is compared as a whole value, so Ctrl+Shift+Z does not
        /// match. Every path still calls the base method, so the key keeps its normal handling as
        /// well.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Z | Keys.Control))
            {
                RevokeOperation();
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else if (keyData == Keys.Escape)
            {
                // Escape matters only in polygon mode. TempBitmap goes back to the snapshot taken
                // when polygon mode was turned on, which drops the dashed segments. All vertex
                // state is reset, so the next press starts a new outline.
                if (ModleTag == 2)
                {
                    TempBitmap = (Bitmap)sourceBitmap.Clone();
                    ShowImage();
                    PolyPoint = new Point(0, 0);
                    polyPoints.Clear();
                    lastPolyPoints.Clear();
                    IsDrawing = false;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs once when the form loads and prepares the colour table, tooltips, the initial mode
        /// and the rulers.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // DoubleBuffered is a protected member of Control, so it is set through reflection.
            // This turns on double buffering for the form, the drawing panel and the overlay
            // picture box, which are repainted on every drag step.
            this.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, true, null);
            TempImage.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(TempImage, true, null);
            pictureBox1.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pictureBox1, true, null);
            // The single string column holds HTML colour codes. The index-2 rectangle selection
            // writes them, and ColorTranslator.FromHtml parses them back.
            maxcolordatatable.Columns.Add("颜色", Type.GetType("System.String"));
            dataGridView1.DataSource = maxcolordatatable;
            dataGridView1.Columns[0].HeaderText = "相似颜色编码";
            // The column takes the grid width minus the row header and a 24-pixel allowance. With
            // the designer sizes this is 113 - 32 - 24 = 57 pixels.
            dataGridView1.Columns[0].Width = dataGridView1.Width - dataGridView1.RowHeadersWidth - 24;
            dataGridView1.ShowIndex(); //显示索引
            ToolTip t1 = new ToolTip(); ToolTip t2 = new ToolTip(); ToolTip t3 = new ToolTip(); ToolTip t4 = new ToolTip(); ToolTip t5 = new ToolTip(); ToolTip t6 = new ToolTip(); ToolTip t7 = new ToolTip(); ToolTip t8 = new ToolTip(); ToolTip t9 = new ToolTip(); ToolTip t10 = new ToolTip(); ToolTip t11 = new ToolTip(); ToolTip t12 = new ToolTip(); ToolTip t13 = new ToolTip(); ToolTip t14 = new ToolTip();
            t1.SetToolTip(BloadButton, "撤销一步操作(Ctrl+Z)");
            t2.SetToolTip(InputButton, "还原上一步操作");
            t3.SetToolTip(SaveButton, "多边形填充");
            t4.SetToolTip(PrevioiusButton, "单点涂色");
            t5.SetToolTip(NextButton, "像素点添加或删除");
            t6.SetToolTip(YdyCheckBox, "鼠标拖动选定区域选取颜色");
            t7.SetToolTip(PolyCheckBox, "鼠标拖动选定绘制矩形区域");
            t8.SetToolTip(EllipseCheckBox, "逐点绘制多边形轮廓，双击产生填充预览");
            t9.SetToolTip(EraserCheckBox, "鼠标拖动选定擦除区域为透明背景");
            t10.SetToolTip(PenCheckBox, "用选定颜色填充鼠标单击位置");
            t11.SetToolTip(MoveCheckBox, "目标颜色");
            t12.SetToolTip(LBLButton, "复合目标颜色");
            t13.SetToolTip(BackColorButton, "图形尺寸调整");
            t14.SetToolTip(AboveColorButton, "特定画布下的图像调整（右键）");
            // Setting index 0 fires ResizeComboBox_SelectedIndexChanged, which enables all tool
            // checkboxes and disables FillButton.
            ResizeComboBox.SelectedIndex = 0;
            // The form's original title is kept in Tag. InputButton_Click appends file details to
            // it, and OutBitmapButton_Click treats Text equal to Tag as meaning no image has been
            // opened yet.
            this.Tag = this.Text;
            // pannelBottom and pannelLeft become 1-pixel guide lines. TempImage_MouseMove
            // stretches and places them during a canvas resize drag.
            pannelBottom.Height = 1;
            pannelLeft.Width = 1;
            // The rulers are drawn once here; MatImage_SizeChanged redraws them whenever the
            // anchored panels change size.
            DrawYLine(panelLeft, 1);
            DrawXLine(panelBottom, 1);
        }
        #endregion

        #region 功能代码
        /// <summary>
        /// Runs the current combo mode. Index 1 whitens pixels inside the colour range and records
        /// history, index 2 clears the listed colours, and index 0 does nothing. The button is
        /// disabled while the work runs.
        /// </summary>
        private void FillButton_Click(object sender, EventArgs e)        //区域替换按钮
        {
            FillButton.Enabled = false;
            if (ResizeComboBox.SelectedIndex == 1)
            {
                ReplaceColor(ref TempBitmap);
                ShowImage();
                UpdateHisory();
            }
            if (ResizeComboBox.SelectedIndex == 2)
            {
                ClearSelectedColors();
            }
            FillButton.Enabled = true;
        }

        /// <summary>
        /// Makes every pixel whose ARGB equals any colour in maxcolordatatable transparent, then
        /// records history and empties the list. The cost is list rows × width × height GetPixel
        /// calls, so a long list on a large image takes a long time.
        /// </summary>
        private void ClearSelectedColors()
        {
            // Application.DoEvents lets the processing label paint before the long synchronous
            // loop keeps the message pump busy.
            tishilable.Visible = true;
            Application.DoEvents();
            using (Graphics g = Graphics.FromImage(TempBitmap))
            {
                foreach (DataRow row in maxcolordatatable.Rows)
                {
                    Color changeColor = ColorTranslator.FromHtml(row[0].ToString());
                    for (int y = 0; y < TempBitmap.Height; y++)
                    {
                        for (int x = 0; x < TempBitmap.Width; x++)
                        {
                            Color currentPixelColor = TempBitmap.GetPixel(x, y);
                            if (currentPixelColor.ToArgb() == changeColor.ToArgb()) // Mono's FromHtml gives a known colour its name, never == to a pixel
                            {
                                // 设置新颜色
                                TempBitmap.SetPixel(x, y, Color.Transparent);
                            }
                        }
                    }
                }
            }
            // History is pushed before the list is cleared. ShowImage runs inside UpdateHisory, so
            // the result appears here.
            UpdateHisory();
            maxcolordatatable.Rows.Clear();
            dataGridView1.Refresh();
            tishilable.Visible = false;
        }
        /// <summary>
        /// Blanks the rectangle from startPoint to EndPoint and records history. Callers order the
        /// corners first, so width and height are not negative. Only EndPoint is clamped to the
        /// bitmap here; a negative start is left for GDI+ to clip.
        /// </summary>
        private void FillTheArea()
        {
            using (Graphics g = Graphics.FromImage(TempBitmap))
            {
                if (EndPoint.Y > TempBitmap.Height)
                {
                    EndPoint.Y = TempBitmap.Height;
                }
                if (EndPoint.X > TempBitmap.Width)
                {
                    EndPoint.X = TempBitmap.Width;
                }
                // The area is painted white and then with a transparent brush. Every clearing
                // operation in this form uses the same pair of steps.
                g.FillRectangle(Brushes.White, startPoint.X, startPoint.Y, (EndPoint.X - startPoint.X), (EndPoint.Y - startPoint.Y));
                g.FillRectangle(Brushes.Transparent, startPoint.X, startPoint.Y, (EndPoint.X - startPoint.X), (EndPoint.Y - startPoint.Y));
                UpdateHisory();
                ShowImage();
            }
        }
        /// <summary>
        /// Handles a left click in pen mode. At index 0 it paints the single clicked pixel with the
        /// LBLButton colour; when that colour is white, the pixel also gets the transparent pass.
        /// At index 1 it samples the clicked pixel into BackColorButton as the lower bound of the
        /// colour range.
        /// </summary>
        private void TempImage_MouseClick(object sender, MouseEventArgs e)
        {
            if (ModleTag == 4 && e.Button == MouseButtons.Left)
            {
                if (ResizeComboBox.SelectedIndex == 0)
                {
                    using (Graphics g = Graphics.FromImage(TempBitmap))
                    {
                        g.FillRectangle(new SolidBrush(LBLButton.BackColor), e.X, e.Y, 1, 1);
                        if (LBLButton.BackColor == Color.White)
                        {
                            g.FillRectangle(Brushes.Transparent, e.X, e.Y, 1, 1);
                        }
                    }
                    UpdateHisory();
                }
                if (ResizeComboBox.SelectedIndex == 1)
                {
                    BackColorButton.BackColor = TempBitmap.GetPixel(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Classifies the press against the panel's edges. The right edge, the bottom edge and the
        /// bottom-right corner start a canvas resize, and any other press goes to the active tool.
        /// The left and top handles are not resize handles here, so presses on them fall through to
        /// drawing.
        /// </summary>
        private void TempImage_MouseDown(object sender, MouseEventArgs e)
        {
            SpeCursorModle = Getpoint(TempImage.Size, e);
            if (SpeCursorModle == ResizeHandle.RightButtom)
            {
                // mouseTag records which dimensions the drag may change: 2 both, 3 height only, 1
                // width only. TempImage_MouseMove and TempImage_MouseUp read it.
                StartResize = true; this.Cursor = System.Windows.Forms.Cursors.SizeNWSE; mouseTag = 2;
            }
            else if (SpeCursorModle == ResizeHandle.Buttom)
            {
                StartResize = true; this.Cursor = System.Windows.Forms.Cursors.SizeNS; mouseTag = 3;
            }
            else if (SpeCursorModle == ResizeHandle.Right)
            {
                StartResize = true; this.Cursor = System.Windows.Forms.Cursors.SizeWE; mouseTag = 1;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
                //在图像区域内开始绘制鼠标轨迹
                if (TempBitmap == null || ModleTag < 0)
                {
                    return;
                }
                // In pen mode with colour-range selection, a right click samples the upper bound
                // of the range. This mirrors the left click in TempImage_MouseClick, which samples
                // the lower bound.
                if (ModleTag == 4 && ResizeComboBox.SelectedIndex == 1 && e.Button == MouseButtons.Right)
                {
                    AboveColorButton.BackColor = TempBitmap.GetPixel(e.X, e.Y);
                }
                else if (ModleTag == 2 && e.Button == MouseButtons.Right)
                {
                    // A right click in polygon mode opens the keep-inside / clear-inside menu at
                    // the screen cursor position.
                    EraserContextMenuStrip1.Show(MousePosition.X, MousePosition.Y);
                }
                else if (ModleTag >= 3 && ModleTag < 5)
                {
                    // The eraser and the pen act through click handlers, not drags, so no drag
                    // starts for them.
                    return;
                }
                else
                {
                    // A drag starts only if none is running. startPoint and EndPoint begin equal,
                    // so Paint draws nothing until the mouse moves.
                    if (IsDrawing == false)
                    {
                        IsDrawing = true;
                        startPoint = e.Location;
                        EndPoint = e.Location;
                    }
                }
            }
        }

        /// <summary>
        /// Commits whatever MouseDown started: a canvas resize, a move-mode lift, a rectangle
        /// operation, an ellipse keep-inside, or one polygon segment.
        /// </summary>
        private void TempImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (StartResize && mouseTag > 0)
            {
                EndPoint = e.Location;
                // The release point in panel coordinates becomes the new size. The dimension that
                // the handle does not control keeps the panel's current value.
                int andWidth = EndPoint.X;
                int havehieght = EndPoint.Y;
                if (mouseTag == 1)
                {
                    havehieght = TempImage.Height;
                }
                if (mouseTag == 3)
                {
                    andWidth = TempImage.Width;
                }
                TempImage.Size = new System.Drawing.Size(andWidth, havehieght);
                //画布尺寸改变后重新生成位图，将原来位图拷贝过来
                Bitmap resizeBmp = new Bitmap(TempImage.Width, TempImage.Height, PixelFormat.Format32bppRgb);
                using (Graphics g = Graphics.FromImage(resizeBmp))
                {
                    // The new bitmap is cleared to white and the old image is copied 1:1 from the
                    // top-left. Growing therefore pads the right and bottom with white, and
                    // shrinking crops them. Example: 400×300 dragged to 450×280 keeps columns
                    // 0–399, adds 50 white columns and drops the bottom 20 rows.
                    g.Clear(Color.White);
                    g.DrawImage(TempBitmap, new Rectangle(0, 0, TempImage.Width, TempImage.Height), new Rectangle(0, 0, TempImage.Width, TempImage.Height), GraphicsUnit.Pixel);
                    TempBitmap = (Bitmap)resizeBmp.Clone();
                    ShowImage();
                    UpdateHisory();
                    resizeBmp.Dispose();
                }
                // The resize state and guide lines are cleared and the method returns, so the
                // release never also counts as a tool action.
                mouseTag = 0;
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
                StartResize = false;
                pannelBottom.Visible = false;
                pannelLeft.Visible = false;
                return;
            }
            //在图像区域内开始绘制鼠标轨迹
            if (TempBitmap == null)
            {
                return;
            }
            // A right-button release commits nothing; right presses only sample a colour or open
            // the polygon menu.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            if (ModleTag == 0 || ModleTag == 5)
            {
                // Rectangle and move modes order the corners so that startPoint is the top-left.
                // For example, a drag from (50,40) to (10,90) becomes (10,40)–(50,90). FillTheArea
                // and the copy rely on this order.
                Point corner = startPoint;
                startPoint = new Point(Math.Min(corner.X, EndPoint.X), Math.Min(corner.Y, EndPoint.Y));
                EndPoint = new Point(Math.Max(corner.X, EndPoint.X), Math.Max(corner.Y, EndPoint.Y));
            }
            if (ModleTag == 5)//复制移动模式
            {
                if (IsDrawing == false)
                {
                    return;
                }
                // EndPoint is clamped to the bitmap so that the copy rectangle stays inside the
                // source image.
                if (EndPoint.Y > TempBitmap.Height)
                {
                    EndPoint.Y = TempBitmap.Height;
                }
                if (EndPoint.X > TempBitmap.Width)
                {
                    EndPoint.X = TempBitmap.Width;
                }
                int copyWidth = Math.Abs(EndPoint.X - startPoint.X);
                int copyHeight = Math.Abs(EndPoint.Y - startPoint.Y);
                // A click without a drag gives zero width or height, and then nothing is lifted.
                if (copyWidth == 0 || copyHeight == 0)
                {
                    return;
                }
                // The lifted pixels go into their own bitmap, which CopyPanel shows at the source
                // location. FillTheArea then blanks the source area, so the user drags a cut
                // rather than a copy.
                SourecRefer = new Bitmap(copyWidth, copyHeight, PixelFormat.Format32bppRgb);

                using (Graphics g = Graphics.FromImage(SourecRefer))
                {
                    ///源区域
                    g.DrawImage(TempBitmap, new Rectangle(0, 0, copyWidth, copyHeight),
                        new Rectangle(startPoint.X, startPoint.Y, copyWidth, copyHeight),
                        System.Drawing.GraphicsUnit.Pixel);
                }
                //显示图像
                CopyPanel.Size = SourecRefer.Size;
                CopyPanel.BackgroundImage = SourecRefer;
                CopyPanel.Visible = true;
                CopyPanel.BringToFront();
                CopyPanel.Location = startPoint;
                CopyPanel.Refresh();
                FillTheArea();
                IsDrawing = false;
                TempImage.Refresh();
            }
            else if (ModleTag < 3 && ModleTag >= 0)
            {
                // Each shape tool ends its drag here, and each branch below commits once.
                IsDrawing = false;
                if (ModleTag == 0)//矩形
                {
                    // Index 0 clears the rectangle.
                    if (ResizeComboBox.SelectedIndex == 0)
                    {
                        FillTheArea();
                        return;
                    }
                    else if (ResizeComboBox.SelectedIndex == 1)
                    {
                        // Index 1 clips the rectangle to the bitmap and puts every pixel's R, G
                        // and B into a temporary table.
                        int smallX = Math.Min(startPoint.X, EndPoint.X);
                        int smallY = Math.Min(startPoint.Y, EndPoint.Y);
                        int bigX = Math.Max(startPoint.X, EndPoint.X);
                        int bigY = Math.Max(startPoint.Y, EndPoint.Y);
                        smallX = smallX < 0 ? 0 : smallX;
                        smallY = smallY < 0 ? 0 : smallY;
                        bigX = bigX > TempBitmap.Width ? TempBitmap.Width : bigX;
                        bigY = bigY > TempBitmap.Height ? TempBitmap.Height : bigY;
                        DataTable _colorTable = new DataTable();
                        _colorTable.Columns.Add("R", typeof(int));
                        _colorTable.Columns.Add("G", typeof(int));
                        _colorTable.Columns.Add("B", typeof(int));
                        for (int x = smallX; x < bigX; x++) //x是图像的横向像素，有多少
                        {
                            for (int y = smallY; y < bigY; y++)
                            {
                                Color color = TempBitmap.GetPixel(x, y);
                                _colorTable.Rows.Add(new object[] { color.R, color.G, color.B });
                            }
                        }
                        try
                        {
                            // The per-channel minimum and maximum over the selection become the
                            // lower and upper colours that ReplaceColor passes to ExtractColor.
                            // Example: pixels (10,200,30) and (90,120,60) give lower (10,120,30)
                            // and upper (90,200,60). For an empty selection Compute returns
                            // DBNull, the conversion throws, and the empty catch leaves both
                            // buttons as they were.
                            object r1 = _colorTable.Compute("Min([R])", "");
                            object g1 = _colorTable.Compute("Min([G])", "");
                            object b1 = _colorTable.Compute("Min([B])", "");
                            object r2 = _colorTable.Compute("Max([R])", "");
                            object g2 = _colorTable.Compute("Max([G])", "");
                            object b2 = _colorTable.Compute("Max([B])", "");
                            BackColorButton.BackColor = Color.FromArgb(Convert.ToInt32(r1), Convert.ToInt32(g1), Convert.ToInt32(b1)); //DataTable的返回结果是Object类型
                            AboveColorButton.BackColor = Color.FromArgb(Convert.ToInt32(r2), Convert.ToInt32(g2), Convert.ToInt32(b2));//DataTable的返回结果是Object类型
                        }
                        catch { }
                        return;
                    }
                    else if (ResizeComboBox.SelectedIndex == 2)
                    {
                        // Index 2 turns the rectangle's colours into HTML codes for the colour
                        // list.
                        int smallX = Math.Min(startPoint.X, EndPoint.X);
                        int smallY = Math.Min(startPoint.Y, EndPoint.Y);
                        int bigX = Math.Max(startPoint.X, EndPoint.X);
                        int bigY = Math.Max(startPoint.Y, EndPoint.Y);
                        smallX = smallX < 0 ? 0 : smallX;
                        smallY = smallY < 0 ? 0 : smallY;
                        bigX = bigX > TempBitmap.Width ? TempBitmap.Width : bigX;
                        bigY = bigY > TempBitmap.Height ? TempBitmap.Height : bigY;
                        DataTable _colorTable = maxcolordatatable.Clone();
                        for (int x = smallX; x < bigX; x++) //x是图像的横向像素，有多少
                        {
                            for (int y = smallY; y < bigY; y++)
                            {
                                Color color = TempBitmap.GetPixel(x, y);
                                _colorTable.Rows.Add(new object[] { ColorTranslator.ToHtml(color) });
                            }
                        }
                        // ToTable with distinct set to true keeps one row per distinct colour code
                        // found in the selection.
                        _colorTable = _colorTable.DefaultView.ToTable(true, "颜色"); //去掉重复行
                        _colorTable = sc.DeleteRowsMatchingSelect(_colorTable, "颜色", maxcolordatatable, "颜色");
                        sc.CopyMatchingRows(maxcolordatatable, _colorTable);
                        // Each grid row is tinted with the colour its code names, so the collected
                        // list can be read at a glance.
                        foreach (DataGridViewRow myrow in dataGridView1.Rows)
                        {
                            myrow.Cells[0].Style.BackColor = ColorTranslator.FromHtml(myrow.Cells[0].Value.ToString());
                        }
                        dataGridView1.Refresh();
                        // The sampled area is then cleared as at index 0, but no history entry is
                        // made; only ShowImage runs.
                        using (Graphics g = Graphics.FromImage(TempBitmap))
                        {
                            g.FillRectangle(Brushes.White, startPoint.X, startPoint.Y, (EndPoint.X - startPoint.X), (EndPoint.Y - startPoint.Y));
                            g.FillRectangle(Brushes.Transparent, startPoint.X, startPoint.Y, (EndPoint.X - startPoint.X), (EndPoint.Y - startPoint.Y));
                            ShowImage();
                        }
                        return;
                    }
                }
                if (ModleTag == 1)//椭圆
                {
                    using (Graphics g = Graphics.FromImage(TempBitmap))
                    {
                        // Both corners must lie within the bitmap and differ from each other;
                        // otherwise nothing is drawn and no history entry is made.
                        if (!(startPoint != EndPoint && startPoint.X >= 0 && startPoint.X <= TempBitmap.Width && startPoint.Y >= 0 && startPoint.Y <= TempBitmap.Height && EndPoint.X >= 0 && EndPoint.X <= TempBitmap.Width && EndPoint.Y >= 0 && EndPoint.Y <= TempBitmap.Height))
                        {
                            return;
                        }
                        // The drag box bounds the ellipse, and everything outside the ellipse is
                        // cleared, keeping only the inside. A drag from (10,10) to (110,60) keeps
                        // a 100×50 ellipse.
                        Rectangle ellipseRect = new Rectangle(Math.Min(startPoint.X, EndPoint.X), Math.Min(startPoint.Y, EndPoint.Y), Math.Abs(EndPoint.X - startPoint.X), Math.Abs(EndPoint.Y - startPoint.Y));
                        // 创建椭圆路径
                        System.Drawing.Drawing2D.GraphicsPath ellipsePath = new System.Drawing.Drawing2D.GraphicsPath();
                        ellipsePath.AddEllipse(ellipseRect);
                        // 创建椭圆区域
                        Region ellipseRegion = new Region(ellipsePath);
                        using (Region remainingRegion = new Region(new Rectangle(0, 0, TempBitmap.Width, TempBitmap.Height)))
                        {
                            remainingRegion.Exclude(ellipseRegion);
                            // 填充剩余区域为白色
                            g.FillRegion(new SolidBrush(Color.White), remainingRegion);
                            g.FillRegion(new SolidBrush(Color.Transparent), remainingRegion);
                            UpdateHisory();
                        }
                    }
                }
                else if (ModleTag == 2)//多边形轮廓
                {
                    // Each segment is drawn dashed in the LBLButton colour directly into
                    // TempBitmap and pushed to history, so undo removes it. The later fill draws
                    // on sourceBitmap instead, which lacks these lines.
                    Pen p1 = new Pen(LBLButton.BackColor, 1f);
                    p1.DashStyle = DashStyle.Dash;
                    using (Graphics g = Graphics.FromImage(TempBitmap))
                    {
                        // Without a previous vertex, the segment runs from the press point. Later
                        // segments chain from PolyPoint, so each new press matters only through
                        // its release point.
                        if (PolyPoint.X == 0 && PolyPoint.Y == 0)
                        {
                            g.DrawLine(p1, startPoint, EndPoint);
                        }
                        else
                        {
                            g.DrawLine(p1, PolyPoint, EndPoint);
                        }
                    }
                    p1.Dispose();
                    //将终点作为新的起点以便于绘制直线的拐角
                    PolyPoint = EndPoint;
                    UpdateHisory();
                    // The first segment adds both of its endpoints and later ones add only the new
                    // end, so n segments give n+1 vertices.
                    if (polyPoints.Count == 0)
                    {
                        polyPoints.Add(startPoint);
                    }
                    polyPoints.Add(EndPoint);
                }
            }
        }

        private void TempImage_MouseMove(object sender, MouseEventArgs e)
        {
            // EndPoint follows the cursor on every move, even with no button down. Paint draws a
            // preview only while IsDrawing is set.
            EndPoint = e.Location;
            if (StartResize)
            {
                pannelBottom.Visible = true;
                pannelLeft.Visible = true;
                // During a canvas resize the guide lines follow the cursor, and a handle that
                // controls only one dimension pins the other to the panel's size. The positions
                // are offset by TempImage's location because the guide panels belong to the form.
                horizontalValue = EndPoint.X;
                verticalValue = EndPoint.Y;
                if (mouseTag == 1)
                {
                    verticalValue = TempImage.Height;
                }
                if (mouseTag == 3)
                {
                    horizontalValue = TempImage.Width;
                }
                pannelBottom.Width = horizontalValue;
                pannelLeft.Height = verticalValue;
                pannelBottom.Location = new System.Drawing.Point(TempImage.Left, verticalValue + TempImage.Top);
                pannelLeft.Location = new System.Drawing.Point(horizontalValue + TempImage.Left, TempImage.Top);
            }
            else
            {
                if (TempBitmap == null || e.Button == MouseButtons.Right || ModleTag < 0)
                {
                    return;
                }
                // The eraser square trails the cursor, offset 5 pixels up and left. The erase
                // itself happens in EraserPanel_MouseClick.
                if (ModleTag == 3)//橡皮
                {
                    EraserPanel.Location = new Point(e.X - 5, e.Y - 5);
                }
                else
                {
                    if (IsDrawing == false)
                    {
                        return;
                    }
                    // Shape and move drags only update the end point and repaint for the dashed
                    // preview.
                    if (ModleTag <= 2 || ModleTag == 5)
                    {
                        EndPoint = e.Location;
                        TempImage.Refresh();
                        return;
                    }
                    else
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (SpeCursorModle == ResizeHandle.RightButtom)
                            {
                                this.Cursor = System.Windows.Forms.Cursors.Arrow;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Draws the dashed preview over the background image while a drag is active. Nothing is
        /// written into TempBitmap here.
        /// </summary>
        private void TempImage_Paint(object sender, PaintEventArgs e)
        {
            if (ModleTag == -1)
            {
                return;
            }
            if (ModleTag >= 3 && ModleTag < 5)
            {
                return;
            }

            // Equal points mean there is no drag distance yet, so there is nothing to outline.
            if (startPoint == EndPoint)
            {
                return;
            }
            if (ModleTag == 0 || ModleTag == 5)//长方形
            {
                if (IsDrawing)
                {
                    // The rectangle corners are ordered here as well, because MouseUp orders them
                    // only when the drag ends.
                    Rectangle area = new Rectangle(Math.Min(startPoint.X, EndPoint.X), Math.Min(startPoint.Y, EndPoint.Y), Math.Abs(EndPoint.X - startPoint.X), Math.Abs(EndPoint.Y - startPoint.Y));
                    Pen p1 = new Pen(LBLButton.BackColor, 1f);
                    p1.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(p1, area);
                    p1.Dispose();
                    return;
                }
            }
            if (ModleTag == 1)//椭圆
            {
                if (IsDrawing)
                {
                    Rectangle area = new Rectangle(Math.Min(startPoint.X, EndPoint.X), Math.Min(startPoint.Y, EndPoint.Y), Math.Abs(EndPoint.X - startPoint.X), Math.Abs(EndPoint.Y - startPoint.Y));
                    Pen p1 = new Pen(LBLButton.BackColor, 1f);
                    p1.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawEllipse(p1, area);
                    p1.Dispose();
                    return;
                }
            }
            if (ModleTag == 2)//多边形轮廓
            {
                // For polygons the preview shows only the current drag, from its own press point,
                // while MouseUp commits the segment from PolyPoint.
                if (IsDrawing)
                {
                    Pen p1 = new Pen(LBLButton.BackColor, 1f);
                    p1.DashStyle = DashStyle.Dash;//虚线
                    e.Graphics.DrawLine(p1, startPoint, EndPoint);
                    p1.Dispose();
                }
            }
        }

        private void FillContextMenuStrip1_FillClick(object sender, EventArgs e)//清除取色值/清除填充色值
        {
            maxcolordatatable.Rows.Clear();
        }

        /// <summary>
        /// Opens an image and makes it the working image and the only history entry. It enables the
        /// editing buttons and resets every tool and selection state.
        /// </summary>
        private void InputButton_Click(object sender, EventArgs e)//输入
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.Filter = "图片文件(*.png,*.bmp,*.jpg,*.tif,*.gif)|*.png;*.bmp;*.jpg;*.tif;*.gif;";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Reading the bytes first and decoding from a MemoryStream means the Bitmap does
                // not hold the file open, so SaveButton_Click can later write back to the same
                // path.
                byte[] _byte = File.ReadAllBytes(openFileDialog1.FileName);
                TempBitmap = new Bitmap(new MemoryStream(_byte));
                if (TempBitmap == null)
                {
                    return;
                }
                // sourceBitmap starts as a copy of the opened image, and TempImage.Tag keeps the
                // path that SaveButton_Click writes to.
                sourceBitmap = (Bitmap)TempBitmap.Clone();
                TempImage.Tag = openFileDialog1.FileName;
                InputButton.Enabled = true;
                SaveButton.Enabled = true;
                BloadButton.Enabled = true;
                PrevioiusButton.Enabled = true;
                NextButton.Enabled = true;
                InBitmapButton.Enabled = true;
                ZoomInButton.Enabled = true;
                ZoomOutButton.Enabled = true;
                DropButton.Enabled = true;
                // Clearing the list before UpdateHisory makes the opened image history entry 0,
                // with lishicurrentIndex at 0.
                lishialbe.Clear();
                UpdateHisory();
                ShowImage();
                PolyPoint = new Point(0, 0);
                polyPoints.Clear();
                lastPolyPoints.Clear();
                maxcolordatatable.Rows.Clear();
                IsDrawing = false;
                ZoomRate = 1;
                // ModleTag is reset directly because unchecking a box never changes it.
                ModleTag = -1;
                YdyCheckBox.Checked = false;
                PolyCheckBox.Checked = false;
                EllipseCheckBox.Checked = false;
                EraserCheckBox.Checked = false;
                PenCheckBox.Checked = false;
                CopyPanel.Visible = false;
                outFileName.Text = "";
                // The title shows the base text saved in Form1_Load, plus the file path and the
                // pixel size.
                this.Text = this.Tag + " " + openFileDialog1.FileName + " 宽: " + TempBitmap.Width.ToString() + "   高: " + TempBitmap.Height.ToString() + "  ";
            }
        }

        /// <summary>
        /// Displays TempBitmap by reference and resizes the panel to match it. Every coordinate in
        /// the mouse handlers assumes this 1:1 match.
        /// </summary>
        private void ShowImage()
        {
            TempImage.BackgroundImage = TempBitmap;
            TempImage.Size = TempBitmap.Size;
            TempImage.Refresh();
        }

        /// <summary>
        /// Writes TempBitmap to a PNG in the output folder, runs the matting step with that file as
        /// both input and output, and reloads the result as the working image. The result is shown
        /// but not added to history.
        /// </summary>
        private void RunMatting()
        {
            //当输入文件名与上次相同时可引起误解警告，故先用时间加规范后缀来保存图片
            outFileName.Text = DateTime.Now.ToString("yyyy_MM_dd_mmss") + ".png";
            string _openFileName = Path.Combine(outFilePath.Text.Trim(), outFileName.Text.Trim());
            TempBitmap.Save(_openFileName, System.Drawing.Imaging.ImageFormat.Png);
            byte[] _byte = File.ReadAllBytes(_openFileName);
            if (TempBitmap == null)
            {
                return;
            }
            BackgroundMatting.MattingRunner matting = new BackgroundMatting.MattingRunner();
            // The same path serves as input and output, so the saved PNG is overwritten in place.
            // Reloading it through a byte copy leaves the file free.
            matting.ProcessImage(_openFileName, _openFileName);
            _byte = File.ReadAllBytes(_openFileName);
            TempBitmap = new Bitmap(new MemoryStream(_byte));
            ShowImage();

        }
        /// <summary>
        /// Writes the working image back to the file it was opened from, as PNG, scaled to the size
        /// recorded in history entry 0. Example: an image opened at 400×300 and zoomed to 440×330
        /// is still written at 400×300.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (TempImage.Tag.ToString() == "")
            {
                return;
            }
            string filePath = TempImage.Tag.ToString();
            Bitmap _bmp = new Bitmap(TempBitmap, lishialbe[0].Width, lishialbe[0].Height);
            _bmp.MakeTransparent(Color.Transparent);
            _bmp.Save(filePath, System.Drawing.Imaging.ImageFormat.Png);
            _bmp.Dispose();
        }

        /// <summary>
        /// Exports the working image as PNG to outFilePath/outFileName and makes a timestamp name
        /// when the box is empty. The folder must already exist, because only OutBitmapButton_Click
        /// creates it.
        /// </summary>
        private void DropButton_Click(object sender, EventArgs e)        //输出按钮
        {
            if (TempImage.Tag.ToString() == "")
            {
                return;
            }
            if (outFileName.Text == "")
            {
                outFileName.Text = DateTime.Now.ToString("yyyy_MM_dd_mmss") + ".png";
            }
            string _openFileName = Path.Combine(outFilePath.Text.Trim(), outFileName.Text.Trim());
            TempBitmap = new Bitmap(TempBitmap); // libgdiplus makes no colour of a 24-bit bitmap transparent: a 32-bit copy, as 保存 has
            // Pixels whose colour equals Color.Transparent become fully transparent in the written
            // file.
            TempBitmap.MakeTransparent(Color.Transparent);
            TempBitmap.Save(_openFileName, System.Drawing.Imaging.ImageFormat.Png);
        }

        /// <summary>
        /// After confirmation, discards all history and returns to the first snapshot. That
        /// snapshot becomes the new sole history entry and the new polygon baseline.
        /// </summary>
        private void BloadButton_Click(object sender, EventArgs e)//不可逆回到第一次
        {
            if (MessageBox.Show("确认不可逆回到打开时原图", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // TempBitmap takes the entry object itself. The list is cleared right after, and
                // UpdateHisory adds a clone back as entry 0.
                TempBitmap = lishialbe[0];
                sourceBitmap = (Bitmap)TempBitmap.Clone();
                lishialbe.Clear();
                UpdateHisory();
                ShowImage();
                PolyPoint = new Point(0, 0);
                polyPoints.Clear();
                lastPolyPoints.Clear();
                maxcolordatatable.Rows.Clear();
                IsDrawing = false;
                ZoomRate = 1;
                ModleTag = -1;
                outFileName.Text = "";
            }
        }

        private void ClearButton_Click(object sender, EventArgs e)       // 清除取色值
        {
            maxcolordatatable.Rows.Clear();
        }

        /// <summary>
        /// This button, labelled as the previous step, performs undo.
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)        //上一步
        {
            RevokeOperation();
        }

        /// <summary>
        /// Undo steps the history index back by one, never below 0, and shows a fresh copy of that
        /// snapshot, so later drawing cannot alter the stored one. At index 0 it just shows entry 0
        /// again. Example: with 4 entries at index 3 it shows entry 2, and the next edit then
        /// discards entry 3 in UpdateHisory.
        /// </summary>
        private void RevokeOperation()
        {
            if (lishicurrentIndex > 0)
            {
                lishicurrentIndex--;
            }
            if (lishicurrentIndex >= 0 && lishicurrentIndex < lishialbe.Count)
            {
                TempBitmap = new Bitmap(lishialbe[lishicurrentIndex]);
                ShowImage();
            }
            // In polygon mode the vertex list is kept in step with the removed segment.
            if (ModleTag == 2)
            {
                /*处在多边形绘制状态下，删除一个点*/
                if (polyPoints.Count == 0)
                {
                    // An empty polyPoints means the last step was a fill, so undoing it restores
                    // that polygon's vertices from lastPolyPoints. Point is a struct, so the new
                    // list holds independent values.
                    polyPoints = lastPolyPoints.Select(x => x).ToList();//这是复制值类型，可行
                }
                else if (polyPoints.Count > 0)
                {
                    // Otherwise the last vertex is dropped, and the next segment chains from the
                    // new last vertex.
                    polyPoints.RemoveAt(polyPoints.Count - 1);
                    if (polyPoints.Count > 0)
                    {
                        PolyPoint = polyPoints[polyPoints.Count - 1];
                    }
                }
            }
        }

        private void PrevioiusButton_Click(object sender, EventArgs e)    //下一步
        {
            BackOperation();
        }

        /// <summary>
        /// Redo advances the index up to the last entry and shows a copy of it; at the end it shows
        /// the last entry again. Redo entries exist only until the next UpdateHisory truncates
        /// them.
        /// </summary>
        private void BackOperation()
        {
            if (lishicurrentIndex < lishialbe.Count - 1)
            {
                lishicurrentIndex++;
            }
            if (lishicurrentIndex >= 0 && lishicurrentIndex < lishialbe.Count)
            {
                TempBitmap = new Bitmap(lishialbe[lishicurrentIndex]);
                ShowImage();
            }
        }

        /// <summary>
        /// Toggles the colour-list grid; the button is visible only in index-2 mode.
        /// </summary>
        private void AllFillButton_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// The six tool checkboxes act as one radio group: checking one sets ModleTag and unchecks
        /// the rest. The handlers act on an uncheck only for polygon mode, which restores the
        /// snapshot, and for the eraser, which hides its square.
        /// </summary>
        private void YdyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (YdyCheckBox.Checked)
            {
                ModleTag = 0;
                PolyCheckBox.Checked = false;
                EllipseCheckBox.Checked = false;
                EraserCheckBox.Checked = false;
                PenCheckBox.Checked = false;
                MoveCheckBox.Checked = false;
            }
        }

        private void EllipseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (EllipseCheckBox.Checked)
            {
                ModleTag = 1;
                YdyCheckBox.Checked = false;
                PolyCheckBox.Checked = false;
                EraserCheckBox.Checked = false;
                PenCheckBox.Checked = false;
                MoveCheckBox.Checked = false;
            }
        }


        /// <summary>
        /// Entering polygon mode clears the vertex state and copies TempBitmap into sourceBitmap.
        /// Fills and Escape later work from that snapshot.
        /// </summary>
        private void PolyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (PolyCheckBox.Checked)
            {
                ModleTag = 2;
                YdyCheckBox.Checked = false;
                EllipseCheckBox.Checked = false;
                EraserCheckBox.Checked = false;
                PenCheckBox.Checked = false;
                MoveCheckBox.Checked = false;
                PolyPoint = new Point(0, 0);
                polyPoints.Clear();
                lastPolyPoints.Clear();
                IsDrawing = false;
                sourceBitmap = (Bitmap)TempBitmap.Clone();
            }
            else
            {
                // Leaving polygon mode with an unfinished outline drops the dashed segments by
                // restoring the snapshot. The restored image is not pushed to history.
                if (polyPoints.Count > 0)
                {
                    //去掉不完全的线条，变换下画图状态
                    TempBitmap = (Bitmap)sourceBitmap.Clone();
                    ShowImage();
                }
            }
        }

        private void EraserCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (EraserCheckBox.Checked)
            {
                ModleTag = 3;
                YdyCheckBox.Checked = false;
                EllipseCheckBox.Checked = false;
                PolyCheckBox.Checked = false;
                PenCheckBox.Checked = false;
                MoveCheckBox.Checked = false;
                EraserPanel.Visible = true;
                EraserPanel.BringToFront();
                // The eraser square starts at half the form's width and height, in TempImage
                // coordinates, until MouseMove moves it to the cursor.
                EraserPanel.Location = new Point(Width / 2, Height / 2);
            }
            else
            {
                EraserPanel.Visible = false;
            }
        }

        private void PenCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (PenCheckBox.Checked)
            {
                ModleTag = 4;
                YdyCheckBox.Checked = false;
                EllipseCheckBox.Checked = false;
                PolyCheckBox.Checked = false;
                EraserCheckBox.Checked = false;
                MoveCheckBox.Checked = false;
            }
        }

        private void MoveCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (MoveCheckBox.Checked)
            {
                ModleTag = 5;
                PenCheckBox.Checked = false;
                YdyCheckBox.Checked = false;
                EllipseCheckBox.Checked = false;
                PolyCheckBox.Checked = false;
                EraserCheckBox.Checked = false;
            }
        }
        /// <summary>
        /// The square's location in TempImage is used directly as bitmap coordinates, which works
        /// because the bitmap is drawn 1:1 from the panel's origin. A white LBLButton clears the
        /// area, and any other colour paints it.
        /// </summary>
        private void EraserPanel_MouseClick(object sender, MouseEventArgs e)//单击用画笔颜色填充橡皮所在区域
        {
            using (Graphics g = Graphics.FromImage(TempBitmap))
            {
                if (LBLButton.BackColor == Color.White)
                {
                    g.FillRectangle(Brushes.White, EraserPanel.Location.X, EraserPanel.Location.Y, EraserPanel.Width, EraserPanel.Height);
                    g.FillRectangle(Brushes.Transparent, EraserPanel.Location.X, EraserPanel.Location.Y, EraserPanel.Width, EraserPanel.Height);
                }
                else
                {
                    g.FillRectangle(new SolidBrush(LBLButton.BackColor), EraserPanel.Location.X, EraserPanel.Location.Y, EraserPanel.Width, EraserPanel.Height);
                }
            }
            UpdateHisory(); //方便后退一步时的重绘
        }

        /// <summary>
        /// Shared by BackColorButton, AboveColorButton and LBLButton. The picked colour goes to
        /// whichever button was clicked, and the eraser square takes it too. Cancelling leaves all
        /// colours unchanged.
        /// </summary>
        private void ColorButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Button _bt = (System.Windows.Forms.Button)sender;
            System.Windows.Forms.ColorDialog _colorDialog = new System.Windows.Forms.ColorDialog();
            if (_colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _bt.BackColor = _colorDialog.Color;
                EraserPanel.BackColor = _colorDialog.Color;
            }
        }

        /// <summary>
        /// Keep-inside fill: clears everything outside the traced polygon. It draws on
        /// sourceBitmap, so the dashed outline segments in TempBitmap are discarded. It then copies
        /// the result into TempBitmap and history, and moves the points to lastPolyPoints for undo.
        /// </summary>
        private void FillImage(object sender, EventArgs e)
        {
            if (polyPoints.Count == 0)
            {
                return;
            }
            PointF[] polygonPoints = new PointF[polyPoints.Count];
            for (int i = 0; i < polyPoints.Count; i++)
            {
                polygonPoints[i] = polyPoints[i];
            }
            using (Graphics g = Graphics.FromImage(sourceBitmap))
            {
                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                // The polygon closes from the last vertex back to the first, so the outline need
                // not be closed by hand.
                gp.AddPolygon(polygonPoints);
                Region boundaryRegion = new Region(gp);
                using (Region remainingRegion = new Region(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height)))
                {
                    remainingRegion.Exclude(boundaryRegion);
                    g.FillRegion(new SolidBrush(Color.White), remainingRegion);
                    g.FillRegion(new SolidBrush(Color.Transparent), remainingRegion);
                    TempBitmap = (Bitmap)sourceBitmap.Clone();
                    UpdateHisory();
                }
            }
            lastPolyPoints = polyPoints.Select(x => x).ToList();//这是复制值类型，可行
            polyPoints.Clear();
        }

        /// <summary>
        /// Clear-inside follows the same flow as FillImage but clears the polygon's interior
        /// instead of its exterior.
        /// </summary>
        private void ClearInsideMenuItem_Click(object sender, EventArgs e)
        {
            if (polyPoints.Count == 0)
            {
                return;
            }
            PointF[] polygonPoints = new PointF[polyPoints.Count];
            for (int i = 0; i < polyPoints.Count; i++)
            {
                polygonPoints[i] = polyPoints[i];
            }
            using (Graphics g = Graphics.FromImage(sourceBitmap))
            {
                g.FillPolygon(new SolidBrush(Color.FromArgb(255, Color.White)), polygonPoints);
                g.FillPolygon(new SolidBrush(Color.FromArgb(255, Color.Transparent)), polygonPoints);
                TempBitmap = (Bitmap)sourceBitmap.Clone();
                UpdateHisory();
            }
            lastPolyPoints = polyPoints.Select(x => x).ToList();//这是复制值类型，可行
            polyPoints.Clear();
        }

        /// <summary>
        /// Pushes a clone of TempBitmap as the newest history entry, first dropping any redo
        /// entries after the current index, and then calls ShowImage. Example: 5 entries at index 2
        /// after two undos lose entries 3 and 4, and the clone becomes entry 3 with the index at 3.
        /// With an empty list the range check fails and the clone becomes entry 0.
        /// </summary>
        private void UpdateHisory()
        {
            Bitmap image = (Bitmap)TempBitmap.Clone();
            if (lishicurrentIndex >= 0 && lishicurrentIndex < lishialbe.Count - 1)
            {
                lishialbe.RemoveRange(lishicurrentIndex + 1, lishialbe.Count - lishicurrentIndex - 1);
            }
            lishialbe.Add(image);
            lishicurrentIndex = lishialbe.Count - 1;
            ShowImage();
        }

        private void ZoomInButton_Click(object sender, EventArgs e)
        {
            OpenCVScaleImage(1.1);
        }

        private void ZoomOutButton_Click(object sender, EventArgs e)
        {
            OpenCVScaleImage(0.9);
        }


        /// <summary>
        /// The new size comes from the current working image, but the pixels are resampled from the
        /// history snapshot at the current index, so repeated zooms do not compound resampling
        /// loss. Example: 200×100 at 1.1 gives 220×110, and zooming again gives 242×121, both drawn
        /// from the same snapshot. Casting truncates, so 105 × 0.9 gives 94. Zooms are not recorded
        /// in history.
        /// </summary>
        private void OpenCVScaleImage(double scaleFactor)
        {
            int newWidth = (int)(TempBitmap.Width * scaleFactor);
            int newHeight = (int)(TempBitmap.Height * scaleFactor);
            TempBitmap = new Bitmap(lishialbe[lishicurrentIndex], newWidth, newHeight);
            ShowImage();
            ZoomRate = ZoomRate * scaleFactor;
        }

        /// <summary>
        /// Colour-range replace: builds a mask of pixels whose RGB lies inside the
        /// BackColorButton–AboveColorButton range and erodes it twice. It writes white into a copy
        /// of the input wherever the eroded mask reads 255, and the caller's bitmap reference is
        /// replaced by the result.
        /// </summary>
        private void ReplaceColor(ref Bitmap _bmp)        //替换指定的颜色
        {
            OpenCvSharp.Mat resultMat = OpenCvSharp.Extensions.BitmapConverter.ToMat(_bmp);
            Mat srcImg = OpenCvSharp.Extensions.BitmapConverter.ToMat(_bmp);
            // ExtractColor reads 4-byte pixels, so a 3-channel image is converted to BGRA first to
            // make the pixel stride match.
            if (srcImg.Channels() == 3)
                Cv2.CvtColor(srcImg, srcImg, ColorConversionCodes.BGR2BGRA);
            Mat mask = new Mat(srcImg.Rows, srcImg.Cols, MatType.CV_8UC4); // 用来存储掩膜的临时变量
            ExtractColor(srcImg, mask, BackColorButton.BackColor, AboveColorButton.BackColor);
            Mat grayImg = new Mat();
            Cv2.Erode(mask, grayImg, 1d);
            Mat kernel = new Mat();
            Cv2.Erode(grayImg, kernel, 1d);
            for (int i = 0; i < resultMat.Rows; i++)
            {
                for (int j = 0; j < resultMat.Cols; j++)
                {
                    if (kernel.At<byte>(i, j) == 255)
                    {
                        Vec3b vec = kernel.At<Vec3b>(i, j);
                        vec.Item0 = 255; //蓝色
                        vec.Item1 = 255;
                        vec.Item2 = 255;
                        resultMat.Set<Vec3b>(i, j, vec);
                    }
                }
            }
            _bmp = OpenCvSharp.Extensions.BitmapConverter.ToBitmap(resultMat);
            // Closes any OpenCV windows, such as those opened by ImShow in DrawImage and
            // RemoveBackground.
            Cv2.DestroyAllWindows();
        }
        /// <summary>
        /// Writes 255 to all four mask bytes where the pixel's R, G and B each lie in the inclusive
        /// range from b to a, and 0 elsewhere; OpenCV stores B, G, R in Item0–Item2. Example: b =
        /// (10,20,30), a = (100,120,130) and a pixel with BGR (50,60,70) give R 70, G 60 and B 50,
        /// all in range, so the mask is 255. Both Mats must be 4-channel, 8-bit and the same size,
        /// because rows are walked through raw pointers.
        /// </summary>
        unsafe void ExtractColor(Mat srcImg, Mat mask, Color b, Color a)
        {
            int u2 = b.R;
            int v2 = b.G;
            int w2 = b.B;
            int u3 = a.R;
            int v3 = a.G;
            int w3 = a.B;
            int rows = srcImg.Rows;
            int cols = srcImg.Cols;
            for (int i = 0; i < rows; ++i)
            {
                Vec4b* srcPtr = (Vec4b*)srcImg.Ptr(i);
                Vec4b* maskPtr = (Vec4b*)mask.Ptr(i);
                for (int j = 0; j < cols; ++j)
                {
                    Vec4b* srcPtrj = srcPtr + j;
                    Vec4b* maskPtrj = maskPtr + j;
                    byte b1 = (*srcPtrj).Item0;
                    byte g1 = (*srcPtrj).Item1;
                    byte r1 = (*srcPtrj).Item2;
                    if (r1 >= u2 && r1 <= u3 && g1 >= v2 && g1 <= v3 && b1 >= w2 && b1 <= w3)
                    {
                        (*maskPtrj).Item0 = 255;
                        (*maskPtrj).Item1 = 255;
                        (*maskPtrj).Item2 = 255;
                        (*maskPtrj).Item3 = 255;
                    }
                    else
                    {
                        (*maskPtrj).Item0 = 0;
                        (*maskPtrj).Item1 = 0;
                        (*maskPtrj).Item2 = 0;
                        (*maskPtrj).Item3 = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Scales the image by the smaller of the two ratios so it fits inside the target size,
        /// then pads the shortfall with white. Each shortfall is split between opposite sides, with
        /// any odd pixel going to the bottom or right. The result is also shown in an OpenCV
        /// window.
        /// </summary>
        private Mat DrawImage(string imgpath)//定标输出1：1
        {
            // 加载图像
            Mat image = Cv2.ImRead(imgpath, OpenCvSharp.ImreadModes.Color);
            // 计算适当的缩放比例
            OpenCvSharp.Size newSize = new OpenCvSharp.Size(image.Rows, image.Cols);
            int newWidth = newSize.Width;
            int newHeight = newSize.Height;
            double widthRatio = (double)newWidth / image.Width;
            double heightRatio = (double)newHeight / image.Height;
            double scaleRatio = Math.Min(widthRatio, heightRatio);
            // 缩放图像至适当大小
            Mat resizedImage = new Mat();
            Cv2.Resize(image, resizedImage, new OpenCvSharp.Size(), scaleRatio, scaleRatio);
            // 计算边框需要添加的尺寸
            int horizontalPadding = newWidth - resizedImage.Width;
            int verticalPadding = newHeight - resizedImage.Height;
            int horizontalPadding1 = verticalPadding / 2;
            int horizontalPadding2 = verticalPadding - horizontalPadding1;
            int verticalPadding1 = horizontalPadding / 2;
            int verticalPadding2 = horizontalPadding - verticalPadding1;
            // 添加白色边框
            Mat paddedImage = new Mat();
            Cv2.CopyMakeBorder(resizedImage, paddedImage, horizontalPadding1, horizontalPadding2, verticalPadding1, verticalPadding2,
             BorderTypes.Constant, new Scalar(255, 255, 255));// 添加白色边框
            // 显示结果
            Cv2.ImShow("定标输出", paddedImage);
            return paddedImage; //方形
        }
        /// <summary>
        /// Keeps pixels in bright regions. Gray values above 50 become 255; two dilations followed
        /// by two erosions with a 3×3 rectangle close small dark gaps; and ANDing this mask with
        /// the colour image sets everything else to black.
        /// </summary>
        public Mat RemoveBackground(string imagePath)
        {
            // 读取图像
            Mat image = Cv2.ImRead(imagePath, OpenCvSharp.ImreadModes.Color);
            // 灰度化处理
            Mat grayImage = image.CvtColor(ColorConversionCodes.BGR2GRAY);
            // 二值化处理
            Mat binaryImage = new Mat();
            Cv2.Threshold(grayImage, binaryImage, 50, 255, ThresholdTypes.Binary);
            // 形态学膨胀和腐蚀操作
            Mat dilatedImage = binaryImage.Clone();
            Mat kernel = Cv2.GetStructuringElement(MorphShapes.Rect, new OpenCvSharp.Size(3, 3), new OpenCvSharp.Point(-1, -1));
            Cv2.Dilate(dilatedImage, dilatedImage, kernel, new OpenCvSharp.Point(-1, -1), 2);
            Cv2.Erode(dilatedImage, dilatedImage, kernel, new OpenCvSharp.Point(-1, -1), 2);
            Mat extractedImage = (Mat)image.BitwiseAnd(dilatedImage.CvtColor(ColorConversionCodes.GRAY2BGR));
            Cv2.ImShow("去除背景", extractedImage);
            return extractedImage;
        }
        #endregion

        #region 功能菜单
        #region  菜单栏点击事件

        /// <summary>
        /// Switches the operation mode. Index 0 leaves all tools usable. Indexes 1 (colour range)
        /// and 2 (colour list) force the rectangle tool and disable the rest, and index 2 also
        /// shows the colour grid and its toggle. FillButton is enabled only for indexes 1 and 2.
        /// </summary>
        private void ResizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            dataGridView1.Visible = false;
            BackColorButton.Enabled = true;
            AboveColorButton.Enabled = true;
            switch (ResizeComboBox.SelectedIndex)
            {
                case 0:
                    YdyCheckBox.Enabled = true;
                    PolyCheckBox.Enabled = true;
                    EllipseCheckBox.Enabled = true;
                    EraserCheckBox.Enabled = true;
                    PenCheckBox.Enabled = true;
                    MoveCheckBox.Enabled = true;
                    break;
                case 1:
                    // Checking this box runs YdyCheckBox_CheckedChanged, which sets ModleTag to 0
                    // and unchecks the other tools.
                    YdyCheckBox.Checked = true;
                    YdyCheckBox.Enabled = true;
                    PolyCheckBox.Enabled = false;
                    EllipseCheckBox.Enabled = false;
                    EraserCheckBox.Enabled = false;
                    PenCheckBox.Enabled = false;
                    MoveCheckBox.Enabled = false;
                    BackColorButton.Enabled = true;
                    AboveColorButton.Enabled = true;
                    break;
                case 2:
                    YdyCheckBox.Checked = true;
                    YdyCheckBox.Enabled = true;
                    PolyCheckBox.Enabled = false;
                    EllipseCheckBox.Enabled = false;
                    EraserCheckBox.Enabled = false;
                    PenCheckBox.Enabled = false;
                    MoveCheckBox.Enabled = false;
                    dataGridView1.Visible = true;
                    dataGridView1.BringToFront();
                    break;
            }
            if (ResizeComboBox.SelectedIndex == 2)
            {
                AllFillButton.Visible = true;
            }
            else
            {
                AllFillButton.Visible = false;
            }
            if (ResizeComboBox.SelectedIndex >= 1)
            {
                FillButton.Enabled = true;
            }
            else
            {
                FillButton.Enabled = false;
            }
            if (ResizeComboBox.SelectedIndex != 2)
            {
                dataGridView1.Visible = false;
            }
        }

        /// <summary>
        /// Sets the output folder used by DropButton_Click, RunMatting and ImageViewer_Click.
        /// </summary>
        private void OutFilePathButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "请选择路径";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                outFilePath.Text = fbd.SelectedPath;
            }
        }

        private void ImageViewer_Click(object sender, EventArgs e)
        {
            // Opens the output folder in Explorer; the path is quoted so that a path with spaces
            // stays one argument.
            Process.Start("explorer.exe", "\"" + outFilePath.Text.Trim() + "\"");
        }

        /// <summary>
        /// Runs matting only after an image is opened and TestPay passes. The permission granted by
        /// a positive max cost is used up by setting it back to 0, so without the enabled flag each
        /// run asks again.
        /// </summary>
        private void OutBitmapButton_Click(object sender, EventArgs e)
        {
            if (Text == Tag.ToString())
            {
                MessageBox.Show("请先选择图片", "提示");
                return;
            }
            if (!TestPay()) return;
            payment.SetMaxCost(0);
            if (TempBitmap == null)
            {
                return;
            }
            //设置保存
            if (!Directory.Exists(outFilePath.Text.Trim()))
            {
                // The output folder is created if missing, because RunMatting saves into it before
                // processing.
                Directory.CreateDirectory(outFilePath.Text.Trim());
            }
            // The button is disabled for the length of the synchronous run.
            OutBitmapButton.Enabled = false;
            RunMatting();
            OutBitmapButton.Enabled = true;
        }

        /// <summary>
        /// Returns true when the service is enabled. Otherwise, if no credit is recorded (max cost
        /// 0), it shows the payment dialog modally and then returns true only if the max cost is
        /// now above 0.
        /// </summary>
        public bool TestPay()
        {
            if (payment.GetIsEnabled())
            {
                return true;
            }
            if (!payment.GetIsEnabled() && payment.GetMaxCost() == 0)
            {
                new WxPayment().ShowDialog(); //进入支付界面
            }
            if (!payment.GetIsEnabled() && payment.GetMaxCost() > 0) //充过值
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A paste drag can start only in move mode.
        /// </summary>
        private void CopyPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (ModleTag != 5)
            {
                return;
            }
            if (copyPanelDragging == true)
            {
                return;
            }
            copyPanelDragging = true;
        }

        private void CopyPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (ModleTag != 5)
            {
                return;
            }
            if (copyPanelDragging == false)
            {
                return;
            }
            copyPanelDragging = false;//释放按下鼠标标志，执行粘贴命令
            // SourecRefer is drawn at the panel's current location in TempBitmap coordinates, so
            // the lifted area lands where it was dropped. The panel is then hidden and the paste
            // goes into history.
            using (Graphics g = Graphics.FromImage(TempBitmap))
            {
                System.Drawing.Rectangle destRect = new Rectangle(0, 0, CopyPanel.Width, CopyPanel.Height);
                g.DrawImage(SourecRefer, CopyPanel.Location.X, CopyPanel.Location.Y, destRect, GraphicsUnit.Pixel);
                ShowImage();
                CopyPanel.Visible = false;
                UpdateHisory();
            }
        }

        private void CopyPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (ModleTag != 5)
            {
                return;
            }
            if (copyPanelDragging == false)
            {
                return;
            }
            // Centres the panel on the cursor. e is relative to the panel, so adding Left and Top
            // gives the cursor in TempImage coordinates. Example: an 80×60 panel at (40,30) with
            // the cursor at (10,10) inside it moves to (10,10).
            CopyPanel.Location = new Point(e.X + CopyPanel.Left - CopyPanel.Width / 2, e.Y + CopyPanel.Top - CopyPanel.Height / 2);
        }

        private void MatImage_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            AboutUs n = new AboutUs();
            n.myTitle = "聚鑫科技AI绘图软件（广告）";
            n.Show();
        }

        /// <summary>
        /// Scales the whole image to the size entered in the ImageSize dialog. A positive width_
        /// after the dialog closes is taken as confirmation.
        /// </summary>
        private void SizeAdjustButton_Click(object sender, EventArgs e)
        {
            ImageSize n = new ImageSize();
            n.width_ = TempBitmap.Width;
            n.height_ = TempBitmap.Height;
            n.ShowDialog();
            if (n.width_ > 0)
            {
                TempBitmap = new Bitmap(TempBitmap, n.width_, n.height_);
                ShowImage();
                UpdateHisory();
            }
        }
        /// <summary>
        /// Changes the canvas size without scaling: the top-left part of the old image is copied
        /// 1:1 into a new bitmap of the entered size. Unlike the edge drag in TempImage_MouseUp,
        /// the new bitmap is not cleared to white first.
        /// </summary>
        private void ResizeButton_Click(object sender, EventArgs e)
        {
            ImageSize n = new ImageSize();
            n.width_ = TempBitmap.Width;
            n.height_ = TempBitmap.Height;
            n.Text = "画布尺寸调整";
            n.ShowDialog();
            if (n.width_ > 0)
            {
                Bitmap resizeBmp = new Bitmap(n.width_, n.height_, PixelFormat.Format32bppRgb);
                using (Graphics g = Graphics.FromImage(resizeBmp))
                {
                    g.DrawImage(TempBitmap, new Rectangle(0, 0, n.width_, n.height_), new Rectangle(0, 0, n.width_, n.height_), GraphicsUnit.Pixel);
                    TempBitmap = (Bitmap)resizeBmp.Clone();
                    ShowImage();
                    UpdateHisory();
                    resizeBmp.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads a second image as a movable overlay in pictureBox1, at the panel origin and at its
        /// own pixel size. It joins TempBitmap only on double-click.
        /// </summary>
        private void InBitmapButton_Click(object sender, EventArgs e)     //输入
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.Filter = "图片文件(*.png,*.bmp,*.jpg,*.tif,*.gif)|*.png;*.bmp;*.jpg;*.tif;*.gif;";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                byte[] _byte = File.ReadAllBytes(openFileDialog1.FileName);
                Bitmap _bmp = new Bitmap(new MemoryStream(_byte));
                pictureBox1.Size = _bmp.Size;
                pictureBox1.Image = _bmp;
                pictureBox1.Visible = true;
                pictureBox1.Location = new Point(0, 0);
                pictureBox1.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Stamps the overlay into TempBitmap at its current position, rescaled to the box's
        /// current size because the box stretches its image when resized. It then records history
        /// and hides the overlay and the guide lines.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            using (Graphics g = Graphics.FromImage(TempBitmap))
            {
                Bitmap _bmp = new Bitmap((Bitmap)pictureBox1.Image, pictureBox1.Width, pictureBox1.Height);
                g.DrawImage(_bmp, pictureBox1.Location.X, pictureBox1.Location.Y);
                _bmp.Dispose();
                ShowImage();
                UpdateHisory();
                pictureBox1.Visible = false;
            }
            pannelBottom.Visible = false;
            pannelLeft.Visible = false;
        }

        /// <summary>
        /// Remembers the press point and the handle that was hit, then sets the matching cursor.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            IsResize = true;
            mousePoin = e.Location;//起点记录在pictureBox1控件中点击的坐标位置
            SpeCursorModle = Getpoint(pictureBox1.Size, e);
            SetCurSor();
        }

        private void SetCurSor()
        {
            switch (SpeCursorModle)
            {
                case ResizeHandle.Default:
                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                    break;
                case ResizeHandle.None:
                    this.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    break;
                case ResizeHandle.Buttom:
                    this.Cursor = System.Windows.Forms.Cursors.SizeNS;
                    break;
                case ResizeHandle.Top:
                    this.Cursor = System.Windows.Forms.Cursors.SizeNS;
                    break;
                case ResizeHandle.Left:
                    this.Cursor = System.Windows.Forms.Cursors.SizeWE;
                    break;
                case ResizeHandle.Right:
                    this.Cursor = System.Windows.Forms.Cursors.SizeWE;
                    break;
                case ResizeHandle.LeftButtom:
                    this.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                    break;
                case ResizeHandle.RightButtom:
                    this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                    break;
                case ResizeHandle.LeftTop:
                    this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                    break;
                case ResizeHandle.RightTop:
                    this.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                    break;
                default:
                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                    break;
            }
        }
        /// <summary>
        /// Moves or resizes the overlay by the cursor's offset from mousePoin, depending on the
        /// handle that was pressed. e is in the box's own coordinates, so the handling differs by
        /// edge.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsResize)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            { return; }
            PictureBox pic = (PictureBox)sender;
            switch (SpeCursorModle)
            {
                case ResizeHandle.None:
                    pic.Left = pic.Left + e.X - mousePoin.X;
                    pic.Top = pic.Top + e.Y - mousePoin.Y;
                    break;
                case ResizeHandle.Buttom:
                    pic.Height = pic.Height + e.Y - mousePoin.Y;
                    break;
                case ResizeHandle.RightButtom:
                    pic.Width = pic.Width + e.X - mousePoin.X;
                    pic.Height = pic.Height + e.Y - mousePoin.Y;
                    break;
                case ResizeHandle.Right:
                    pic.Width = pic.Width + e.X - mousePoin.X;
                    break;
                case ResizeHandle.Top:
                    pic.Top = pic.Top + (e.Y - mousePoin.Y);
                    pic.Height = pic.Height - (e.Y - mousePoin.Y);
                    break;
                case ResizeHandle.Left:
                    pic.Left = pic.Left + (e.X - mousePoin.X);
                    pic.Width = pic.Width - (e.X - mousePoin.X);
                    break;
                case ResizeHandle.RightTop:
                    pic.Top = pic.Top + (e.Y - mousePoin.Y);
                    pic.Width = pic.Width + (e.X - mousePoin.X);
                    pic.Height = pic.Height - (e.Y - mousePoin.Y);
                    break;
                case ResizeHandle.LeftButtom:
                    pic.Left = pic.Left + e.X - mousePoin.X;
                    pic.Width = pic.Width - (e.X - mousePoin.X);
                    pic.Height = pic.Height + e.Y - mousePoin.Y;
                    break;
                case ResizeHandle.LeftTop:
                    pic.Left = pic.Left + e.X - mousePoin.X;
                    pic.Top = pic.Top + (e.Y - mousePoin.Y);
                    pic.Width = pic.Width - (e.X - mousePoin.X);
                    pic.Height = pic.Height - (e.Y - mousePoin.Y);
                    break;
            }
            // Right and bottom edges move under the cursor while the box origin stays put, so the
            // reference must advance to the new cursor position. For moves and for left or top
            // edges, the origin shifts with the cursor and keeps it at the same box-relative
            // point, so mousePoin stays. Example: a Right handle pressed at x=100 with the cursor
            // now at 104 adds 4 to Width and makes 104 the new reference. A Left handle pressed at
            // x=2 with the cursor at 6 moves Left by +4 and Width by −4, and the cursor is again
            // at x=2.
            if (SpeCursorModle == ResizeHandle.Right || SpeCursorModle == ResizeHandle.RightButtom || SpeCursorModle == ResizeHandle.RightTop)
                mousePoin.X = e.X;
            if (SpeCursorModle == ResizeHandle.Buttom || SpeCursorModle == ResizeHandle.RightButtom || SpeCursorModle == ResizeHandle.LeftButtom)
                mousePoin.Y = e.Y;
            this.Invalidate();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            IsResize = false;
            pannelBottom.Visible = false;
            pannelLeft.Visible = false;
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
        }

        /// <summary>
        /// Draws a vertical ruler into the panel's background, with a tick every 7.54 × Yrate
        /// pixels. Every fifth tick spans the full width and gets a label; the others are shorter.
        /// The label is the tick's y divided by five spacings, rounded: at Yrate 1 the fifth tick
        /// sits at y = 37.7 and is labelled 1. Panels under 30 pixels tall are left unchanged.
        /// </summary>
        public static void DrawYLine(Panel mypanel, double Yrate)
        {
            if (mypanel.Height < 30)
            {
                return;
            }

            double yjg = 7.54 * Yrate;
            Bitmap backImage = new Bitmap(mypanel.Width, mypanel.Height);
            Graphics graph = Graphics.FromImage(backImage);
            Pen mygrid = new Pen(Brushes.Black, 1f);
            int x1 = mypanel.Width - 1;
            int sjzdrz = 5;
            int qyqys = 0;
            graph.DrawLine(mygrid, x1, 0, x1, mypanel.Height);
            for (double y = 0; y < mypanel.Height; y += yjg)
            {
                if (qyqys % 5 == 0)
                {
                    graph.DrawLine(mygrid, 0, (int)y, x1, (int)y);
                    graph.DrawString((Convert.ToInt32(y / (yjg * sjzdrz))).ToString(), new Font("MS UI Gothic", 9, FontStyle.Regular), new SolidBrush(Color.Black), 0, (int)y + 5);
                }
                else
                {
                    // Short ticks start at 75% of the width, so they extend from the right edge
                    // line drawn above.
                    graph.DrawLine(mygrid, (int)(x1 * 0.75), (int)y, x1, (int)y);
                }
                qyqys++;
            }
            mypanel.BackgroundImage = backImage;
            graph.Dispose();
            mygrid.Dispose();
        }
        /// <summary>
        /// Horizontal counterpart of DrawYLine: ticks run along the width, every fifth one is full
        /// height with a label, and the others cover the bottom quarter of the height.
        /// </summary>
        public static void DrawXLine(Panel mypanel, double Xrate)
        {
            if (mypanel.Width < 30)
            {
                return;
            }
            double xjg = 7.54 * Xrate;
            Bitmap backImage = new Bitmap(mypanel.Width, mypanel.Height);
            Graphics graph = Graphics.FromImage(backImage);
            Pen mygrid = new Pen(Brushes.Black, 1f);
            int sjzdrz = 5;
            int qyqys = 0;
            graph.DrawLine(mygrid, 0, mypanel.Height - 1, mypanel.Width, mypanel.Height - 1);
            for (double x = 0; x < mypanel.Width; x += xjg)
            {
                if (qyqys % 5 == 0)
                {
                    graph.DrawLine(mygrid, (int)x, 0, (int)x, mypanel.Height - 1);
                    graph.DrawString((Convert.ToInt32(x / (xjg * sjzdrz))).ToString(), new Font("MS UI Gothic", 9, FontStyle.Regular), new SolidBrush(Color.Black), (int)x + 1, 2);
                }
                else
                {
                    graph.DrawLine(mygrid, (int)x, (int)(mypanel.Height * 0.75), (int)x, mypanel.Height - 1);
                }
                qyqys++;
            }
            mypanel.BackgroundImage = backImage;
            graph.Dispose();
            mygrid.Dispose();
        }
        /// <summary>
        /// The rulers are redrawn because the anchored panels resize with the form.
        /// </summary>
        private void MatImage_SizeChanged(object sender, EventArgs e)
        {
            DrawYLine(panelLeft, 1);
            DrawXLine(panelBottom, 1);
        }
        /// <summary>
        /// Classifies a mouse point against a control of size Usple, using 5-pixel bands along each
        /// edge. Points from -5 up to the width and height count as inside, and anything else is
        /// Default. Example for 100×80: (98,78) gives RightButtom, (-3,40) gives Left, (50,40)
        /// gives None and (101,40) gives Default. On controls under 10 pixels wide or tall the
        /// bands overlap, and left or top wins.
        /// </summary>
        private ResizeHandle Getpoint(System.Drawing.Size Usple, MouseEventArgs e)
        {
            if (e.X >= -5 & e.X <= Usple.Width & e.Y >= -5 & e.Y <= Usple.Height)
            {
                if (e.X < 5)
                {
                    if (e.Y < 5)
                    {
                        return ResizeHandle.LeftTop;
                    }
                    else if (e.Y > (-5 + Usple.Height))
                    {
                        return ResizeHandle.LeftButtom;
                    }
                    else
                    {
                        return ResizeHandle.Left;
                    }
                }
                else if (e.X > (-5 + Usple.Width))
                {
                    if (e.Y < 5)
                    {
                        return ResizeHandle.RightTop;
                    }
                    else if (e.Y > (-5 + Usple.Height))
                    {
                        return ResizeHandle.RightButtom;
                    }
                    else
                    {
                        return ResizeHandle.Right;
                    }
                }
                else
                {
                    if (e.Y < 5)
                    {
                        return ResizeHandle.Top;
                    }
                    else if (e.Y > (-5 + Usple.Height))
                    {
                        return ResizeHandle.Buttom;
                    }
                    else
                    {
                        return ResizeHandle.None;
                    }
                }
            }
            return ResizeHandle.Default;
        }

        /// <summary>
        /// Handle names returned by Getpoint. None means the interior, which moves the overlay, and
        /// Default means the point is outside the control.
        /// </summary>
        enum ResizeHandle
        {
            Default,
            Right,
            Left,
            Buttom,
            Top,
            LeftTop,
            RightTop,
            LeftButtom,
            RightButtom,
            None
        }
        #endregion
        #endregion
    }
}
