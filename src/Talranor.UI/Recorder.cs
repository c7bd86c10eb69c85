/*
 * Records the desktop by running ffmpeg as a child process with gdigrab input, optionally adding
 * DirectShow camera and audio inputs chosen in combo boxes. On load, ReflushAudioAndVideo asks
 * ScreenRecorder2 on a worker thread for the device and audio encoder lists, while the resolution
 * list is filled from screen sizes plus fixed sizes. Start builds the ffmpeg argument string,
 * launches the shared static proc with redirected standard input and starts a one-second
 * elapsed-time timer. Stop writes "q" to that input, waits for exit and releases the process. Both
 * start buttons are gated by TestPay, and the buttons' Enabled states double as the "recording in
 * progress" flag that FormClosing checks.
 */
using App.Devices;
using Core.Model;
using Core.Parsing;
using Talranor.Properties;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using VideoCapture;


namespace Talranor.UI
{
    public class Recorder : Form
    {
        /// <summary>
        /// Shared by Start, Stop, Start1 and Stop1. It is static so the static Stop methods can
        /// reach it, and Start replaces it with a new Process on each call.
        /// </summary>
        private static System.Diagnostics.Process proc = new System.Diagnostics.Process();

        /// <summary>
        /// Id of the process launched by RunFFmpeg; StopFFmpeg looks the process up again by this
        /// value.
        /// </summary>
        int FFmpegID;
        private Button btStart;
        private Button btnChoosePath;
        private TextBox textBox2;
        private Label label3;
        private Button btStop;
        private Label label1;
        private ComboBox cbxSound;
        private ComboBox cbxCamera;
        private Label label2;
        private Label label6;
        private ComboBox cbxAudFmt;
        private ComboBox cbxResolution;
        private Label label5;
        private Button btOpen;
        private Label lblTime;
        private Button btnReplayAfterStop;
        private Button button6;
        private Button btnBrowse;
        private TextBox tb_CmdLine;
        private Label label7;
        private Label label10;

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool GenerateConsoleCtrlEvent(int sigevent, int dwProcessGroupId);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool SetConsoleCtrlHandler(IntPtr callback, bool add);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern bool AttachConsole(int ProcessID);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern bool FreeConsole();

        /// <summary>
        /// Resolved against the startup folder; Start, Start1, ListDevices and ListEncoders all run
        /// or pass this path.
        /// </summary>
        string ffmpegPath = System.Windows.Forms.Application.StartupPath + "\\ffmpeg\\ffmpeg.exe";
        string PlayerAppStartPath = Application.StartupPath + "\\Aplayer\\YaKun.exe";
        string PlayerApp = Application.StartupPath + "\\GemwavMediaPlayer.exe";//播放程序

        /// <summary>
        /// Configured in Recorder_Load but stopped until Start enables it; each tick redraws
        /// lblTime from endTime.
        /// </summary>
        private Timer timer1 = new Timer();
        /// <summary>
        /// TestPay reads the enabled flag and max cost from here, and btStop_Click resets the max
        /// cost to zero after every recording.
        /// </summary>
        SpeechTranslationConfig.ServiceSettings serviceSettings = new SpeechTranslationConfig.ServiceSettings();
        Gradients.DataHelper dataHelper = new Gradients.DataHelper();
        /// <summary>
        /// Set by Start and Start1 to a timestamped .mp4 inside the chosen folder and mirrored into
        /// tb_CmdLine, which btnReadPath_Click later plays.
        /// </summary>
        string outPutPath = "";
        DateTime nowTime = DateTime.Now;
        /// <summary>
        /// Holds the moment recording started, despite its name; Start sets it and Timer1_Tick
        /// subtracts it from the current time.
        /// </summary>
        DateTime endTime = new DateTime();
        private System.ComponentModel.IContainer components = null;

        public Recorder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The refresh is async void, so loading continues and the form shows before the device
        /// lists arrive. The first resolution entry is the working area of the form's screen, which
        /// excludes the taskbar; for example a 1920x1080 screen with a 40-pixel taskbar gives "1920
        /// x 1040", while the second entry is the full primary screen.
        /// </summary>
        private void Recorder_Load(object sender, EventArgs e)
        {

            ReflushAudioAndVideo();

            Rectangle bounds = Screen.GetWorkingArea(this);
            cbxResolution.Items.Add(bounds.Width + " x " + bounds.Height);
            cbxResolution.Items.Add(Screen.PrimaryScreen.Bounds.Width + " x " + Screen.PrimaryScreen.Bounds.Height);
            cbxResolution.Items.Add("1280 x 720");
            cbxResolution.Items.Add("800 x 480");
            cbxResolution.Items.Add("720 x 480");
            cbxResolution.Items.Add("720 x 1280");
            cbxResolution.Items.Add("480 x 800");
            cbxResolution.Items.Add("360 x 640");
            cbxResolution.Items.Add("480 x 720");
            // Selecting index 0 means Start passes the working-area size as -video_size unless the
            // user picks another entry.
            cbxResolution.SelectedIndex = 0;

            timer1.Interval = 1000;
            timer1.Tick += Timer1_Tick;
            timer1.Stop();

        }

