using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpeechTranslationConfig;
using SqliteStorage;
using Talranor.BLL;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    // Registration, payment and what asks for it, about/help and SMS.
    public class LicenceTests
    {
        static readonly ServiceSettings settings = new ServiceSettings();
        static readonly SqliteDatabase database = new SqliteDatabase();

        public LicenceTests()
        {
            new AppStartup.StartupChecker().LoadParameterFile();
            database.CreateDatabaseIfMissing();
            settings.SetMaxCost(0);
        }

        // Runs the action; each modal dialog it opens goes to answer, which closes it (true) or leaves it open.
        // Returns how many dialogs opened.
        static int WithDialogs(Action action, Func<Form, bool> answer = null)
        {
            var seen = new System.Collections.Generic.HashSet<Form>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null)
                    return;
                seen.Add(modal);
                if (answer == null || answer(modal))
                    modal.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen.Count;
        }

        static DataRow LicenceRow()
        {
            DataTable table = database.GetDataTable("select * from Xuke", null);
            Assert.Equal(1, table.Rows.Count);
            return table.Rows[0];
        }

        [Fact]
        public void RegisterRefusesAMadeUpCodeAndTheTrialGoesOn()
        {
            bool trial = settings.GetIsEnabled();
            using (var register = new RegCode())
            {
                register.Show();
                foreach (int i in Enumerable.Range(1, 5))
                    register.Controls["codePart" + i + "Box"].Text = "AB" + i + "CD";
                Assert.Equal(1, WithDialogs(((Button)register.Controls["okButton"]).PerformClick));
            }
            Assert.Equal("", LicenceRow()["RegCode"].ToString());
            Assert.Equal(trial, settings.GetIsEnabled());
        }

        [Fact]
        public void DeleteKeepsTheLicenceRowAndClearsTheCode()
        {
            string code = new Gradients.DataHelper().EncryptText("AB1CD-AB2CD-AB3CD-AB4CD-AB5CD", settings.GetTranslationTimeoutSeconds());
            database.ExecuteCommand("update Xuke set RegCode=@c", new[] { new SQLiteParameter("@c", code) });
            using (var register = new RegCode())
            {
                register.Show();
                Assert.Equal("AB1CD", register.Controls["codePart1Box"].Text);
                WithDialogs(((Button)register.Controls["deleteButton"]).PerformClick, f => { f.DialogResult = DialogResult.OK; return false; });
            }
            DataRow row = LicenceRow();
            Assert.Equal("", row["RegCode"].ToString());
            Assert.NotEqual("", row["Day"].ToString());
        }

        [Fact]
        public void PaymentShowsAQrCodeAndStaysUnpaid()
        {
            using (var pay = new WxPayment { TotalAmount = 1.5m })
            {
                pay.Show();
                Assert.NotNull(pay.Controls.OfType<PictureBox>().Single().Image);
                Assert.NotEqual("", pay.Controls["txtOrder"].Text);
                var clock = Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < 3.5)
                    Application.DoEvents();
                Assert.True(pay.Visible);
                Assert.Equal(0m, settings.GetMaxCost());
            }
        }

        [Fact]
        public void APaidOrderLetsOneJobRunAndTheNextAsksAgain()
        {
            bool trial = settings.GetIsEnabled();
            string dir = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string image = Path.Combine(dir, "a.png");
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(image);
            settings.SetIsEnabled(false);
            try
            {
                using (var form = new ImageForm())
                {
                    form.Show();
                    ((DataTable)((DataGridView)form.Controls.Find("dgv", true)[0]).DataSource).Rows.Add(image);
                    form.Controls.Find("txt目标目录", true)[0].Text = Path.Combine(dir, "out");
                    var run = (Button)form.Controls.Find("btnTransform", true)[0];
                    // the payment (paid here: its own poll closes it), its "paid" message, the job's "done" message
                    Assert.Equal(3, WithDialogs(run.PerformClick, f => !(f is WxPayment && WxPayApi.MarkPaid(f.Controls["txtOrder"].Text))));
                    Assert.Equal(0m, settings.GetMaxCost());
                    // the next job asks again; left unpaid, it stops
                    Assert.Equal(1, WithDialogs(run.PerformClick));
                }
            }
            finally
            {
                settings.SetIsEnabled(trial);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AfterTheTrialEveryTestPayAsksAndStops()
        {
            string first = LicenceRow()["Day"].ToString();
            string day = new Gradients.DataHelper().EncryptText(DateTime.Now.AddDays(-31).ToString("yyyy-MM-dd HH:mm:ss"), settings.GetTranslationTimeoutSeconds());
            database.ExecuteCommand("update Xuke set Day='" + day + "'", null);
            try
            {
                var media = new Media();
                media.Show();
                Assert.False(settings.GetIsEnabled());
                Assert.EndsWith(" [试用版]", media.Text);
                foreach (Func<bool> testPay in new Func<bool>[] { media.TestPay, new ImageForm().TestPay, new MatImage().TestPay, new MatForm().TestPay, new Recorder().TestPay })
                {
                    bool paid = true;
                    Form asked = null;
                    Assert.Equal(1, WithDialogs(() => paid = testPay(), f => { asked = f; return true; }));
                    Assert.IsType<WxPayment>(asked);
                    Assert.False(paid);
                }
            }
            finally
            {
                database.ExecuteCommand("update Xuke set Day='" + first + "'", null);
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    form.Dispose();
            }
        }

        [Fact]
        public void AboutAndHelpOpen()
        {
            using (var about = new AboutUs { myTitle = "Talranor" })
            using (var help = new HelpForm())
            {
                about.Show();
                help.Show();
                Assert.Equal("Talranor", about.Controls["lbProductName"].Text);
                Assert.NotNull(about.Controls.OfType<PictureBox>().Single().Image);
            }
        }

        [Fact]
        public void ShortMessageSendsAndReturnsTheResponse()
        {
            string response = null;
            WithDialogs(() => response = new ShortMessage().SendMessage("13800000000", "测试"));
            Assert.Contains("\"PhoneNumber\":\"+8613800000000\"", response);
            Assert.Contains("\"Code\":\"Ok\"", response);
        }
    }
}
