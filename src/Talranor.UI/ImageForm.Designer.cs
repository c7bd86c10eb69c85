namespace Talranor.UI
{
    partial class ImageForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageForm));
            this.btnDelRow = new System.Windows.Forms.Button();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.cmb旋转 = new System.Windows.Forms.ComboBox();
            this.numThumbMultiple = new System.Windows.Forms.NumericUpDown();
            this.cmbThumb = new System.Windows.Forms.ComboBox();
            this.txt目标目录 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmb目标格式 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnTransform = new System.Windows.Forms.Button();
            this.btnSelectImage = new System.Windows.Forms.Button();
            this.numThumbHeigth = new System.Windows.Forms.NumericUpDown();
            this.numThumbWidth = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.lbl提示 = new System.Windows.Forms.Label();
            this.buttonImage1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThumbMultiple)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThumbHeigth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThumbWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDelRow
            // 
            this.btnDelRow.Location = new System.Drawing.Point(556, 18);
            this.btnDelRow.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnDelRow.Name = "btnDelRow";
            this.btnDelRow.Size = new System.Drawing.Size(64, 36);
            this.btnDelRow.TabIndex = 1213;
            this.btnDelRow.Text = "删除";
            this.btnDelRow.UseVisualStyleBackColor = true;
            this.btnDelRow.Click += new System.EventHandler(this.btnDelRow_Click);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToResizeColumns = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.ColumnHeadersHeight = 26;
            this.dgv.GridColor = System.Drawing.Color.White;
            this.dgv.Location = new System.Drawing.Point(4, 68);
            this.dgv.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersWidth = 28;
            this.dgv.Size = new System.Drawing.Size(682, 433);
            this.dgv.TabIndex = 1212;
            // 
            // cmb旋转
            // 
            this.cmb旋转.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmb旋转.FormattingEnabled = true;
            this.cmb旋转.Items.AddRange(new object[] {
            "不旋转",
            "旋转180°",
            "旋转90°",
            "旋转270°"});
            this.cmb旋转.Location = new System.Drawing.Point(63, 39);
            this.cmb旋转.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmb旋转.Name = "cmb旋转";
            this.cmb旋转.Size = new System.Drawing.Size(108, 21);
            this.cmb旋转.TabIndex = 1210;
            // 
            // numThumbMultiple
            // 
            this.numThumbMultiple.DecimalPlaces = 2;
            this.numThumbMultiple.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numThumbMultiple.Location = new System.Drawing.Point(323, 39);
            this.numThumbMultiple.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.numThumbMultiple.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThumbMultiple.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numThumbMultiple.Name = "numThumbMultiple";
            this.numThumbMultiple.Size = new System.Drawing.Size(46, 21);
            this.numThumbMultiple.TabIndex = 1207;
            this.numThumbMultiple.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numThumbMultiple.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThumbMultiple.Visible = false;
            // 
            // cmbThumb
            // 
            this.cmbThumb.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbThumb.FormattingEnabled = true;
            this.cmbThumb.Items.AddRange(new object[] {
            "原始尺寸",
            "按比例缩放",
            "指定宽高"});
            this.cmbThumb.Location = new System.Drawing.Point(211, 39);
            this.cmbThumb.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmbThumb.Name = "cmbThumb";
            this.cmbThumb.Size = new System.Drawing.Size(112, 21);
            this.cmbThumb.TabIndex = 1205;
            this.cmbThumb.SelectedIndexChanged += new System.EventHandler(this.cmb压缩方式_SelectedIndexChanged);
            // 
            // txt目标目录
            // 
            this.txt目标目录.Location = new System.Drawing.Point(63, 11);
            this.txt目标目录.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txt目标目录.Name = "txt目标目录";
            this.txt目标目录.Size = new System.Drawing.Size(222, 21);
            this.txt目标目录.TabIndex = 1201;
            this.txt目标目录.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 1202;
            this.label1.Text = "目标目录:";
            // 
            // cmb目标格式
            // 
            this.cmb目标格式.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmb目标格式.FormattingEnabled = true;
            this.cmb目标格式.Items.AddRange(new object[] {
            "jpg",
            "jpeg",
            "bmp",
            "png",
            "gif",
            "tiff",
            "wmf",
            "ico"});
            this.cmb目标格式.Location = new System.Drawing.Point(368, 13);
            this.cmb目标格式.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmb目标格式.Name = "cmb目标格式";
            this.cmb目标格式.Size = new System.Drawing.Size(50, 21);
            this.cmb目标格式.TabIndex = 1198;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 43);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 1211;
            this.label2.Text = "旋转角度:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(174, 43);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 1206;
            this.label3.Text = "缩放:";
            // 
            // btnClear
            // 
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(622, 18);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(64, 36);
            this.btnClear.TabIndex = 1204;
            this.btnClear.Text = "清空";
            this.btnClear.UseCompatibleTextRendering = true;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnTransform
            // 
            this.btnTransform.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTransform.Location = new System.Drawing.Point(426, 18);
            this.btnTransform.Name = "btnTransform";
            this.btnTransform.Size = new System.Drawing.Size(64, 36);
            this.btnTransform.TabIndex = 1200;
            this.btnTransform.Tag = "";
            this.btnTransform.Text = "转换";
            this.btnTransform.UseCompatibleTextRendering = true;
            this.btnTransform.UseVisualStyleBackColor = true;
            this.btnTransform.Click += new System.EventHandler(this.btnTransform_Click);
            // 
            // btnSelectImage
            // 
            this.btnSelectImage.AllowDrop = true;
            this.btnSelectImage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectImage.Location = new System.Drawing.Point(491, 18);
            this.btnSelectImage.Name = "btnSelectImage";
            this.btnSelectImage.Size = new System.Drawing.Size(64, 36);
            this.btnSelectImage.TabIndex = 1197;
            this.btnSelectImage.Text = "添加";
            this.btnSelectImage.UseCompatibleTextRendering = true;
            this.btnSelectImage.UseVisualStyleBackColor = true;
            this.btnSelectImage.Click += new System.EventHandler(this.btnSelectImage_Click);
            // 
            // numThumbHeigth
            // 
            this.numThumbHeigth.Location = new System.Drawing.Point(370, 39);
            this.numThumbHeigth.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.numThumbHeigth.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numThumbHeigth.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numThumbHeigth.Name = "numThumbHeigth";
            this.numThumbHeigth.Size = new System.Drawing.Size(46, 21);
            this.numThumbHeigth.TabIndex = 1209;
            this.numThumbHeigth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numThumbHeigth.Value = new decimal(new int[] {
            480,
            0,
            0,
            0});
            this.numThumbHeigth.Visible = false;
            // 
            // numThumbWidth
            // 
            this.numThumbWidth.Location = new System.Drawing.Point(323, 39);
            this.numThumbWidth.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.numThumbWidth.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numThumbWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numThumbWidth.Name = "numThumbWidth";
            this.numThumbWidth.Size = new System.Drawing.Size(46, 21);
            this.numThumbWidth.TabIndex = 1208;
            this.numThumbWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numThumbWidth.Value = new decimal(new int[] {
            640,
            0,
            0,
            0});
            this.numThumbWidth.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(312, 17);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 1199;
            this.label4.Text = "目标格式:";
            // 
            // lbl提示
            // 
            this.lbl提示.BackColor = System.Drawing.Color.Black;
            this.lbl提示.ForeColor = System.Drawing.Color.Red;
            this.lbl提示.Location = new System.Drawing.Point(284, 274);
            this.lbl提示.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl提示.Name = "lbl提示";
            this.lbl提示.Size = new System.Drawing.Size(89, 22);
            this.lbl提示.TabIndex = 1214;
            this.lbl提示.Text = "正在转换...";
            this.lbl提示.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl提示.Visible = false;
            // 
            // buttonImage1
            // 
            this.buttonImage1.AllowDrop = true;
            this.buttonImage1.Image = global::Talranor.Properties.Resources.Open;
            this.buttonImage1.Location = new System.Drawing.Point(286, 10);
            this.buttonImage1.Name = "buttonImage1";
            this.buttonImage1.Size = new System.Drawing.Size(23, 23);
            this.buttonImage1.TabIndex = 1203;
            this.buttonImage1.UseCompatibleTextRendering = true;
            this.buttonImage1.UseVisualStyleBackColor = true;
            this.buttonImage1.Click += new System.EventHandler(this.buttonImage1_Click);
            // 
            // ImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 502);
            this.Controls.Add(this.lbl提示);
            this.Controls.Add(this.btnDelRow);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.cmb旋转);
            this.Controls.Add(this.numThumbMultiple);
            this.Controls.Add(this.cmbThumb);
            this.Controls.Add(this.buttonImage1);
            this.Controls.Add(this.txt目标目录);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmb目标格式);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnTransform);
            this.Controls.Add(this.btnSelectImage);
            this.Controls.Add(this.numThumbHeigth);
            this.Controls.Add(this.numThumbWidth);
            this.Controls.Add(this.label4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图像格式转换";
            this.Load += new System.EventHandler(this.ImageForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThumbMultiple)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThumbHeigth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThumbWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnDelRow;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.ComboBox cmb旋转;
        private System.Windows.Forms.NumericUpDown numThumbMultiple;
        private System.Windows.Forms.ComboBox cmbThumb;
        private System.Windows.Forms.Button buttonImage1;
        private System.Windows.Forms.TextBox txt目标目录;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmb目标格式;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnTransform;
        private System.Windows.Forms.Button btnSelectImage;
        private System.Windows.Forms.NumericUpDown numThumbHeigth;
        private System.Windows.Forms.NumericUpDown numThumbWidth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbl提示;
    }
}
