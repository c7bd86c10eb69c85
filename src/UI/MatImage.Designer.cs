namespace Talranor.UI
{
    partial class MatImage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatImage));
            this.FillButton = new System.Windows.Forms.Button();
            this.tishilable = new System.Windows.Forms.Label();
            this.AllFillButton = new System.Windows.Forms.Button();
            this.BackColorButton = new System.Windows.Forms.Button();
            this.EraserContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FillMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearInsideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ZoomInButton = new System.Windows.Forms.Button();
            this.ZoomOutButton = new System.Windows.Forms.Button();
            this.PenCheckBox = new System.Windows.Forms.CheckBox();
            this.EraserCheckBox = new System.Windows.Forms.CheckBox();
            this.PolyCheckBox = new System.Windows.Forms.CheckBox();
            this.YdyCheckBox = new System.Windows.Forms.CheckBox();
            this.NextButton = new System.Windows.Forms.Button();
            this.PrevioiusButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.BloadButton = new System.Windows.Forms.Button();
            this.InputButton = new System.Windows.Forms.Button();
            this.EllipseCheckBox = new System.Windows.Forms.CheckBox();
            this.AboveColorButton = new System.Windows.Forms.Button();
            this.ResizeComboBox = new System.Windows.Forms.ComboBox();
            this.modeLabel = new System.Windows.Forms.Label();
            this.ImageViewerButton = new System.Windows.Forms.Button();
            this.outFileName = new System.Windows.Forms.TextBox();
            this.OutFilePathButton = new System.Windows.Forms.Button();
            this.outFilePath = new System.Windows.Forms.TextBox();
            this.outFilePathLabel = new System.Windows.Forms.Label();
            this.outFileNameLabel = new System.Windows.Forms.Label();
            this.OutBitmapButton = new System.Windows.Forms.Button();
            this.MoveCheckBox = new System.Windows.Forms.CheckBox();
            this.SizeAdjustButton = new System.Windows.Forms.Button();
            this.ResizeButton = new System.Windows.Forms.Button();
            this.LBLButton = new System.Windows.Forms.Button();
            this.pannelLeft = new System.Windows.Forms.Panel();
            this.pannelBottom = new System.Windows.Forms.Panel();
            this.InBitmapButton = new System.Windows.Forms.Button();
            this.dataGridView1 = new DDataGrid();
            this.TempImage = new MyPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.EraserPanel = new System.Windows.Forms.Panel();
            this.CopyPanel = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.DropButton = new System.Windows.Forms.Button();
            this.EraserContextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.TempImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // FillButton
            // 
            this.FillButton.Enabled = false;
            this.FillButton.Location = new System.Drawing.Point(542, 3);
            this.FillButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.FillButton.Name = "FillButton";
            this.FillButton.Size = new System.Drawing.Size(64, 34);
            this.FillButton.TabIndex = 35;
            this.FillButton.Text = "执行";
            this.FillButton.UseVisualStyleBackColor = true;
            this.FillButton.Click += new System.EventHandler(this.FillButton_Click);
            // 
            // tishilable
            // 
            this.tishilable.BackColor = System.Drawing.Color.Black;
            this.tishilable.ForeColor = System.Drawing.Color.Red;
            this.tishilable.Location = new System.Drawing.Point(544, 46);
            this.tishilable.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.tishilable.Name = "tishilable";
            this.tishilable.Size = new System.Drawing.Size(95, 21);
            this.tishilable.TabIndex = 1192;
            this.tishilable.Text = "正在处理...";
            this.tishilable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tishilable.Visible = false;
            // 
            // AllFillButton
            // 
            this.AllFillButton.Font = new System.Drawing.Font("宋体", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AllFillButton.Location = new System.Drawing.Point(784, 51);
            this.AllFillButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.AllFillButton.Name = "AllFillButton";
            this.AllFillButton.Size = new System.Drawing.Size(21, 18);
            this.AllFillButton.TabIndex = 1259;
            this.AllFillButton.Tag = "";
            this.AllFillButton.Text = "X";
            this.AllFillButton.UseVisualStyleBackColor = true;
            this.AllFillButton.Visible = false;
            this.AllFillButton.Click += new System.EventHandler(this.AllFillButton_Click);
            // 
            // BackColorButton
            // 
            this.BackColorButton.BackColor = System.Drawing.Color.Black;
            this.BackColorButton.Enabled = false;
            this.BackColorButton.Location = new System.Drawing.Point(487, 9);
            this.BackColorButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.BackColorButton.Name = "BackColorButton";
            this.BackColorButton.Size = new System.Drawing.Size(25, 23);
            this.BackColorButton.TabIndex = 1265;
            this.BackColorButton.UseVisualStyleBackColor = false;
            this.BackColorButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // EraserContextMenuStrip1
            // 
            this.EraserContextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.EraserContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FillMenuItem,
            this.ClearInsideMenuItem});
            this.EraserContextMenuStrip1.Name = "EraserContextMenuStrip1";
            this.EraserContextMenuStrip1.Size = new System.Drawing.Size(137, 48);
            // 
            // FillMenuItem
            // 
            this.FillMenuItem.Name = "FillMenuItem";
            this.FillMenuItem.Size = new System.Drawing.Size(136, 22);
            this.FillMenuItem.Text = "保留内部";
            this.FillMenuItem.Click += new System.EventHandler(this.FillImage);
            // 
            // ClearInsideMenuItem
            // 
            this.ClearInsideMenuItem.Name = "ClearInsideMenuItem";
            this.ClearInsideMenuItem.Size = new System.Drawing.Size(136, 22);
            this.ClearInsideMenuItem.Text = "清除内部";
            this.ClearInsideMenuItem.Click += new System.EventHandler(this.ClearInsideMenuItem_Click);
            // 
            // ZoomInButton
            // 
            this.ZoomInButton.Enabled = false;
            this.ZoomInButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ZoomInButton.Image = global::Talranor.Properties.Resources.zoomin;
            this.ZoomInButton.Location = new System.Drawing.Point(159, 9);
            this.ZoomInButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ZoomInButton.Name = "ZoomInButton";
            this.ZoomInButton.Size = new System.Drawing.Size(23, 23);
            this.ZoomInButton.TabIndex = 1268;
            this.ZoomInButton.Tag = "";
            this.ZoomInButton.UseVisualStyleBackColor = true;
            this.ZoomInButton.Click += new System.EventHandler(this.ZoomInButton_Click);
            // 
            // ZoomOutButton
            // 
            this.ZoomOutButton.Enabled = false;
            this.ZoomOutButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ZoomOutButton.Image = global::Talranor.Properties.Resources.zoomout;
            this.ZoomOutButton.Location = new System.Drawing.Point(182, 9);
            this.ZoomOutButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ZoomOutButton.Name = "ZoomOutButton";
            this.ZoomOutButton.Size = new System.Drawing.Size(25, 23);
            this.ZoomOutButton.TabIndex = 1267;
            this.ZoomOutButton.Tag = "";
            this.ZoomOutButton.UseVisualStyleBackColor = true;
            this.ZoomOutButton.Click += new System.EventHandler(this.ZoomOutButton_Click);
            // 
            // PenCheckBox
            // 
            this.PenCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.PenCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PenCheckBox.Image = global::Talranor.Properties.Resources.Pen;
            this.PenCheckBox.Location = new System.Drawing.Point(304, 10);
            this.PenCheckBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.PenCheckBox.Name = "PenCheckBox";
            this.PenCheckBox.Size = new System.Drawing.Size(21, 22);
            this.PenCheckBox.TabIndex = 1266;
            this.PenCheckBox.UseVisualStyleBackColor = true;
            this.PenCheckBox.CheckedChanged += new System.EventHandler(this.PenCheckBox_CheckedChanged);
            // 
            // EraserCheckBox
            // 
            this.EraserCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.EraserCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.EraserCheckBox.Image = global::Talranor.Properties.Resources.Eraser;
            this.EraserCheckBox.Location = new System.Drawing.Point(281, 10);
            this.EraserCheckBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.EraserCheckBox.Name = "EraserCheckBox";
            this.EraserCheckBox.Size = new System.Drawing.Size(21, 22);
            this.EraserCheckBox.TabIndex = 1262;
            this.EraserCheckBox.UseVisualStyleBackColor = true;
            this.EraserCheckBox.CheckedChanged += new System.EventHandler(this.EraserCheckBox_CheckedChanged);
            // 
            // PolyCheckBox
            // 
            this.PolyCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.PolyCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PolyCheckBox.Image = global::Talranor.Properties.Resources.AltPen;
            this.PolyCheckBox.Location = new System.Drawing.Point(258, 10);
            this.PolyCheckBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.PolyCheckBox.Name = "PolyCheckBox";
            this.PolyCheckBox.Size = new System.Drawing.Size(21, 22);
            this.PolyCheckBox.TabIndex = 1261;
            this.PolyCheckBox.UseVisualStyleBackColor = true;
            this.PolyCheckBox.CheckedChanged += new System.EventHandler(this.PolyCheckBox_CheckedChanged);
            // 
            // YdyCheckBox
            // 
            this.YdyCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.YdyCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.YdyCheckBox.Image = global::Talranor.Properties.Resources.Box;
            this.YdyCheckBox.Location = new System.Drawing.Point(212, 10);
            this.YdyCheckBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.YdyCheckBox.Name = "YdyCheckBox";
            this.YdyCheckBox.Size = new System.Drawing.Size(21, 22);
            this.YdyCheckBox.TabIndex = 1260;
            this.YdyCheckBox.UseVisualStyleBackColor = true;
            this.YdyCheckBox.CheckedChanged += new System.EventHandler(this.YdyCheckBox_CheckedChanged);
            // 
            // NextButton
            // 
            this.NextButton.Enabled = false;
            this.NextButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NextButton.Image = global::Talranor.Properties.Resources.DoIcon;
            this.NextButton.Location = new System.Drawing.Point(107, 9);
            this.NextButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(23, 23);
            this.NextButton.TabIndex = 1256;
            this.NextButton.Tag = "";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // PrevioiusButton
            // 
            this.PrevioiusButton.Enabled = false;
            this.PrevioiusButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PrevioiusButton.Image = global::Talranor.Properties.Resources.Redo;
            this.PrevioiusButton.Location = new System.Drawing.Point(130, 9);
            this.PrevioiusButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.PrevioiusButton.Name = "PrevioiusButton";
            this.PrevioiusButton.Size = new System.Drawing.Size(25, 23);
            this.PrevioiusButton.TabIndex = 1253;
            this.PrevioiusButton.Tag = "";
            this.PrevioiusButton.UseVisualStyleBackColor = true;
            this.PrevioiusButton.Click += new System.EventHandler(this.PrevioiusButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Enabled = false;
            this.SaveButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SaveButton.Image = global::Talranor.Properties.Resources.Save;
            this.SaveButton.Location = new System.Drawing.Point(32, 9);
            this.SaveButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(25, 23);
            this.SaveButton.TabIndex = 1252;
            this.SaveButton.Tag = "";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // BloadButton
            // 
            this.BloadButton.Enabled = false;
            this.BloadButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BloadButton.Image = global::Talranor.Properties.Resources.Paint;
            this.BloadButton.Location = new System.Drawing.Point(82, 9);
            this.BloadButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.BloadButton.Name = "BloadButton";
            this.BloadButton.Size = new System.Drawing.Size(25, 23);
            this.BloadButton.TabIndex = 1254;
            this.BloadButton.Tag = "";
            this.BloadButton.UseVisualStyleBackColor = true;
            this.BloadButton.Click += new System.EventHandler(this.BloadButton_Click);
            // 
            // InputButton
            // 
            this.InputButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.InputButton.Image = global::Talranor.Properties.Resources.Open;
            this.InputButton.Location = new System.Drawing.Point(8, 9);
            this.InputButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.InputButton.Name = "InputButton";
            this.InputButton.Size = new System.Drawing.Size(25, 23);
            this.InputButton.TabIndex = 1251;
            this.InputButton.Tag = "";
            this.InputButton.UseVisualStyleBackColor = true;
            this.InputButton.Click += new System.EventHandler(this.InputButton_Click);
            // 
            // EllipseCheckBox
            // 
            this.EllipseCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.EllipseCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.EllipseCheckBox.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.EllipseCheckBox.Location = new System.Drawing.Point(235, 10);
            this.EllipseCheckBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.EllipseCheckBox.Name = "EllipseCheckBox";
            this.EllipseCheckBox.Size = new System.Drawing.Size(21, 22);
            this.EllipseCheckBox.TabIndex = 1269;
            this.EllipseCheckBox.Tag = "";
            this.EllipseCheckBox.Text = "○";
            this.EllipseCheckBox.UseVisualStyleBackColor = true;
            this.EllipseCheckBox.CheckedChanged += new System.EventHandler(this.EllipseCheckBox_CheckedChanged);
            // 
            // AboveColorButton
            // 
            this.AboveColorButton.BackColor = System.Drawing.Color.Black;
            this.AboveColorButton.Enabled = false;
            this.AboveColorButton.Location = new System.Drawing.Point(512, 9);
            this.AboveColorButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.AboveColorButton.Name = "AboveColorButton";
            this.AboveColorButton.Size = new System.Drawing.Size(25, 23);
            this.AboveColorButton.TabIndex = 1270;
            this.AboveColorButton.UseVisualStyleBackColor = false;
            this.AboveColorButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // ResizeComboBox
            // 
            this.ResizeComboBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ResizeComboBox.FormattingEnabled = true;
            this.ResizeComboBox.Items.AddRange(new object[] {
            "常规",
            "颜色范围",
            "颜色库"});
            this.ResizeComboBox.Location = new System.Drawing.Point(414, 12);
            this.ResizeComboBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ResizeComboBox.Name = "ResizeComboBox";
            this.ResizeComboBox.Size = new System.Drawing.Size(72, 20);
            this.ResizeComboBox.TabIndex = 1273;
            this.ResizeComboBox.SelectedIndexChanged += new System.EventHandler(this.ResizeComboBox_SelectedIndexChanged);
            // 
            // modeLabel
            // 
            this.modeLabel.AutoSize = true;
            this.modeLabel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.modeLabel.ForeColor = System.Drawing.Color.Black;
            this.modeLabel.Location = new System.Drawing.Point(382, 15);
            this.modeLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(29, 12);
            this.modeLabel.TabIndex = 1274;
            this.modeLabel.Text = "模式";
            this.modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ImageViewerButton
            // 
            this.ImageViewerButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ImageViewerButton.Location = new System.Drawing.Point(389, 41);
            this.ImageViewerButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ImageViewerButton.Name = "ImageViewerButton";
            this.ImageViewerButton.Size = new System.Drawing.Size(18, 23);
            this.ImageViewerButton.TabIndex = 1279;
            this.ImageViewerButton.Text = "…";
            this.ImageViewerButton.UseVisualStyleBackColor = true;
            this.ImageViewerButton.Click += new System.EventHandler(this.ImageViewer_Click);
            // 
            // outFileName
            // 
            this.outFileName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.outFileName.Location = new System.Drawing.Point(268, 42);
            this.outFileName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.outFileName.Name = "outFileName";
            this.outFileName.ReadOnly = true;
            this.outFileName.Size = new System.Drawing.Size(121, 21);
            this.outFileName.TabIndex = 1278;
            // 
            // OutFilePathButton
            // 
            this.OutFilePathButton.Image = global::Talranor.Properties.Resources.Open;
            this.OutFilePathButton.Location = new System.Drawing.Point(203, 41);
            this.OutFilePathButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.OutFilePathButton.Name = "OutFilePathButton";
            this.OutFilePathButton.Size = new System.Drawing.Size(24, 23);
            this.OutFilePathButton.TabIndex = 1277;
            this.OutFilePathButton.UseVisualStyleBackColor = true;
            this.OutFilePathButton.Click += new System.EventHandler(this.OutFilePathButton_Click);
            // 
            // outFilePath
            // 
            this.outFilePath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.outFilePath.Location = new System.Drawing.Point(69, 42);
            this.outFilePath.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.outFilePath.Name = "outFilePath";
            this.outFilePath.Size = new System.Drawing.Size(134, 21);
            this.outFilePath.TabIndex = 1276;
            this.outFilePath.Text = "test_img";
            // 
            // outFilePathLabel
            // 
            this.outFilePathLabel.AutoSize = true;
            this.outFilePathLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.outFilePathLabel.Location = new System.Drawing.Point(9, 46);
            this.outFilePathLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.outFilePathLabel.Name = "outFilePathLabel";
            this.outFilePathLabel.Size = new System.Drawing.Size(59, 12);
            this.outFilePathLabel.TabIndex = 1275;
            this.outFilePathLabel.Text = "保存路径:";
            // 
            // outFileNameLabel
            // 
            this.outFileNameLabel.AutoSize = true;
            this.outFileNameLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.outFileNameLabel.Location = new System.Drawing.Point(231, 46);
            this.outFileNameLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.outFileNameLabel.Name = "outFileNameLabel";
            this.outFileNameLabel.Size = new System.Drawing.Size(35, 12);
            this.outFileNameLabel.TabIndex = 1280;
            this.outFileNameLabel.Text = "文件名";
            // 
            // OutBitmapButton
            // 
            this.OutBitmapButton.Location = new System.Drawing.Point(470, 36);
            this.OutBitmapButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.OutBitmapButton.Name = "OutBitmapButton";
            this.OutBitmapButton.Size = new System.Drawing.Size(64, 34);
            this.OutBitmapButton.TabIndex = 1281;
            this.OutBitmapButton.Text = "去除背景";
            this.OutBitmapButton.UseVisualStyleBackColor = true;
            this.OutBitmapButton.Click += new System.EventHandler(this.OutBitmapButton_Click);
            // 
            // MoveCheckBox
            // 
            this.MoveCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.MoveCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.MoveCheckBox.Image = global::Talranor.Properties.Resources.Back;
            this.MoveCheckBox.Location = new System.Drawing.Point(328, 10);
            this.MoveCheckBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MoveCheckBox.Name = "MoveCheckBox";
            this.MoveCheckBox.Size = new System.Drawing.Size(21, 22);
            this.MoveCheckBox.TabIndex = 1282;
            this.MoveCheckBox.UseVisualStyleBackColor = true;
            this.MoveCheckBox.CheckedChanged += new System.EventHandler(this.MoveCheckBox_CheckedChanged);
            // 
            // SizeAdjustButton
            // 
            this.SizeAdjustButton.Location = new System.Drawing.Point(623, 3);
            this.SizeAdjustButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.SizeAdjustButton.Name = "SizeAdjustButton";
            this.SizeAdjustButton.Size = new System.Drawing.Size(64, 34);
            this.SizeAdjustButton.TabIndex = 1284;
            this.SizeAdjustButton.Text = "图像尺寸";
            this.SizeAdjustButton.UseVisualStyleBackColor = true;
            this.SizeAdjustButton.Click += new System.EventHandler(this.SizeAdjustButton_Click);
            // 
            // ResizeButton
            // 
            this.ResizeButton.Location = new System.Drawing.Point(692, 3);
            this.ResizeButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ResizeButton.Name = "ResizeButton";
            this.ResizeButton.Size = new System.Drawing.Size(64, 34);
            this.ResizeButton.TabIndex = 1285;
            this.ResizeButton.Text = "画布尺寸";
            this.ResizeButton.UseVisualStyleBackColor = true;
            this.ResizeButton.Visible = false;
            this.ResizeButton.Click += new System.EventHandler(this.ResizeButton_Click);
            // 
            // LBLButton
            // 
            this.LBLButton.BackColor = System.Drawing.Color.White;
            this.LBLButton.Location = new System.Drawing.Point(351, 9);
            this.LBLButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.LBLButton.Name = "LBLButton";
            this.LBLButton.Size = new System.Drawing.Size(25, 23);
            this.LBLButton.TabIndex = 1286;
            this.LBLButton.UseVisualStyleBackColor = false;
            this.LBLButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // pannelLeft
            // 
            this.pannelLeft.BackColor = System.Drawing.Color.White;
            this.pannelLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pannelLeft.Location = new System.Drawing.Point(772, 14);
            this.pannelLeft.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pannelLeft.Name = "pannelLeft";
            this.pannelLeft.Size = new System.Drawing.Size(8, 22);
            this.pannelLeft.TabIndex = 1285;
            this.pannelLeft.Visible = false;
            // 
            // pannelBottom
            // 
            this.pannelBottom.BackColor = System.Drawing.Color.White;
            this.pannelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pannelBottom.Location = new System.Drawing.Point(764, 3);
            this.pannelBottom.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pannelBottom.Name = "pannelBottom";
            this.pannelBottom.Size = new System.Drawing.Size(28, 8);
            this.pannelBottom.TabIndex = 1284;
            this.pannelBottom.Visible = false;
            // 
            // InBitmapButton
            // 
            this.InBitmapButton.Enabled = false;
            this.InBitmapButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.InBitmapButton.Image = global::Talranor.Properties.Resources.New;
            this.InBitmapButton.Location = new System.Drawing.Point(57, 9);
            this.InBitmapButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.InBitmapButton.Name = "InBitmapButton";
            this.InBitmapButton.Size = new System.Drawing.Size(25, 23);
            this.InBitmapButton.TabIndex = 1287;
            this.InBitmapButton.Tag = "";
            this.InBitmapButton.UseVisualStyleBackColor = true;
            this.InBitmapButton.Click += new System.EventHandler(this.InBitmapButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowSort = false;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeight = 20;
            this.dataGridView1.ColumnsWidth = 0;
            this.dataGridView1.FootHeightResize = true;
            this.dataGridView1.FootTop = 0;
            this.dataGridView1.FootVisible = false;
            this.dataGridView1.IsTabKey = true;
            this.dataGridView1.Location = new System.Drawing.Point(696, 98);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.dataGridView1.myColHeaderTreeView = null;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.OldRow = -1;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 32;
            this.dataGridView1.RowTemplate.Height = 18;
            this.dataGridView1.Size = new System.Drawing.Size(113, 450);
            this.dataGridView1.StopFoot = false;
            this.dataGridView1.TabIndex = 1189;
            this.dataGridView1.Visible = false;
            // 
            // TempImage
            // 
            this.TempImage.AccessibleDescription = "";
            this.TempImage.AccessibleName = "";
            this.TempImage.BackColor = System.Drawing.Color.White;
            this.TempImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TempImage.Controls.Add(this.pictureBox1);
            this.TempImage.Controls.Add(this.EraserPanel);
            this.TempImage.Controls.Add(this.CopyPanel);
            this.TempImage.Location = new System.Drawing.Point(29, 96);
            this.TempImage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.TempImage.Name = "TempImage";
            this.TempImage.Size = new System.Drawing.Size(778, 458);
            this.TempImage.TabIndex = 1264;
            this.TempImage.Paint += new System.Windows.Forms.PaintEventHandler(this.TempImage_Paint);
            this.TempImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TempImage_MouseClick);
            this.TempImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TempImage_MouseDown);
            this.TempImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TempImage_MouseMove);
            this.TempImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TempImage_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(533, 110);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(126, 134);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1285;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // EraserPanel
            // 
            this.EraserPanel.BackColor = System.Drawing.Color.White;
            this.EraserPanel.Location = new System.Drawing.Point(132, 88);
            this.EraserPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.EraserPanel.Name = "EraserPanel";
            this.EraserPanel.Size = new System.Drawing.Size(8, 8);
            this.EraserPanel.TabIndex = 1263;
            this.EraserPanel.Visible = false;
            this.EraserPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EraserPanel_MouseClick);
            // 
            // CopyPanel
            // 
            this.CopyPanel.BackColor = System.Drawing.Color.White;
            this.CopyPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CopyPanel.Location = new System.Drawing.Point(39, 70);
            this.CopyPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.CopyPanel.Name = "CopyPanel";
            this.CopyPanel.Size = new System.Drawing.Size(76, 51);
            this.CopyPanel.TabIndex = 1283;
            this.CopyPanel.Visible = false;
            this.CopyPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CopyPanel_MouseDown);
            this.CopyPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CopyPanel_MouseMove);
            this.CopyPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CopyPanel_MouseUp);
            // 
            // panelLeft
            // 
            this.panelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelLeft.Location = new System.Drawing.Point(1, 96);
            this.panelLeft.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(28, 459);
            this.panelLeft.TabIndex = 1289;
            // 
            // panelBottom
            // 
            this.panelBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBottom.Location = new System.Drawing.Point(28, 72);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(782, 24);
            this.panelBottom.TabIndex = 1288;
            // 
            // DropButton
            // 
            this.DropButton.Enabled = false;
            this.DropButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DropButton.Image = global::Talranor.Properties.Resources.Save;
            this.DropButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DropButton.Location = new System.Drawing.Point(411, 40);
            this.DropButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.DropButton.Name = "DropButton";
            this.DropButton.Size = new System.Drawing.Size(53, 26);
            this.DropButton.TabIndex = 1292;
            this.DropButton.Tag = "";
            this.DropButton.Text = "另存";
            this.DropButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DropButton.UseVisualStyleBackColor = true;
            this.DropButton.Click += new System.EventHandler(this.DropButton_Click);
            // 
            // MatImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 554);
            this.Controls.Add(this.DropButton);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.InBitmapButton);
            this.Controls.Add(this.pannelLeft);
            this.Controls.Add(this.pannelBottom);
            this.Controls.Add(this.LBLButton);
            this.Controls.Add(this.ResizeButton);
            this.Controls.Add(this.SizeAdjustButton);
            this.Controls.Add(this.MoveCheckBox);
            this.Controls.Add(this.OutBitmapButton);
            this.Controls.Add(this.outFileNameLabel);
            this.Controls.Add(this.ImageViewerButton);
            this.Controls.Add(this.outFileName);
            this.Controls.Add(this.OutFilePathButton);
            this.Controls.Add(this.outFilePath);
            this.Controls.Add(this.outFilePathLabel);
            this.Controls.Add(this.modeLabel);
            this.Controls.Add(this.ResizeComboBox);
            this.Controls.Add(this.FillButton);
            this.Controls.Add(this.BackColorButton);
            this.Controls.Add(this.AboveColorButton);
            this.Controls.Add(this.EllipseCheckBox);
            this.Controls.Add(this.ZoomInButton);
            this.Controls.Add(this.ZoomOutButton);
            this.Controls.Add(this.PenCheckBox);
            this.Controls.Add(this.EraserCheckBox);
            this.Controls.Add(this.PolyCheckBox);
            this.Controls.Add(this.YdyCheckBox);
            this.Controls.Add(this.AllFillButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.PrevioiusButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.BloadButton);
            this.Controls.Add(this.InputButton);
            this.Controls.Add(this.tishilable);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.TempImage);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "MatImage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AI绘图软件";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MatImage_HelpButtonClicked);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.MatImage_SizeChanged);
            this.EraserContextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.TempImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button FillButton;
        private DDataGrid dataGridView1;
        private System.Windows.Forms.Label tishilable;
        private System.Windows.Forms.Button PrevioiusButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button BloadButton;
        private System.Windows.Forms.Button InputButton;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Button AllFillButton;
        private System.Windows.Forms.CheckBox YdyCheckBox;
        private System.Windows.Forms.CheckBox PolyCheckBox;
        private System.Windows.Forms.CheckBox EraserCheckBox;
        private System.Windows.Forms.Panel EraserPanel;
        private MyPanel TempImage;
        private System.Windows.Forms.Button BackColorButton;
        private System.Windows.Forms.ContextMenuStrip EraserContextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FillMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearInsideMenuItem;
        private System.Windows.Forms.CheckBox PenCheckBox;
        private System.Windows.Forms.Button ZoomInButton;
        private System.Windows.Forms.Button ZoomOutButton;
        private System.Windows.Forms.CheckBox EllipseCheckBox;
        private System.Windows.Forms.Button AboveColorButton;
        private System.Windows.Forms.ComboBox ResizeComboBox;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.Button ImageViewerButton;
        private System.Windows.Forms.TextBox outFileName;
        private System.Windows.Forms.Button OutFilePathButton;
        private System.Windows.Forms.TextBox outFilePath;
        private System.Windows.Forms.Label outFilePathLabel;
        private System.Windows.Forms.Label outFileNameLabel;
        private System.Windows.Forms.Button OutBitmapButton;
        private System.Windows.Forms.CheckBox MoveCheckBox;
        private System.Windows.Forms.Panel CopyPanel;
        private System.Windows.Forms.Button SizeAdjustButton;
        private System.Windows.Forms.Button ResizeButton;
        private System.Windows.Forms.Button LBLButton;
        private System.Windows.Forms.Panel pannelLeft;
        private System.Windows.Forms.Panel pannelBottom;
        private System.Windows.Forms.Button InBitmapButton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button DropButton;
    }
}
