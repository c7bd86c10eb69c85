/*
 * Drives a recorder screen that keeps bindable settings (ffmpeg path, save folder, camera,
 * microphone, encoder and video size), fills its device, encoder and resolution lists through
 * ScreenRecorder2 queries that use the chosen ffmpeg executable, and starts and stops recordings.
 * Every ScreenRecorder2 result is read as a tuple: Item1 is the success flag, Item2 the data, and
 * on failure Item3 or Item2 carries the text appended to the message box. Assigning the camera
 * index reloads that camera's resolution list. A successful start launches a one-second timer that
 * writes elapsed time into VideoInfo, and stopping halts it before awaiting the stop call off the
 * UI thread.
 */
using Microsoft.Win32;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using VideoCapture;
using Core.Model;
using Core.Parsing;
using App.Display;
using App.Devices;


namespace ScreenRecorder
{
    class RecorderViewModel : BindableBase
    {
        /// <summary>
        /// Starts as the ffmpeg folder under the startup directory. Only BrowseFfmpegAsync replaces
        /// it, and every device, encoder, resolution and recording call receives this path.
        /// </summary>
        private string _FFmpegPath = Application.StartupPath + @"\ffmpeg\ffmpeg.exe";
        public string FFmpegPath
        {
            get => _FFmpegPath;
            set => SetProperty(ref _FFmpegPath, value);
        }

        private string _VideoPath;
        public string VideoPath
        {
            get => _VideoPath;
            set => SetProperty(ref _VideoPath, value);
        }

        private string _CurrentEncoder;
        public string CurrentEncoder
        {
            get => _CurrentEncoder;
            set => SetProperty(ref _CurrentEncoder, value);
        }

        private string _VideoInfo;
        public string VideoInfo
        {
            get => _VideoInfo;
            set => SetProperty(ref _VideoInfo, value);
        }

        private string _Log;
        public string Log
        {
            get => _Log;
            set => SetProperty(ref _Log, value);
        }

        /// <summary>
        /// When true, StartRecording skips the camera and video-size checks and passes empty
        /// strings for both.
        /// </summary>
        private bool _RecordScreen = false;
        public bool RecordScreen
        {
            get => _RecordScreen;
            set => SetProperty(ref _RecordScreen, value);
        }

        /// <summary>
        /// After a successful start and after a stop, this flag and StopRecordEnable are always set
        /// to opposite values.
        /// </summary>
        private bool _StartRecordEnable = true;
        public bool StartRecordEnable
        {
            get => _StartRecordEnable;
            set => SetProperty(ref _StartRecordEnable, value);
        }

        private bool _StopRecordEnable = false;
        public bool StopRecordEnable
        {
            get => _StopRecordEnable;
            set => SetProperty(ref _StopRecordEnable, value);
        }

        /// <summary>
        /// -1 means no camera. OnCameraChanged runs on every assignment, even when SetProperty
        /// finds the value unchanged, so assigning the same index reloads the options.
        /// </summary>
        private int _SelectedCameraIndex = -1;
        public int SelectedCameraIndex
        {
            get => _SelectedCameraIndex;
            set
            {
                SetProperty(ref _SelectedCameraIndex, value);
                OnCameraChanged();
            }
        }

        /// <summary>
        /// -1 means no microphone; StartRecording rejects any index outside the list.
        /// </summary>
        private int _SelectedMicIndex = -1;
        public int SelectedMicIndex
        {
            get => _SelectedMicIndex;
            set => SetProperty(ref _SelectedMicIndex, value);
        }

        /// <summary>
        /// -1 is allowed at start time and becomes an empty encoder string.
        /// </summary>
        private int _SelectedEncoderIndex = -1;
        public int SelectedEncoderIndex
        {
            get => _SelectedEncoderIndex;
            set => SetProperty(ref _SelectedEncoderIndex, value);
        }

