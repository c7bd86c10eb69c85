using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SpeechTranslationConfig;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    // The Captions program: start, open, recognise (with translation and the 240 s parts), translate only,
    // burn and play, import text, the grid's menu and the player's time, output folder, menus.
    public class CaptionsTests : IDisposable
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "captions-tests");
        static readonly string Video = MakeVideo("v.mp4", 1.5, 6);
        readonly Captions form = new Captions();

        public CaptionsTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                open.Dispose();
        }

        static void Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        // "你好 世界" spoken twice, gap seconds apart, on a blue 640x360 picture.
        static string MakeVideo(string name, double gap, int seconds)
        {
            Directory.CreateDirectory(Dir);
            string speech = Path.Combine(Dir, "a.wav"), video = Path.Combine(Dir, name);
            Run("espeak-ng", "-v cmn -w \"" + speech + "\" \"你好 世界\"");
            Run("ffmpeg", "-v error -y -f lavfi -i color=c=blue:s=640x360:r=5:d=" + seconds + " -i \"" + speech + "\" -f lavfi -t " + gap
                + " -i anullsrc=r=22050:cl=mono -i \"" + speech + "\" -filter_complex \"[1:a][2:a][3:a]concat=n=3:v=0:a=1[a]\" -map 0:v -map \"[a]\" -shortest \"" + video + "\"");
            return video;
        }

        T Field<T>(string name) => (T)typeof(Captions).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        static void Raise(Control control, string method, EventArgs e) => control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        DataTable Captions => Field<DataTable>("captionTable");

        // Runs the action; each modal dialog it opens goes to answer, then is cancelled unless answer closed it.
        static int Answer(Action<Form> answer, Action action)
        {
            var seen = new System.Collections.Generic.HashSet<Form>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null || !seen.Add(modal))
                    return;
                answer(modal);
                if (modal.DialogResult == DialogResult.None)
                    modal.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen.Count;
        }

        // A file dialog answered with a file name, as typed.
        static Action<Form> FileName(string path) => dialog =>
        {
            dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            dialog.AcceptButton.PerformClick();
        };

        static void Ok(Form dialog) => dialog.DialogResult = DialogResult.OK;

        void Recognise(string video, int target)
        {
            form.GetType().GetField("videoFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, video);
            Field<TextBox>("txtVideoFile").Text = video;
            Field<ComboBox>("cboTargetLanguage").SelectedIndex = target;
            Field<Button>("btnRecognize").PerformClick();
            for (int i = 0; i < 10; i++) // the transcriber ends from the message loop, as in the program
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        [Fact]
        public void StartRunsTheTrialAndFillsTheLanguageTables()
        {
            var settings = new ServiceSettings();
            Assert.True(settings.GetIsEnabled());
            Assert.EndsWith("V1.0T", form.Text);
            Assert.Equal("zh-CN", Field<ComboBox>("cboSourceLanguage").SelectedValue);
            Assert.Equal(29, Field<DataTable>("targetLanguageTable").Rows.Count);

            string day = new Gradients.DataHelper().EncryptText(DateTime.Now.AddDays(-31).ToString("yyyy-MM-dd HH:mm:ss"), settings.GetTranslationTimeoutSeconds());
            new SqliteStorage.SqliteDatabase().ExecuteCommand("update Xuke set Day='" + day + "'", null);
            new Captions().Show();
            Assert.False(settings.GetIsEnabled());
            ProgramFolder.DeleteDatabase();
        }

        [Fact]
        public void OpenVideoMeasuresIt()
        {
            Answer(FileName(Video), Field<Button>("btnOpenVideo").PerformClick);
            Assert.Equal(Video, Field<TextBox>("txtVideoFile").Text);
            Assert.Equal("640*360*6", Field<Label>("lblVideoInfo").Text);
            string narrow = Path.Combine(Dir, "narrow.mp4"); // too narrow for the fewest characters a line
            Run("ffmpeg", "-v error -y -f lavfi -i color=c=blue:s=160x120:d=1 \"" + narrow + "\"");
            Answer(FileName(narrow), Field<Button>("btnOpenVideo").PerformClick);
            Assert.Equal(10, Field<NumericUpDown>("numLineLength").Value);
        }

        [Fact]
        public void RecognitionFillsTheGridAndTranslatesIt()
        {
            ModesTests.Type(Field<NumericUpDown>("numSegmentSilence"), 300, 200);
            Recognise(Video, 5);
            Assert.Equal(2, Captions.Rows.Count);
            Assert.StartsWith("00:00:00.", Captions.Rows[0][0].ToString());
            Assert.StartsWith("00:00:03.", Captions.Rows[1][0].ToString());
            Assert.StartsWith("[en] 第2句", Captions.Rows[1][2].ToString());
            Assert.True(Field<DataGridView>("gridCaptions").Visible);
        }

        [Fact]
        public void PartsBeyond240SecondsKeepTheirTimes()
        {
            Recognise(MakeVideo("long.mp4", 241, 248), 0);
            Assert.Equal(new[] { "00:00:00", "00:04:02" }, Captions.Rows.Cast<DataRow>().Select(r => r[0].ToString().Substring(0, 8)));
        }

        [Fact]
        public void TranslateOnlyAfterConfirming()
        {
            Captions.Rows.Add("", "", "你好");
            Field<ComboBox>("cboTargetLanguage").SelectedIndex = 6;
            var right = new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0);
            Assert.Equal(1, Answer(d => { }, () => Raise(Field<Button>("btnRecognize"), "OnMouseDown", right)));
            Assert.Equal("你好", Captions.Rows[0][2]);
            Answer(Ok, () => Raise(Field<Button>("btnRecognize"), "OnMouseDown", right));
            Assert.Equal("[ja] 你好", Captions.Rows[0][2]);
        }

        [Fact]
        public void BurnWritesTheSubtitlesInTheChosenColourAndPlaysThem()
        {
            Recognise(Video, 0);
            Field<Button>("btnFont").ForeColor = Color.Red;
            Field<TextBox>("txtOutputFolder").Text = Dir;
            Environment.CurrentDirectory = Application.StartupPath;
            Field<Button>("btnBurnSubtitles").PerformClick();
            string output = Path.Combine(Dir, Field<TextBox>("txtOutputFile").Text);
            foreach (double second in new[] { 1, 4 })
            {
                string frame = Path.Combine(Dir, "frame.png");
                Run("ffmpeg", "-v error -y -ss " + second + " -i \"" + output + "\" -frames:v 1 \"" + frame + "\"");
                using (var picture = new Bitmap(frame))
                    Assert.Contains(Enumerable.Range(0, 640 * 60).Select(i => picture.GetPixel(i % 640, 300 + i / 640)), p => p.R > 180 && p.B < 80);
            }

            Field<Button>("btnPlayOutput").PerformClick();
            Assert.Equal(output, Application.OpenForms.OfType<TalranorMediaPlayer>().Single().MediaFile.Replace('\\', '/'));
        }

        [Fact]
        public void ImportReadsGbkLinesThatBurnRefusesWithoutTimes()
        {
            string text = Path.Combine(Dir, "lines.txt");
            File.WriteAllBytes(text, Encoding.GetEncoding("GBK").GetBytes("第一行\r\n\r\n第二行\r\n"));
            Answer(FileName(text), Field<Button>("btnImportText").PerformClick);
            Assert.Equal(new[] { "第一行", "第二行" }, Captions.Rows.Cast<DataRow>().Select(r => r[2]));
            Assert.Equal("", Captions.Rows[1][0]);
            Field<Button>("btnToggleGrid").PerformClick();
            var grid = Field<DataGridView>("gridCaptions");
            grid.Focus(); // as a click below the rows, or Tab, gives it
            var enter = Message.Create(grid.Handle, 0x100, (IntPtr)Keys.Return, IntPtr.Zero); // WM_KEYDOWN
            grid.PreProcessMessage(ref enter); // with no current cell this ended the program
            Application.DoEvents();

            Field<TextBox>("txtOutputFolder").Text = Dir;
            Assert.Equal(1, Answer(d => { }, Field<Button>("btnBurnSubtitles").PerformClick));
            Assert.Equal("", Field<TextBox>("txtOutputFile").Text);
        }

        [Fact]
        public void GridMenuEditsRowsAndTakesThePlayersTime()
        {
            var grid = Field<DataGridView>("gridCaptions");
            Field<Button>("btnToggleGrid").PerformClick();
            Assert.True(grid.Visible);
            foreach (string line in new[] { "a", "b", "c" })
                Captions.Rows.Add("", "", line);
            Application.DoEvents();
            Raise(grid, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(2, 1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
            Assert.True(Field<ContextMenuStrip>("gridMenu").Visible);

            grid.CurrentCell = grid.Rows[1].Cells[2];
            Field<ToolStripMenuItem>("mnuInsertRow").PerformClick();
            Field<ToolStripMenuItem>("mnuAddRow").PerformClick();
            Application.DoEvents();
            grid.ClearSelection();
            grid.Rows[3].Selected = true;
            Field<ToolStripMenuItem>("mnuDeleteRow").PerformClick();
            Assert.Equal(new object[] { "a", DBNull.Value, "b", DBNull.Value }, Captions.Rows.Cast<DataRow>().Select(r => r[2]));

            Field<AxWMPLib.AxWindowsMediaPlayer>("mediaPlayer").URL = Video;
            System.Threading.Thread.Sleep(1200);
            Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Equal("00:00:01", Captions.Rows[0][0]);

            Field<ToolStripMenuItem>("mnuClearRows").PerformClick();
            Assert.Equal(0, Captions.Rows.Count);
        }

        [Fact]
        public void OutputFolderComesFromTheFolderDialog()
        {
            Answer(dialog =>
            {
                var tree = dialog.Controls.OfType<TreeView>().Single();
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Personal");
                dialog.AcceptButton.PerformClick();
            }, Field<Button>("btnSelectFolder").PerformClick);
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Field<TextBox>("txtOutputFolder").Text);
        }

        [Fact]
        public void TrialShowsAboutAndHidesRegistration()
        {
            Assert.False(Field<ToolStripMenuItem>("mnuRegister").Available);
            Assert.True(Field<ToolStripMenuItem>("mnuAbout").Available);
        }
    }
}
