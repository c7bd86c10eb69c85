using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    // The main window's start: licence database, trial check and title (HandleFormLoad).
    public class StartTests
    {
        private readonly SpeechTranslationConfig.ServiceSettings settings = new SpeechTranslationConfig.ServiceSettings();

        // Shows the main window as Program.Main does (Load runs HandleFormLoad), then drops it and its splash.
        private static string Start()
        {
            Media media = new Media();
            media.Show();
            string title = media.Text;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Dispose();
            }
            return title;
        }

        [Fact]
        public void FreshInstallRunsTheTrialFromItsFirstStart()
        {
            ProgramFolder.DeleteDatabase();

            Assert.EndsWith(" [试用版]", Start());
            Assert.True(settings.GetIsEnabled());
            DateTime first = settings.GetStartTime();
            Assert.True((DateTime.Now - first).TotalMinutes < 5);

            Start();
            Assert.Equal(first, settings.GetStartTime());
            Assert.True(settings.GetIsEnabled());

            // a first start 31 days back: the trial is over
            string day = new Gradients.DataHelper().EncryptText(DateTime.Now.AddDays(-31).ToString("yyyy-MM-dd HH:mm:ss"), settings.GetTranslationTimeoutSeconds());
            new SqliteStorage.SqliteDatabase().ExecuteCommand("update Xuke set Day='" + day + "'", null);
            Start();
            Assert.False(settings.GetIsEnabled());
            ProgramFolder.DeleteDatabase();
        }
    }
}
