using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ScreenRecorder;
using VideoCapture;
using Xunit;

namespace Talranor.Tests
{
    // Recording and speech output: the recorder window, the recorder view model, modes 18 and 20.
    public class RecorderTests
    {
        // A WinForms timer that closes every message box the code under test opens.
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

        private static string Probe(string file)
        {
            var p = Process.Start(new ProcessStartInfo("ffprobe", "-v error -show_entries format=duration:stream=codec_name -of csv=p=0 \"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Replace("\n", " ").Trim();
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
            Assert.Equal(new[] { "麦克风 (Realtek High Definition Audio)" }, vm.GetMicrophones());
            vm.SelectedEncoderIndex = vm.GetEncoders().IndexOf("libmp3lame");
            Assert.Equal("1280x720 800x600 640x480", string.Join(" ", vm.GetVideoOptions().Select(o => o.Width + "x" + o.Height)));

            using (CloseMessageBoxes())
                vm.GetStartRecordCommand().Execute(null);
            Assert.True(vm.StopRecordEnable);
            Thread.Sleep(3000);
            vm.GetStopRecordCommand().Execute(null);
            for (int i = 0; i < 100 && !vm.StartRecordEnable; i++) Thread.Sleep(100);
            string[] probe = Probe(ScreenRecorder2.VideoPath).Split(' ');
            Assert.Equal(new[] { "h264", "mp3" }, probe.Take(2));
            Assert.InRange(double.Parse(probe[2], System.Globalization.CultureInfo.InvariantCulture), 2.5, 4.5);
        }
    }
}
