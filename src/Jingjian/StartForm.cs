/*
 * A splash window with no control box. ShowScreen creates a fresh StartForm, stores it in the
 * static Instance so other code can reach it, and shows it without blocking. A double-click closes
 * it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Talranor.UI
{
    public class StartForm : Form
    {
        private static StartForm instance;
        private System.ComponentModel.IContainer components = null;

        public StartForm()
        {
            InitializeComponent();
        }

        public static StartForm Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        private void StartForm_Load(object sender, EventArgs e)
        {
            Graphics c = this.CreateGraphics();
            // Centres the caption by adding spaces in front of it. The margin is half the unused
            // width, divided by the measured width of string g: with Width 415, a caption 115 wide
            // and g 5 wide, the margin is 150 and 30 spaces are added.
            double margin = (this.Width - c.MeasureString(this.Text.Trim(), this.Font).Width) / 2;
            string g = ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444555762);
            double h = c.MeasureString(g, this.Font).Width;
            int m = Convert.ToInt32((margin) / h);
            this.Text = "".PadRight(m, ' ') + this.Text.Trim();
        }

        public static void ShowScreen()
        {
            instance = new StartForm();
            instance.Show();
        }
        private void StartForm_DoubleClick(object sender, EventArgs e)
        { this.Close(); }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StartForm));
            this.SuspendLayout();
            // 
            // StartForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.BackgroundImage = (Image)resources.GetObject(ResourceStrings.StringLookup.GetString(1888676943 ^ 1888639005));
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(399, 286);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.StringLookup.GetString(-143862685 ^ -143892253);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.StringLookup.GetString(-1645210846 << 1 ^ 1004573394);
            this.TopMost = true;
            this.Load += new EventHandler(this.StartForm_Load);
            this.DoubleClick += new EventHandler(this.StartForm_DoubleClick);
            this.ResumeLayout(false);
        }
    }
}
