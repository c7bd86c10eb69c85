/*
 * Shows a registration form where a five-part code is entered, checked against the remote
 * `ourcodes` table, bound to this machine and saved encrypted in the local `Xuke` table. On load,
 * a code already stored locally is decrypted, shown read-only, and can be removed with the delete
 * button. `RegCode_Load` switches `sqlDataAccess` to backend 0, and `RegCode_FormClosed` puts the
 * earlier value back, so every remote query this form makes runs against that backend. Ctrl+V
 * anywhere on the form splits a pasted code across the five boxes.
 */
using System;
using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class RegCode : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are released through the
            // base form's Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegCode));
            this.codePart1Box = new System.Windows.Forms.TextBox();
            this.promptLabel = new System.Windows.Forms.Label();
            this.exitButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.dash1Label = new System.Windows.Forms.Label();
            this.codePart2Box = new System.Windows.Forms.TextBox();
            this.codePart3Box = new System.Windows.Forms.TextBox();
            this.dash2Label = new System.Windows.Forms.Label();
            this.codePart4Box = new System.Windows.Forms.TextBox();
            this.dash3Label = new System.Windows.Forms.Label();
            this.codePart5Box = new System.Windows.Forms.TextBox();
            this.dash4Label = new System.Windows.Forms.Label();
            this.hintLabel = new System.Windows.Forms.Label();
            this.deleteButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // codePart1Box
            // 
            this.codePart1Box.Location = new System.Drawing.Point(17, 53);
            this.codePart1Box.MaxLength = 5;
            this.codePart1Box.Name = "codePart1Box";
            this.codePart1Box.Size = new System.Drawing.Size(41, 21);
            this.codePart1Box.TabIndex = 0;
            this.codePart1Box.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.codePart1Box_KeyPress);
            // 
            // promptLabel
            // 
            this.promptLabel.AutoSize = true;
            this.promptLabel.Location = new System.Drawing.Point(17, 34);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(125, 12);
            this.promptLabel.TabIndex = 29;
            this.promptLabel.Text = "请输入注册码：";
            // 
            // exitButton
            // 
            this.exitButton.Image = global::Talranor.Properties.Resources.Exit;
            this.exitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.exitButton.Location = new System.Drawing.Point(156, 144);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(69, 32);
            this.exitButton.TabIndex = 2;
            this.exitButton.Text = "退出";
            this.exitButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.exitButton.UseCompatibleTextRendering = true;
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // okButton
            // 
            this.okButton.Image = global::Talranor.Properties.Resources.Ok;
            this.okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.okButton.Location = new System.Drawing.Point(83, 144);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(69, 32);
            this.okButton.TabIndex = 1;
            this.okButton.Tag = "";
            this.okButton.Text = "确定";
            this.okButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.okButton.UseCompatibleTextRendering = true;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // dash1Label
            // 
            this.dash1Label.AutoSize = true;
            this.dash1Label.Location = new System.Drawing.Point(58, 58);
            this.dash1Label.Name = "dash1Label";
            this.dash1Label.Size = new System.Drawing.Size(11, 12);
            this.dash1Label.TabIndex = 30;
            this.dash1Label.Text = "-";
            // 
            // codePart2Box
            // 
            this.codePart2Box.Location = new System.Drawing.Point(73, 53);
            this.codePart2Box.MaxLength = 5;
            this.codePart2Box.Name = "codePart2Box";
            this.codePart2Box.Size = new System.Drawing.Size(41, 21);
            this.codePart2Box.TabIndex = 31;
            // 
            // codePart3Box
            // 
            this.codePart3Box.Location = new System.Drawing.Point(129, 53);
            this.codePart3Box.MaxLength = 5;
            this.codePart3Box.Name = "codePart3Box";
            this.codePart3Box.Size = new System.Drawing.Size(41, 21);
            this.codePart3Box.TabIndex = 33;
            // 
            // dash2Label
            // 
            this.dash2Label.AutoSize = true;
            this.dash2Label.Location = new System.Drawing.Point(115, 58);
            this.dash2Label.Name = "dash2Label";
            this.dash2Label.Size = new System.Drawing.Size(11, 12);
            this.dash2Label.TabIndex = 32;
            this.dash2Label.Text = "-";
            // 
            // codePart4Box
            // 
            this.codePart4Box.Location = new System.Drawing.Point(184, 53);
            this.codePart4Box.MaxLength = 5;
            this.codePart4Box.Name = "codePart4Box";
            this.codePart4Box.Size = new System.Drawing.Size(41, 21);
            this.codePart4Box.TabIndex = 35;
            // 
            // dash3Label
            // 
            this.dash3Label.AutoSize = true;
            this.dash3Label.Location = new System.Drawing.Point(171, 58);
            this.dash3Label.Name = "dash3Label";
            this.dash3Label.Size = new System.Drawing.Size(11, 12);
            this.dash3Label.TabIndex = 34;
            this.dash3Label.Text = "-";
            // 
            // codePart5Box
            // 
            this.codePart5Box.Location = new System.Drawing.Point(241, 53);
            this.codePart5Box.MaxLength = 5;
            this.codePart5Box.Name = "codePart5Box";
            this.codePart5Box.Size = new System.Drawing.Size(41, 21);
            this.codePart5Box.TabIndex = 37;
            // 
            // dash4Label
            // 
            this.dash4Label.AutoSize = true;
            this.dash4Label.Location = new System.Drawing.Point(226, 58);
            this.dash4Label.Name = "dash4Label";
            this.dash4Label.Size = new System.Drawing.Size(11, 12);
            this.dash4Label.TabIndex = 36;
            this.dash4Label.Text = "-";
            // 
            // hintLabel
            // 
            this.hintLabel.Location = new System.Drawing.Point(19, 88);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(262, 38);
            this.hintLabel.TabIndex = 38;
            this.hintLabel.Text = "如果您还没有注册码，可以微信转账至 example_account" +
    "，立即获得注册码";
            // 
            // deleteButton
            // 
            this.deleteButton.Image = global::Talranor.Properties.Resources.Delete;
            this.deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.deleteButton.Location = new System.Drawing.Point(116, 180);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(72, 30);
            this.deleteButton.TabIndex = 359;
            this.deleteButton.Text = "删除";
            this.deleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.deleteButton.UseCompatibleTextRendering = true;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Visible = false;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // RegCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(296, 214);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.codePart5Box);
            this.Controls.Add(this.codePart4Box);
            this.Controls.Add(this.codePart3Box);
            this.Controls.Add(this.codePart2Box);
            this.Controls.Add(this.codePart1Box);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dash4Label);
            this.Controls.Add(this.dash3Label);
            this.Controls.Add(this.dash2Label);
            this.Controls.Add(this.dash1Label);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegCode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "注册";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RegCode_FormClosed);
            this.Load += new System.EventHandler(this.RegCode_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox codePart1Box;
        private System.Windows.Forms.Label promptLabel;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label dash1Label;
        private System.Windows.Forms.TextBox codePart2Box;
        private System.Windows.Forms.TextBox codePart3Box;
        private System.Windows.Forms.Label dash2Label;
        private System.Windows.Forms.TextBox codePart4Box;
        private System.Windows.Forms.Label dash3Label;
        private System.Windows.Forms.TextBox codePart5Box;
        private System.Windows.Forms.Label dash4Label;
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.Button deleteButton;
    }
}

