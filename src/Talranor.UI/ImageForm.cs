/*
 * Converts a list of image files to a chosen format, optionally resizing and rotating them, and
 * writes the results into a target folder. Paths picked in btnSelectImage_Click become rows of the
 * one-column table bound to the grid. btnTransform_Click walks those rows and reads the format,
 * scale and rotation combo boxes. It then either saves through Bitmap.Save or, for the ico choice,
 * builds the file in PictureToIcon. No image is converted unless TestPay, which depends on the
 * ServiceSettings instance c, returns true first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Gradients;
using SpeechTranslationConfig;

namespace Talranor.UI
{
    public partial class ImageForm : Form
    {
        #region 窗体变量

        /// <summary>
        /// Holds one string row per queued source path; its only column is created in
        /// ImageForm_Load, and the conversion loop reads column 0 of each row.
        /// </summary>
        DataTable table = new DataTable();
        /// <summary>
        /// Queried and updated by TestPay and btnTransform_Click to decide whether a conversion may
        /// run.
        /// </summary>
        ServiceSettings c = new ServiceSettings();
        /// <summary>
        /// Used only by btnDelRow_Click to remove the selected grid rows.
        /// </summary>
        DataHelper au = new DataHelper();
        WxPayment wx = new WxPayment();
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageForm()
        {
            InitializeComponent();
            // Called after InitializeComponent so that the controls it receives already exist.
            Media.MendNumbers(this);
        }

        /// <summary>
        /// Must run before any conversion, since it creates the table column and sets every combo
        /// box to index 0, which selects jpg, no rotation and original size.
        /// </summary>
        private void ImageForm_Load(object sender, EventArgs e)
        {
            table.Columns.AddRange(new DataColumn[] { new DataColumn("原图路径",typeof(string)) });
            dgv.DataSource = table;

            dgv.Columns[0].HeaderText = "原图路径";
            // Widens the single column to fill the grid; at the designed sizes of 682 and 28 it
            // becomes 682 - 28 - 24 = 630 pixels.
            dgv.Columns[0].Width = dgv.Width - dgv.RowHeadersWidth - 24;

            cmb目标格式.SelectedIndex = 0;
            cmb旋转.SelectedIndex = 0;
            cmbThumb.SelectedIndex = 0;
            ShowIndex(dgv);
        }

        #region 序号 

        /// <summary>
        /// Remembers the grid passed to ShowIndex so that the paint handler can read its header
        /// width, font and colours.
        /// </summary>
        DataGridView dgv1;
        /// <summary>
        /// 显示序号
        /// </summary>
        /// <param name="Grid1"></param>
        public void ShowIndex(DataGridView Grid1)
        {
            dgv1 = Grid1;
            // Each call adds another handler, so calling ShowIndex twice on one grid would draw
            // the numbers twice.
            Grid1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(Grid1_RowPostPaint);
            Grid1.RowHeadersDefaultCellStyle.SelectionForeColor = Grid1.DefaultCellStyle.SelectionForeColor;
            Grid1.RowHeadersDefaultCellStyle.SelectionBackColor = Grid1.RowTemplate.DefaultCellStyle.SelectionBackColor;
            Grid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        private void Grid1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The text box spans the row header minus 4 pixels, so right-aligned numbers keep a
            // small gap from the first cell.
            Rectangle centerFormat = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgv1.RowHeadersWidth - 4, e.RowBounds.Height);
            // Draws a 1-based row number, so RowIndex 0 shows "1"; if row headers are hidden it
            // draws an empty string.
            TextRenderer.DrawText(e.Graphics,
                                  dgv1.RowHeadersVisible ? (e.RowIndex + 1).ToString() : "",
                                  dgv1.RowHeadersDefaultCellStyle.Font,
                                  centerFormat,
                                  dgv1.RowHeadersDefaultCellStyle.ForeColor,
                                  TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            dgv1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }
        #endregion


        #region 图片目录 图片目标 图像压缩方式

        private void buttonImage1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "请选择目标文件目录";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txt目标目录.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Shows only the inputs the chosen mode needs: index 1 shows the scale factor, index 2
        /// shows width and height, and index 0 hides all three.
        /// </summary>
        private void cmb压缩方式_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbThumb.SelectedIndex == 1)
            {
                numThumbMultiple.Visible = true;
            }
            else
            {
                numThumbMultiple.Visible = false;
            }
            if (cmbThumb.SelectedIndex == 2)
            {
                numThumbWidth.Visible = true;
                numThumbHeigth.Visible = true;
            }
            else
            {
                numThumbWidth.Visible = false;
                numThumbHeigth.Visible = false;
            }
        }
        #endregion

        #region 开始转换

        /// <summary>
        /// Checks run in order: an empty queue or blank target directory stops with a message, a
        /// missing directory is created, and then TestPay must pass before any image is touched.
        /// </summary>
        private void btnTransform_Click(object sender, EventArgs e)
        {
            if (table.Rows.Count==0)
            {
                MessageBox.Show("还没有待转的图片...", "提示");
                return;
            }
            if (string.IsNullOrEmpty(txt目标目录.Text.Trim()))
            {
                MessageBox.Show("目标目录还没有选择...", "提示");
                return;
            }
            if (!System.IO.Directory.Exists(txt目标目录.Text.Trim()))
            {
                System.IO.Directory.CreateDirectory(txt目标目录.Text.Trim());
            }

            //如果超使用次数后，先去交钱
            if (!TestPay())
            {                
                return;
            }
            // Runs only after TestPay returned true, once per conversion batch.
            c.SetMaxCost(0);

            lbl提示.Visible = true;
            // Lets the label repaint before the loop, which runs on the UI thread and would
            // otherwise block painting until it ends.
            Application.DoEvents();
            foreach (DataRow dr in table.Rows)
            {
                string sourcePath = dr[0].ToString();
                // Keeps the source file name, removes its extension and appends the combo text;
                // for example "C:\a\photo.png" with "bmp" and target "D:\out" gives
                // "D:\out\photo.bmp".
                string descPath = Path.Combine(txt目标目录.Text.Trim(), Path.GetFileName(sourcePath).Replace(Path.GetExtension(sourcePath), "") + "." + cmb目标格式.Text.Trim());
                Bitmap bitmap = new Bitmap(dr[0].ToString());
                // Jpeg is the default, so index 0 (jpg) and index 1 (jpeg) both produce Jpeg
                // output.
                ImageFormat imageFormat = ImageFormat.Jpeg;
                if (cmb目标格式.SelectedIndex == 1)
                { imageFormat = ImageFormat.Jpeg; }
                if (cmb目标格式.SelectedIndex == 2)
                { imageFormat = ImageFormat.Bmp; }
                if (cmb目标格式.SelectedIndex == 3)
                { imageFormat = ImageFormat.Png; }
                if (cmb目标格式.SelectedIndex == 4)
                { imageFormat = ImageFormat.Gif; }
                if (cmb目标格式.SelectedIndex == 5)
                { imageFormat = ImageFormat.Tiff; }
                if (cmb目标格式.SelectedIndex == 6)
                { imageFormat = ImageFormat.Wmf; }
                // The ico choice goes through PictureToIcon, which reads the source file itself,
                // so rotation is not applied on this path; only the original-size case reports a
                // refused size to the user.
                if (cmb目标格式.SelectedIndex == 7)
                {
                    imageFormat = ImageFormat.Icon;
                    if (cmbThumb.SelectedIndex == 0)
                    { if (!PictureToIcon(sourcePath, descPath, bitmap.Size)) { MessageBox.Show("图标尺寸宽高最大为255，以下图片未转换：" + sourcePath, "提示"); } }
                    // Scales both sides by the factor, which lies between 0.01 and 1; a 400x300
                    // image at 0.5 requests a 200x150 icon.
                    if (cmbThumb.SelectedIndex == 1)
                    { PictureToIcon(sourcePath, descPath, new Size((int)((decimal)bitmap.Width * numThumbMultiple.Value), (int)((decimal)bitmap.Height * numThumbMultiple.Value)));  }
                    if (cmbThumb.SelectedIndex == 2)
                    { PictureToIcon(sourcePath, descPath, new Size((int)numThumbWidth.Value, (int)numThumbHeigth.Value));  }
                }
                else
                {
                    // Resizing happens before rotation, so a 90 or 270 degree turn swaps the width
                    // and height that were just requested.
                    if (cmbThumb.SelectedIndex == 1)
                    {
                        bitmap = GetBitmThumb(bitmap, new Size((int)((decimal)bitmap.Width * numThumbMultiple.Value), (int)((decimal)bitmap.Height * numThumbMultiple.Value)));
                    }
                    if (cmbThumb.SelectedIndex == 2)
                    {
                        bitmap = GetBitmThumb(bitmap, new Size((int)numThumbWidth.Value, (int)numThumbHeigth.Value));
                    }
                    if (cmb旋转.SelectedIndex == 1)
                    {
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    if (cmb旋转.SelectedIndex == 2)
                    {
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    if (cmb旋转.SelectedIndex == 3)
                    {
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    bitmap.Save(descPath, imageFormat);
                    bitmap.Dispose();
                }
                
            }
            lbl提示.Visible = false;
            // Forces a garbage collection and hides the progress label once every row has been
            // processed.
            Clear();
            if (MessageBox.Show("图像已经转换完成，是否查看保存的目录？", "图像格式转换完成", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                System.Diagnostics.Process.Start("explorer.exe", txt目标目录.Text.Trim());
            }
        }

        /// <summary>
        /// 清理内存 垃圾
        /// </summary>
        private void Clear()
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            lbl提示.Visible = false;
        }





        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="mg"></param>
        /// <param name="newSize"></param>
        /// <returns></returns>
        public Bitmap GetBitmThumb(Bitmap mg, Size newSize)
        {
            double ratio = 0d;  //缩放比例
            double dWidth = 0d, dHeight = 0d;
            int nPoX = 0, nPoY = 0;

            // Picks the larger of the two shrink ratios; for 1000x500 into 640x480, 1000/640 =
            // 1.5625 beats 500/480 ≈ 1.04, giving 640x320.
            if (mg.Width / Convert.ToDouble(newSize.Width) > mg.Height / Convert.ToDouble(newSize.Height))
                ratio = Convert.ToDouble(mg.Width) / Convert.ToDouble(newSize.Width);
            else
                ratio = Convert.ToDouble(mg.Height) / Convert.ToDouble(newSize.Height);
            dHeight = Math.Ceiling(mg.Height / ratio);  //向上取整
            dWidth = Math.Ceiling(mg.Width / ratio);

            Bitmap result;
            // The drawing rectangle is set to newSize itself, so both offsets come out 0 and the
            // source is stretched to fill the whole result, whatever its aspect ratio.
            Size size = new Size(newSize.Width, newSize.Height);

            result = new Bitmap(newSize.Width, newSize.Height);
            nPoX = (newSize.Width - size.Width) / 2;
            nPoY = newSize.Height - size.Height;
            Graphics g = Graphics.FromImage(result);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Rectangle rect = new Rectangle(nPoX, nPoY, size.Width, size.Height);
            // Draws the full source bitmap; the returned bitmap is new and the caller replaces its
            // reference to mg with it.
            g.DrawImage(mg, rect, 0, 0, mg.Width, mg.Height, GraphicsUnit.Pixel);
            return result;
        }
        #endregion

        #region 转换数据操作
        private void btnSelectImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = "图像文件(*.jpg,*.png,*.bmp,*.ico,*.gif,*.emf,*.icon,*.tiff)|*.jpg;*.png;*.Bmp;*.icon;*.tiff;*.gif;*.emf;*.ico|所有文件(*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string pic in dialog.FileNames)
                {
                    // Adds each chosen path as a new row without checking for paths already in the
                    // table.
                    table.Rows.Add(new object[] { pic });
                }
            }
        }

        private void btnDelRow_Click(object sender, EventArgs e)
        {
            au.DeleteSelectedRows(dgv);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Empties the bound table, which clears the grid; the refresh repaints the row
            // numbers.
            table.Rows.Clear();
            dgv.Refresh();
        }
        #endregion

        /// <summary>
        /// Returns true when c reports enabled. Otherwise, if the max cost is 0, it shows a
        /// WxPayment dialog modally and then returns true only if the max cost has become greater
        /// than 0.
        /// </summary>
        public bool TestPay()
        {
            if (c.GetIsEnabled())
            {
                return true;
            }
            else
            {
                if (!c.GetIsEnabled() && c.GetMaxCost()==0)
                { new WxPayment().ShowDialog(); }
                if (!c.GetIsEnabled() && c.GetMaxCost()>0)
                { return true; }
                else
                { return false; }
            }            
        }




        /// <summary>
        /// 图片转ico的方法
        /// </summary>
        /// <param name="imagePath">图片路径</param>
        /// <param name="outputPath">生成的ico文件路径</param>
        /// <param name="iconSize">图标的尺寸</param>
        public static void ImageToIcon(string imagePath, string outputPath, Size iconSize)
        {
            // The nested using blocks dispose the file stream, icon, resized bitmap and source
            // image in reverse order, even if saving throws.
            using (Image img = Image.FromFile(imagePath))
            {
                using (Bitmap bmp = new Bitmap(img, iconSize.Width, iconSize.Height))
                {
                    using (Icon icon = Icon.FromHandle(bmp.GetHicon()))
                    {
                        using (Stream fs = File.Create(outputPath))
                        {
                            icon.Save(fs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将图片转换为ico文件
        /// </summary>
        /// <param name="origin">源图片文件</param>
        /// <param name="destination">目标文件。为了方便文件格式识别，文件后缀名是*.ico是不错的选择</param>
        /// <param name="iconSize">目标文件的尺寸，宽高最大为255</param>
        /// <returns></returns>
        public static bool PictureToIcon(string origin, string destination, Size iconSize)
        {
            // This check must come first because the width and height are later written as single
            // bytes, where Convert.ToByte would throw for values above 255.
            if (iconSize.Width > 255 || iconSize.Height > 255)
                return false;

            // 得到图片信息
            Image img = new Bitmap(Image.FromFile(origin), iconSize);

            //单个图标
            MemoryStream memStream = new MemoryStream();
            // The resized image is encoded as PNG in memory; these bytes become the payload that
            // follows the fixed header.
            img.Save(memStream, ImageFormat.Png);
            List<byte> lstResponse = new List<byte>();
            lstResponse.AddRange(new byte[] { 0, 0, 1, 0, 1, 0, 0x80, 0x80, 0, 0, 0, 0, 32, 0, 196,110, 0, 0, 22, 0, 0, 0 });
            // Overwrites two header bytes with the requested width and height, each of which is at
            // most 255 after the guard.
            lstResponse[6] = Convert.ToByte(iconSize.Width);
            lstResponse[7] = Convert.ToByte(iconSize.Height);
            // The PNG length is copied into header bytes 14 to 17 in BitConverter's byte order;
            // for example, a length of 300 gives 44, 1, 0, 0 on a little-endian machine.
            byte[] nowLength = BitConverter.GetBytes((int)memStream.Length);
            lstResponse[14] = nowLength[0];
            lstResponse[15] = nowLength[1];
            lstResponse[16] = nowLength[2];
            lstResponse[17] = nowLength[3];
            lstResponse.AddRange(memStream.ToArray());


            Stream fStream = new FileStream(destination, FileMode.Create);
            fStream.Write(lstResponse.ToArray(), 0, lstResponse.Count);
            fStream.Close();
            memStream.Close();
            img.Dispose();
            // Reports success by whether the destination file exists after writing.
            return File.Exists(destination);
        }



    }
}
