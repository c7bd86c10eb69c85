using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    // The main window's media jobs: open a file, the clip list, and processing modes 5-9 and 11-17,
    // each run as a user runs it: open the source, pick the mode, set its inputs, press ProcessButton.
    public class ModesTests : IDisposable
    {
        static readonly string Work = Path.Combine(Path.GetTempPath(), "talranor-modes");
        static readonly string Src = Make("src.mp4", "testsrc=size=320x240:rate=25:duration=6 -f lavfi -i sine=duration=6 -pix_fmt yuv420p");
        static readonly string Clip = Make("clip.mp4", "testsrc2=size=320x240:rate=25:duration=2 -f lavfi -i sine=frequency=880:duration=2 -pix_fmt yuv420p");
        static readonly string Wav = Make("tone.wav", "sine=frequency=660:duration=3");
        static readonly string Logo = Make("logo.png", "color=red:size=40x30 -frames:v 1");

        readonly Media media = new Media();
        readonly string output = Path.Combine(Work, "out");
        readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
        readonly Timer timer = new Timer { Interval = 200 };

        public ModesTests()
        {
            media.Show();
            Get<TextBox>("titleBox").Text = output;
            // the next answer fills each dialog the handlers open; message boxes and unanswered dialogs are closed
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal != null && (modal.GetType().Name == "MessageBoxForm" || answers.Count == 0))
                    modal.Close();
                else if (modal != null && answers.Count > 0 && answers.Peek()(modal))
                    answers.Dequeue();
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            if (Directory.Exists(output))
                Directory.Delete(output, true);
        }

        static string Make(string name, string lavfi)
        {
            string file = Path.Combine(Work, name);
            Directory.CreateDirectory(Work);
            Run("ffmpeg", "-v error -y -f lavfi -i " + lavfi + " \"" + file + "\"");
            return file;
        }

        static string Run(string tool, string args)
        {
            var p = System.Diagnostics.Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        // "type:seconds" of each stream (the file's when the stream has none), and WxH of a video stream
        static string Probe(string file)
        {
            string[] lines = Run("ffprobe", "-v error -show_entries stream=codec_type,duration,width,height:format=duration -of csv=p=0 \"" + file + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Func<string, string> seconds = d => double.Parse(d == "N/A" ? lines.Last() : d, CultureInfo.InvariantCulture).ToString("0.0", CultureInfo.InvariantCulture);
            return string.Join(" ", lines.Take(lines.Length - 1).Select(s => s.Split(',')).OrderBy(s => s[0])
                .Select(s => s[0] + ":" + seconds(s.Last()) + (s[0] == "video" ? " " + s[1] + "x" + s[2] : "")));
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        T Get<T>(string name) => (T)typeof(Media).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(media);

        object Call(string name, params object[] args) => typeof(Media).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(media, args);

        DataTable Clips => Get<DataTable>("fileTable");

        void Click(string button) => Get<Button>(button).PerformClick();

        // Presses the button; the file dialog it opens gets this file typed in.
        void Pick(string button, string file)
        {
            answers.Enqueue(dialog =>
            {
                ComboBox name = All(dialog).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name != null)
                {
                    name.Text = file;
                    dialog.AcceptButton.PerformClick();
                }
                return name != null;
            });
            Click(button);
        }

        // Numbers typed over a box's value in turn, as a user types each: its key, then the text it makes, which is the value
        void Type(string box, params int[] numbers) => Type(Get<NumericUpDown>(box), numbers);

        internal static void Type(NumericUpDown input, params int[] numbers)
        {
            foreach (int number in numbers)
            {
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(input, new object[] { new KeyEventArgs(Keys.D0 + number % 10) });
                input.Text = number.ToString();
                Assert.Equal(number, input.Value);
            }
        }

        void Start(int mode, params string[] clips)
        {
            Pick("actionButton", Src);
            Get<ComboBox>("MediaTypeBox").SelectedIndex = mode;
            foreach (string clip in clips)
                Pick("moveUpButton", clip);
        }

        // Presses ProcessButton; the result (titleBox\albumBox) probed, "" when none was written.
        string Process()
        {
            Click("ProcessButton");
            string name = Get<TextBox>("albumBox").Text;
            return name == "" ? "" : Path.GetExtension(name) + " " + Probe(Path.Combine(output, name));
        }

        [Fact]
        public void OpensAFileAndLoadsAListedOneAgain()
        {
            Pick("actionButton", Src);
            Assert.Equal("320*240 时长:6.00", Get<Label>("SizeLabel").Text);
            Assert.Equal(Src, Get<AxWMPLib.AxWindowsMediaPlayer>("mediaPlayer").URL);
            Pick("actionButton", Wav);
            Assert.Equal("0*0 时长:3.00", Get<Label>("SizeLabel").Text);
            Assert.Equal(new[] { Src, Wav }, Get<DataTable>("VideoTable").Rows.Cast<DataRow>().Select(r => r["filepath"]));

            Call("LoadSelectedVideo", null, new DataGridViewCellEventArgs(0, 0));
            Assert.Equal(Src, Get<TextBox>("pathTextBox").Text);
            Assert.Equal("320*240 时长:6.00", Get<Label>("SizeLabel").Text);
            Assert.Equal(6m, Get<NumericUpDown>("DurationInput").Value);
        }

        [Fact]
        public void ClipListAddsTakesThePlayerPositionDeletesAndClears()
        {
            Start(11, Clip, Wav);
            Assert.Equal(new object[] { Clip, 320, 240, 2m }, Clips.Rows[0].ItemArray.Skip(2).Take(4));
            Assert.Equal(new object[] { Wav, 0, 0, 3m }, Clips.Rows[1].ItemArray.Skip(2).Take(4));
            DataGridView grid = Get<DataGridView>("fileGrid2");
            var click = Message.Create(grid.Handle, 0x201, IntPtr.Zero, IntPtr.Zero); // WM_LBUTTONDOWN, after the file dialogs closed
            Application.FilterMessage(ref click);
            Assert.True(media.ContainsFocus); // where typed keys go
            System.Threading.Thread.Sleep(1200);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            grid.BeginEdit(false); // under Mono the double-click's second click opens the cell's editor
            Call("OnFileGridCellClick", grid, new DataGridViewCellEventArgs(0, 0));
            grid.EndEdit();
            Assert.Matches("^00:00:0[1-9]$", Clips.Rows[0][0].ToString());
            grid.ClearSelection();
            grid.Rows[1].Selected = true;
            Click("refreshButton");
            Assert.Equal(new[] { Clip }, Clips.Rows.Cast<DataRow>().Select(r => r[2]));
            Click("moveDownButton");
            Assert.Equal(0, Clips.Rows.Count);
        }

        [Fact]
        public void WordTextThroughTheWordStandIn()
        {
            string xml = Path.Combine(Work, "text.xml");
            File.WriteAllText(xml, "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p><w:r><w:t>第一行</w:t></w:r></w:p><w:p><w:r><w:t>第二行</w:t></w:r></w:p></w:body></w:document>");
            Assert.Equal("第一行\r第二行\r", Call("ExtractWordText", xml));
        }

        [Fact]
        public void Mode5AddsTheMusicLoopedOrMixed()
        {
            Start(5, Clip);
            Assert.Equal(".mp4 audio:6.0 video:6.0 320x240", Process());
            Get<CheckBox>("intervalCheckBox").Checked = true;
            Assert.Equal(".mp4 audio:6.0 video:6.0 320x240", Process());
        }

        [Fact]
        public void Mode6ConcatenatesAndImportOpensTheResult()
        {
            Start(6, Clip, Clip);
            Assert.Equal(".mp4 audio:10.0 video:10.0 320x240", Process());
            Assert.False(File.Exists("main.ts") || File.Exists("part0.ts"));
            Click("importButton");
            string result = Path.Combine(output, Get<TextBox>("albumBox").Text);
            TalranorMediaPlayer window = Application.OpenForms.OfType<TalranorMediaPlayer>().Single();
            Assert.Equal(result, window.MediaFile.Replace('\\', '/'));
            // its player reads the length of the result's Windows path and stops at its end
            var player = (AxWMPLib.AxWindowsMediaPlayer)typeof(TalranorMediaPlayer).GetField("mediaPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            Stopwatch clock = Stopwatch.StartNew();
            while (player.playState == WMPLib.WMPPlayState.wmppsPlaying && clock.Elapsed.TotalSeconds < 15)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal(WMPLib.WMPPlayState.wmppsMediaEnded, player.playState);
            Assert.True(clock.Elapsed.TotalSeconds > 8, clock.Elapsed.ToString()); // at the end of its 10 seconds
        }

        [Fact]
        public void Mode7VideoGridRowsAndTiles()
        {
            Start(7, Clip, Clip, Clip);
            Get<NumericUpDown>("hotkeyUpDown").Value = 3;
            Assert.Equal(".mp4 audio:6.0 video:6.0 480x240", Process());
        }

        [Fact]
        public void Mode8EditsWithinATimeRange()
        {
            Start(8);
            Type("bitDepthUpDown", 2, 1);
            Type("DurationInput", 5, 4);
            var results = new List<string>();
            for (int i = 0; i < 8; i++)
            {
                Get<ComboBox>("categoryComboBox").SelectedIndex = i;
                Get<TextBox>("fileTextBox").Text = i == 6 ? Logo : "水印";
                results.Add(Process());
            }
            Assert.Equal(new[]
            {
                ".mp4 audio:3.0 video:3.0 320x240", // cut
                ".mp4 audio:3.0 video:3.0 320x240", // delete the middle
                ".mp4 audio:3.0 video:3.0 240x200", // crop
                ".mp4 audio:6.0 video:6.0 320x240", // blur a region
                ".mp4 audio:6.0 video:6.0 320x240", // draw a box
                ".mp4 audio:3.0 video:3.0 240x200", // resize
                ".mp4 audio:3.0 video:3.0 320x240", // image watermark
                ".mp4 audio:6.0 video:6.0 320x240", // text watermark
            }, results);
        }

        [Fact]
        public void Mode9CustomFilter()
        {
            Start(9);
            answers.Enqueue(box =>
            {
                All(box).OfType<TextBox>().First().Text = "scale=160:120";
                ((Button)typeof(InputBox).GetField("btnOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).PerformClick();
                return true;
            });
            Assert.Equal(".mp4 audio:6.0 video:6.0 160x120", Process());
        }

        [Fact]
        public void Mode11InsertsTheClipAtItsTime()
        {
            Start(11, Clip);
            Clips.Rows[0][0] = "00:00:03";
            Assert.Equal(".mp4 audio:8.0 video:8.0 320x240", Process());
        }

        [Fact]
        public void Modes12To17()
        {
            Start(12);
            Assert.Equal(".mp4 audio:6.0 video:6.0 320x240", Process());
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 13;
            Assert.Equal(".wav audio:6.0", Process());
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 14;
            Get<ComboBox>("accentComboBox").SelectedIndex = 3;
            Assert.Equal(".flv audio:6.0 video:6.0 320x240", Process());
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 16;
            Type("echoUpDown", 2, 1);
            var end = Get<NumericUpDown>("ClipLengthInput");
            var text = end.Controls.OfType<TextBox>().Single();
            var doubleClick = Message.Create(text.Handle, 0x203, IntPtr.Zero, IntPtr.Zero); // WM_LBUTTONDBLCLK, as the message loop hands it on
            Assert.True(Application.FilterMessage(ref doubleClick));
            Assert.Equal(end.Text.Length, text.SelectionLength);
            Type("ClipLengthInput", 5, 3);
            Assert.Equal(".mp4 audio:2.0 video:2.0 320x240", Process());
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 15;
            Pick("moveUpButton", Clip);
            Assert.Equal(".mp4 audio:8.0 video:6.0 320x240", Process());
            Pick("actionButton", Wav);
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 17;
            Get<ComboBox>("layoutComboBox").SelectedIndex = 3;
            Assert.Equal(".mp3 audio:3.0", Process());
        }
    }
}