namespace Talranor.UI
{
    partial class RegCode
    {
        public RegCode()
        {
            InitializeComponent();
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // The designer sets KeyPreview, so the form sees Ctrl+V before the focused box does.
            // The event is not marked handled, so the box still receives it afterward.
            if (e.KeyCode == System.Windows.Forms.Keys.V && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                GetClipText();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// These helper objects are created once per form and shared by the load, OK and delete
        /// handlers.
        /// </summary>
        private SpeechTranslationConfig.ServiceSettings serviceSettings = new SpeechTranslationConfig.ServiceSettings();

        private Persistence.SqlDataAccess sqlDataAccess = new Persistence.SqlDataAccess();

        private HostInfo.SystemInventory systemInventory = new HostInfo.SystemInventory();

        private SqliteStorage.SqliteDatabase sqliteDatabase = new SqliteStorage.SqliteDatabase();

        private Gradients.DataHelper dataHelper = new Gradients.DataHelper();

        /// <summary>
        /// Holds the backend flag that was active when the form loaded, so that RegCode_FormClosed
        /// can restore it.
        /// </summary>
        private int previousBackend = 0;

        /// <summary>
        /// Holds the decrypted code loaded from `Xuke`; deleteButton_Click uses it to find the
        /// matching remote row.
        /// </summary>
        private string savedCode = "";

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void RegCode_Load(object sender, EventArgs e)
        {
            // Backend 0 applies to all queries until the form closes.
            previousBackend = sqlDataAccess.UseAlternateBackend;
            sqlDataAccess.UseAlternateBackend = 0;
            new AppStartup.StartupChecker().LoadParameterFile();
            System.Data.DataTable dt =   sqliteDatabase.GetDataTable("select * from Xuke",null) ; 
            // A result with no columns or no rows means nothing is stored, and the form stays
            // editable; only the first row is read.
            if (dt.Columns.Count > 0 && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["RegCode"].ToString().Trim()!="")
                {
                   // Decrypts with the same GetTranslationTimeoutSeconds value that okButton_Click
                   // uses when encrypting.
                   savedCode = dataHelper.DecryptText(dt.Rows[0]["RegCode"].ToString().Trim(), serviceSettings.GetTranslationTimeoutSeconds());
                   string[] br = savedCode.Split(new char[] { '-' });
                   // The boxes are filled and locked only when the code splits into exactly five
                   // parts; otherwise they stay empty and editable.
                   if (br.Length == 5)
                   {
                       codePart1Box.Text = br[0];
                       codePart2Box.Text = br[1];
                       codePart3Box.Text = br[2];
                       codePart4Box.Text = br[3];
                       codePart5Box.Text = br[4];
                       // Locking the boxes and OK prevents a stored code from being submitted
                       // again; the delete button becomes the only action left.
                       codePart1Box.Enabled = false;
                       codePart2Box.Enabled = false;
                       codePart3Box.Enabled = false;
                       codePart4Box.Enabled = false;
                       codePart5Box.Enabled = false;
                       okButton.Enabled = false;
                       deleteButton.Visible = true;
                   }
                }
            }          
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The machine identity has the form "first-instance-property/first-query-value", both
            // trimmed; it is compared with and written to the Mac2 column.
            string machineId = systemInventory.GetFirstInstanceProperty().Trim() + "/" + systemInventory.GetFirstQueryValue().Trim();
            // The locale is read before the parameter file is reloaded and is written back at the
            // end after a successful registration.
            string mac=serviceSettings.GetSpeechLocale();

            new AppStartup.StartupChecker().LoadParameterFile();
            string regcodeoo = codePart1Box.Text + "-" + codePart2Box.Text + "-" + codePart3Box.Text + "-" + codePart4Box.Text + "-" + codePart5Box.Text;
            System.Data.DataTable Dt = sqlDataAccess.QueryDataTable("Select * from ourcodes where XCode='" + EscapeSql(regcodeoo) + "'");
            // An empty schema is reported as an invalid code, and zero matching rows as an
            // unavailable code; both cases stop before any write.
            if (Dt.Columns.Count == 0)
            {
                MessageBox.Show("注册码无效", "提示");
                return;
            }

            if (Dt.Rows.Count == 0)
            {
                MessageBox.Show("此注册码不可用！", "提示");
                return;
            }
            // An empty Mac2 means the code is not yet bound to a machine. A code bound to this
            // same machineId passes, so re-registering on the same machine works.
            if (Dt.Rows[0]["Mac2"].ToString() != "" && Dt.Rows[0]["Mac2"].ToString().Trim() != machineId)
            {
                MessageBox.Show("此注册码已被使用！", "提示");
                return;
            }

            string macs = serviceSettings.GetSpeechKey();
            // Binds the remote code to this machine first; the local table is then updated.
            sqlDataAccess.ExecuteCommand("Update ourcodes set mac='" + EscapeSql(macs) + "',Mac2='" + EscapeSql(machineId) + "' where XCode='" + EscapeSql(regcodeoo) + "'");
            // This update has no WHERE clause, so every `Xuke` row gets the encrypted code, key
            // and machine id, plus State=1.
            sqliteDatabase.ExecuteCommand("Update Xuke set RegCode=@XCode,Banben=@XCode2,SysMac=@XCode3,State=1", new System.Data.SQLite.SQLiteParameter[]
            {
                new System.Data.SQLite.SQLiteParameter("@XCode", dataHelper.EncryptText(regcodeoo, serviceSettings.GetTranslationTimeoutSeconds())),
                new System.Data.SQLite.SQLiteParameter("@XCode2", dataHelper.EncryptText(macs, serviceSettings.GetTranslationTimeoutSeconds())),
                new System.Data.SQLite.SQLiteParameter("@XCode3", dataHelper.EncryptText(machineId, serviceSettings.GetTranslationTimeoutSeconds()))
            });
            MessageBox.Show("注册成功", "提示");
            serviceSettings.SetIsEnabled(true);
            serviceSettings.SetSpeechLocale(mac);
        }

        /// <summary>
        /// Enter in the first box only moves focus to OK; it does not submit.
        /// </summary>
        void codePart1Box_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                okButton.Focus();
            }
        }