        /// <summary>
        /// Index into the resolution list; -1 means none is chosen.
        /// </summary>
        private int _SelectedVideoOptionIndex = -1;
        public int SelectedVideoOptionIndex
        {
            get => _SelectedVideoOptionIndex;
            set => SetProperty(ref _SelectedVideoOptionIndex, value);
        }

        /// <summary>
        /// Set only after a successful start; OnTimer subtracts it from the current time.
        /// </summary>
        private DateTime _StartTime;

        private readonly Timer _timer = new System.Windows.Forms.Timer();

        public RecorderViewModel()
        {
            _BrowseFfmpegCommand = new DelegateCommand(BrowseFfmpegAsync);
            _BrowseFolderCommand = new DelegateCommand(BrowseFolder);
            _RefreshDevicesCommand = new DelegateCommand(RefreshDevicesAsync);
            _StartRecordCommand = new DelegateCommand(StartRecording);
            _StopRecordCommand = new DelegateCommand(StopRecordingAsync);
            _Cameras = new ObservableCollection<string>();
            _Microphones = new ObservableCollection<string>();
            _Encoders = new ObservableCollection<string>();
            _VideoOptions = new ObservableCollection<Resolution>();

            // Ticks once per second, but only between StartRecording and StopRecordingAsync.
            _timer = new Timer { Interval = 1000 };
            _timer.Tick += OnTimer;

            // DirectoryInfo is built on the assembly file path, so Parent is the folder holding
            // the executable. If Parent is null, Combine with an empty string yields the relative
            // path "save".
            var exeDir = new DirectoryInfo(Assembly.GetExecutingAssembly().Location);
            var defaultSavePath = System.IO.Path.Combine(exeDir.Parent?.FullName ?? string.Empty, "save");
            if(!Directory.Exists(defaultSavePath))
            {
                Directory.CreateDirectory(defaultSavePath);
            }
            VideoPath = defaultSavePath;
        }

        public DelegateCommand GetBrowseFfmpegCommand() => _BrowseFfmpegCommand;
        private readonly DelegateCommand _BrowseFfmpegCommand;

        public DelegateCommand GetBrowseFolderCommand() => _BrowseFolderCommand;
        private readonly DelegateCommand _BrowseFolderCommand;

        public DelegateCommand GetRefreshDevicesCommand() => _RefreshDevicesCommand;
        private readonly DelegateCommand _RefreshDevicesCommand;

        public DelegateCommand GetStartRecordCommand() => _StartRecordCommand;
        private readonly DelegateCommand _StartRecordCommand;

        public DelegateCommand GetStopRecordCommand() => _StopRecordCommand;
        private readonly DelegateCommand _StopRecordCommand;

        public ObservableCollection<string> GetCameras() => _Cameras;
        private readonly ObservableCollection<string> _Cameras;

        public ObservableCollection<string> GetMicrophones() => _Microphones;
        private readonly ObservableCollection<string> _Microphones;

        public ObservableCollection<string> GetEncoders() => _Encoders;
        private readonly ObservableCollection<string> _Encoders;

        public ObservableCollection<Resolution> GetVideoOptions() => _VideoOptions;
        private readonly ObservableCollection<Resolution> _VideoOptions;

        /// <summary>
        /// Runs the same stop call as StopRecordingAsync on a worker thread, without touching the
        /// timer or the enable flags.
        /// </summary>
        public async Task InitializeAsync()
        {
            await Task.Run(() => ScreenRecorder2.StopRecording());
        }

        /// <summary>
        /// Only the file name is checked, after lowercasing, so "FFmpeg.EXE" passes. Devices are
        /// loaded fully before encoders because each await completes before the next starts.
        /// </summary>
        public async void BrowseFfmpegAsync()
        {
            var dlg = new System.Windows.Forms.OpenFileDialog
            {
                Filter = "ffmpeg.exe|ffmpeg.exe"
            };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                var value = dlg.SafeFileName.ToLower();
                if (string.IsNullOrWhiteSpace(value) || !value.EndsWith("ffmpeg.exe"))
                {
                    MessageBox.Show("请选择正确的ffmpeg程序。", "信息");
                    return;
                }
                FFmpegPath = dlg.FileName;
                await LoadDevicesAsync(FFmpegPath);
                await LoadEncodersAsync();
            }
        }

