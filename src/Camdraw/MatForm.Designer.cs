using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class MatForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        #region 窗体初始化
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatForm));
            this.btnImportAndExport = new System.Windows.Forms.Button();
            this.labelProcessing = new System.Windows.Forms.Label();
            this.btndel = new System.Windows.Forms.Button();
            this.btnclip = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemOrderBy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenItemUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.btnBigImage = new System.Windows.Forms.Button();
            this.btnSmallImage = new System.Windows.Forms.Button();
            this.radioPan = new System.Windows.Forms.CheckBox();
            this.radioCulling = new System.Windows.Forms.CheckBox();
            this.radiodo = new System.Windows.Forms.CheckBox();
            this.radioPencil = new System.Windows.Forms.CheckBox();
            this.btnUndo = new System.Windows.Forms.Button();
            this.btnRedoLastOper = new System.Windows.Forms.Button();
            this.butsave = new System.Windows.Forms.Button();
            this.btnclear = new System.Windows.Forms.Button();
            this.btnopen = new System.Windows.Forms.Button();
            this.radioClip = new System.Windows.Forms.CheckBox();
            this.btnundoright = new System.Windows.Forms.Button();
            this.comboboxImageType = new System.Windows.Forms.ComboBox();
            this.lbratio = new System.Windows.Forms.Label();
            this.btnOpenPath = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.labelImageFilePath = new System.Windows.Forms.Label();
            this.labelImageFileName = new System.Windows.Forms.Label();
            this.btnRemoveSky = new System.Windows.Forms.Button();
            this.radioRect = new System.Windows.Forms.CheckBox();
            this.btnImgResize = new System.Windows.Forms.Button();
            this.btnSetPicSize = new System.Windows.Forms.Button();
            this.radioClear = new System.Windows.Forms.Button();
            this.panelDownMove = new System.Windows.Forms.Panel();
            this.panelLeftMove = new System.Windows.Forms.Panel();
            this.btnImageOpen = new System.Windows.Forms.Button();
            this.panellefttube = new System.Windows.Forms.Panel();
            this.panelDowntube = new System.Windows.Forms.Panel();
            this.btnAbout = new System.Windows.Forms.Button();
            this.btnsave = new System.Windows.Forms.Button();
            this.dataGridView1 = new global::DDataGrid();
            this.panelDraw = new MyPanel();
            this.pictureBoxImg = new System.Windows.Forms.PictureBox();
            this.picSign = new System.Windows.Forms.Panel();
            this.pictureBoxClip = new System.Windows.Forms.Panel();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panelDraw.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImg)).BeginInit();
            this.SuspendLayout();
            // 
            // btnImportAndExport
            // 
            this.btnImportAndExport.Enabled = false;
            this.btnImportAndExport.Location = new System.Drawing.Point(723, 4);
            this.btnImportAndExport.Name = "btnImportAndExport";
            this.btnImportAndExport.Size = new System.Drawing.Size(86, 42);
            this.btnImportAndExport.TabIndex = 35;
            this.btnImportAndExport.Text = "导入\\导出";
            this.btnImportAndExport.UseVisualStyleBackColor = true;
            this.btnImportAndExport.Click += new System.EventHandler(this.btnImportAndExport_Click);
            // 
            // labelProcessing
            // 
            this.labelProcessing.BackColor = System.Drawing.Color.Black;
            this.labelProcessing.ForeColor = System.Drawing.Color.Red;
            this.labelProcessing.Location = new System.Drawing.Point(724, 56);
            this.labelProcessing.Name = "labelProcessing";
            this.labelProcessing.Size = new System.Drawing.Size(127, 26);
            this.labelProcessing.TabIndex = 1192;
            this.labelProcessing.Text = "正在处理...";
            this.labelProcessing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelProcessing.Visible = false;
            // 
            // btndel
            // 
            this.btndel.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btndel.Location = new System.Drawing.Point(1046, 64);
            this.btndel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btndel.Name = "btndel";
            this.btndel.Size = new System.Drawing.Size(28, 22);
            this.btndel.TabIndex = 1259;
            this.btndel.Tag = "帮助";
            this.btndel.Text = "X";
            this.btndel.UseVisualStyleBackColor = true;
            this.btndel.Visible = false;
            this.btndel.Click += new System.EventHandler(this.btndel_Click);
            // 
            // btnclip
            // 
            this.btnclip.BackColor = System.Drawing.Color.Black;
            this.btnclip.Enabled = false;
            this.btnclip.Location = new System.Drawing.Point(649, 11);
            this.btnclip.Name = "btnclip";
            this.btnclip.Size = new System.Drawing.Size(33, 29);
            this.btnclip.TabIndex = 1265;
            this.btnclip.UseVisualStyleBackColor = false;
            this.btnclip.Click += new System.EventHandler(this.radio_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOrderBy,
            this.toolStripMenItemUpdate});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(154, 52);
            // 
            // toolStripMenuItemOrderBy
            // 
            this.toolStripMenuItemOrderBy.Name = "toolStripMenuItemOrderBy";
            this.toolStripMenuItemOrderBy.Size = new System.Drawing.Size(153, 24);
            this.toolStripMenuItemOrderBy.Text = "保留内部";
            this.toolStripMenuItemOrderBy.Click += new System.EventHandler(this.rectrefdo_Click);
            // 
            // toolStripMenItemUpdate
            // 
            this.toolStripMenItemUpdate.Name = "toolStripMenItemUpdate";
            this.toolStripMenItemUpdate.Size = new System.Drawing.Size(153, 24);
            this.toolStripMenItemUpdate.Text = "清除内部";
            this.toolStripMenItemUpdate.Click += new System.EventHandler(this.rectdo_Click);
            // 
            // btnBigImage
            // 
            this.btnBigImage.Enabled = false;
            this.btnBigImage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBigImage.Image = global::Talranor.Properties.Resources.zoomin;
            this.btnBigImage.Location = new System.Drawing.Point(212, 11);
            this.btnBigImage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnBigImage.Name = "btnBigImage";
            this.btnBigImage.Size = new System.Drawing.Size(31, 29);
            this.btnBigImage.TabIndex = 1268;
            this.btnBigImage.Tag = "放大";
            this.btnBigImage.UseVisualStyleBackColor = true;
            this.btnBigImage.Click += new System.EventHandler(this.btnBigImage_Click);
            // 
            // btnSmallImage
            // 
            this.btnSmallImage.Enabled = false;
            this.btnSmallImage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSmallImage.Image = global::Talranor.Properties.Resources.zoomout;
            this.btnSmallImage.Location = new System.Drawing.Point(243, 11);
            this.btnSmallImage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSmallImage.Name = "btnSmallImage";
            this.btnSmallImage.Size = new System.Drawing.Size(33, 29);
            this.btnSmallImage.TabIndex = 1267;
            this.btnSmallImage.Tag = "";
            this.btnSmallImage.UseVisualStyleBackColor = true;
            this.btnSmallImage.Click += new System.EventHandler(this.btnSmallImage_Click);
            // 
            // radioPan
            // 
            this.radioPan.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioPan.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioPan.Image = global::Talranor.Properties.Resources.Pen;
            this.radioPan.Location = new System.Drawing.Point(406, 12);
            this.radioPan.Name = "radioPan";
            this.radioPan.Size = new System.Drawing.Size(28, 27);
            this.radioPan.TabIndex = 1266;
            this.radioPan.UseVisualStyleBackColor = true;
            this.radioPan.CheckedChanged += new System.EventHandler(this.radioPan_CheckedChanged);
            // 
            // radioCulling
            // 
            this.radioCulling.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioCulling.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioCulling.Image = global::Talranor.Properties.Resources.Eraser;
            this.radioCulling.Location = new System.Drawing.Point(375, 12);
            this.radioCulling.Name = "radioCulling";
            this.radioCulling.Size = new System.Drawing.Size(28, 27);
            this.radioCulling.TabIndex = 1262;
            this.radioCulling.UseVisualStyleBackColor = true;
            this.radioCulling.CheckedChanged += new System.EventHandler(this.radioCulling_CheckedChanged);
            // 
            // radiodo
            // 
            this.radiodo.Appearance = System.Windows.Forms.Appearance.Button;
            this.radiodo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radiodo.Image = global::Talranor.Properties.Resources.AltPen;
            this.radiodo.Location = new System.Drawing.Point(344, 12);
            this.radiodo.Name = "radiodo";
            this.radiodo.Size = new System.Drawing.Size(28, 27);
            this.radiodo.TabIndex = 1261;
            this.radiodo.UseVisualStyleBackColor = true;
            this.radiodo.CheckedChanged += new System.EventHandler(this.radiodo_CheckedChanged);
            // 
            // radioPencil
            // 
            this.radioPencil.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioPencil.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioPencil.Image = global::Talranor.Properties.Resources.Box;
            this.radioPencil.Location = new System.Drawing.Point(282, 12);
            this.radioPencil.Name = "radioPencil";
            this.radioPencil.Size = new System.Drawing.Size(28, 27);
            this.radioPencil.TabIndex = 1260;
            this.radioPencil.UseVisualStyleBackColor = true;
            this.radioPencil.CheckedChanged += new System.EventHandler(this.radioPencil_CheckedChanged);
            // 
            // btnUndo
            // 
            this.btnUndo.Enabled = false;
            this.btnUndo.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUndo.Image = global::Talranor.Properties.Resources.DoIcon;
            this.btnUndo.Location = new System.Drawing.Point(143, 11);
            this.btnUndo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(31, 29);
            this.btnUndo.TabIndex = 1256;
            this.btnUndo.Tag = "向右旋转";
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnRedoLastOper
            // 
            this.btnRedoLastOper.Enabled = false;
            this.btnRedoLastOper.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRedoLastOper.Image = global::Talranor.Properties.Resources.Redo;
            this.btnRedoLastOper.Location = new System.Drawing.Point(174, 11);
            this.btnRedoLastOper.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnRedoLastOper.Name = "btnRedoLastOper";
            this.btnRedoLastOper.Size = new System.Drawing.Size(33, 29);
            this.btnRedoLastOper.TabIndex = 1253;
            this.btnRedoLastOper.Tag = "";
            this.btnRedoLastOper.UseVisualStyleBackColor = true;
            this.btnRedoLastOper.Click += new System.EventHandler(this.Redo);
            // 
            // butsave
            // 
            this.butsave.Enabled = false;
            this.butsave.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.butsave.Image = global::Talranor.Properties.Resources.Save;
            this.butsave.Location = new System.Drawing.Point(43, 11);
            this.butsave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.butsave.Name = "butsave";
            this.butsave.Size = new System.Drawing.Size(33, 29);
            this.butsave.TabIndex = 1252;
            this.butsave.Tag = "";
            this.butsave.UseVisualStyleBackColor = true;
            this.butsave.Click += new System.EventHandler(this.butsave_Click);
            // 
            // btnclear
            // 
            this.btnclear.Enabled = false;
            this.btnclear.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnclear.Image = global::Talranor.Properties.Resources.Paint;
            this.btnclear.Location = new System.Drawing.Point(109, 11);
            this.btnclear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnclear.Name = "btnclear";
            this.btnclear.Size = new System.Drawing.Size(33, 29);
            this.btnclear.TabIndex = 1254;
            this.btnclear.Tag = "向左旋转";
            this.btnclear.UseVisualStyleBackColor = true;
            this.btnclear.Click += new System.EventHandler(this.btnclear_Click);
            // 
            // btnopen
            // 
            this.btnopen.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnopen.Image = global::Talranor.Properties.Resources.Open;
            this.btnopen.Location = new System.Drawing.Point(10, 11);
            this.btnopen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnopen.Name = "btnopen";
            this.btnopen.Size = new System.Drawing.Size(33, 29);
            this.btnopen.TabIndex = 1251;
            this.btnopen.Tag = "";
            this.btnopen.UseVisualStyleBackColor = true;
            this.btnopen.Click += new System.EventHandler(this.btnopen_Click);
            // 
            // radioClip
            // 
            this.radioClip.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioClip.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioClip.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioClip.Location = new System.Drawing.Point(313, 12);
            this.radioClip.Name = "radioClip";
            this.radioClip.Size = new System.Drawing.Size(28, 27);
            this.radioClip.TabIndex = 1269;
            this.radioClip.Tag = "";
            this.radioClip.Text = "○";
            this.radioClip.UseVisualStyleBackColor = true;
            this.radioClip.CheckedChanged += new System.EventHandler(this.radioClip_CheckedChanged);
            // 
            // btnundoright
            // 
            this.btnundoright.BackColor = System.Drawing.Color.Black;
            this.btnundoright.Enabled = false;
            this.btnundoright.Location = new System.Drawing.Point(683, 11);
            this.btnundoright.Name = "btnundoright";
            this.btnundoright.Size = new System.Drawing.Size(33, 29);
            this.btnundoright.TabIndex = 1270;
            this.btnundoright.UseVisualStyleBackColor = false;
            this.btnundoright.Click += new System.EventHandler(this.radio_Click);
            // 
            // comboboxImageType
            // 
            this.comboboxImageType.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboboxImageType.FormattingEnabled = true;
            this.comboboxImageType.Items.AddRange(new object[] {
            "常规",
            "颜色范围",
            "颜色库"});
            this.comboboxImageType.Location = new System.Drawing.Point(552, 15);
            this.comboboxImageType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboboxImageType.Name = "comboboxImageType";
            this.comboboxImageType.Size = new System.Drawing.Size(95, 23);
            this.comboboxImageType.TabIndex = 1273;
            this.comboboxImageType.SelectedIndexChanged += new System.EventHandler(this.comboboxImageType_SelectedIndexChanged);
            // 
            // lbratio
            // 
            this.lbratio.AutoSize = true;
            this.lbratio.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbratio.ForeColor = System.Drawing.Color.Black;
            this.lbratio.Location = new System.Drawing.Point(510, 19);
            this.lbratio.Name = "lbratio";
            this.lbratio.Size = new System.Drawing.Size(37, 15);
            this.lbratio.TabIndex = 1274;
            this.lbratio.Text = "模式";
            this.lbratio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOpenPath
            // 
            this.btnOpenPath.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpenPath.Location = new System.Drawing.Point(519, 51);
            this.btnOpenPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOpenPath.Name = "btnOpenPath";
            this.btnOpenPath.Size = new System.Drawing.Size(24, 29);
            this.btnOpenPath.TabIndex = 1279;
            this.btnOpenPath.Text = "…";
            this.btnOpenPath.UseVisualStyleBackColor = true;
            this.btnOpenPath.Click += new System.EventHandler(this.btnOpenPath_Click);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxFileName.Location = new System.Drawing.Point(357, 53);
            this.textBoxFileName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(160, 25);
            this.textBoxFileName.TabIndex = 1278;
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Image = global::Talranor.Properties.Resources.Open;
            this.btnSelectPath.Location = new System.Drawing.Point(271, 51);
            this.btnSelectPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(32, 29);
            this.btnSelectPath.TabIndex = 1277;
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxPath.Location = new System.Drawing.Point(92, 53);
            this.textBoxPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(177, 25);
            this.textBoxPath.TabIndex = 1276;
            this.textBoxPath.Text = "test_img";
            // 
            // labelImageFilePath
            // 
            this.labelImageFilePath.AutoSize = true;
            this.labelImageFilePath.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelImageFilePath.Location = new System.Drawing.Point(12, 58);
            this.labelImageFilePath.Name = "labelImageFilePath";
            this.labelImageFilePath.Size = new System.Drawing.Size(75, 15);
            this.labelImageFilePath.TabIndex = 1275;
            this.labelImageFilePath.Text = "保存路径:";
            // 
            // labelImageFileName
            // 
            this.labelImageFileName.AutoSize = true;
            this.labelImageFileName.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelImageFileName.Location = new System.Drawing.Point(308, 58);
            this.labelImageFileName.Name = "labelImageFileName";
            this.labelImageFileName.Size = new System.Drawing.Size(45, 15);
            this.labelImageFileName.TabIndex = 1280;
            this.labelImageFileName.Text = "文件名:";
            // 
            // btnRemoveSky
            // 
            this.btnRemoveSky.Location = new System.Drawing.Point(628, 45);
            this.btnRemoveSky.Name = "btnRemoveSky";
            this.btnRemoveSky.Size = new System.Drawing.Size(86, 42);
            this.btnRemoveSky.TabIndex = 1281;
            this.btnRemoveSky.Text = "去除背景";
            this.btnRemoveSky.UseVisualStyleBackColor = true;
            this.btnRemoveSky.Click += new System.EventHandler(this.btnRemoveSky_Click);
            // 
            // radioRect
            // 
            this.radioRect.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioRect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioRect.Image = global::Talranor.Properties.Resources.Back;
            this.radioRect.Location = new System.Drawing.Point(437, 12);
            this.radioRect.Name = "radioRect";
            this.radioRect.Size = new System.Drawing.Size(28, 27);
            this.radioRect.TabIndex = 1282;
            this.radioRect.UseVisualStyleBackColor = true;
            this.radioRect.CheckedChanged += new System.EventHandler(this.radioRect_CheckedChanged);
            // 
            // btnImgResize
            // 
            this.btnImgResize.Location = new System.Drawing.Point(831, 4);
            this.btnImgResize.Name = "btnImgResize";
            this.btnImgResize.Size = new System.Drawing.Size(86, 42);
            this.btnImgResize.TabIndex = 1284;
            this.btnImgResize.Text = "图像尺寸";
            this.btnImgResize.UseVisualStyleBackColor = true;
            this.btnImgResize.Click += new System.EventHandler(this.btnImgResize_Click);
            // 
            // btnSetPicSize
            // 
            this.btnSetPicSize.Location = new System.Drawing.Point(923, 4);
            this.btnSetPicSize.Name = "btnSetPicSize";
            this.btnSetPicSize.Size = new System.Drawing.Size(86, 42);
            this.btnSetPicSize.TabIndex = 1285;
            this.btnSetPicSize.Text = "画布尺寸";
            this.btnSetPicSize.UseVisualStyleBackColor = true;
            this.btnSetPicSize.Visible = false;
            this.btnSetPicSize.Click += new System.EventHandler(this.btnSetPicSize_Click);
            // 
            // radioClear
            // 
            this.radioClear.BackColor = System.Drawing.Color.White;
            this.radioClear.Location = new System.Drawing.Point(468, 11);
            this.radioClear.Name = "radioClear";
            this.radioClear.Size = new System.Drawing.Size(33, 29);
            this.radioClear.TabIndex = 1286;
            this.radioClear.UseVisualStyleBackColor = false;
            this.radioClear.Click += new System.EventHandler(this.radio_Click);
            // 
            // panelDownMove
            // 
            this.panelDownMove.BackColor = System.Drawing.Color.White;
            this.panelDownMove.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDownMove.Location = new System.Drawing.Point(1029, 17);
            this.panelDownMove.Name = "panelDownMove";
            this.panelDownMove.Size = new System.Drawing.Size(10, 27);
            this.panelDownMove.TabIndex = 1285;
            this.panelDownMove.Visible = false;
            // 
            // panelLeftMove
            // 
            this.panelLeftMove.BackColor = System.Drawing.Color.White;
            this.panelLeftMove.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLeftMove.Location = new System.Drawing.Point(1019, 4);
            this.panelLeftMove.Name = "panelLeftMove";
            this.panelLeftMove.Size = new System.Drawing.Size(36, 10);
            this.panelLeftMove.TabIndex = 1284;
            this.panelLeftMove.Visible = false;
            // 
            // btnImageOpen
            // 
            this.btnImageOpen.Enabled = false;
            this.btnImageOpen.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnImageOpen.Image = global::Talranor.Properties.Resources.New;
            this.btnImageOpen.Location = new System.Drawing.Point(76, 11);
            this.btnImageOpen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnImageOpen.Name = "btnImageOpen";
            this.btnImageOpen.Size = new System.Drawing.Size(33, 29);
            this.btnImageOpen.TabIndex = 1287;
            this.btnImageOpen.Tag = "";
            this.btnImageOpen.UseVisualStyleBackColor = true;
            this.btnImageOpen.Click += new System.EventHandler(this.btnImageOpen_Click);
            // 
            // panellefttube
            // 
            this.panellefttube.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panellefttube.Location = new System.Drawing.Point(1, 120);
            this.panellefttube.Name = "panellefttube";
            this.panellefttube.Size = new System.Drawing.Size(38, 574);
            this.panellefttube.TabIndex = 1289;
            // 
            // panelDowntube
            // 
            this.panelDowntube.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDowntube.Location = new System.Drawing.Point(37, 90);
            this.panelDowntube.Name = "panelDowntube";
            this.panelDowntube.Size = new System.Drawing.Size(1042, 30);
            this.panelDowntube.TabIndex = 1288;
            // 
            // btnAbout
            // 
            this.btnAbout.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAbout.Location = new System.Drawing.Point(1057, 1);
            this.btnAbout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(24, 29);
            this.btnAbout.TabIndex = 1290;
            this.btnAbout.Text = "📝";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnsave
            // 
            this.btnsave.Enabled = false;
            this.btnsave.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnsave.Image = global::Talranor.Properties.Resources.Save;
            this.btnsave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnsave.Location = new System.Drawing.Point(548, 49);
            this.btnsave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnsave.Name = "btnsave";
            this.btnsave.Size = new System.Drawing.Size(69, 33);
            this.btnsave.TabIndex = 1291;
            this.btnsave.Tag = "";
            this.btnsave.Text = "另存";
            this.btnsave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnsave.UseVisualStyleBackColor = true;
            this.btnsave.Click += new System.EventHandler(this.btnsave_Click);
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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
            this.dataGridView1.Location = new System.Drawing.Point(928, 123);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dataGridView1.myColHeaderTreeView = null;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.OldRow = -1;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 32;
            this.dataGridView1.RowTemplate.Height = 18;
            this.dataGridView1.Size = new System.Drawing.Size(151, 562);
            this.dataGridView1.StopFoot = false;
            this.dataGridView1.TabIndex = 1189;
            this.dataGridView1.Visible = false;
            // 
            // panelDraw
            // 
            this.panelDraw.AccessibleDescription = "P";
            this.panelDraw.AccessibleName = "P";
            this.panelDraw.BackColor = System.Drawing.Color.White;
            this.panelDraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDraw.Controls.Add(this.pictureBoxImg);
            this.panelDraw.Controls.Add(this.picSign);
            this.panelDraw.Controls.Add(this.pictureBoxClip);
            this.panelDraw.Location = new System.Drawing.Point(39, 120);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(1037, 572);
            this.panelDraw.TabIndex = 1264;
            this.panelDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDraw_Paint);
            this.panelDraw.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseClick);
            this.panelDraw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelDraw_Down);
            this.panelDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseMove);
            this.panelDraw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelDraw_Up);
            // 
            // pictureBoxImg
            // 
            this.pictureBoxImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxImg.Location = new System.Drawing.Point(711, 137);
            this.pictureBoxImg.Name = "pictureBoxImg";
            this.pictureBoxImg.Size = new System.Drawing.Size(167, 167);
            this.pictureBoxImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxImg.TabIndex = 1285;
            this.pictureBoxImg.TabStop = false;
            this.pictureBoxImg.Visible = false;
            this.pictureBoxImg.DoubleClick += new System.EventHandler(this.button18_Click);
            this.pictureBoxImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picImg_MouseDown);
            this.pictureBoxImg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picImg_MouseMove);
            this.pictureBoxImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picImg_MouseUp);
            // 
            // picSign
            // 
            this.picSign.BackColor = System.Drawing.Color.White;
            this.picSign.Location = new System.Drawing.Point(176, 110);
            this.picSign.Name = "picSign";
            this.picSign.Size = new System.Drawing.Size(10, 10);
            this.picSign.TabIndex = 1263;
            this.picSign.Visible = false;
            this.picSign.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picSign_MouseClick);
            // 
            // pictureBoxClip
            // 
            this.pictureBoxClip.BackColor = System.Drawing.Color.White;
            this.pictureBoxClip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxClip.Location = new System.Drawing.Point(52, 87);
            this.pictureBoxClip.Name = "pictureBoxClip";
            this.pictureBoxClip.Size = new System.Drawing.Size(101, 63);
            this.pictureBoxClip.TabIndex = 1283;
            this.pictureBoxClip.Visible = false;
            this.pictureBoxClip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseMove_toLeftDown);
            this.pictureBoxClip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyPanel_MouseMove_toLeftDown);
            this.pictureBoxClip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelDraw_MouseUp_toLeftDown);
            // 
            // MatForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1082, 693);
            this.Controls.Add(this.btnsave);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.panellefttube);
            this.Controls.Add(this.panelDowntube);
            this.Controls.Add(this.btnImageOpen);
            this.Controls.Add(this.panelDownMove);
            this.Controls.Add(this.panelLeftMove);
            this.Controls.Add(this.radioClear);
            this.Controls.Add(this.btnSetPicSize);
            this.Controls.Add(this.btnImgResize);
            this.Controls.Add(this.radioRect);
            this.Controls.Add(this.btnRemoveSky);
            this.Controls.Add(this.labelImageFileName);
            this.Controls.Add(this.btnOpenPath);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.btnSelectPath);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.labelImageFilePath);
            this.Controls.Add(this.lbratio);
            this.Controls.Add(this.comboboxImageType);
            this.Controls.Add(this.btnImportAndExport);
            this.Controls.Add(this.btnclip);
            this.Controls.Add(this.btnundoright);
            this.Controls.Add(this.radioClip);
            this.Controls.Add(this.btnBigImage);
            this.Controls.Add(this.btnSmallImage);
            this.Controls.Add(this.radioPan);
            this.Controls.Add(this.radioCulling);
            this.Controls.Add(this.radiodo);
            this.Controls.Add(this.radioPencil);
            this.Controls.Add(this.btndel);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.btnRedoLastOper);
            this.Controls.Add(this.butsave);
            this.Controls.Add(this.btnclear);
            this.Controls.Add(this.btnopen);
            this.Controls.Add(this.labelProcessing);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panelDraw);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Camdraw";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "雄领简绘_v15.1.0";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MatForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.MatForm_Load);
            this.SizeChanged += new System.EventHandler(this.MatForm_SizeChanged);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panelDraw.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region 控件定义
        private Button btnImportAndExport;
        private Label labelProcessing;
        private Button btndel;
        private Button btnclip;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItemOrderBy;
        private ToolStripMenuItem toolStripMenItemUpdate;
        private Button btnBigImage;
        private Button btnSmallImage;
        private CheckBox radioPan;
        private CheckBox radioCulling;
        private CheckBox radiodo;
        private CheckBox radioPencil;
        private Button btnUndo;
        private Button btnRedoLastOper;
        private Button butsave;
        private Button btnclear;
        private Button btnopen;
        private CheckBox radioClip;
        private Button btnundoright;
        private ComboBox comboboxImageType;
        private Label lbratio;
        private Button btnOpenPath;
        private TextBox textBoxFileName;
        private Button btnSelectPath;
        private TextBox textBoxPath;
        private Label labelImageFilePath;
        private Label labelImageFileName;
        private Button btnRemoveSky;
        private CheckBox radioRect;
        private Button btnImgResize;
        private Button btnSetPicSize;
        private Button radioClear;
        private Panel panelDownMove;
        private Panel panelLeftMove;
        private Button btnImageOpen;
        private Panel panellefttube;
        private Panel panelDowntube;
        private Button btnAbout;
        private Button btnsave;
        private global::DDataGrid dataGridView1;
        private MyPanel panelDraw;
        private PictureBox pictureBoxImg;
        private Panel picSign;
        private Panel pictureBoxClip;
        #endregion
    }
}