        /// <param name="fileName">ffmpeg.exe所在的完整路径</param>
        /// <param name="workingDirectory">工作目录，一般指当前环境路径</param>
        /// <param name="cmd">命令行内容,不含程序路径</param>
        /// <param name="encoding">编码格式</param>
        /// <param name="redirectStandardOutput">启用标准输出</param>
        /// <param name="redirectStandardError">启用错误输出</param>
        /// <param name="getOutputStream">获取标准输出内容</param>
        /// <param name="getErrorStream">获取错误输出内容</param>
        /// <param name="createNoWindow">创建窗口</param>
        public static Tuple<bool, List<string>, string> Execute(string fileName, string workingDirectory, string cmd, Encoding encoding, bool redirectStandardOutput, bool redirectStandardError, bool getOutputStream, bool getErrorStream, bool createNoWindow = true)
        {
            // Runs any executable and collects its non-blank output lines, standard output first
            // and then standard error. It returns (true, lines, "") on success, or (false, empty
            // list, message) if any step throws.
            List<string> result = new List<string>();
            try
            {
                var p = new System.Diagnostics.Process()
                {
                    StartInfo =
                    {
                        UseShellExecute = false,
                        FileName = fileName,
                        WorkingDirectory = workingDirectory,
                        Arguments = cmd,
                        CreateNoWindow = createNoWindow
                    }
                };
                if (redirectStandardOutput)
                {
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.StandardOutputEncoding = encoding;
                }

                if (redirectStandardError)
                {
                    p.StartInfo.RedirectStandardError = true;
                    p.StartInfo.StandardErrorEncoding = encoding;
                }

                p.Start();
                // Standard error is drained asynchronously from the moment the process starts,
                // while standard output is read synchronously below. Otherwise a child that fills
                // the error pipe while we block on output would stall both processes.
                var errorTask = redirectStandardError ? p.StandardError.ReadToEndAsync() : null;

                //开始读取
                if (getOutputStream & redirectStandardOutput)
                {
                    // Blank or whitespace-only lines are dropped, so the result can have fewer
                    // lines than the process printed.
                    while (!p.StandardOutput.EndOfStream)
                    {
                        var line = p.StandardOutput.ReadLine();
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            result.Add(line);
                        }
                    }
                }

                if (getErrorStream & redirectStandardError)
                {
                    // Result blocks until the child closes standard error. When getErrorStream is
                    // false the task still runs, but its text is discarded.
                    var errorReader = new StringReader(errorTask.Result);
                    while (errorReader.Peek() >= 0)
                    {
                        var line = errorReader.ReadLine();
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            result.Add(line);
                        }
                    }
                }