        public void BrowseFolder()
        {
            var dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
                VideoPath = dlg.SelectedPath;
        }

        /// <summary>
        /// Checks a blank path before existence so each case gets its own message, then reloads
        /// devices and encoders in the same order as BrowseFfmpegAsync.
        /// </summary>
        public async void RefreshDevicesAsync()
        {
            if (string.IsNullOrWhiteSpace(FFmpegPath))
            {
                MessageBox.Show("请选择FFmpeg。");
                return;
            }

            if (!File.Exists(FFmpegPath))
            {
                MessageBox.Show("FFmpeg程序不存在。");
                return;
            }

            await LoadDevicesAsync(FFmpegPath);
            await LoadEncodersAsync();
        }

        /// <summary>
        /// Checks ffmpeg, then camera, microphone and video size, and returns at the first failure.
        /// The camera and video-size checks apply only when not recording the screen.
        /// </summary>
        public void StartRecording()
        {
            if (string.IsNullOrWhiteSpace(FFmpegPath) || !File.Exists(FFmpegPath))
            {
                MessageBox.Show("请选择FFmpeg。");
                return;
            }

            if (!RecordScreen && (SelectedCameraIndex < 0 || SelectedCameraIndex >= GetCameras().Count))
            {
                MessageBox.Show("请选择摄像头。");
                return;
            }

            if (SelectedMicIndex < 0 || SelectedMicIndex >= GetMicrophones().Count)
            {
                MessageBox.Show("请选择麦克风。");
                return;
            }

            if (!RecordScreen && (SelectedVideoOptionIndex < 0 || SelectedVideoOptionIndex >= GetVideoOptions().Count))
            {
                MessageBox.Show("请选择视频录制参数。");
                return;
            }

            var cameraName = RecordScreen ? string.Empty : GetCameras()[SelectedCameraIndex];
            var mic = GetMicrophones()[SelectedMicIndex];
            var videoSize = RecordScreen ? string.Empty : (GetVideoOptions()[SelectedVideoOptionIndex].DimensionText ?? string.Empty);
            // No encoder selected gives an empty string rather than a rejection; the frame rate is
            // fixed at 15.
            var encoder = SelectedEncoderIndex >= 0 ? GetEncoders()[SelectedEncoderIndex] : string.Empty;
            var savePath = VideoPath ?? string.Empty;
            int fps = 15;

            // Screen mode calls StartRecording without camera or size; camera mode calls
            // RecordAndCopy with both.
            var result = RecordScreen
                ? ScreenRecorder2.StartRecording(FFmpegPath, mic, encoder, savePath, fps)
                : ScreenRecorder2.RecordAndCopy(FFmpegPath, cameraName, mic, videoSize, encoder, savePath, fps);

            if (!result.Item1)
            {
                MessageBox.Show("录像启动失败。" + result.Item2);
                return;
            }

            // Reached only on success. "00:00:00" is shown at once because the first tick comes a
            // second later.
            _StartTime = DateTime.Now;
            _timer.Start();
            VideoInfo = "00:00:00";
            StartRecordEnable = false;
            StopRecordEnable = true;
        }

        /// <summary>
        /// The timer stops first so a tick cannot overwrite the saving message while the stop call
        /// runs on a worker thread; the buttons are swapped back only after it returns.
        /// </summary>
        public async void StopRecordingAsync()
        {
            _timer.Stop();
            VideoInfo = "正在保存...";
            await Task.Run(() => ScreenRecorder2.StopRecording());
            VideoInfo = string.Empty;
            StartRecordEnable = true;
            StopRecordEnable = false;
        }

