/*
 * Backs a Windows Forms media tool: converting video and audio files through ffmpeg, recording the
 * microphone or system output to a WAV file, probing video metadata, and placing an overlay on a
 * frame. Conversions and probing run synchronously on the UI thread and report results through
 * message boxes. Recording is split across StartRecordAudio and StopRecordAudio, which share the
 * capture objects, the writer and recordSource, so recordSource must not change between the two
 * calls. A thumbnail ListView supports reordering by drag and drop, using its insertion mark as
 * state shared between the drag-over, drag-leave and drop handlers.
 */
using FFMpegCore;
using Talranor;
using MediaToolkit.Model;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        /// <summary>
        /// Replaces file1 with the UTF-8 bytes of txt. Encoding.GetBytes adds no byte-order mark,
        /// so the file holds only the encoded text. A failed delete is ignored because
        /// FileMode.Create truncates an existing file anyway. A write failure is shown to the user
        /// rather than thrown, so callers cannot tell success from failure.
        /// </summary>
        private void WriteTextFile(string txt, string file1)
        {
            if (File.Exists(file1))
            {
                try
                {
                    File.Delete(file1);
                }
                catch { }
            }
            try
            {
                FileStream tfile1 = new FileStream(file1, FileMode.Create);
                byte[] mybyte = Encoding.UTF8.GetBytes(txt);
                tfile1.Write(mybyte, 0, mybyte.Length);
                tfile1.Flush();
                tfile1.Close();
                // Pauses 100 ms after closing, before the method returns.
                Thread.Sleep(100);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Converts file1 into file2 through the MediaToolkit engine, which is built from the
        /// ffmpegPath field. Extensions are compared case-insensitively, so "a.MP4" to "b.mp4" is
        /// rejected as the same format.
        /// </summary>
        public void ConvertMedia(string file1, string file2)
        {
            if (Path.GetExtension(file1).ToLower() == Path.GetExtension(file2).ToLower())
            {
                MessageBox.Show("视频文件格式与源文件一致", "错误");
            }
            else
            {
                if (File.Exists(file2))
                {
                    try
                    {
                        // A delete that fails is ignored, and the conversion still runs against
                        // the existing target.
                        File.Delete(file2);
                    }
                    catch { }
                }
                busyLabel.BringToFront();
                busyLabel.Visible = true;
                // Lets the busy label paint before Convert blocks the UI thread for the whole
                // conversion.
                Application.DoEvents();
                var inputFile = new MediaFile(file1);
                var outputFile = new MediaFile(file2);



                var engine = new MediaToolkit.Engine(ffmpegPath);
                engine.Convert(inputFile, outputFile);
                busyLabel.Visible = false;
                MessageBox.Show("格式转换成功", "成功");
            }
        }

        /// <summary>
        /// Converts audio only for twelve extension pairs: wav to aac, wma, flac or mp3; aac to
        /// wma, mp3, flac or ogg; wma to aac, mp3 or flac; ogg to mp3. Each pair passes the same
        /// "-i input output" arguments to LaunchHiddenProcess. Because the pairs are distinct, at
        /// most one branch runs. Any other pair, such as mp3 to wav, falls through every test and
        /// returns without a message.
        /// </summary>
        public void ConvertAudio(string file1, string file2)
        {
            if (Path.GetExtension(file1).ToLower() == Path.GetExtension(file2).ToLower())
            {
                MessageBox.Show("音频文件格式与源文件一致", "错误");
            }
            else
            {
                if (File.Exists(file2))
                {
                    try
                    {
                        File.Delete(file2);
                    }
                    catch { }
                }



                // The output format is chosen by the target extension in the argument string. No
                // codec options are passed.
                if (Path.GetExtension(file1).ToLower() == ".wav" && Path.GetExtension(file2).ToLower() == ".aac")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".wav" && Path.GetExtension(file2).ToLower() == ".wma")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".wav" && Path.GetExtension(file2).ToLower() == ".flac")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".wav" && Path.GetExtension(file2).ToLower() == ".mp3")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }



                if (Path.GetExtension(file1).ToLower() == ".aac" && Path.GetExtension(file2).ToLower() == ".wma")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".aac" && Path.GetExtension(file2).ToLower() == ".mp3")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".aac" && Path.GetExtension(file2).ToLower() == ".flac")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".aac" && Path.GetExtension(file2).ToLower() == ".ogg")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }



                if (Path.GetExtension(file1).ToLower() == ".wma" && Path.GetExtension(file2).ToLower() == ".aac")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".wma" && Path.GetExtension(file2).ToLower() == ".mp3")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
                if (Path.GetExtension(file1).ToLower() == ".wma" && Path.GetExtension(file2).ToLower() == ".flac")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }

                if (Path.GetExtension(file1).ToLower() == ".ogg" && Path.GetExtension(file2).ToLower() == ".mp3")
                {
                    LaunchHiddenProcess("-i " + QuotePath(file1) + " " + QuotePath(file2));
                }
            }
        }

        /// <summary>
        /// Wraps a path in double quotes for a command line after stripping any quotes inside it,
        /// so a path cannot end the quoted argument early. For example, a"b.wav becomes "ab.wav",
        /// and null becomes "".
        /// </summary>
        private static string QuotePath(string path)
        {
            return "\"" + (path ?? "").Replace("\"", "") + "\"";
        }

        /// <summary>
        /// Runs on every text change, including each keystroke, and passes the trimmed path on each
        /// time.
        /// </summary>
        private void OnPathTextChanged(object sender, EventArgs e)
        {
            PlayWithExternalPlayer(pathTextBox.Text.Trim());
        }

        /// <summary>
        /// Selection index 24 hides the export label and both position spinners, and any other
        /// index shows them. This happens only while logGroup is visible, so changing the selection
        /// while it is hidden leaves the controls as they were.
        /// </summary>
        private void OnFormatSelectionChanged(object sender, EventArgs e)
        {
            if (logGroup.Visible)
            {
                if (MediaTypeBox.SelectedIndex == 24)
                {
                    exportLabel.Visible = false;
                    leftUpDown.Visible = false;
                    gainUpDown.Visible = false;
                }
                else
                {
                    exportLabel.Visible = true;
                    leftUpDown.Visible = true;
                    gainUpDown.Visible = true;
                }
            }
        }

        /// <summary>
        /// Opens a WAV writer at audioFile and starts capture from the source named by
        /// recordSource. The writer takes the capture device's WaveFormat, so the header matches
        /// the samples the DataAvailable handlers receive. On any failure the writer is disposed
        /// and the capture field for the current source is cleared. The error is then shown instead
        /// of thrown.
        /// </summary>
        public void StartRecordAudio(string audioFile)
        {
            try
            {
                if (recordSource == RecordType.microphone)
                {
                    micCapture = new NAudio.Wave.WaveInEvent();
                    audioWriter = new NAudio.Wave.WaveFileWriter(audioFile, micCapture.WaveFormat);

                    micCapture.DataAvailable += new EventHandler<WaveInEventArgs>(OnMicrophoneDataAvailable);
                    micCapture.RecordingStopped += new EventHandler<StoppedEventArgs>(OnMicrophoneRecordingStopped);
                    micCapture.StartRecording();
                }
                else
                {

                    loopbackCapture = new WasapiLoopbackCapture();
                    audioWriter = new WaveFileWriter(audioFile, loopbackCapture.WaveFormat);
                    loopbackCapture.DataAvailable += new EventHandler<WaveInEventArgs>(OnLoopbackDataAvailable);
                    loopbackCapture.RecordingStopped += new EventHandler<StoppedEventArgs>(OnLoopbackRecordingStopped);
                    loopbackCapture.StartRecording();
                }
            }
            catch (System.Exception ex)
            {
                if (audioWriter != null)
                {
                    audioWriter.Dispose();
                    audioWriter = null;
                }
                if (recordSource == RecordType.microphone)
                    micCapture = null;
                else
                    loopbackCapture = null;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only asks the active capture to stop. Completion is reported through the
        /// RecordingStopped handler wired in StartRecordAudio. If StartRecordAudio failed or never
        /// ran, the null checks make this a no-op.
        /// </summary>
        public void StopRecordAudio()
        {
            if (recordSource == RecordType.microphone)
            {
                if (micCapture != null)
                    micCapture.StopRecording();
            }
            else if (loopbackCapture != null)
                loopbackCapture.StopRecording();
        }

        /// <summary>
        /// On a right click, after OK in the confirmation dialog, removes the selected thumbnails.
        /// Left clicks are ignored.
        /// </summary>
        private void OnItemsMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (MessageBox.Show("要确定要删除吗？", "系统提醒", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    foreach (ListViewItem lvim in ThumbnailList.SelectedItems)
                    {
                        ThumbnailList.Items.Remove(lvim);
                    }
                }
            }
        }

        private void OnListMouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Puts the ListViewItem itself into the drag data, which OnListDragEnter checks for and
        /// OnListDragDrop reads back.
        /// </summary>
        private void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            ThumbnailList.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Accepts only drags that carry a ListViewItem. Files or text dragged from outside get no
        /// drop effect.
        /// </summary>
        private void OnListDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Moves the insertion mark to the item nearest the cursor, after converting screen
        /// coordinates to list coordinates. If the cursor is past the item's horizontal midpoint,
        /// the mark goes after it. For example, an item with Left 100 and Width 80 has its midpoint
        /// at 140, so X 150 places the mark after the item. NearestIndex gives -1 when there is no
        /// item, and that hides the mark.
        /// </summary>
        private void OnListDragOver(object sender, DragEventArgs e)
        {
            Point pt = ThumbnailList.PointToClient(new Point(e.X, e.Y));

            int index = this.ThumbnailList.InsertionMark.NearestIndex(pt);
            if (index > -1)
            {
                Rectangle itemBounds = ThumbnailList.GetItemRect(index);
                if (pt.X > itemBounds.Left + (itemBounds.Width / 2))
                {
                    ThumbnailList.InsertionMark.AppearsAfterItem = true;
                }
                else
                {
                    ThumbnailList.InsertionMark.AppearsAfterItem = false;
                }
            }

            ThumbnailList.InsertionMark.Index = index;
        }

        /// <summary>
        /// Hides the mark so a drag that leaves the list cannot drop at a stale position.
        /// </summary>
        private void OnListDragLeave(object sender, EventArgs e)
        {
            ThumbnailList.InsertionMark.Index = -1;
        }

        private void OnListDragDrop(object sender, DragEventArgs e)
        {
            int index = ThumbnailList.InsertionMark.Index;

            // If the insertion mark is not visible, exit the method.
            if (index == -1)
            {
                return;
            }

            // If the insertion mark is to the right of the item with
            // the corresponding index, increment the target index.
            if (ThumbnailList.InsertionMark.AppearsAfterItem)
            {
                index++;
            }
            // Retrieve the dragged item.
            ListViewItem draggedItem =
                (ListViewItem)e.Data.GetData(typeof(ListViewItem));
            // Insert a copy of the dragged item at the target index.
            // A copy must be inserted before the original item is removed
            // to preserve item index values.
            ThumbnailList.Items.Insert(index, (ListViewItem)draggedItem.Clone());

            // Remove the original copy of the dragged item.
            ThumbnailList.Items.Remove(draggedItem);
        }

        private void OnCloseClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each click opens a new modeless player window, so several can be open at once.
        /// </summary>
        private void OnOpenPlayerClick(object sender, EventArgs e)
        {
            TalranorMediaPlayer form = new TalranorMediaPlayer();
            form.Show();
        }

        /// <summary>
        /// Shows a fixed text string in a message box.
        /// </summary>
        private void OnShowMessageClick(object sender, EventArgs e)
        {
            string ctext1 = "http://downloads.example/help/Help_UPDATE.rar";
            MessageBox.Show(ctext1,"系统提醒");
        }

        private void OnAboutClick(object sender, EventArgs e)
        {
            new AboutUs().Show();
        }

        /// <summary>
        /// Turns on row numbering for Grid1 and makes row headers use the same selection colors as
        /// cells. Each call adds another RowPostPaint subscription, so calling it twice on one grid
        /// draws the numbers twice.
        /// </summary>
        public void ShowIndex(DataGridView Grid1)
        {
            activeGrid = Grid1;
            Grid1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView_RowPostPaint);
            Grid1.RowHeadersDefaultCellStyle.SelectionForeColor = Grid1.DefaultCellStyle.SelectionForeColor;
            Grid1.RowHeadersDefaultCellStyle.SelectionBackColor = Grid1.RowTemplate.DefaultCellStyle.SelectionBackColor;
            Grid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Draws the 1-based row number, right-aligned and vertically centred, in a rectangle 4
        /// pixels narrower than the header. Width, font and color come from activeGrid, not from
        /// sender, so every grid wired through ShowIndex is painted with the metrics of the grid
        /// passed last. When row headers are hidden, an empty string is drawn.
        /// </summary>
        void dataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.activeGrid.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, this.activeGrid.RowHeadersVisible ? (e.RowIndex + 1).ToString() : "", this.activeGrid.RowHeadersDefaultCellStyle.Font, rectangle, this.activeGrid.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

            this.activeGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Returns true right away when the client reports it is enabled. When it is not enabled
        /// and its maximum cost is zero, a payment dialog is shown modally. The later checks query
        /// the client again, so they see whatever it reports after the dialog closes. The method
        /// returns true only if the client is then still not enabled and its maximum cost is above
        /// zero.
        /// </summary>
        public bool TestPay()
        {
            if (this.apiClient.GetIsEnabled())
                return true;
            if (!this.apiClient.GetIsEnabled() && this.apiClient.GetMaxCost() == 0M)
                new WxPayment().ShowDialog();
            if (!this.apiClient.GetIsEnabled() && this.apiClient.GetMaxCost() > 0M)
                return true;
            return false;
        }

        /// <summary>
        /// An empty path with a type index above 0 gets a prompt, while an empty path with index 0
        /// or none returns silently. Only a non-empty path goes on to ApplyPlacement.
        /// </summary>
        private void OnStartClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(pathTextBox.Text) && MediaTypeBox.SelectedIndex > 0)
            {
                MessageBox.Show("添加水印图行请选择位置", "系统提示");
                return;
            }
            if (string.IsNullOrEmpty(pathTextBox.Text))
            {
                return;
            }

            ApplyPlacement();
        }

        /// <summary>
        /// Sets the overlay's top-left offset from the video size and the overlay size in the two
        /// spinners, using the position chosen in channelComboBox. For example, with videoWidth
        /// 1920 and width 200, the centred cases give (1920 - 200) / 2 = 860. The arithmetic is
        /// decimal, so an odd difference yields a half value such as 860.5. Index 0 or an unlisted
        /// index leaves both spinners unchanged. An overlay larger than the video gives a negative
        /// offset, and NumericUpDown.Value throws if a result falls outside the control's Minimum
        /// and Maximum.
        /// </summary>
        private void ApplyPlacement()
        {
            int lgwidth = this.videoWidth;
            int lgheight = this.videoHeight;
            decimal x = this.widthUpDown.Value;
            decimal y = this.heightUpDown.Value;
            switch (this.channelComboBox.SelectedIndex)
            {
                case 1://左上
                    this.leftUpDown.Value = 0;
                    this.gainUpDown.Value = 0;
                    break;
                case 2://上中
                    this.leftUpDown.Value = (lgwidth - x) / 2;
                    this.gainUpDown.Value = 0;
                    break;
                case 3://右上
                    this.leftUpDown.Value = lgwidth - x;
                    this.gainUpDown.Value = 0;
                    break;
                case 4://左中
                    this.leftUpDown.Value = 0;
                    this.gainUpDown.Value = (lgheight - y) / 2;
                    break;
                case 5://中
                    this.leftUpDown.Value = (lgwidth - x) / 2;
                    this.gainUpDown.Value = (lgheight - y) / 2;
                    break;
                case 6://右中
                    this.leftUpDown.Value = lgwidth - x;
                    this.gainUpDown.Value = (lgheight - y) / 2;
                    break;
                case 7://左下
                    this.leftUpDown.Value = 0;
                    this.gainUpDown.Value = lgheight - y;
                    break;
                case 8://下中
                    this.leftUpDown.Value = (lgwidth - x) / 2;
                    this.gainUpDown.Value = lgheight - y;
                    break;
                case 9://右下
                    this.leftUpDown.Value = lgwidth - x;
                    this.gainUpDown.Value = lgheight - y;
                    break;
            }

        }

        /// <summary>
        /// Text counterpart of ApplyPlacement: WordSize fills in the text's width and height, and
        /// align picks the same nine positions by name. Division is integer, so a 1921-wide video
        /// with 200-wide text centres at 860. An unmatched align string leaves x and y as the
        /// caller passed them.
        /// </summary>
        private void GetAlignedOffset(string txt, Font f, string align, ref int x, ref int y)
        {
            int width = 0;
            int height = 0;
            this.WordSize(f, txt, ref width, ref height);

            switch (align)
            {
                case "左上":
                    x = 0;
                    y = 0;
                    break;
                case "上中":
                    x = (this.videoWidth - width) / 2;
                    y = 0;
                    break;
                case "右上":
                    x = this.videoWidth - width;
                    y = 0;
                    break;
                case "左中":
                    x = 0;
                    y = (this.videoHeight - height) / 2;
                    break;
                case "中":
                    x = (this.videoWidth - width) / 2;
                    y = (this.videoHeight - height) / 2;
                    break;
                case "右中":
                    x = this.videoWidth - width;
                    y = (this.videoHeight - height) / 2;
                    break;
                case "左下":
                    x = 0;
                    y = this.videoHeight - height;
                    break;
                case "下中":
                    x = (this.videoWidth - width) / 2;
                    y = this.videoHeight - height;
                    break;
                case "右下":
                    x = this.videoWidth - width;
                    y = this.videoHeight - height;
                    break;
            }
        }

        /// <summary>
        /// Returns three strings: the probe result as JSON, the first video stream's duration, and
        /// its size as "WIDTHxHEIGHT", for example "1920x1080". On a missing file or a file without
        /// video streams, a message is shown and all three entries stay empty, so callers should
        /// test for empty strings. Exceptions from FFProbe.Analyse are not caught here.
        /// </summary>
        public string[] GetVideoInfo(string videoPath)
        {
            string[] bits = new string[3];
            bits[0] = "";
            bits[1] = "";
            bits[2] = "";

            string executablePath = Assembly.GetExecutingAssembly().Location;//项目执行路径
            DirectoryInfo dicInfo = Directory.GetParent(executablePath);//获取项目执行目录的上级目录
            // FFOptions are set globally on each call, so ffmpeg and ffprobe binaries must sit
            // beside the executing assembly. Temporary files also go to that folder.
            GlobalFFOptions.Configure(new FFOptions
            {
                BinaryFolder = dicInfo.FullName, // 设置FFmpeg文件路径
                TemporaryFilesFolder = dicInfo.FullName
            });
            FileInfo info = new FileInfo(videoPath);
             
            if (!info.Exists)
            {
                MessageBox.Show("文件不存在", "错误");
                return bits;
            }
          
            if (!File.Exists(videoPath))
            {
                MessageBox.Show("视频文件不存在", "错误");
                return bits;
            }
            var videoInfo = FFProbe.Analyse(videoPath);
            if (videoInfo.VideoStreams.Count < 1)
            {
                MessageBox.Show("没有视频文件", "错误");
                return bits;
            }

            bits[0] = JsonConvert.SerializeObject(videoInfo);
            // Only the first video stream is reported, even when the file holds more than one.
            var vidos= videoInfo.VideoStreams[0];
            bits[1] = vidos.Duration.ToString();
            bits[2] = vidos.Width.ToString()+"x"+ vidos.Height.ToString();

            return bits;
        }
    }


}
