/*
 * Lets the user mark points on a video inside a media editing form and spreads segment times
 * evenly across a table. RefreshOverlayFrame sets playbackRate from the player height and shows a
 * still frame over the player. RecordClickPosition divides click coordinates by that same
 * playbackRate to get source-video pixels, so it relies on a frame having been loaded first.
 * ConfirmAndFillTimes rewrites the start and end time of every row in ImageTable from
 * videoDuration.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using WMPLib;
using System.IO;
using ThoughtWorks.QRCode.Codec;
using Process = System.Diagnostics.Process;
using System.Linq;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        /// <summary>
        /// Converts a click on the overlay into video pixel coordinates and writes them into the
        /// current row of the grid chosen by MediaTypeBox. For example, with playbackRate 0.5, a
        /// click at X=300 stores 600.
        /// </summary>
        private void RecordClickPosition(object sender, MouseEventArgs e)
        {
            if (MediaTypeBox.SelectedIndex == 2 && ImageGrid.CurrentRow != null && ImageGrid.CurrentRow.Index >= 0 && ImageGrid.CurrentRow.Index < ImageGrid.Rows.Count)//材料浏览器当前选中记录为媒资个体表格
            {
                // Centre coordinates are written only when the centre column is visible and the
                // selected cell is in that column. Every other case, including a visible centre
                // column with a different cell selected, writes the region start instead.
                if (ImageGrid.Columns[Language.Strings.ResourceCenterX].Visible && ImageGrid.CurrentCell.ColumnIndex == ImageGrid.Columns[Language.Strings.ResourceCenter].Index)//资源中心显示，并且当前即坐中心列选中记录
                {
                    ImageGrid.CurrentRow.Cells[Language.Strings.ResourceCenterX].Value = (double)e.X / playbackRate;//设定个体中心点X坐标
                    ImageGrid.CurrentRow.Cells[Language.Strings.ResourceCenterY].Value = (double)e.Y / playbackRate;//设定个体中心点Y坐标
                }
                else//资源中心未显示
                {
                    ImageGrid.CurrentRow.Cells[Language.Strings.ROIXStart].Value = (double)e.X / playbackRate;//设定个体高亮区域起始坐标X
                    ImageGrid.CurrentRow.Cells[Language.Strings.ROIYStart].Value = (double)e.Y / playbackRate;//设定个体高亮区域起始坐标Y
                }
            }//材料浏览器当前选中记录为媒资关键帧表格
            if (MediaTypeBox.SelectedIndex == 3 && fileGrid2.CurrentRow != null && fileGrid2.CurrentRow.Index >= 0 && fileGrid2.CurrentRow.Index < fileGrid2.Rows.Count)
            {
                fileGrid2.CurrentRow.Cells[Language.Strings.ROIXStart].Value = (double)e.X / playbackRate;//设定中心点坐标X
                fileGrid2.CurrentRow.Cells[Language.Strings.ROIYStart].Value = (double)e.Y / playbackRate;//设定中心点坐标Y
            }
            if (MediaTypeBox.SelectedIndex == 0 && dataGrid.CurrentRow != null && dataGrid.CurrentRow.Index >= 0 && dataGrid.CurrentRow.Index < dataGrid.Rows.Count)//材料浏览器当前选中记录位媒资标签
            {
                dataGrid.CurrentRow.Cells[Language.Strings.ROIXStart].Value = (double)e.X / playbackRate;//设定起跳高亮坐标X
                dataGrid.CurrentRow.Cells[Language.Strings.ROIYStart].Value = (double)e.Y / playbackRate;//设定起跳高亮坐标Y
            }
            // The overlay is hidden after every click, whichever grid mode is active.
            coverPictureBox.Visible = false;//隐藏预览图像
        }/// <summary>
        /// 加载视频预览框图像
        /// </summary>
        private void RefreshOverlayFrame()
        {
            if (mediaPlayer.Ctlcontrols.currentPosition < 0)//判断当前播放位置是否有效
            {
                return;//无效则无操作
            }
            // For example, a 540-pixel-high player showing 1080-pixel video gives a rate of 0.5.
            playbackRate = (double)mediaPlayer.Height / videoHeight;//根据高比率计算缩放等级
            // The trimmed text is used only for the length check, and the untrimmed text is
            // appended. For example, "02:03" becomes "00:02:03", while "01:02:03" is kept as it
            // is.
            var newTime = $"-{Language.Strings.LiveBroadcastTime}" + (mediaPlayer.Ctlcontrols.currentPositionString.Trim().Length == 8 ? "" : "00:") + mediaPlayer.Ctlcontrols.currentPositionString;//播放位置文本长度不为8时附加时间参数
            LaunchHiddenProcess($"-{Program.rdb.CommonSeconds}{MediaTrackDownPat}\"" + currentPath + $"\" {newTime} " + $"-{Language.Strings.VideoFileName} \"{tempImage}\"");//生成视频预览图
            // There is no explicit wait for the process to finish, only this fixed pause before
            // checking whether the image file exists.
            Thread.Sleep(200);//挂起当线程200毫秒
            if (!File.Exists(tempImage))
            {
                return;
            }//生成视频预览图路径查找不到
            // Decoding from a memory copy of the bytes means the Bitmap does not keep the file
            // itself open.
            var base64 = new Bitmap(new MemoryStream(File.ReadAllBytes(tempImage)));//将视频预览图文件读取为位图
            coverPictureBox.Image = base64;//将位图填充到本地图像
            coverPictureBox.Height = mediaPlayer.Height;//通过主控播放器高度填充预览图像高度
            coverPictureBox.Width = (int)(videoWidth * playbackRate);//按缩放等级计算预览图像宽度
            coverPictureBox.Location = mediaPlayer.Location;//预览图像输出位置为主控播放器布局输出位置
            // For example, an 800-wide player and a 480-wide image give Left = 160.
            coverPictureBox.Left = (mediaPlayer.Width - coverPictureBox.Width) / 2;//预览图像在主控播放器中水平居中
            coverPictureBox.Visible = true;//预览图像设置为显示
            coverPictureBox.BringToFront();//预览图像层级调整在主控播放器之上
        }
        /// <summary>
        /// 确认后按总时长平均分配各行的起止时间
        /// </summary>
        private void ConfirmAndFillTimes(object sender, EventArgs e)
        {
            if (MessageBox.Show(Language.Strings.SetTimeToDefaultConfirm, Language.Strings.Prompt, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) != DialogResult.OK)//判断弹出提示消息框单击选项是否为取消
            {
                return;
            }//取消结束方法执行
            // For example, 60 seconds over 4 rows gives 15 seconds, so the row at index 2 spans 30
            // to 45 seconds. With zero rows the loop body never runs.
            var interval = (double)videoDuration / ImageTable.Rows.Count;//时间间隔为总时长除以表格总行数
            foreach (DataRow row in ImageTable.Rows)
            {
                row[Language.Strings.TegmentAdvance] =
                    TimeSpan.FromSeconds(row.Table.Rows.IndexOf(row) * interval)
                        .ToString(Language.Strings.UsualTimeSpan);//起始时间等于索引乘以时间间隔再转化为指定时间格式
                row[Language.Strings.TegmentAfter] =
                    TimeSpan.FromSeconds((row.Table.Rows.IndexOf(row) + 1) * interval)
                        .ToString(Language.Strings.UsualTimeSpan);//结束时间等于索引加一乘以时间间隔再转化为指定时间格式
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
