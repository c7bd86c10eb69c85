// Stand-in for the Windows Media Player ActiveX control (AxWMPLib/WMPLib), which Mono cannot host.
// A plain player control: URL, play/stop, the current position as a clock running since play,
// the play state and PlayStateChange (Ready when a URL is set; Playing on play, which follows at
// once as with WMP's autoStart; MediaEnded when the clock reaches the file's length, read with
// ffprobe from PATH, a Windows path read as the ffmpeg launchers read it; no end when that fails),
// ClickEvent on a mouse click, uiMode and OcxState.
// It paints a dark background with the file name and position; it does not decode or show the media.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WMPLib;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPlaying = 3,
        wmppsMediaEnded = 8,
        wmppsReady = 10,
    }

    public interface IWMPControls
    {
        double currentPosition { get; }
        string currentPositionString { get; }
        void play();
        void stop();
    }

    public interface IWMPMedia
    {
        string sourceURL { get; }
    }
}

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class _WMPOCXEvents_ClickEvent
    {
    }

    public delegate void _WMPOCXEvents_ClickEventHandler(object sender, _WMPOCXEvents_ClickEvent e);

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly PlayerControls controls;
        private readonly Timer clock = new Timer { Interval = 250 };
        private string url = "";
        private double length = -1;
        private DateTime playStarted;
        private WMPPlayState state = WMPPlayState.wmppsUndefined;

        public AxWindowsMediaPlayer()
        {
            controls = new PlayerControls(this);
            BackColor = Color.FromArgb(24, 24, 24);
            ForeColor = Color.Gainsboro;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            clock.Tick += (s, e) => Tick();
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        public event _WMPOCXEvents_ClickEventHandler ClickEvent;

        public IWMPControls Ctlcontrols => controls;

        public IWMPMedia currentMedia => controls;

        public WMPPlayState playState => state;

        public string uiMode { get; set; } = "full";

        public AxHost.State OcxState { get; set; }

        public string URL
        {
            get => url;
            set
            {
                controls.stop();
                url = value ?? "";
                length = url.Length == 0 ? -1 : ProbeLength(url);
                Invalidate();
                if (url.Length == 0)
                    return;
                SetState(WMPPlayState.wmppsReady);
                if (state == WMPPlayState.wmppsReady)
                    controls.play();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private double Position => state == WMPPlayState.wmppsPlaying ? (DateTime.Now - playStarted).TotalSeconds : 0;

        private void SetState(WMPPlayState newState)
        {
            state = newState;
            clock.Enabled = newState == WMPPlayState.wmppsPlaying;
            Invalidate();
            PlayStateChange?.Invoke(this, new _WMPOCXEvents_PlayStateChangeEvent((int)newState));
        }

        private void Tick()
        {
            if (state == WMPPlayState.wmppsPlaying && length >= 0 && Position >= length)
                SetState(WMPPlayState.wmppsMediaEnded);
            Invalidate();
        }

        // The media's length in seconds from ffprobe, or -1 when it cannot be had. A Windows path is
        // this host's once its runs of backslashes are "/" and its drive letter is gone.
        private static double ProbeLength(string path)
        {
            path = Regex.Replace(Regex.Replace(path, @"\\+", "/"), "^[A-Za-z]:/", "/");
            try
            {
                var start = new ProcessStartInfo("ffprobe")
                {
                    Arguments = "-v error -show_entries format=duration -of csv=p=0 \"" + path.Replace("\"", "\\\"") + "\"",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                };
                using (var process = Process.Start(start))
                {
                    string output = process.StandardOutput.ReadToEnd().Trim();
                    process.WaitForExit();
                    if (process.ExitCode == 0 && double.TryParse(output, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                        return seconds;
                }
            }
            catch (Exception)
            {
            }
            return -1;
        }

        private static string FormatPosition(double seconds)
        {
            var time = TimeSpan.FromSeconds(Math.Floor(seconds));
            return time.TotalHours >= 1
                ? string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds)
                : string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ClickEvent?.Invoke(this, new _WMPOCXEvents_ClickEvent());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (url.Length == 0)
                return;
            string text = Path.GetFileName(url) + Environment.NewLine + FormatPosition(Position)
                + (length >= 0 ? " / " + FormatPosition(length) : "");
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                e.Graphics.DrawString(text, Font, brush, ClientRectangle, format);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                clock.Dispose();
            base.Dispose(disposing);
        }

        private sealed class PlayerControls : IWMPControls, IWMPMedia
        {
            private readonly AxWindowsMediaPlayer player;

            public PlayerControls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            public double currentPosition => player.Position;

            // As WMP gives it: "" when not playing, else "mm:ss" ("hh:mm:ss" from an hour on).
            public string currentPositionString => player.state == WMPPlayState.wmppsPlaying ? FormatPosition(player.Position) : "";

            public string sourceURL => player.url;

            public void play()
            {
                if (player.url.Length == 0 || player.state == WMPPlayState.wmppsPlaying)
                    return;
                player.playStarted = DateTime.Now;
                player.SetState(WMPPlayState.wmppsPlaying);
            }

            public void stop()
            {
                if (player.state == WMPPlayState.wmppsPlaying || player.state == WMPPlayState.wmppsMediaEnded)
                    player.SetState(WMPPlayState.wmppsStopped);
            }
        }
    }
}
