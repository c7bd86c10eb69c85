/*
 * Code-behind for a media form that lets the user pick a video or still image, shows it in an
 * embedded Windows Media Player control, and records the file in VideoTable. Picking a file stores
 * it in currentPath, reads its width, height and duration through GetVideoSize, and seeds the
 * duration and clip-length inputs from that duration. A separate picker appends images to
 * ImageTable, which is bound to ImageGrid. For media type 1, RebuildThumbnails then mirrors the
 * grid rows into the Thumbnails image list and ThumbnailList. Closing asks for confirmation and
 * stops the player.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OpenCvSharp;

using WMPLib;

namespace Talranor.UI
{
    /// <summary>
    /// Form_Media
    /// </summary>
    public partial class Media : System.Windows.Forms.Form
    {
        private void ToggleUiMode(object sender, AxWMPLib._WMPOCXEvents_ClickEvent e)
        {
            // A click on the player flips between "none", which hides its controls, and "full",
            // which shows them.
            if (mediaPlayer.uiMode == "none")
            {
                mediaPlayer.uiMode = "full";
            }
            else
            {
                mediaPlayer.uiMode = "none";
            }
            RefreshOverlayFrame();
        }

        private void Media_AxWindowsMediaPlayer_OnMouseDown(object sender, MouseEventArgs e)
        {

        }

        private void ResumeOnReady(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {
            // Starts playback as soon as the player reports Ready, so assigning a new URL plays
            // the file without a further click.
            if (e.newState == (int)WMPPlayState.wmppsReady)
                mediaPlayer.Ctlcontrols.play();
        }
        private void BrowseMediaFile(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog_Media = new System.Windows.Forms.OpenFileDialog();
            openFileDialog_Media.Filter = "所有支持格式|*.mp4;*.avi;*.mkv;*.wmv;*.mpg;*.flv;*.asf;*.mov;*.jpg;*.gif;*.png;*.jpeg;*.gif;*.png|动画视频|*.mp4;*.avi;*.mkv;*.wmv;*.mpg;*.flv;*.asf;*.mov|图片格式|*.jpg;*.gif;*.png;*.jpeg;*.gif;*.png";
            // Media types 15 to 17 narrow the dialog to video formats only, replacing the combined
            // video and image filter set above.
            if (MediaTypeBox.SelectedIndex >= 15 && MediaTypeBox.SelectedIndex <= 17)
            {
                openFileDialog_Media.Filter = "动画视频格式|*.mp4;*.avi;*.mkv;*.wmv;*.mpg;*.flv;*.asf;*.mov";
            }
            if (openFileDialog_Media.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                currentPath = openFileDialog_Media.FileName;
                pathTextBox.Text = currentPath;
                // The label's current text is parked in its Tag and put back at the end of the
                // method, once the busy message is no longer needed.
                busyLabel.Tag = busyLabel.Text;
                busyLabel.Text = "正在提取视频信息,请等待...";
                busyLabel.BringToFront();
                busyLabel.Visible = true;
                // Pumps pending messages so the busy label is painted before the blocking size and
                // duration read below.
                Application.DoEvents();
                // Only the lowercased extensions .png and .jpg take this branch, so .jpeg and .gif
                // files are handed to the player like videos.
                if (Path.GetExtension(currentPath).ToLower() == ".png" || Path.GetExtension(currentPath).ToLower() == ".jpg")
                {
                    PlaybackButton.Visible = true;
                    // Stopping and clearing the URL keeps the previously loaded video from playing
                    // behind a still image.
                    mediaPlayer.Ctlcontrols.stop();
                    mediaPlayer.URL = null;
                }
                else
                {
                    PlaybackButton.Visible = false;
                    mediaPlayer.URL = openFileDialog_Media.FileName;
                }
                SizeLabel.Text = "";
                videoWidth = 0;
                videoHeight = 0;
                videoDuration = 0.00;
                // The result is read by position: index 0 is the width, index 1 is the height and
                // index 2 is the duration in seconds.
                double[] mySize = GetVideoSize(currentPath);
                videoWidth = (int)mySize[0];
                videoHeight = (int)mySize[1];
                videoDuration = mySize[2];
                SizeLabel.Text = mySize[0].ToString() + "*" + mySize[1].ToString() + " 时长:" + videoDuration.ToString("0.00");
                Application.DoEvents();
                busyLabel.Visible = false;
                busyLabel.Text = busyLabel.Tag.ToString();
                dataGrid.Enabled = true;
                if (!dataGrid.Enabled)
                {
                    dataGrid.Enabled = true;
                    foreach (DataGridViewRow mydr in dataGrid.Rows)
                    {
                        mydr.Cells["mediaoutputsize"].Value = "播放";
                        mydr.Cells["mediaoutputpixel"].Value = "原始分辨率";
                        mydr.Cells["mediaoutputsizepositon"].Value = "0,0,0,0";
                        mydr.Cells["mediaoutputrepeats"].Value = "1";
                    }
                }
                // Single quotes are doubled to escape them in the DataTable filter, so a path such
                // as it's.mp4 is matched as 'it''s.mp4'. A row is added only when the path is not
                // already present.
                DataRow[] drs = VideoTable.Select("filepath = '" + currentPath.Replace("'", "''") + "'");
                if (drs.Length == 0)
                {
                    VideoTable.Rows.Add(new object[]
                    {
                        currentPath,
                        DefaultCategory
                    });
                }
                //抛出对应时间段
                DurationInput.Value = (decimal)videoDuration;
                // The clip length is capped at 10 seconds. A 7.5 second video gives 7.5, and a 25
                // second video gives 10.
                ClipLengthInput.Value = (decimal)videoDuration <= 10 ? (decimal)videoDuration : 10;
                ProcessButton.Enabled = true;

            }
        }

        /// <summary>
        /// video的时长
        /// </summary>
        private double CalculateDuration(string filePath)
        {
            // Opens the capture on currentPath and derives the duration as frame count divided by
            // frames per second. For example, 300 frames at 25 fps gives 12.00.
            OpenCvSharp.VideoCapture captdre = new OpenCvSharp.VideoCapture(currentPath, VideoCaptureAPIs.ANY);
            //重点注意,opencv读取的帧数通过CV_CAP_PROP_FRAME_COUNT返回的一般不太准确.

            double duration = captdre.Get(VideoCaptureProperties.FrameCount) / captdre.Get(VideoCaptureProperties.Fps);
            // Releases the native capture before returning, because only the computed number is
            // needed.
            captdre.Dispose();
            return Math.Round(duration, 2);
        }

        private void ConfirmClose(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a close started by the user is confirmed. Other close reasons skip the prompt
            // and go straight to stopping the player.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (MessageBox.Show("确认放弃视频制作?", "提示!", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    // Cancelling keeps the form open and leaves playback untouched.
                    e.Cancel = true;
                    return;
                }
            }
            mediaPlayer.Ctlcontrols.stop();
        }

        private void OnFormClosed(Object sender, FormClosedEventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            base.Dispose();
            this.Close();
        }

        /// <summary>
        /// 媒体播放器_播放状态更改
        /// </summary>
        private void OnMediaEnded(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {
            if (mediaPlayer.playState == WMPPlayState.wmppsMediaEnded)
            {
                if (mediaPlayer.currentMedia.sourceURL.Trim() != pathTextBox.Text.Trim())
                {
                }
            }
        }

        private void ReservedHook()
        {

        }

        private void AddImages(Object sender, System.EventArgs e)
        {
            // An opened media file is required before adding images, except for media type 1.
            if (string.IsNullOrEmpty(pathTextBox.Text) && MediaTypeBox.SelectedIndex != 1)
            {
                MessageBox.Show("请先打开播放文件", "提示");
                return;
            }
            OpenFileDialog openFileDialog_Media = new System.Windows.Forms.OpenFileDialog();
            openFileDialog_Media.Multiselect = true;
            openFileDialog_Media.DefaultExt = "jpg";
            openFileDialog_Media.Filter = "图片格式|*.jpg;*.gif;*.png;*.jpeg;*.gif;*.png";
            if (openFileDialog_Media.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // New rows continue numbering from the current row count, so with 3 rows present,
                // two picked files get indices 3 and 4.
                int index = ImageTable.Rows.Count;
                foreach (string mystr in openFileDialog_Media.FileNames)
                {
                    Image myimg = Image.FromFile(mystr);
                    ImageTable.Rows.Add(new object[]
                    {
                        index,
                        "",
                        TimeSpan.FromSeconds(videoDuration).ToString(@"hh\:mm\:ss"),
                        Path.GetFileName(mystr),
                        mystr,
                        myimg.Width,
                        myimg.Height,
                        0,
                        0
                    });
                    index++;
                    // The bound grid's last row is taken to be the row just added to ImageTable.
                    // Its width and height cells get the original pixel size as text in their Tag.
                    ImageGrid.Rows[ImageGrid.Rows.Count - 1].Cells[5].Tag = myimg.Width.ToString();
                    ImageGrid.Rows[ImageGrid.Rows.Count - 1].Cells[6].Tag = myimg.Height.ToString();
                    OnRowsAdded(ImageGrid, new DataGridViewRowsAddedEventArgs(ImageGrid.Rows.Count - 1, 1)); // Mono raises no RowsAdded for a row added to the bound table
                    // Disposing releases the file handle that Image.FromFile keeps open for the
                    // life of the image.
                    myimg.Dispose();
                }
            }
            if (MediaTypeBox.SelectedIndex == 1)
            {
                ThumbnailList.LargeImageList = Thumbnails;
                ThumbnailList.View = View.LargeIcon;
                RebuildThumbnails();
            }
        }
        private void RebuildThumbnails()
        {
            // The image list and the items are both rebuilt from empty, so each image position
            // lines up with the grid row that produced it.
            Thumbnails.Images.Clear();
            IntPtr ThumbnailsHandle = Thumbnails.Handle; // Mono copies an added image only once the list's handle exists
            ThumbnailList.Items.Clear();
            // Sorting the view by idx puts the grid rows in index order, which is the order both
            // thumbnails and items are added below.
            ImageTable.DefaultView.Sort = "idx asc";
            foreach (DataGridViewRow mydr in ImageGrid.Rows)
            {
                string picPath = mydr.Cells[4].Value.ToString();
                Image mypic = Image.FromFile(picPath);
                Thumbnails.Images.Add(mypic);
                ListViewItem tItem = new ListViewItem(Path.GetFileName(picPath));
                if (!string.IsNullOrEmpty(mydr.Cells[2].Value.ToString()))
                {
                    tItem = new ListViewItem(Path.GetFileName(picPath));
                }
                // The image index reuses the grid row index. This matches the position at which
                // the row's picture was just added to Thumbnails.
                tItem.ImageIndex = mydr.Index;
                tItem.Name = Path.GetFileName(picPath);
                ThumbnailList.Items.Add(tItem);
                // The item keeps the full path in its Tag, while its text and Name hold only the
                // file name.
                tItem.Tag = picPath;

                mypic.Dispose();
            }
        }

        private void ClearAll(object sender, System.EventArgs e)
        {
            // Clearing ImageTable empties the bound grid. The thumbnail items and images are
            // cleared separately, because they are not bound to the table.
            ImageTable.Rows.Clear();
            ThumbnailList.Items.Clear();
            Thumbnails.Images.Clear();
            ImageGrid.Refresh();
        }
    }
}