        /// <summary>
        /// Lists are cleared and indices reset before the query. Setting the camera index to -1
        /// also clears the resolution list through OnCameraChanged.
        /// </summary>
        public async Task LoadDevicesAsync(string ffmpegPath)
        { 
            GetCameras().Clear();
            GetMicrophones().Clear();
            SelectedCameraIndex = -1;
            SelectedMicIndex = -1;

            var allDevice = await Task.Run(() => ScreenRecorder2.LoadClips(ffmpegPath));
            if (allDevice.Item1)
            {
                // Devices are split by DeviceType into camera and microphone names, keeping the
                // order the query returned them in.
                var videoDevice = allDevice.Item2.Where(t => t.GetMode() == DeviceType.Video).Select(t => t.GetLabel()).ToList();
                var audioDevice = allDevice.Item2.Where(t => t.GetMode() == DeviceType.Audio).Select(t => t.GetLabel()).ToList();

                GetCameras().Clear();
                GetMicrophones().Clear();

                foreach (var name in videoDevice)
                    GetCameras().Add(name);
                foreach (var name in audioDevice)
                    GetMicrophones().Add(name);
                
                // Selecting index 0 loads the first camera's resolutions through OnCameraChanged;
                // an empty list leaves both indices at -1.
                SelectedCameraIndex = videoDevice.Any() ? 0 : -1;
                SelectedMicIndex = audioDevice.Any() ? 0 : -1;
            }
            else
            {
                MessageBox.Show("查询设备失败。" + allDevice.Item3);
            }
        }

        /// <summary>
        /// Clears the encoder list and selection first, then queries with FFmpegPath, where null
        /// becomes an empty string.
        /// </summary>
        public async Task LoadEncodersAsync()
        {
            GetEncoders().Clear();
            SelectedEncoderIndex = -1;

            var encoders = await Task.Run(() => ScreenRecorder2.LoadLinkInfos(FFmpegPath ?? string.Empty));
            if (encoders.Item1)
            {
                // Items whose category is blank are dropped, and the remaining categories become
                // the encoder names; the first is selected when any exist.
                var list = encoders.Item2.Where(t => !string.IsNullOrWhiteSpace(t.GetCategory())).Select(t => t.GetCategory()).ToList();
                GetEncoders().Clear();
                foreach (var name in list)
                    GetEncoders().Add(name);
                SelectedEncoderIndex = list.Any() ? 0 : -1;
            }
            else
            {
                MessageBox.Show("查询摄像头支持编码器失败。" + encoders.Item3);
            }
        }

        /// <summary>
        /// Clears options and returns early when the index is out of range. Otherwise the query
        /// runs in an unawaited task, so this method returns before the list is filled and the
        /// first option is selected.
        /// </summary>
        public void OnCameraChanged()
        {
            GetVideoOptions().Clear();
            SelectedVideoOptionIndex = -1;

            if (SelectedCameraIndex < 0 || SelectedCameraIndex >= GetCameras().Count)
                return;

            Task.Run(() =>
            {
                var cameraName = GetCameras()[SelectedCameraIndex]; 
                var videoOption = ScreenRecorder2.LoadSortedVideoItems(FFmpegPath ?? string.Empty, cameraName);
                foreach (var option in videoOption.Item2)
                    GetVideoOptions().Add(option);
                SelectedVideoOptionIndex = videoOption.Item2.Any() ? 0 : -1;
            });
        }

        /// <summary>
        /// Only the Hours component is shown, so 3725 seconds reads 01:02:05 and 26 hours reads
        /// 02:00:00.
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            var time = DateTime.Now - _StartTime;
            VideoInfo = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
        }

        /// <summary>
        /// Prepends each timestamped entry, newest first: with Log "A", adding "B" gives "B", a
        /// newline, then "A".
        /// </summary>
        private void AppendLog(string message)
        {
            message = $"{DateTime.Now} {message}";
            Log = string.IsNullOrWhiteSpace(Log) ? message : message + Environment.NewLine + Log;
        }
    }
}
