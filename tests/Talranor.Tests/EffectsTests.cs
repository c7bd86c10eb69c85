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
    // The main window's image list, preview frame and modes 1-4 and 10, on media made with ffmpeg.
    public class EffectsTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "talranor-effects-" + Guid.NewGuid().ToString("N"));
        private readonly DateTime started = DateTime.Now;
        private readonly Media media;

        public EffectsTests()
        {
            Directory.CreateDirectory(dir + "/out");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=320x240:rate=25 -f lavfi -i sine=frequency=440 -t 6 -pix_fmt yuv420p -shortest \"" + dir + "/v.mp4\"");
            Run("ffmpeg", "-v error -f lavfi -i color=red:size=80x60 -frames:v 1 \"" + dir + "/red.png\"");
            Run("ffmpeg", "-v error -f lavfi -i color=blue:size=80x60 -frames:v 1 \"" + dir + "/blue.png\"");
            Run("ffmpeg", "-v error -f lavfi -i color=green:size=80x60 -frames:v 1 \"" + dir + "/green.jpg\"");
            Run("ffmpeg", "-v error -f lavfi -i color=white:size=80x60 -vf drawbox=20:15:40:30:green:t=fill -frames:v 1 \"" + dir + "/box.png\"");
            media = new Media();
            media.Show();
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != media).ToArray())
            {
                form.Dispose();
            }
            Get<TextBox>("titleBox").Text = dir + "/out";
            // the video list's double click opens a video, as a file opened with 选择 is listed there
            Get<DataTable>("VideoTable").Rows.Add(dir + "/v.mp4", "");
            Call("LoadSelectedVideo", null, new DataGridViewCellEventArgs(0, 0));
        }

        public void Dispose()
        {
            media.Dispose();
            Directory.Delete(dir, true);
            // the preview frame and the matted images
            foreach (string file in Directory.GetFiles(Application.StartupPath + "/Temp").Where(f => File.GetLastWriteTime(f) >= started && (f.EndsWith(".png") || f.EndsWith("preview.jpg"))))
            {
                File.Delete(file);
            }
        }

        private T Get<T>(string name) => (T)typeof(Media).GetField(name, Any).GetValue(media);

        private object Call(string name, params object[] args) => typeof(Media).GetMethod(name, Any).Invoke(media, args);

        private static string Run(string tool, string args)
        {
            var start = new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return output;
            }
        }

        private string Probe(string file, string entries) => Run("ffprobe", "-v error -show_entries " + entries + " -of csv=p=0 \"" + file + "\"");

        private Color Pixel(string file, double seconds, int x, int y)
        {
            string png = dir + "/frame.png";
            Run("ffmpeg", "-v error -y -ss " + seconds + " -i \"" + file + "\" -frames:v 1 \"" + png + "\"");
            using (var bitmap = new Bitmap(png))
                return bitmap.GetPixel(x, y);
        }

        private static bool Near(Color c, Color d) => Math.Abs(c.R - d.R) < 40 && Math.Abs(c.G - d.G) < 40 && Math.Abs(c.B - d.B) < 40;

        // A row as AddImages adds it, with the columns the user then fills.
        private DataRow AddImage(string name, string start, string end, int x, int y)
        {
            DataTable images = Get<DataTable>("ImageTable");
            images.Rows.Add(images.Rows.Count, start, end, name, dir + "/" + name, 80, 60, x, y);
            return images.Rows[images.Rows.Count - 1];
        }

        // Runs an action, answering the message box or dialog it shows.
        private static void Answering(DialogResult answer, Action action)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    form.DialogResult = answer;
                    form.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
        }

        // Sets the mode, presses 开始制作 and returns the newest file of the output folder.
        private string Process(int mode, DialogResult answer = DialogResult.OK)
        {
            Get<ComboBox>("MediaTypeBox").SelectedIndex = mode;
            Answering(answer, () => Get<Button>("ProcessButton").PerformClick());
            return Directory.GetFiles(dir + "/out").OrderBy(f => File.GetLastWriteTime(f)).LastOrDefault();
        }

        [Fact]
        public void ImageListFillsTimesDeletesClearsAndOffersTheComboCells()
        {
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 2;
            AddImage("red.png", "", "00:00:06", 0, 0);
            AddImage("blue.png", "", "00:00:06", 0, 0);
            var grid = Get<DataGridView>("ImageGrid");
            Call("OnRowsAdded", grid, new DataGridViewRowsAddedEventArgs(0, 1));
            Assert.IsType<DataGridViewComboBoxCell>(grid.Rows[0].Cells["pos"]);
            Assert.IsType<DataGridViewCheckBoxCell>(grid.Rows[0].Cells["AddThis3"]);

            Answering(DialogResult.OK, () => Call("ConfirmAndFillTimes", null, EventArgs.Empty));
            DataTable images = Get<DataTable>("ImageTable");
            Assert.Equal("00:00:03.00", images.Rows[0]["结束时间"]);
            Assert.Equal("00:00:03.00", images.Rows[1]["开始时间"]);

            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            Call("OnRefreshClick", null, EventArgs.Empty);
            Assert.Equal("blue.png", images.Rows.Cast<DataRow>().Single()["Name"]);
            Assert.Single(Get<ListView>("ThumbnailList").Items);

            Call("ClearAll", null, EventArgs.Empty);
            Assert.Equal(0, images.Rows.Count);
        }

        [Fact]
        public void PlayerPositionGoesToTheRowsTimeAndPreviewFrameWhoseClickSetsItsPlace()
        {
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 2;
            AddImage("red.png", "", "00:00:06", 0, 0);
            var grid = Get<DataGridView>("ImageGrid");
            grid.CurrentCell = grid.Rows[0].Cells["x"];
            System.Threading.Thread.Sleep(1200);
            Call("ImageGridCellClick", grid, new DataGridViewCellEventArgs(1, 0));
            Assert.Equal("00:00:01", Get<DataTable>("ImageTable").Rows[0]["开始时间"]);
            Call("ImageGridCellClick", grid, new DataGridViewCellEventArgs(3, 0));
            using (ShowImage view = Application.OpenForms.OfType<ShowImage>().Single())
                Assert.Equal(dir + "/red.png", view.imgFile);

            Call("ToggleUiMode", null, null);
            var cover = Get<PictureBox>("coverPictureBox");
            Assert.True(cover.Visible);
            Assert.Equal(new Size(320, 240), cover.Image.Size);

            double rate = Get<double>("playbackRate");
            Call("RecordClickPosition", cover, new MouseEventArgs(MouseButtons.Left, 1, (int)(100 * rate), (int)(50 * rate), 0));
            DataRow row = Get<DataTable>("ImageTable").Rows[0];
            Assert.InRange(Convert.ToInt32(row["x"]), 99, 101);
            Assert.InRange(Convert.ToInt32(row["y"]), 49, 51);
            Assert.False(cover.Visible);
        }

        [Fact]
        public void Mode1WritesTheListedImagesInTheirOrderAtTheFrameRate()
        {
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 1;
            AddImage("red.png", "", "", 0, 0);
            AddImage("blue.png", "", "", 0, 0);
            AddImage("green.jpg", "", "", 0, 0);       // a JPEG, read by System.Drawing for its thumbnail and then by OpenCV
            Call("RebuildThumbnails");
            var list = Get<ListView>("ThumbnailList");
            Assert.Equal(new[] { 0, 1, 2 }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
            Assert.Equal(60, Get<ImageList>("Thumbnails").Images[1].Width);
            list.InsertionMark.Index = 1;
            list.InsertionMark.AppearsAfterItem = true;
            Call("OnListDragDrop", list, new DragEventArgs(new DataObject(list.Items[0]), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            Get<NumericUpDown>("sampleRateUpDown").Value = 2;

            string video = Process(1);
            Assert.Equal("80,60,2/1,3", Probe(video, "stream=width,height,r_frame_rate,nb_frames"));
            Assert.True(Near(Color.Blue, Pixel(video, 0, 40, 30)));
            Assert.True(Near(Color.Red, Pixel(video, 0.5, 40, 30)));
            Assert.True(Near(Color.Green, Pixel(video, 1, 40, 30)));
        }

        [Fact]
        public void Mode2OverlaysTheMarkedImagesAtTheirTimesPlacesMattedOrZoomed()
        {
            AddImage("red.png", "00:00:01", "00:00:02", 20, 30)["AddThis3"] = true;
            DataRow box = AddImage("box.png", "00:00:03", "00:00:05", 200, 100);
            box["AddThis3"] = true;
            box["HideExchange"] = true;
            AddImage("blue.png", "00:00:01", "00:00:05", 0, 0);

            string video = Process(2);
            Assert.True(Near(Color.Red, Pixel(video, 1.5, 60, 60)));
            Assert.False(Near(Color.Red, Pixel(video, 3.5, 60, 60)));
            Assert.False(Near(Color.Blue, Pixel(video, 1.5, 2, 2)));
            Assert.True(Near(Color.Green, Pixel(video, 4, 240, 130)));
            Assert.False(Near(Color.White, Pixel(video, 4, 203, 103)));

            box["zoom"] = 2.0;
            box["cx"] = 200;
            box["cy"] = 100;
            video = Process(2);
            Assert.False(Near(Color.Green, Pixel(video, 3.1, 270, 150)));
            Assert.True(Near(Color.Green, Pixel(video, 4.9, 270, 150)));
        }

        [Fact]
        public void Mode3OverlaysTheListedVideoAtItsTimeKeepingTheAudioAndMixesAFadedRow()
        {
            Run("ffmpeg", "-v error -f lavfi -i color=red:size=160x120:rate=25 -f lavfi -i sine=frequency=1000 -t 4 -pix_fmt yuv420p -shortest \"" + dir + "/red.mp4\"");
            DataTable files = Get<DataTable>("fileTable");
            files.Rows.Add("00:00:01", "00:00:04", dir + "/red.mp4", 160, 120, 4, 100, 60);
            files.Rows[0]["AddThis3"] = true;

            string video = Process(3);
            Assert.Equal("video\naudio", Probe(video, "stream=codec_type"));
            Assert.True(Near(Color.Red, Pixel(video, 2, 180, 120)));
            Assert.False(Near(Color.Red, Pixel(video, 0.5, 180, 120)));

            files.Rows[0]["HideExchange"] = true;
            video = Process(3);
            Assert.StartsWith("h264,150\naac", Probe(video, "stream=codec_name,nb_frames"));
            Assert.True(Tone(video, 1.2) > Tone(video, 0.2) + 15);
        }

        // The level (dB) of the row's 1 kHz tone in 0.3 s of the audio.
        private double Tone(string file, double seconds)
        {
            string level = Run("ffmpeg", "-v error -ss " + seconds + " -t 0.3 -i \"" + file + "\" -af bandpass=f=1000:width_type=q:w=10,astats=metadata=1:reset=0,ametadata=print:key=lavfi.astats.Overall.RMS_level:file=- -f null -");
            return double.Parse(level.Split('=').Last(), System.Globalization.CultureInfo.InvariantCulture);
        }

        [Theory]
        [InlineData(0, ".mp4", "320,240")]
        [InlineData(7, ".mp4", "400,320")]
        [InlineData(19, ".mp4", "320,240")]
        [InlineData(22, ".gif", "160,120")]
        public void Mode4WritesTheEffectOfModeCombo(int effect, string extension, string size)
        {
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 4;
            Get<ComboBox>("ModeCombo").SelectedIndex = effect;
            Get<NumericUpDown>("echoUpDown").Value = 1;
            Get<NumericUpDown>("ClipLengthInput").Value = 3;
            string video = Process(4);
            Assert.Equal(extension, Path.GetExtension(video));
            Assert.Equal(size, Probe(video, "stream=width,height").Split('\n')[0]);
        }

        [Fact]
        public void Mode10ExtractsTheRangeAtTheRateWithTheBackgroundRemoved()
        {
            Get<ComboBox>("MediaTypeBox").SelectedIndex = 10;
            Get<NumericUpDown>("durationUpDown").Value = 1;
            Get<NumericUpDown>("speedUpDown").Value = 3;
            Get<NumericUpDown>("rateUpDown").Value = 2;
            Get<CheckBox>("coverCheckBox").Checked = true;
            Process(10, DialogResult.Cancel);
            string[] frames = Directory.GetFiles(dir + "/out", "*.png");
            Assert.Equal(4, frames.Length);
            Assert.Equal("320,240,rgba", Probe(frames[0], "stream=width,height,pix_fmt"));
        }
    }
}
