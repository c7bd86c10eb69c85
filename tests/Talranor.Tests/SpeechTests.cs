using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SpeechTranslationConfig;
using SqliteStorage;
using Talranor.BLL;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    // The main window's first tab: recognise the opened media's speech into subtitle rows (then translate
    // them) once its price is paid, translate all rows, import a text file.
    public class SpeechTests : IDisposable
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "speech-tests");
        static readonly string Video = MakeVideo();
        static readonly ServiceSettings settings = new ServiceSettings();
        readonly Media media = new Media();

        public SpeechTests()
        {
            media.Show();
            Open(Video); // the grid's cells ask for an opened video (OnCellClick)
        }

        void Open(string file)
        {
            typeof(Media).GetField("currentPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(media, file);
            Field<TextBox>("pathTextBox").Text = file;
        }

        public void Dispose()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                open.Dispose();
            SynchronizationContext.SetSynchronizationContext(null);
        }

        static void Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        // Two spoken sentences 2 s apart (a.wav) on a blue picture (v.mp4).
        static string MakeVideo()
        {
            Directory.CreateDirectory(Dir);
            string a = Path.Combine(Dir, "a.wav"), video = Path.Combine(Dir, "v.mp4");
            Run("espeak-ng", "-v cmn -w \"" + Dir + "/1.wav\" \"今天天气很好\"");
            Run("espeak-ng", "-v cmn -w \"" + Dir + "/2.wav\" \"我们去公园散步\"");
            Run("ffmpeg", "-v error -y -i \"" + Dir + "/1.wav\" -f lavfi -t 2 -i anullsrc=r=22050:cl=mono -i \"" + Dir + "/2.wav\" -filter_complex concat=n=3:v=0:a=1 \"" + a + "\"");
            Run("ffmpeg", "-v error -y -i \"" + a + "\" -f lavfi -i color=c=blue:s=320x240:r=5 -map 1:v -map 0:a -t 8 \"" + video + "\"");
            return video;
        }

        T Field<T>(string name) => (T)typeof(Media).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(media);

        DataTable Rows => Field<DataTable>("dataTable");

        // Runs the action; each modal dialog it opens goes once to answer.
        static int Answer(Action<Form> answer, Action action)
        {
            var seen = new System.Collections.Generic.HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal != null && seen.Add(modal))
                    answer(modal);
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen.Count;
        }

        // The payment marked paid (its own poll closes it), its "paid" message answered.
        static void Paid(Form dialog)
        {
            if (dialog is WxPayment)
                WxPayApi.MarkPaid(dialog.Controls["txtOrder"].Text);
            else
                dialog.DialogResult = DialogResult.OK;
        }

        // The opened media's speech recognised with the stopRecordButton (识别字幕), target language row target;
        // paid unless answer says otherwise; returns how many dialogs it opened.
        int Recognise(string file, int target, Action<Form> answer = null)
        {
            Open(file);
            Field<ComboBox>("deviceComboBox").SelectedIndex = target;
            SynchronizationContext.SetSynchronizationContext(new RecorderTests.ThisThreadContext());
            return Answer(answer ?? Paid, () =>
            {
                Field<Button>("stopRecordButton").PerformClick();
                for (var clock = Stopwatch.StartNew(); !Field<Button>("stopRecordButton").Enabled && clock.Elapsed.TotalSeconds < 60;)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            });
        }

        static double Seconds(object time) => Convert.ToDateTime(time).TimeOfDay.TotalSeconds;

        [Fact]
        public void RecognitionFillsARowPerSentenceAndTranslatesIt()
        {
            Assert.Equal(2, Recognise(Video, 2));
            Assert.Equal(2, Rows.Rows.Count);
            Assert.StartsWith("[en] 第1句 0.", Rows.Rows[0]["原文"].ToString());
            Assert.StartsWith("第2句 ", Rows.Rows[1]["en"].ToString());
            Assert.InRange(Seconds(Rows.Rows[0]["开始时间"]), 0, 0.5);
            Assert.InRange(Seconds(Rows.Rows[1]["结束时间"]), 7, 8);
            Assert.Empty(Directory.GetFiles(Application.StartupPath, "*.wav"));
        }

        // Not a video: the file itself is recognised, and kept.
        [Fact]
        public void AnOpenedWavIsRecognisedAndKept()
        {
            string wav = Path.Combine(Dir, "a.wav");
            Assert.Equal(2, Recognise(wav, 0));
            Assert.Equal(new[] { "第1句", "第2句" }, Rows.Rows.Cast<DataRow>().Select(r => r["原文"].ToString().Substring(0, 3)));
            Assert.True(File.Exists(wav));
        }

        [Fact]
        public void RecognitionAsksThePriceOfItsProductAndStopsUnpaid()
        {
            var database = new SqliteDatabase();
            database.ExecuteCommand("insert into Prices(Skey,PerHour,MinCost) values('pt',36,2)", null);
            WxPayment pay = null;
            try
            {
                Assert.Equal(1, Recognise(Video, 0, f => { pay = (WxPayment)f; f.DialogResult = DialogResult.Cancel; }));
            }
            finally
            {
                database.ExecuteCommand("delete from Prices", null);
            }
            Assert.StartsWith("语音识别单价36元/小时，最低2.0元，时长：8", pay.Text);
            Assert.Equal(2m, pay.TotalAmount);
            Assert.All(Rows.Rows.Cast<DataRow>(), r => Assert.Equal("", r["原文"]));
        }

        // The "…" beside the target language: paid (the order is marked paid here), every row's translation
        // goes to the translation column when it is shown (译文).
        [Fact]
        public void TranslateAllPaysThenFillsTheTranslationColumn()
        {
            Rows.Rows.Clear();
            Rows.Rows.Add("", "", "你好");
            Field<ComboBox>("deviceComboBox").SelectedIndex = 3;
            Field<CheckBox>("columnVisibilityCheckBox").Checked = true;
            Assert.Equal(3, Answer(Paid, Field<Button>("browseButton").PerformClick));
            Assert.Equal("[ja] 你好", Rows.Rows[0]["en"]);
            Assert.Equal("你好", Rows.Rows[0]["原文"]);
            Assert.Equal(0m, settings.GetMaxCost());
        }

        // A WAV whose fmt chunk is followed directly by its data: two 1 s tones after 0.5 s and 2.5 s, each
        // ended 0.3 s into the silence after it.
        [Fact]
        public void PausesSplitAWavIntoTimedSpeech()
        {
            string wav = Path.Combine(Dir, "tones.wav");
            Run("ffmpeg", "-v error -y -f lavfi -i \"aevalsrc='(between(t,0.5,1.5)+between(t,2.5,3.5))*0.5*sin(2*PI*440*t)':s=16000:d=4.5\" -c:a pcm_s16le -fflags +bitexact -flags:a +bitexact \"" + wav + "\"");
            new NAudioData().GetTimeSpan(wav, out var starts, out var ends, 0.3);
            Assert.Equal(new[] { 0.5, 2.5 }, starts.Select(t => Math.Round(t.TotalSeconds, 1)));
            Assert.Equal(new[] { 1.8, 3.8 }, ends.Select(t => Math.Round(t.TotalSeconds, 1)));
        }

        // Recovered times (恢复时间法): of two successive partial results with the same text, one stays.
        [Fact]
        public void SpreadTimestampsKeepsOneOfTwoEqualPartialResults()
        {
            var rows = new DataTable();
            foreach (string column in new[] { "createtime", "endtime", "translatestr", "text" })
                rows.Columns.Add(column);
            rows.Columns.Add("changerow", typeof(int));
            rows.Columns.Add("multirow", typeof(int));
            foreach (string text in new[] { "今天", "今天", "天气", "今天天气" })
                rows.Rows.Add("00:00:01.000", "00:00:02.000", text, "");
            object[] args = { rows, 0 };
            typeof(Media).GetMethod("SpreadTimestamps", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(media, args);
            Assert.Single(((DataTable)args[0]).Rows.Cast<DataRow>(), r => r["text"].ToString() == "今天");
        }

        [Fact]
        public void ImportAddsARowPerLineOfATextFile()
        {
            string file = Path.Combine(Dir, "lines.txt");
            File.WriteAllText(file, "第一行\r\n\r\n第二行\r\n");
            Answer(dialog =>
            {
                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                dialog.AcceptButton.PerformClick();
            }, Field<Button>("startRecordButton").PerformClick);
            Assert.Equal(new[] { "第一行", "第二行" }, Rows.Rows.Cast<DataRow>().Select(r => r["原文"].ToString()).Where(t => t != ""));
        }
    }
}
