/*
 * A prompt with two labelled text boxes, read back through Message1_ and Message2_ after the form
 * closes. OK closes the form only when the first box is non-empty; the second box is not checked
 * and may be left blank. Cancel empties both boxes before closing, so callers can treat an empty
 * Message1_ as a cancel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Talranor.UI
{
    public class InputBox2 : Form
    {
        private TextBox txtMessage1;
        private Label lblMessage1;
        private Button btnCancel;
        private Button btnOk;
        private TextBox txtMessage2;
        private Label lblMessage2;
        private System.ComponentModel.IContainer components = null;

        public InputBox2()

        {
            InitializeComponent();
        }

        /// <summary>
        /// Both getters trim surrounding spaces, while the setters store values as given.
        /// </summary>
        public string Message1_
        {
            get
            {
                return txtMessage1.Text.ToString().Trim();
            }
            set
            {
                txtMessage1.Text = value.ToString();
            }
        }

        public string Message2_
        {
            get
            {
                return txtMessage2.Text.ToString().Trim();
            }
            set
            {
                txtMessage2.Text = value.ToString();
            }
        }

        public string MesName1
        {
            get
            {
                return lblMessage1.Text.ToString();
            }
            set
            {
                lblMessage1.Text = value.ToString();
            }
        }

        public string MesName2
        {
            get
            {
                return lblMessage2.Text.ToString();
            }
            set
            {
                lblMessage2.Text = value.ToString();
            }
        }


        /// <summary>
        /// Each label is shifted on its own: a label over four characters moves 7 pixels left, so
        /// lblMessage1 goes from 32 to 25 and lblMessage2 likewise.
        /// </summary>
        private void InputBox2_Load(object sender, EventArgs e)
        {
            if (lblMessage1.Text.Trim().Length > 4)
            {
                lblMessage1.Left = lblMessage1.Left - 7;
            }

            if (lblMessage2.Text.Trim().Length > 4)
            {
                lblMessage2.Left = lblMessage2.Left - 7;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            txtMessage1.Text = "";
            txtMessage2.Text = "";
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtMessage1.Text.ToString() == "")
            {
                return;
            }
            else
                this.Close();
        }

        /// <summary>
        /// Only the first box reacts to Enter, by focusing OK; Enter in the second box does nothing
        /// here.
        /// </summary>
        private void txtMessage1_KeyPress(object sender, KeyPressEventArgs e)
        {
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
        /// The tab order runs first box (0), OK (1), Cancel (2), then second box (30), because
        /// labels take no focus.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InputBox2));
            this.txtMessage1 = new TextBox();
            this.lblMessage1 = new Label();
            this.txtMessage2 = new TextBox();
            this.lblMessage2 = new Label();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // txtMessage1
            // 
            this.txtMessage1.Location = new Point(99, 37);
            this.txtMessage1.Margin = new Padding(4);
            this.txtMessage1.Name = ResourceStrings.StringLookup.GetString(-286603341 ^ -286595323);
            this.txtMessage1.Size = new Size(207, 25);
            this.txtMessage1.TabIndex = 0;
            this.txtMessage1.KeyPress += new KeyPressEventHandler(this.txtMessage1_KeyPress);
            // 
            // lblMessage1
            // 
            this.lblMessage1.AutoSize = true;
            this.lblMessage1.Location = new Point(32, 43);
            this.lblMessage1.Margin = new Padding(4, 0, 4, 0);
            this.lblMessage1.Name = ResourceStrings.StringLookup.GetString(-660824440 ^ -660829670);
            this.lblMessage1.Size = new Size(37, 15);
            this.lblMessage1.TabIndex = 29;
            this.lblMessage1.Text = ResourceStrings.StringLookup.GetString(~650945206 ^ -650936957);
            // 
            // txtMessage2
            // 
            this.txtMessage2.Location = new Point(99, 92);
            this.txtMessage2.Margin = new Padding(4);
            this.txtMessage2.Name = ResourceStrings.StringLookup.GetString(1184638376 ^ 1184630138);
            this.txtMessage2.Size = new Size(207, 25);
            this.txtMessage2.TabIndex = 30;
            // 
            // lblMessage2
            // 
            this.lblMessage2.AutoSize = true;
            this.lblMessage2.Location = new Point(32, 98);
            this.lblMessage2.Margin = new Padding(4, 0, 4, 0);
            this.lblMessage2.Name = ResourceStrings.StringLookup.GetString(-1897745286 ^ -1897750526);
            this.lblMessage2.Size = new Size(37, 15);
            this.lblMessage2.TabIndex = 31;
            this.lblMessage2.Text = ResourceStrings.StringLookup.GetString(-1645210846 << 1 ^ 1004537486);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = Talranor.Properties.Resources.Exit;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(176, 168);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028509254);
            this.btnCancel.Size = new Size(92, 40);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = ResourceStrings.StringLookup.GetString(1833002233 ^ 1833006895);
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseCompatibleTextRendering = true;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Image = Talranor.Properties.Resources.Ok;
            this.btnOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOk.Location = new Point(79, 168);
            this.btnOk.Margin = new Padding(4);
            this.btnOk.Name = ResourceStrings.StringLookup.GetString(948348110 ^ 948352808);
            this.btnOk.Size = new Size(92, 40);
            this.btnOk.TabIndex = 1;
            this.btnOk.Tag = "";
            this.btnOk.Text = ResourceStrings.StringLookup.GetString(-255210411 ^ -255205467);
            this.btnOk.TextAlign = ContentAlignment.MiddleRight;
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // InputBox2
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(351, 233);
            this.Controls.Add(this.txtMessage2);
            this.Controls.Add(this.lblMessage2);
            this.Controls.Add(this.txtMessage1);
            this.Controls.Add(this.lblMessage1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = (Icon)resources.GetObject(ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329662421));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.StringLookup.GetString(1232114486 ^ 1232086800);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.StringLookup.GetString(1381588040 ^ 1381596520);
            this.TopMost = true;
            this.Load += new EventHandler(this.InputBox2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