                // Both streams are already at end here, so this wait only collects the exit and
                // cannot block on a full pipe.
                p.WaitForExit();
                p.Close();
                return new Tuple<bool, List<string>, string>(true, result, string.Empty);

            }
            catch (Exception ex)
            {
                return new Tuple<bool, List<string>, string>(false, new List<string>(), ex.Message);
            }
        }



        /// <summary>
        /// reply 0 builds the full command from every combo box; reply 1, used by btOpen, rebuilds
        /// it with only the desktop, audio and codec, leaving out the camera, -an and -video_size.
        /// The file name is an eight-digit date, a space and a six-digit time, so two starts within
        /// the same second target the same file.
        /// </summary>
        public void Start(int reply)
        {

            // The folder is created first because ffmpeg does not create missing output
            // directories.
            if (!Directory.Exists(textBox2.Text.Trim()))
                Directory.CreateDirectory(textBox2.Text.Trim());
            outPutPath = textBox2.Text.Trim() + @"\" + DateTime.Now.ToString(@"yyyyMMdd HHmmss") + ".mp4";
            // Removes a same-second file so ffmpeg does not stop to ask about overwriting on its
            // redirected input.
            if (File.Exists(outPutPath))
                File.Delete(outPutPath);
            tb_CmdLine.Text = outPutPath;
            string videoInputDevice = this.cbxCamera.Text.Trim();
            string audioInputDevice = this.cbxSound.Text.Trim();
            string acode = cbxAudFmt.Text.Trim();
            string resolution = cbxResolution.Text.Trim();
            string arguments = "-f gdigrab -framerate 30 -i desktop  -rtbufsize 10M  -an";
            if (!string.IsNullOrEmpty(videoInputDevice))
            {

                // Device names are quoted because DirectShow names usually contain spaces and
                // parentheses.
                arguments = arguments + "  -f dshow -i video=\"" + videoInputDevice + "\"";
            }
            if (!string.IsNullOrEmpty(audioInputDevice))
            {
                arguments = arguments + "  -f dshow -i audio=\"" + audioInputDevice + "\"";
            }
            if (!string.IsNullOrEmpty(acode))
            {
                arguments = arguments + "  -c:a " + acode;

            }
            if (!string.IsNullOrEmpty(resolution))
            {
                // Spaces are removed so ffmpeg receives WxH, e.g. "1280 x 720" becomes "1280x720".
                arguments = arguments + " -video_size " + resolution.Replace(" ", "");
            }
            // The quoted output path must stay the last argument, because ffmpeg treats the
            // trailing bare argument as the output file.
            arguments = arguments + " " + "\"" + outPutPath + "\"";
            // This branch discards the string built above. Note it tests the untrimmed combo box
            // text but appends the trimmed values.
            if (reply == 1)
            {
                arguments = "-f gdigrab -framerate 30 -i desktop  -rtbufsize 15035k  ";
                if (!string.IsNullOrEmpty(cbxSound.Text))
                {
                    arguments = arguments + "  -f dshow -i audio=\"" + audioInputDevice + "\"";
                }
                arguments += " ";
                if (!string.IsNullOrEmpty(cbxAudFmt.Text))
                {
                    arguments = arguments + "  -c:a " + acode;
                }
                arguments = arguments + " " + "\"" + outPutPath + "\"";
            }
            // The clock starts just before ffmpeg launches, so the displayed time includes
            // ffmpeg's own startup.
            timer1.Enabled = true; 
            timer1.Start();      //计时开始
            endTime = DateTime.Now;
            proc = new System.Diagnostics.Process();
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.FileName = ffmpegPath;
            proc.StartInfo.WorkingDirectory = textBox2.Text.Trim();
            // Required: Stop talks to ffmpeg through this input stream, and without the redirect
            // StandardInput would throw.
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.Arguments = arguments;
            proc.StartInfo.CreateNoWindow = true;

            proc.Start();

        }

        /// <summary>
        /// 停止
        /// </summary>
        public static void Stop()
        {
            //发送Q指令，让ffmpeg止
            if (!proc.HasExited)
            {
                // "q" on standard input makes ffmpeg stop capturing and finish writing the file
                // properly; killing it instead would leave an .mp4 without its closing index.
                proc.StandardInput.WriteLine("q"); //Q符号
                // Blocks the calling thread, here the UI thread, until ffmpeg has flushed and
                // exited.
                proc.WaitForExit();
                proc.Close();
            }
            // Clearing the field leaves no stale handle; the next Start creates a fresh process.
            proc?.Dispose();
            proc = null;
        }
        /// <summary>
        /// Writes each non-empty standard error line to the console.
        /// </summary>
        private static void p_ErrorDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {

            //异步获取命令行内容
            if (!string.IsNullOrEmpty(e.Data))
            {
                Console.WriteLine(e.Data.ToString());
            }

        }

        /// <summary>
        /// A camera must be selected because Start(0) adds it as an input. The button states set
        /// here are what Recorder_FormClosing reads to decide whether recording is running.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(cbxCamera.Text))
            {
                MessageBox.Show("请选择视频采集设备", "提示");
                return;
            }

            if (!TestPay())
            {
                return;
            }

            btStart.Enabled = false;
            btOpen.Enabled = false;
            btnBrowse.Enabled = false;
            btStop.Enabled = true;
            Start(0);
        }

        /// <summary>
        /// Wired to btOpen. It skips the camera check because Start(1) never adds a camera input,
        /// and it minimizes the form before launching ffmpeg.
        /// </summary>
        private void btnStartAfterStop_Click(object sender, EventArgs e)
        {
            if (!TestPay())
            {
                return;
            }

            btStart.Enabled = false;
            btOpen.Enabled = false;
            btnBrowse.Enabled = false;
            btStop.Enabled = true;

            this.WindowState = FormWindowState.Minimized;
            Start(1);
        }

        /// <summary>
        /// The timer stops first so lblTime keeps the final duration. Stop then blocks until ffmpeg
        /// exits before the buttons are restored. Resetting the max cost to zero means the next
        /// TestPay with the feature disabled shows the payment dialog again.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {

            timer1.Enabled = false;
            timer1.Stop();
            Stop();
            btStart.Enabled = true;
            btOpen.Enabled = true;
            btnBrowse.Enabled = true;
            btStop.Enabled = false;
            serviceSettings.SetMaxCost(decimal.Zero);
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

        }

        /// <summary>
        /// textBox2 is disabled in the designer, so this dialog is the only way to change the
        /// output folder.
        /// </summary>
        private void OutsidePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "ChooseOutPutFolder";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                textBox2.Text = fbd.SelectedPath;
            }

        }

        /// <summary>
        /// 获取录屏当前可用的媒体设备(声卡/摄像头)的条目
        /// NAudio
        /// </summary>
        public List<string> GetInDeviceListFull()
        {
            // 创建一个空的结果列表，用于存储设备名称
            List<string> resultList = new List<string>();
            // 创建一个新的MMDeviceEnumerator对象，用于枚举音频设备
            MMDeviceEnumerator DevEnum = new MMDeviceEnumerator();
            // 使用MMDeviceEnumerator对象枚举所有输入设备
            MMDeviceCollection deviceList = DevEnum.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.All);
            // 循环遍历所有可用的WaveInDevice
            for (int device = 0; device < WaveIn.DeviceCount; device++)
            {
                // 获取当前WaveInDevice的信息
                WaveInCapabilities deviceInfo = WaveIn.GetCapabilities(device);
                // 循环遍历从MMDeviceEnumerator枚举到的所有输入设备
                foreach (MMDevice item in deviceList)
                {
                    // 尝试将当前WaveInDevice的产品名称与MMDevice的友好名称进行匹配
                    try
                    {
                        // WaveIn product names are truncated to a short fixed length, so a prefix
                        // match is used: for example "Microphone (USB Audio Dev" matches the
                        // endpoint "Microphone (USB Audio Device)". DeviceState.All means disabled
                        // or unplugged endpoints can match too.
                        if (item.FriendlyName.StartsWith(deviceInfo.ProductName))
                        {
                            // 如果匹配成功，将当前MMDevice的友好名称添加到结果列表中并退出循环
                            resultList.Add(item.FriendlyName);
                            // Stops at the first endpoint, so each WaveIn device adds at most one
                            // name; two WaveIn devices sharing a prefix can still add the same
                            // name twice.
                            break;
                        }
                    }
                    // 如果出现异常，忽略它并继续循环
                    catch { }
                }
            }
            // 返回结果列表
            return resultList;
        }

        /// <summary>
        /// Each await resumes on the UI thread through the WinForms synchronization context, so the
        /// combo boxes can be set directly after the ffmpeg queries. Each tuple carries a success
        /// flag, the items and an error message.
        /// </summary>
        private async void ReflushAudioAndVideo()
        {
            cbxCamera.DataSource = null;
            cbxSound.DataSource = null;
            cbxAudFmt.DataSource = null;
            var cameraList = await Task.Run(() => ListDevices());
            if (cameraList.Item1)
            {
                // Entries are split by mode into camera and sound lists, keeping only their labels
                // for display.
                List<string> camera = cameraList.Item2.Where(t => t.GetMode() == DeviceType.Video).Select(t => t.GetLabel()).ToList();
                List<string> audio = cameraList.Item2.Where(t => t.GetMode() == DeviceType.Audio).Select(t => t.GetLabel()).ToList();

                cbxCamera.DataSource = null;
                cbxSound.DataSource = null;
                cbxCamera.DataSource = camera;
                cbxSound.DataSource = audio;

                if (cbxCamera.Items.Count > 0)
                {
                    cbxCamera.SelectedIndex = 0;
                }
                if (cbxSound.Items.Count > 0)
                {
                    cbxSound.SelectedIndex = 0;
                }
            }
            else
            {
                MessageBox.Show("错误：  " + cameraList.Item3);
            }


            var audioFtmList = await Task.Run(() => ListEncoders());
            if (audioFtmList.Item1)
            {
                // Only entries with a non-blank category become selectable audio codecs.
                var audioNames = audioFtmList.Item2.Where(t => !string.IsNullOrWhiteSpace(t.GetCategory())).Select(t => t.GetCategory()).ToList();
                cbxAudFmt.DataSource = null;
                cbxAudFmt.DataSource = audioNames;
                // The comparison is exact and case-sensitive, so only "aac" is preselected; if it
                // is absent, the selection stays where the data binding left it.
                for (int i = 0; i < cbxAudFmt.Items.Count; i++)
                {
                    if (cbxAudFmt.Items[i].ToString() == "aac")
                    {
                        cbxAudFmt.Text = cbxAudFmt.Items[i].ToString();
                    }
                }

            }
            else
            {
                MessageBox.Show("音频编码错误： 无法获取当前操作系统支持的音频编码：" + audioFtmList.Item3);

            }
        }

        /// <summary>
        /// Example: 3725 seconds elapsed shows "01:02:05". Hours wraps at 24 because TimeSpan.Hours
        /// excludes whole days.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            TimeSpan elapsed = DateTime.Now - endTime;
            lblTime.Text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
        }

        /// <summary>
        /// Only a user-initiated close is blocked; a disabled btStart or btOpen means a recording
        /// is running.
        /// </summary>
        private void Recorder_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (!btStart.Enabled || !btOpen.Enabled)
                {
                    MessageBox.Show("请先停止录制再关闭软件", "提示");
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The folder is created first so Explorer opens it instead of falling back to a default
        /// location.
        /// </summary>
        private void outPath_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(textBox2.Text.Trim()))
                Directory.CreateDirectory(textBox2.Text.Trim());
            System.Diagnostics.Process.Start("explorer.exe", textBox2.Text.Trim());
        }

        private void btnAutoExtractMedia_Click(object sender, EventArgs e)
        {
            ReflushAudioAndVideo();
        }

        /// <summary>
        /// Plays the most recent output path, which Start or Start1 wrote into tb_CmdLine.
        /// </summary>
        private void btnReadPath_Click(object sender, EventArgs e)
        {
            if (!File.Exists(tb_CmdLine.Text.Trim()))
            {
                MessageBox.Show("文件不存在", "提示");
                return;
            }
            Proplay(tb_CmdLine.Text.Trim());
        }

        private void Recorder_FormClosed(object sender, FormClosedEventArgs e)
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Kills every process named ffmpeg on the machine before starting, not only ones this form
        /// launched. Standard error is read asynchronously after the handler is attached, which
        /// keeps the pipe drained while ffmpeg runs.
        /// </summary>
        public void RunFFmpeg()
        {
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("ffmpeg");
            System.Diagnostics.Process p;
            foreach (System.Diagnostics.Process item in processes)
            {
                item.Kill();
            }
            p = new System.Diagnostics.Process();
            p.StartInfo.FileName = Application.StartupPath + "\\ffmpeg\\ffmpeg.exe";
            p.StartInfo.Arguments = "-f gdigrab -framerate 30 -i desktop";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.ErrorDataReceived += FFmpeg_ErrorDataReceived;
            p.Start();
            FFmpegID = p.Id;
            p.BeginErrorReadLine();
        }

        /// <summary>
        /// Kills the process outright without sending "q". Process.GetProcessById throws
        /// ArgumentException if no process with that Id is running.
        /// </summary>
        public void StopFFmpeg()
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(FFmpegID);
            p.Kill();
        }

        private void FFmpeg_ErrorDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Records the desktop without audio (-an) and reuses the static proc instead of creating a
        /// new one. Each call subscribes Output_ErrorDataReceived again.
        /// </summary>
        public void Start1()
        {
            outPutPath = textBox2.Text.Trim() + @"\" + DateTime.Now.ToString(@"yyyyMMdd HHmmss") + ".mp4";
            if (File.Exists(outPutPath))
                File.Delete(outPutPath);
            tb_CmdLine.Text = outPutPath;
            if (File.Exists(outPutPath))
                File.Delete(outPutPath);
            string arguments = "-f gdigrab -framerate 30 -i desktop -an \"" + outPutPath + "\"";
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(ffmpegPath);
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            startInfo.Arguments = arguments;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardInput = true;
            proc.ErrorDataReceived += Output_ErrorDataReceived;
            proc.StartInfo = startInfo;
            proc.Start();
            proc.BeginErrorReadLine();
        }

        /// <summary>
        /// Sends "q" and then closes the handle without waiting for ffmpeg to exit.
        /// </summary>
        public static void Stop1()
        {
            proc.StandardInput.WriteLine("q");
            proc.Close();
            proc.Dispose();
        }

        private static void Output_ErrorDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                Console.WriteLine(e.Data.ToString());
            }
        }

        /// <summary>
        /// Trace: if enabled, it returns true at once. If not enabled and max cost is zero, it
        /// shows WxPayment modally and then reads the settings again: a positive max cost
        /// afterwards returns true, and zero returns false. If not enabled and max cost is already
        /// positive, it returns true with no dialog.
        /// </summary>
        public bool TestPay()
        {
            if (serviceSettings.GetIsEnabled())
            {
                return true;
            }
            if (!serviceSettings.GetIsEnabled() && serviceSettings.GetMaxCost() == decimal.Zero)
            {
                new WxPayment().ShowDialog();
            }
            if (!serviceSettings.GetIsEnabled() && serviceSettings.GetMaxCost() > decimal.Zero)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="path"></param>
        private void Proplay(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            // The extension is lowercased so ".MP4" also matches. mp4, flv and avi go to the
            // external player when its file exists, or otherwise to the shell's default handler;
            // every other extension opens in a modal TalranorMediaPlayer.
            string extenName = Path.GetExtension(path).ToLower();
            if (extenName == ".mp4" || extenName == ".flv" || extenName == ".avi")
            {
                if (File.Exists(PlayerAppStartPath))
                {
                    MessageBox.Show(PlayerAppStartPath);
                    System.Diagnostics.ProcessStartInfo sic = new System.Diagnostics.ProcessStartInfo();
                    sic.FileName = PlayerAppStartPath;
                    sic.Arguments = "\"" + path + "\"";
                    sic.UseShellExecute = false;
                    sic.CreateNoWindow = true;
                    // Failures to launch the external player are only written to the console,
                    // while the shell-open branch below has no catch, so its exceptions reach the
                    // caller.
                    sic.RedirectStandardInput = true;
                    try
                    {
                        System.Diagnostics.Process process = new System.Diagnostics.Process();
                        process.StartInfo = sic;
                        process.Start();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error Message:" + ex.Message);
                    }
                }
                else
                {
                    System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo()
                    {

                        FileName = path,

                        UseShellExecute = true
                    };
                    System.Diagnostics.Process p = new System.Diagnostics.Process()
                    {
                        StartInfo = sInfo
                    };
                    p.Start();
                }
            }
            else
            {
                TalranorMediaPlayer talranor = new TalranorMediaPlayer();
                talranor.MediaFile = path;
                talranor.ShowDialog();
            }

        }

        private void Form1_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            new AboutUs().Show();
        }

        private void cbxAudFmt_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAas_Click(object sender, EventArgs e)
        {
            new AboutUs().Show();
        }

        /// <summary>
        /// A right click opens a WxPayment window modelessly, unlike the modal dialog in TestPay.
        /// </summary>
        private void txtPath_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.
                  MouseButtons.Right)
            {
                new WxPayment().Show();
            }
        }

        private void btnReg_Click(object sender, EventArgs e)
        {

            new RegCode().Show();
        }

        /// <summary>
        /// Standard designer disposal of components created by InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires handlers whose names differ from the buttons: btnBrowse plays
        /// the last file, button6 refreshes devices, btnReplayAfterStop opens the folder, btOpen
        /// starts Start(1) and btnChoosePath picks the folder. btStop starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Recorder));
            textBox2 = new TextBox();
            label3 = new Label();
            label1 = new Label();
            cbxSound = new ComboBox();
            cbxCamera = new ComboBox();
            label2 = new Label();
            label6 = new Label();
            cbxAudFmt = new ComboBox();
            cbxResolution = new ComboBox();
            label5 = new Label();
            lblTime = new Label();
            tb_CmdLine = new TextBox();
            label7 = new Label();
            label10 = new Label();
            btnBrowse = new Button();
            button6 = new Button();
            btnReplayAfterStop = new Button();
            btOpen = new Button();
            btStop = new Button();
            btnChoosePath = new Button();
            btStart = new Button();
            SuspendLayout();
            // 
            // textBox2
            // 
            textBox2.Enabled = false;
            textBox2.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            textBox2.Location = new Point(84, 16);
            textBox2.Margin = new Padding(2, 2, 2, 2);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(206, 23);
            textBox2.TabIndex = 1103;
            textBox2.Text = "D:\\123\\record";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label3.Location = new Point(21, 20);
            label3.Margin = new Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new Size(59, 12);
            label3.TabIndex = 1104;
            label3.Text = "输出路径:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label1.Location = new Point(21, 76);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(47, 12);
            label1.TabIndex = 1115;
            label1.Text = "音频源:";
            // 
            // cbxSound
            // 
            cbxSound.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            cbxSound.FormattingEnabled = true;
            cbxSound.Location = new Point(84, 72);
            cbxSound.Margin = new Padding(2, 2, 2, 2);
            cbxSound.Name = "cbxSound";
            cbxSound.Size = new Size(206, 21);
            cbxSound.TabIndex = 1114;
            // 
            // cbxCamera
            // 
            cbxCamera.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            cbxCamera.FormattingEnabled = true;
            cbxCamera.Location = new Point(84, 45);
            cbxCamera.Margin = new Padding(2, 2, 2, 2);
            cbxCamera.Name = "cbxCamera";
            cbxCamera.Size = new Size(206, 21);
            cbxCamera.TabIndex = 1113;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label2.Location = new Point(21, 49);
            label2.Margin = new Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new Size(47, 12);
            label2.TabIndex = 1112;
            label2.Text = "摄像头:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label6.Location = new Point(21, 131);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new Size(47, 12);
            label6.TabIndex = 1119;
            label6.Text = "音频格式";
            // 
            // cbxAudFmt
            // 
            cbxAudFmt.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            cbxAudFmt.FormattingEnabled = true;
            cbxAudFmt.Items.AddRange(new object[] { "AAC", "MP3" });
            cbxAudFmt.Location = new Point(84, 126);
            cbxAudFmt.Margin = new Padding(2, 2, 2, 2);
            cbxAudFmt.Name = "cbxAudFmt";
            cbxAudFmt.Size = new Size(206, 21);
            cbxAudFmt.TabIndex = 1118;
            cbxAudFmt.SelectedIndexChanged += cbxAudFmt_SelectedIndexChanged;
            // 
            // cbxResolution
            // 
            cbxResolution.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            cbxResolution.FormattingEnabled = true;
            cbxResolution.Location = new Point(84, 99);
            cbxResolution.Margin = new Padding(2, 2, 2, 2);
            cbxResolution.Name = "cbxResolution";
            cbxResolution.Size = new Size(206, 21);
            cbxResolution.TabIndex = 1117;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label5.Location = new Point(21, 103);
            label5.Margin = new Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new Size(47, 12);
            label5.TabIndex = 1116;
            label5.Text = "视频格式";
            // 
            // lblTime
            // 
            lblTime.AutoSize = true;
            lblTime.Location = new Point(103, 178);
            lblTime.Margin = new Padding(2, 0, 2, 0);
            lblTime.Name = "lblTime";
            lblTime.Size = new Size(11, 12);
            lblTime.TabIndex = 1121;
            lblTime.Text = "";
            // 
            // tb_CmdLine
            // 
            tb_CmdLine.Enabled = false;
            tb_CmdLine.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            tb_CmdLine.Location = new Point(84, 154);
            tb_CmdLine.Margin = new Padding(2, 2, 2, 2);
            tb_CmdLine.Name = "tb_CmdLine";
            tb_CmdLine.ReadOnly = true;
            tb_CmdLine.Size = new Size(206, 23);
            tb_CmdLine.TabIndex = 1182;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label7.Location = new Point(21, 159);
            label7.Margin = new Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new Size(59, 12);
            label7.TabIndex = 1183;
            label7.Text = "视频分辨率";
            // 
            // label10
            // 
            label10.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label10.AutoSize = true;
            label10.Location = new Point(33, 249);
            label10.Margin = new Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new Size(293, 12);
            label10.TabIndex = 1184;
            label10.Text = "请确保视频文件路径不含 # ，输出文件第一次屏幕外面需要停留1秒";
            // 
            // btnBrowse
            // 
            btnBrowse.Image = Resources.Right0;
            btnBrowse.ImageAlign = ContentAlignment.MiddleLeft;
            btnBrowse.Location = new Point(292, 153);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(22, 24);
            btnBrowse.TabIndex = 1181;
            btnBrowse.Tag = "";
            btnBrowse.TextAlign = ContentAlignment.MiddleRight;
            btnBrowse.UseCompatibleTextRendering = true;
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += btnReadPath_Click;
            // 
            // button6
            // 
            button6.Image = Resources.Paint;
            button6.Location = new Point(292, 44);
            button6.Name = "button6";
            button6.Size = new Size(23, 22);
            button6.TabIndex = 1123;
            button6.Tag = "";
            button6.UseCompatibleTextRendering = true;
            button6.UseVisualStyleBackColor = true;
            button6.Click += btnAutoExtractMedia_Click;
            // 
            // btnReplayAfterStop
            // 
            btnReplayAfterStop.Image = Resources.Open;
            btnReplayAfterStop.Location = new Point(316, 15);
            btnReplayAfterStop.Name = "btnReplayAfterStop";
            btnReplayAfterStop.Size = new Size(23, 24);
            btnReplayAfterStop.TabIndex = 1122;
            btnReplayAfterStop.Tag = "";
            btnReplayAfterStop.UseCompatibleTextRendering = true;
            btnReplayAfterStop.UseVisualStyleBackColor = true;
            btnReplayAfterStop.Click += outPath_Click;
            // 
            // btOpen
            // 
            btOpen.Image = Resources.Form;
            btOpen.ImageAlign = ContentAlignment.MiddleLeft;
            btOpen.Location = new Point(50, 194);
            btOpen.Name = "btOpen";
            btOpen.Size = new Size(75, 40);
            btOpen.TabIndex = 1120;
            btOpen.Tag = "";
            btOpen.Text = "录制任务";
            btOpen.UseCompatibleTextRendering = true;
            btOpen.UseVisualStyleBackColor = true;
            btOpen.Click += btnStartAfterStop_Click;
            // 
            // btStop
            // 
            btStop.Enabled = false;
            btStop.Image = Resources.Exit;
            btStop.ImageAlign = ContentAlignment.MiddleLeft;
            btStop.Location = new Point(214, 194);
            btStop.Name = "btStop";
            btStop.Size = new Size(75, 40);
            btStop.TabIndex = 1106;
            btStop.Tag = "";
            btStop.Text = "停止";
            btStop.UseCompatibleTextRendering = true;
            btStop.UseVisualStyleBackColor = true;
            btStop.Click += btStop_Click;
            // 
            // btnChoosePath
            // 
            btnChoosePath.AllowDrop = true;
            btnChoosePath.AutoSize = true;
            btnChoosePath.Image = Resources.Exployer;
            btnChoosePath.Location = new Point(292, 15);
            btnChoosePath.Name = "btnChoosePath";
            btnChoosePath.Size = new Size(23, 24);
            btnChoosePath.TabIndex = 1105;
            btnChoosePath.TextAlign = ContentAlignment.MiddleRight;
            btnChoosePath.UseCompatibleTextRendering = true;
            btnChoosePath.UseVisualStyleBackColor = true;
            btnChoosePath.Click += OutsidePath_Click;
            // 
            // btStart
            // 
            btStart.Image = (Image)resources.GetObject("btStart.Image");
            btStart.ImageAlign = ContentAlignment.MiddleLeft;
            btStart.Location = new Point(132, 194);
            btStart.Name = "btStart";
            btStart.Size = new Size(75, 40);
            btStart.TabIndex = 372;
            btStart.Tag = "";
            btStart.Text = "开始录制";
            btStart.UseCompatibleTextRendering = true;
            btStart.UseVisualStyleBackColor = true;
            btStart.Click += btStart_Click;
            // 
            // Recorder
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(351, 266);
            Controls.Add(label10);
            Controls.Add(tb_CmdLine);
            Controls.Add(label7);
            Controls.Add(btnBrowse);
            Controls.Add(button6);
            Controls.Add(btnReplayAfterStop);
            Controls.Add(lblTime);
            Controls.Add(btOpen);
            Controls.Add(label6);
            Controls.Add(cbxAudFmt);
            Controls.Add(cbxResolution);
            Controls.Add(label5);
            Controls.Add(label1);
            Controls.Add(cbxSound);
            Controls.Add(cbxCamera);
            Controls.Add(label2);
            Controls.Add(btStop);
            Controls.Add(btnChoosePath);
            Controls.Add(textBox2);
            Controls.Add(label3);
            Controls.Add(btStart);
            HelpButton = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(2, 2, 2, 2);
            MaximizeBox = false;
            Name = "Recorder";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "TFX  录屏工具";
            FormClosing += Recorder_FormClosing;
            FormClosed += Recorder_FormClosed;
            Load += Recorder_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Runs on a thread-pool thread from ReflushAudioAndVideo, handing ScreenRecorder2 the
        /// ffmpeg path to query.
        /// </summary>
        private Tuple<bool, List<ModeLabel>, string> ListDevices()
        {
            return ScreenRecorder2.LoadClips(ffmpegPath);
        }

        private Tuple<bool, List<LogLine>, string> ListEncoders()
        {
            return ScreenRecorder2.LoadLinkInfos(ffmpegPath ?? string.Empty);
        }

        /// <summary>
        /// Pairs a DeviceKind with a display label through get and set methods; the parameterless
        /// constructor gives Unknown with an empty label.
        /// </summary>
        internal class DeviceEntry
        {
            private DeviceKind kind;
            private string label;

            public DeviceKind GetKind()
            {
                return kind;
            }

            public void SetKind(DeviceKind value)
            {
                kind = value;
            }

            public string GetLabel()
            {
                return label;
            }

            public void SetLabel(string value)
            {
                label = value;
            }

            public DeviceEntry() : this(DeviceKind.Unknown, string.Empty)
            {
            }

            public DeviceEntry(DeviceKind kind, string label)
            {
                SetKind(kind);
                SetLabel(label);
            }
        }

        /// <summary>
        /// The Description attributes hold display text for each kind; Unknown is 0 and is the
        /// default for a new DeviceEntry.
        /// </summary>
        internal enum DeviceKind
        {
            [Description("未知设备")]
            Unknown = 0,
            [Description("音频设备")]
            Audio = 1,
            [Description("视频设备")]
            Video = 2,
        }
    }
}
