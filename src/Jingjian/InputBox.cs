/*
 * A small prompt with one label and one text box. The caller sets TitleName, MesName and
 * optionally Message_, shows the form, and reads Message_ after it closes. OK closes the form only
 * when the box holds text. Cancel empties the box before closing, so an empty Message_ afterwards
 * means the user cancelled.
 */
using System;
using Prism.Ioc;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Talranor.UI
{
    public class InputBox : Form
    {
        private TextBox txtMessage;
        private Label lblMessage;
        private Button btnCancel;
        private Button btnOk;
        private System.ComponentModel.IContainer components = null;

        public InputBox()

        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the text trimmed, so "  42 " reads back as "42"; the setter stores the value
        /// untrimmed.
        /// </summary>
        public string Message_
        {
            get
            {
                return txtMessage.Text.Trim();
            }
            set
            {
                txtMessage.Text = value;
            }
        }

        public string MesName
        {
            get
            {
                return lblMessage.Text.ToString();
            }
            set
            {
                lblMessage.Text = value.ToString();
            }
        }

        public string TitleName
        {
            get
            {
                return this.Text.ToString();
            }
            set
            {
                this.Text = value.ToString();
            }
        }

        private void InputBox_Load(object sender, EventArgs e)
        {
            // A label longer than four characters moves 7 pixels left to make room: for "Amount"
            // Left goes from 23 to 16, while "Name" stays at 23.
            if (lblMessage.Text.Trim().Length > 4)
            {
                lblMessage.Left = lblMessage.Left - 7;
            }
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
                this.Close();
        }

        private void txtMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) only moves focus to OK; a second Enter then presses that
            // button.
            if (e.KeyChar == 13)
            {
                btnOk.Focus();
            }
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
        /// The tab order is text box (0), then OK (1), then Cancel (2), and the form stays on top,
        /// centred on screen.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InputBox));
            this.txtMessage = new TextBox();
            this.lblMessage = new Label();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new Point(74, 48);
            this.txtMessage.Name = ResourceStrings.StringLookup.GetString(-1631185164 ^ -1631177150);
            this.txtMessage.Size = new Size(172, 21);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.KeyPress += new KeyPressEventHandler(this.txtMessage_KeyPress);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(23, 52);
            this.lblMessage.Name = ResourceStrings.StringLookup.GetString(1130661606 ^ 1130664564);
            this.lblMessage.Size = new Size(29, 12);
            this.lblMessage.TabIndex = 29;
            this.lblMessage.Text = ResourceStrings.StringLookup.GetString(-2020528797 ^ -2020536919);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = Talranor.Properties.Resources.Exit;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(146, 135);
            this.btnCancel.Name = ResourceStrings.StringLookup.GetString(1833002233 ^ 1833006909);
            this.btnCancel.Size = new Size(69, 32);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = ResourceStrings.StringLookup.GetString(-659009556 ^ -659006406);
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseCompatibleTextRendering = true;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Image = Talranor.Properties.Resources.Ok;
            this.btnOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOk.Location = new Point(73, 135);
            this.btnOk.Name = ResourceStrings.StringLookup.GetString(-869891733 ^ -869887347);
            this.btnOk.Size = new Size(69, 32);
            this.btnOk.TabIndex = 1;
            this.btnOk.Tag = "";
            this.btnOk.Text = ResourceStrings.StringLookup.GetString(~181498274 ^ -181494355);
            this.btnOk.TextAlign = ContentAlignment.MiddleRight;
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // InputBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(278, 204);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = (Icon)resources.GetObject(ResourceStrings.StringLookup.GetString(1888676943 ^ 1888676111));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.StringLookup.GetString(1428984116 << 4 ^ 1388947282);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.StringLookup.GetString(1996421492 ^ 1996377446);
            this.TopMost = true;
            this.Load += new EventHandler(this.InputBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
