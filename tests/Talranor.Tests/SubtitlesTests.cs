using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    // The subtitle grid (mode 0): its toolbar, cell editing, project files, preview and burning the rows in.
    public class SubtitlesTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "subtitles" + Guid.NewGuid().ToString("N"));
        private readonly Media media = new Media();
        private readonly Timer answer = new Timer { Interval = 100 };
        private string fileName;                 // typed into the next file dialog
        private Func<Form, bool> onForm = f => false;  // what a test does in a dialog instead of OK

        // The main window started as Program.Main does, the output folder a temporary one, and a black
        // 4-second video with sound opened through the file dialog of the video button.
        public SubtitlesTests()
        {
            Directory.CreateDirectory(dir);
            Run("/usr/bin/ffmpeg", "-y -f lavfi -i color=c=black:s=320x240:d=4 -f lavfi -i sine=d=4 -pix_fmt yuv420p -shortest \"" + dir + "/v.mp4\"");
            answer.Tick += (s, e) => Answer();
            answer.Start();
            media.Show();
            Get<TextBox>("titleBox").Text = dir;
            fileName = dir + "/v.mp4";
            Get<Button>("actionButton").PerformClick();
        }

        public void Dispose()
        {
            answer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Dispose();
            }
            Directory.Delete(dir, true);
        }

        private T Get<T>(string name) => (T)typeof(Media).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(media);

        private DataGridView Grid => Get<DataGridView>("dataGrid");
        private DataTable Table => Get<DataTable>("dataTable");

        private static void Run(string exe, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardError = true }))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
            }
        }

        // Answers the modal dialogs the program opens: a file name into file dialogs, OK to the others.
        private void Answer()
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (form == null) return;
            if (onForm(form)) return;
            Control[] all = All(form).ToArray();
            ComboBox name = all.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (all.Any(c => c.Text == "File name:") && name != null)
            {
                name.Text = fileName;
            }
            Button ok = all.OfType<Button>().FirstOrDefault(b => new[] { "OK", "Open", "Save", "保存" }.Contains(b.Text));
            if (ok != null) ok.PerformClick(); else form.Close();
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control z in All(k)) yield return z;
            }
        }

        [Fact]
        public void AddedRowsGetTheirDefaults()
        {
            int rows = Grid.Rows.Count;
            Click("duplicateButton");
            DataGridViewRow row = Grid.Rows[rows];
            Assert.Equal("字幕", row.Cells["ms"].Value);
            Assert.NotNull(Grid.Rows[0].Cells["原文"].Style.Font); // the window's first rows too
            Assert.Equal("0", row.Cells["pos"].Value.ToString());
            Assert.Equal(Color.White, row.Cells["原文"].Style.ForeColor);
            Assert.NotNull(row.Cells["原文"].Style.Font);
        }

        // A typed row: its text, times 1-3 s and its centre in the middle of the picture.
        private DataGridViewRow Typed(string text)
        {
            Click("duplicateButton");
            DataGridViewRow row = Grid.Rows[Grid.Rows.Count - 1];
            row.Cells["原文"].Value = text;
            row.Cells["开始时间"].Value = "00:00:01";
            row.Cells["结束时间"].Value = "00:00:03";
            row.Cells["x"].Value = 160;
            row.Cells["y"].Value = 120;
            return row;
        }

        // The mean brightness of the output's frame at a time (the source is black).
        private int Brightness(string video, double seconds)
        {
            string png = dir + "/f.png";
            Run("/usr/bin/ffmpeg", "-y -ss " + seconds + " -i \"" + video + "\" -frames:v 1 \"" + png + "\"");
            using (Bitmap frame = new Bitmap(png))
            {
                long sum = 0;
                for (int y = 0; y < frame.Height; y++)
                    for (int x = 0; x < frame.Width; x++) sum += frame.GetPixel(x, y).G;
                return (int)(sum * 100 / (frame.Width * frame.Height));
            }
        }

        [Fact]
        public void Mode0BurnsTheRowsInAtTheirTimes()
        {
            Typed("字幕测试文字");
            Click("ProcessButton");
            string output = Path.Combine(dir, Get<TextBox>("albumBox").Text);
            Assert.True(File.Exists(output), output);
            Assert.True(Brightness(output, 2) > Brightness(output, 0.5));
            Assert.Equal(0, Brightness(output, 3.5));
        }

        // What the user's mouse or keys raise on a control.
        private static void Raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        // A click of the mouse on a button: the button takes the focus, the grid ends its edit.
        private void Click(string button)
        {
            Get<Button>(button).Focus();
            Get<Button>(button).PerformClick();
        }

        private DataGridViewCellEventArgs Cell(string column, DataGridViewRow row) => new DataGridViewCellEventArgs(Grid.Columns[column].Index, row.Index);

        [Fact]
        public void ToolbarInsertsAboveDeletesSelectedAndClears()
        {
            DataGridViewRow row = Typed("甲");
            Typed("乙");
            row.Cells["原文"].Style.ForeColor = Color.Red;
            Grid.CurrentCell = row.Cells["原文"];
            Click("redoButton");
            Assert.Equal("", Table.Rows[row.Index]["原文"]);
            Assert.Equal("甲", Table.Rows[row.Index + 1]["原文"]);
            Assert.Equal(Color.Red, Grid.Rows[row.Index + 1].Cells["原文"].Style.ForeColor);
            Assert.NotNull(Grid.Rows[row.Index + 2].Cells["原文"].Style.Font);
            Grid.ClearSelection();
            Grid.Rows[row.Index + 1].Selected = true;
            Click("deleteFileButton");
            Assert.Equal("乙", Table.Rows[row.Index + 1]["原文"]);
            Click("renameButton");
            Assert.Equal(0, Grid.Rows.Count);
        }

        [Fact]
        public void CtrlVPastesTheScriptIntoRows()
        {
            Clipboard.SetText("第一句~第二句");
            int rows = Table.Rows.Count;
            Raise(Grid, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V)); // Yes (OK): added after the rows
            Assert.Equal(new[] { "第一句", "第二句" }, Table.Rows.Cast<DataRow>().Skip(rows).Select(r => r["原文"]));
            Assert.Equal("字幕", Table.Rows[rows + 1]["ms"]);
            onForm = f =>
            {
                if (f.Text != "文稿生成重排字幕切片列表") return false;
                All(f).OfType<Button>().First(b => b.Text == "Cancel").PerformClick(); // No: cleared first
                return true;
            };
            Raise(Grid, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
            Assert.Equal(new[] { "第一句", "第二句" }, Table.Rows.Cast<DataRow>().Select(r => r["原文"]));
        }

        [Fact]
        public void RightClickMenuSplitsIntoTimedCharactersAndGroupsThemBack()
        {
            Click("renameButton");
            Typed("你好吗");
            Raise(Grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            ContextMenuStrip menu = Get<ContextMenuStrip>("contextMenu");
            Assert.True(menu.Visible);
            menu.Items[0].PerformClick();
            Assert.Equal(new[] { "你", "好", "吗" }, Table.Rows.Cast<DataRow>().Select(r => r["原文"]));
            Assert.Equal("0:00:01.667", Table.Rows[1]["开始时间"]);
            menu.Items[1].PerformClick();
            Assert.Equal("你好吗", Table.Rows.Cast<DataRow>().Single()["原文"]);
        }

        [Fact]
        public void SentenceResultsAreTimedFromTheirSegment()
        {
            DataTable pending = Table.Clone();
            pending.Rows.Add("2024-01-01 00:00:01", "2024-01-01 00:00:02", "今天");
            pending.Rows.Add("2024-01-01 00:00:01", "2024-01-01 00:00:04", "今天天气很好。");
            object[] args = { pending, 1, 60 };
            typeof(Media).GetMethod("AdjustRowTimings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(media, args);
            DataRow sentence = ((DataTable)args[0]).Rows.Cast<DataRow>().Single();
            Assert.Equal("今天天气很好。", sentence["原文"]);
            Assert.Equal(new DateTime(2024, 1, 1, 0, 1, 4), Convert.ToDateTime(sentence["结束时间"]));
        }

        [Fact]
        public void DeleteCheckBoxStripsTheSentenceMarks()
        {
            DataGridViewRow row = Typed("你好，世界。");
            Get<CheckBox>("DeleteCheckBox").Checked = true;
            Assert.Equal("你好 世界 ", row.Cells["原文"].Value);
        }

        // A click on a cell: it opens the cell's editor (EditOnEnter), which takes the next click and what is typed.
        private Control ClickCell(string column, DataGridViewRow row)
        {
            Rectangle cell = Grid.GetCellDisplayRectangle(Grid.Columns[column].Index, row.Index, false);
            Raise(Grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
            Raise(Grid, "OnCellClick", Cell(column, row));
            return Grid.EditingControl;
        }

        [Fact]
        public void DoubleClickTakesThePlayersPositionIntoTheTime()
        {
            DataGridViewRow row = Grid.Rows[0];
            var player = Get<AxWMPLib.AxWindowsMediaPlayer>("mediaPlayer").Ctlcontrols;
            player.stop(); // played again from the start, as with the player's buttons
            player.play();
            System.Threading.Thread.Sleep(1500);
            Raise(ClickCell("结束时间", row), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal("00:00:01.000", row.Cells["结束时间"].Value);
        }

        [Fact]
        public void ClickedCellsKeepTheirTimeAndTakeWhatIsTyped()
        {
            DataGridViewRow row = Grid.Rows[2];
            object end = row.Cells["结束时间"].Value;
            Control time = ClickCell("结束时间", row);
            Assert.True(time.Focused);
            Grid.EndEdit();
            Assert.Equal(end, row.Cells["结束时间"].Value);  // not the first entry of the cell's list
            ClickCell("原文", row).Text = "hello world";
            ClickCell("结束时间", row).Text = "00:00:02";
            Grid.EndEdit();
            Assert.Equal("hello world", row.Cells["原文"].Value);
            Assert.Equal("00:00:02", row.Cells["结束时间"].Value);
            ClickCell("x", row);
            Assert.True(Grid.EndEdit()); // left unchanged: shown "0.0", an Int32
            ClickCell("x", row).Text = "160";
            ClickCell("y", row).Text = "120";
            Grid.EndEdit();
            Assert.Equal(new object[] { 160, 120 }, new[] { row.Cells["x"].Value, row.Cells["y"].Value });
        }

        [Fact]
        public void AssEditorColoursTheSelectedTextOfTheRow()
        {
            DataGridViewRow row = Typed("红字");
            onForm = f =>
            {
                if (!(f is AssEditor)) return false;
                onForm = g => false;
                ModesTests.Type((NumericUpDown)typeof(AssEditor).GetField("timeSlot", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f), 40, 50);
                ((RichTextBox)typeof(AssEditor).GetField("richText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).SelectAll();
                f.BeginInvoke((Action)All(f).OfType<Button>().First(b => b.Name == "BtnColor").PerformClick);
                return true;
            };
            Raise(Grid, "OnCellDoubleClick", Cell("原文", row));
            Assert.Equal("{\\c&H000000&}红字", row.Cells["原文"].Value);
        }

        // A dynamic-colour LRC row keeps each of its ten alignments, the bottom ones too.
        [Fact]
        public void AssEditorStoresTheAlignmentOfADynamicColourRow()
        {
            DataGridViewRow row = Typed("歌词");
            row.Cells["ms"].Value = "LRC动态颜色";
            row.Cells["特效"].Value = "0";
            onForm = f =>
            {
                if (!(f is AssEditor)) return false;
                ((ComboBox)typeof(AssEditor).GetField("cmbAlignment", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).SelectedIndex = 8;
                f.Close();
                return true;
            };
            Raise(Grid, "OnCellDoubleClick", Cell("原文", row));
            Assert.Equal("8", row.Cells["特效"].Value.ToString());
        }

        [Fact]
        public void FontAndColoursArePickedForACellOrAColumn()
        {
            DataGridViewRow first = Typed("甲");
            DataGridViewRow row = Typed("乙");
            Raise(Grid, "OnCellClick", Cell("背景色", row));
            Assert.Equal(Color.Black.ToArgb(), row.Cells["原文"].Style.BackColor.ToArgb());
            Raise(Grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(Grid.Columns["前景色"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.Equal(Color.Black.ToArgb(), first.Cells["原文"].Style.ForeColor.ToArgb());
        }

        [Fact]
        public void RightClickOnTheColourButtonColoursTheSelectedRowsLikeARainbow()
        {
            DataGridViewRow row = Typed("彩虹");
            Grid.ClearSelection();
            row.Selected = true;
            Raise(Get<Button>("undoButton"), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Assert.Equal("{\\c&H0000FF&}彩{\\c&H00A5FF&}虹", row.Cells["原文"].Value);
        }

        [Fact]
        public void TheCheckBoxShowsTheTranslationColumn()
        {
            Get<CheckBox>("columnVisibilityCheckBox").Checked = true;
            Assert.True(Grid.Columns["en"].Visible);
        }

        [Fact]
        public void ProjectsAreSavedAndLoadedBackUnchanged()
        {
            DataGridViewRow row = Typed("{\\b1}项目");
            row.Cells["原文"].Style.ForeColor = Color.Red;
            row.Cells["荧光"].Value = 2;
            Get<Button>("clearButton").Tag = fileName = dir + "/p.xml";
            Raise(Get<Button>("openFolderButton"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Click("renameButton");
            Click("clearButton");
            row = Grid.Rows[Grid.Rows.Count - 1];
            Assert.Equal("{\\b1}项目", row.Cells["原文"].Value);
            Assert.Equal("00:00:03", row.Cells["结束时间"].Value);
            Assert.Equal(2, row.Cells["荧光"].Value);
            Assert.Equal(Color.Red.ToArgb(), row.Cells["原文"].Style.ForeColor.ToArgb());
        }

        [Fact]
        public void SavingIntoAMissingFolderShowsWhyAndGoesOn()
        {
            Typed("项目");
            var shown = new System.Collections.Generic.List<string>();
            onForm = f =>
            {
                shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
                return false;
            };
            Get<Button>("clearButton").Tag = dir + "/missing/p.xml";
            Raise(Get<Button>("openFolderButton"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.StartsWith("保存失败：", shown[0]);
            Assert.False(Directory.Exists(dir + "/missing"));
        }

        [Fact]
        public void PreviewPlaysAClipWithTheCurrentRowBurntIn()
        {
            Grid.CurrentCell = Typed("预览").Cells["原文"];
            Click("copyLogButton");
            string clip = Get<AxWMPLib.AxWindowsMediaPlayer>("mediaPlayer").URL.Replace('\\', '/');
            Assert.EndsWith(".avi", clip);
            Assert.True(Brightness(clip, 0.5) > 0);
            File.Delete(clip);
        }

        [Fact]
        public void OnTheSecondTabMode0FirstMakesTheBackgroundVideoWithMusic()
        {
            Typed("背景");
            Get<TabControl>("mainTabs").SelectedIndex = 1;
            Get<NumericUpDown>("offsetUpDown").Value = 160;
            Get<NumericUpDown>("scaleUpDown").Value = 120;
            Get<TextBox>("filePathTextBox").Text = dir + "/v.mp4";
            Click("ProcessButton");
            string output = Path.Combine(dir, Get<TextBox>("albumBox").Text);
            using (Process probe = Process.Start(new ProcessStartInfo("/usr/bin/ffprobe", "-v error -show_entries stream=codec_type,width,height -of csv=p=0 \"" + output + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                Assert.Equal("video,160,120\naudio", probe.StandardOutput.ReadToEnd().Trim());
            }
            Assert.True(Brightness(output, 2) > Brightness(output, 0.5));
            File.Delete("bg.mp4");
            File.Delete("bgm.mp4");
        }

        [Fact]
        public void HelpButtonOpensTheHelp()
        {
            Get<Button>("nextButton").PerformClick();
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is HelpForm);
        }

        [Fact]
        public void LibraryToggleFitsTheTextColumnToTheGrid()
        {
            Get<Button>("previousButton").PerformClick();
            Get<Button>("previousButton").PerformClick();
            Assert.True(Grid.Columns["原文"].Width >= Grid.Columns["原文"].MinimumWidth);
        }
    }
}