        /// <summary>
        /// Does nothing unless the clipboard holds text.
        /// </summary>
        void GetClipText()
        {
            System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Text))
            {
               string regs= ((string)iData.GetData(System.Windows.Forms.DataFormats.Text)).Trim();
                // 29 characters fits five groups of five plus four dashes (25 + 4). The split
                // below checks only the number of parts, not the length of each part.
                if (regs.Length == 29)
                {
                    string[] br = regs.Split(new char[] { '-' });
                    if (br.Length == 5)
                    {
                        codePart1Box.Text = br[0];
                        codePart2Box.Text = br[1];
                        codePart3Box.Text = br[2];
                        codePart4Box.Text = br[3];
                        codePart5Box.Text = br[4];
                    }
                }
            }
        }

        private void hintLabel_Click(object sender, EventArgs e)
        {
        }

        private void payButton_Click(object sender, EventArgs e)
        {
             WxPayment payForm = new WxPayment();
             payForm.ShowDialog();
        }

        /// <summary>
        /// Restores the backend flag that RegCode_Load replaced.
        /// </summary>
        private void RegCode_FormClosed(object sender, FormClosedEventArgs e)
        {
            sqlDataAccess.UseAlternateBackend = previousBackend;
        }     

        /// <summary>
        /// Runs only after the user confirms with OK.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定要删除此授权码吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // Marks the remote row, matched by the code decrypted at load, with Code1=0; the
                // local reset below clears every `Xuke` row and sets State=0.
                sqlDataAccess.ExecuteCommand("Update ourcodes set Code1=0  where XCode='" + EscapeSql(savedCode) + "'");
                sqliteDatabase.ExecuteCommand("update Xuke set RegCode='',Banben='',SysMac='',State=0", null);
                codePart1Box.Text = "";
                codePart2Box.Text = "";
                codePart3Box.Text = "";
                codePart4Box.Text = "";
                codePart5Box.Text = "";
            }
        }  
    }
}
