using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ScreenRecorder;
using Talranor.UI;
using VideoCapture;
using Xunit;

namespace Talranor.Tests
{
    // Recording and speech output: the recorder window (mode 19), microphone recording (mode 18),
    // text to speech (mode 20) and the recorder view model, on the ffmpeg launcher's stand-in devices.
    public class RecorderTests
    {
        private const string Microphone = "麦克风 (Realtek High Definition Audio)";

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        // Lets the forms' messages run (async loads, timers) for the given time.
        private static void Pump(int milliseconds, Func<bool> until = null)
        {
            for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < milliseconds && (until == null || !until());)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // Mono's WinForms synchronization context posts to the thread that made the first one, which may be
        // another test's: this one (installed instead of it) runs the awaits' continuations on the test's thread.
        internal sealed class ThisThreadContext : SynchronizationContext
        {
            private readonly Control control = new Control();

            public ThisThreadContext()
            {
                control.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                control.BeginInvoke(d, state);
            }
        }

        // A WinForms timer that closes every message box opened while it runs.
        private static System.Windows.Forms.Timer CloseMessageBoxes()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    form.Close();
            };
            timer.Start();
            return timer;
        }

        // The main window as the program shows it (its Load runs the licence check: a fresh install's trial),
        // output folder set to a fresh temporary one, the given mode chosen.
        private static Media MainWindow(int mode, out string folder)
        {
            var media = new Media();
            media.Show();
            folder = Path.Combine(Path.GetTempPath(), "recorder-" + mode);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Field<TextBox>(media, "titleBox").Text = folder;
            Field<ComboBox>(media, "MediaTypeBox").SelectedIndex = mode;
            return media;
        }

        private static void CloseAll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            SynchronizationContext.SetSynchronizationContext(null);
        }

        // codec names of the streams, then the length in seconds
        private static string[] Probe(string file)
        {
            var p = Process.Start(new ProcessStartInfo(Application.StartupPath + "/ffmpeg/ffprobe.exe", "-v error -show_entries format=duration:stream=codec_name -of csv=p=0 \"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static double Seconds(string[] probe) => double.Parse(probe.Last(), CultureInfo.InvariantCulture);

        [Fact]
        public void RecorderWindowListsDevicesRecordsTheScreenAndStops()
        {
            SynchronizationContext.SetSynchronizationContext(new ThisThreadContext());
            MainWindow(19, out string folder);
            Recorder recorder = Application.OpenForms.OfType<Recorder>().Single();
            Pump(20000, () => Field<ComboBox>(recorder, "cbxAudFmt").DataSource != null);
            Assert.Equal(new[] { "USB Camera" }, Field<ComboBox>(recorder, "cbxCamera").DataSource);
            Assert.Equal(new[] { Microphone }, Field<ComboBox>(recorder, "cbxSound").DataSource);
            Assert.Equal("aac", Field<ComboBox>(recorder, "cbxAudFmt").Text);

            Field<TextBox>(recorder, "textBox2").Text = folder; // as chosen with btnChoosePath
            string[] recorded = new string[2];
            for (int i = 0; i < 2; i++)
            {
                // screen with camera and microphone, then screen with microphone
                Field<Button>(recorder, i == 0 ? "btStart" : "btOpen").PerformClick();
                Pump(3000);
                Field<Button>(recorder, "btStop").PerformClick();
                recorded[i] = Field<TextBox>(recorder, "tb_CmdLine").Text;
            }
            CloseAll();
            foreach (string file in recorded)
            {
                string[] probe = Probe(file);
                Assert.Equal(new[] { "h264", "aac" }, probe.Take(2));
                Assert.InRange(Seconds(probe), 1, 4.5); // ffmpeg starts late on a loaded machine; the stop ends it
            }
        }

        [Fact]
        public void TextToSpeechWritesTheTypedTextToAWav()
        {
            Media media = MainWindow(20, out string folder);
            Field<TextBox>(media, "outputPathBox").Text = "录屏工具已经准备好了。The recorder is ready.";
            using (CloseMessageBoxes())
                Field<Button>(media, "ProcessButton").PerformClick();
            string wav = Path.Combine(folder, Field<TextBox>(media, "albumBox").Text);
            CloseAll();
            string[] probe = Probe(wav);
            Assert.Equal("pcm_s16le", probe[0]);
            Assert.InRange(Seconds(probe), 2, 10);
        }

        // NAudio's capture needs Windows' winmm: here the recording never starts (its error is shown), its WAV
        // file is made, empty, and the button still toggles.
        [Fact]
        public void MicrophoneRecordingStartsAndStopsOnTheProcessButton()
        {
            Media media = MainWindow(18, out string folder);
            Button process = Field<Button>(media, "ProcessButton");
            using (CloseMessageBoxes())
                process.PerformClick();
            Assert.Equal("Stop", process.Text);
            Assert.True(File.Exists(Path.Combine(folder, Field<TextBox>(media, "albumBox").Text)));
            process.PerformClick();
            Assert.Equal("Record", process.Text);
            CloseAll();
        }

        // Execute reads a child's errors while it reads its output: one that writes much to both ends.
        [Fact]
        public async Task ExecuteReadsTheOutputAndErrorsOfAProcessThatWritesMuch()
        {
            var run = Task.Run(() => Recorder.Execute("/bin/sh", Path.GetTempPath(), "-c \"seq 30000 >&2; echo done\"", System.Text.Encoding.UTF8, true, true, true, true));
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(20000)));
            var lines = (await run).Item2;
            Assert.Equal(new[] { "done", "1" }, lines.Take(2));
            Assert.Equal(30001, lines.Count);
        }

        // The view model (no view binds it) runs its commands through ScreenRecorder2: devices, encoders
        // and the camera's sizes from ffmpeg's listings, then a camera and microphone recording, stopped with q.
        [Fact]
        public async Task ViewModelListsDevicesRecordsAndStops()
        {
            var vm = new RecorderViewModel { VideoPath = Path.Combine(Path.GetTempPath(), "recorder-vm") };
            Directory.CreateDirectory(vm.VideoPath);
            await vm.LoadDevicesAsync(vm.FFmpegPath);
            await vm.LoadEncodersAsync();
            for (int i = 0; i < 100 && vm.GetVideoOptions().Count == 0; i++) Thread.Sleep(100);
            Assert.Equal(new[] { "USB Camera" }, vm.GetCameras());
            Assert.Equal(new[] { Microphone }, vm.GetMicrophones());
            Assert.Equal("1280x720 800x600 640x480", string.Join(" ", vm.GetVideoOptions().Select(o => o.Width + "x" + o.Height)));
            vm.SelectedEncoderIndex = vm.GetEncoders().IndexOf("libmp3lame");

            using (CloseMessageBoxes())
                vm.GetStartRecordCommand().Execute(null);
            Assert.True(vm.StopRecordEnable);
            Thread.Sleep(3000);
            vm.GetStopRecordCommand().Execute(null);
            for (int i = 0; i < 100 && !vm.StartRecordEnable; i++) Thread.Sleep(100);
            string[] probe = Probe(ScreenRecorder2.VideoPath);
            Assert.Equal(new[] { "h264", "mp3" }, probe.Take(2));
            Assert.InRange(Seconds(probe), 1, 4.5); // ffmpeg starts late on a loaded machine; the stop ends it
        }
    }
}
