/*
 * Shows a dialog that collects multi-line text, an output mode and, for one mode, a per-line
 * count. The caller sets Effect_, Index_ and Rate_ before showing the form. On load, Effect
 * decides which extra controls appear and which options the combo box lists, then Index and Rate
 * are preselected. OK writes the text, the chosen option's text, its index and the spinner value
 * back into the properties and closes; Exit blanks the text first, so Message_ then reads as
 * empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talranor.UI
{
    public class InputAss : System.Windows.Forms.Form
    {
        private TextBox TP_Input;
        private Button BtD_Exit;
        private Button BtE_Ok;
        private ComboBox CbE_00;
        private Label ChE_00;
        private NumericUpDown IuE_00;
        private Label LbE_00;

        /// <summary>
        /// Holds a mode key such as "TEXT-IN" before the form is shown, and the selected option's
        /// display text after OK.
        /// </summary>
        private string Effect = "";
        private int Index = 0;
        private int Rate = 0;

        private IContainer components = null;

        public InputAss()
        {
            InitializeComponent();
        }

        public string Message_
        {
            get { return TP_Input.Text.ToString().Trim(); }

            set { TP_Input.Text = value; }
        }

        public string Effect_
        {
            get { return Effect; }

            set { Effect = value; }
        }

        public int Index_
        {
            get { return Index; }

            set { Index = value; }
        }

        public int Rate_
        {
            get { return Rate; }

            set { Rate = value; }
        }

        private void InputText_Load(object sender, EventArgs e)
        {
            ChE_00.Visible = false;
            CbE_00.Visible = false;

            LbE_00.Visible = false;
            IuE_00.Visible = false;

            // Cleared so that the list holds only the options for the current Effect.
            CbE_00.Items.Clear();

            if (Effect == "TEXT-IN")
            {
                ChE_00.Visible = true;
                CbE_00.Visible = true;

                LbE_00.Visible = true;
                IuE_00.Visible = true;

                CbE_00.Items.Add("用音频形式输出字幕");
                CbE_00.Items.Add("用字幕形式输出字幕");
                CbE_00.Items.Add("仅保存至字幕文件(text_in.ass)");
                CbE_00.Items.Add("仅保存至同目录音视频文件");


                // Index must be -1 or 0 to 3 here, or SelectedIndex throws.
                CbE_00.SelectedIndex = Index;

                // Rate must lie between the spinner's minimum of 10 and its default maximum of
                // 100, or assigning Value throws.
                IuE_00.Value = Rate;
            }

            if (Effect == "TEXT-OUT" || Effect == "TEXT-NEW")
            {
                ChE_00.Visible = true;
                CbE_00.Visible = true;

                CbE_00.Items.Add("用简体文本输出");
                CbE_00.Items.Add("用音频朗读文本");

                // TEXT-NEW lists 2 options and TEXT-OUT lists 11, so a valid Index is 0 to 1 or 0
                // to 10.
                if (Effect == "TEXT-OUT")
                {
                    CbE_00.Items.Add("用字幕垂直滚动显示文本");
                    CbE_00.Items.Add("用字幕下方滚动显示文本");
                    CbE_00.Items.Add("用字幕上方滚动显示文本");
                    CbE_00.Items.Add("用字幕下方上滑显示文本");
                    CbE_00.Items.Add("用字幕上方下滑显示文本");
                    CbE_00.Items.Add("用字幕下方下滑显示文本");
                    CbE_00.Items.Add("用字幕上方上滑显示文本");
                    CbE_00.Items.Add("仅保存至字幕文件(text_in.ass)");
                    CbE_00.Items.Add("仅保存至同目录音视频文件");
                }

                CbE_00.SelectedIndex = Index;
            }
        }

        private void BtD_Exit_Click(object sender, EventArgs e)
        {
            TP_Input.Text = "";

            Close();
        }

        private void BtE_Ok_Click(object sender, EventArgs e)
        {
            // With empty text, OK does nothing and the dialog stays open.
            if (TP_Input.Text.ToString() == "")
            {
            }
            else
            {
                Message_ = TP_Input.Text;
                Effect = CbE_00.Text;
                Index = CbE_00.SelectedIndex;

                // The spinner is read even when it is hidden, so modes other than TEXT-IN get its
                // designer value of 30.
                Rate = (int)IuE_00.Value;

                Close();
            }
        }

        private void InputAss_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            HelpForm helpForm = new HelpForm();

            // Opened modelessly, so it does not block this dialog.
            helpForm.Show();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputAss));
            TP_Input = new TextBox();
            BtD_Exit = new Button();
            BtE_Ok = new Button();
            CbE_00 = new ComboBox();
            ChE_00 = new Label();
            IuE_00 = new NumericUpDown();
            LbE_00 = new Label();
            ((System.ComponentModel.ISupportInitialize)IuE_00).BeginInit();
            this.SuspendLayout();
            //
            // TP_Input
            //
            TP_Input.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            TP_Input.Font = new Font("微软雅黑", 11.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TP_Input.Location = new System.Drawing.Point(2, 6);
            TP_Input.Multiline = true;
            TP_Input.Name = "TP_Input";
            TP_Input.ScrollBars = ScrollBars.Both;
            TP_Input.Size = new System.Drawing.Size(495, 431);
            TP_Input.TabIndex = 30;
            //
            // BtD_Exit
            //
            BtD_Exit.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            BtD_Exit.Image = Talranor.Properties.Resources.Exit;
            BtD_Exit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtD_Exit.Location = new System.Drawing.Point(508, 109);
            BtD_Exit.Name = "BtD_Exit";
            BtD_Exit.Size = new System.Drawing.Size(71, 38);
            BtD_Exit.TabIndex = 28;
            BtD_Exit.Text = "退出";
            BtD_Exit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtD_Exit.UseCompatibleTextRendering = true;
            BtD_Exit.UseVisualStyleBackColor = true;
            BtD_Exit.Click += BtD_Exit_Click;
            //
            // BtE_Ok
            //
            BtE_Ok.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            BtE_Ok.Image = Talranor.Properties.Resources.Ok;
            BtE_Ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtE_Ok.Location = new System.Drawing.Point(508, 57);
            BtE_Ok.Name = "BtE_Ok";
            BtE_Ok.Size = new System.Drawing.Size(71, 38);
            BtE_Ok.TabIndex = 27;
            BtE_Ok.Tag = "";
            BtE_Ok.Text = "确定";
            BtE_Ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtE_Ok.UseCompatibleTextRendering = true;
            BtE_Ok.UseVisualStyleBackColor = true;
            BtE_Ok.Click += new System.EventHandler(BtE_Ok_Click);
            //
            // CbE_00
            //
            CbE_00.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            CbE_00.Font = new Font("微软雅黑", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            CbE_00.FormattingEnabled = true;
            CbE_00.Location = new System.Drawing.Point(508, 214);
            CbE_00.Margin = new Padding(2);
            CbE_00.Name = "CbE_00";
            CbE_00.Size = new System.Drawing.Size(86, 20);
            CbE_00.TabIndex = 1251;
            CbE_00.Visible = false;
            //
            // ChE_00
            //
            ChE_00.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            ChE_00.AutoSize = true;
            ChE_00.Font = new Font("微软雅黑", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            ChE_00.Location = new System.Drawing.Point(506, 199);
            ChE_00.Margin = new Padding(2, 0, 2, 0);
            ChE_00.Name = "ChE_00";
            ChE_00.Size = new System.Drawing.Size(35, 12);
            ChE_00.TabIndex = 1248;
            ChE_00.Text = "方式";
            ChE_00.Visible = false;
            //
            // IuE_00
            //
            IuE_00.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            IuE_00.Location = new System.Drawing.Point(508, 258);
            IuE_00.Margin = new Padding(2);
            IuE_00.Minimum = 10;
            IuE_00.Name = "IuE_00";
            IuE_00.Size = new System.Drawing.Size(70, 21);
            IuE_00.TabIndex = 1253;
            IuE_00.TextAlign = HorizontalAlignment.Right;
            IuE_00.Value = 30;
            IuE_00.Visible = false;
            //
            // LbE_00
            //
            LbE_00.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            LbE_00.AutoSize = true;
            LbE_00.Location = new System.Drawing.Point(506, 242);
            LbE_00.Margin = new Padding(2, 0, 2, 0);
            LbE_00.Name = "LbE_00";
            LbE_00.Size = new System.Drawing.Size(47, 12);
            LbE_00.TabIndex = 1252;
            LbE_00.Text = "字数//行";
            LbE_00.Visible = false;
            //
            // InputAss
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 441);
            this.Controls.Add(IuE_00);
            this.Controls.Add(LbE_00);
            this.Controls.Add(CbE_00);
            this.Controls.Add(ChE_00);
            this.Controls.Add(TP_Input);
            this.Controls.Add(BtD_Exit);
            this.Controls.Add(BtE_Ok);
            this.HelpButton = true;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputAss";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文本输入";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(InputAss_HelpButtonClicked);
            this.Load += new System.EventHandler(InputText_Load);
            ((System.ComponentModel.ISupportInitialize)IuE_00).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
