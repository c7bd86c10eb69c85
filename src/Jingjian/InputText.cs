/*
 * A resizable multiline text window. The caller fills Message_, shows the form and reads the
 * trimmed text back after it closes. OK closes the form only when the box is non-empty, and Cancel
 * clears the box first so the caller receives an empty string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Talranor.UI
{
    public class InputText : Form
    {
        private TextBox txtMessage;
        private Button btnCancel;
        private Button btnOk;
        private System.ComponentModel.IContainer components = null;

        public InputText()

        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter trims, so leading and trailing spaces and blank lines are dropped from the
        /// returned text.
        /// </summary>
        public string Message_
        {
            get
            {
                return txtMessage.Text.ToString().Trim();
            }
            set
            {
                txtMessage.Text = value.ToString();
            }
        }

        private void InputText_Load(object sender, EventArgs e)
        {

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            txtMessage.Text = "";
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtMessage.Text.ToString() == "")
            {
                return;
            }
            else
            {
                Message_ = txtMessage.Text;
                this.Close();
            }
        }

        private void InputText_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            new HelpForm().Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box is anchored on all four sides and grows with the window. Both buttons are
        /// anchored bottom-left and keep their distance from the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InputText));
            this.txtMessage = new TextBox();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.Font = new Font(ResourceStrings.StringLookup.GetString(1560120181 ^ 1560120207), 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.txtMessage.Location = new Point(5, 7);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104220234);
            this.txtMessage.ScrollBars = ScrollBars.Both;
            this.txtMessage.Size = new Size(569, 354);
            this.txtMessage.TabIndex = 30;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.Image = Talranor.Properties.Resources.Exit;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(284, 366);
            this.btnCancel.Name = ResourceStrings.StringLookup.GetString(-843589129 >> 4 ^ -52728229);
            this.btnCancel.Size = new Size(69, 32);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = ResourceStrings.StringLookup.GetString(781496420 ^ 781493170);
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseCompatibleTextRendering = true;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOk.Image = Talranor.Properties.Resources.Ok;
            this.btnOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOk.Location = new Point(212, 366);
            this.btnOk.Name = ResourceStrings.StringLookup.GetString(-1091400286 << 6 ^ -1130136730);
            this.btnOk.Size = new Size(69, 32);
            this.btnOk.TabIndex = 27;
            this.btnOk.Tag = "";
            this.btnOk.Text = ResourceStrings.StringLookup.GetString(~-202139236 ^ 202143123);
            this.btnOk.TextAlign = ContentAlignment.MiddleRight;
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // InputText
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(578, 402);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = (Icon)resources.GetObject(ResourceStrings.StringLookup.GetString(-1208871852 >> 6 ^ -18887407));
            this.Name = ResourceStrings.StringLookup.GetString(1376627474 >> 4 ^ 86011533);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.StringLookup.GetString(-1256194691 ^ -1256205913);
            this.Load += new EventHandler(this.InputText_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
