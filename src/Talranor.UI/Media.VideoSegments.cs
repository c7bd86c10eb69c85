/*
 * These Media form helpers cut and assemble video with OpenCV frame copying and with argument
 * strings handed to LaunchHiddenProcess. TrimVideo copies the frames inside a time window to a
 * temporary file, pulls out and trims the audio, then merges the two. WriteTimedSegments and
 * WriteScaledTimedSegments build one command per batch of inputs, giving each input an equal time
 * slice. Each non-final batch writes an intermediate file, which becomes the first input of the
 * next batch. ProcessBackgroundMatting runs an external step, processes the images it leaves in
 * the bg folder with MattingRunner, feeds them to WriteTimedSegments and then deletes them.
 */
using BackgroundMatting;
using Microsoft.Win32;
using NAudio.Wave;
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Point = OpenCvSharp.Point;
using Size = OpenCvSharp.Size;

namespace Talranor.UI
{
	public partial class Media : System.Windows.Forms.Form
	{
        private void TrimVideo(decimal begin, decimal end, string src, string out2)
        {
            // Three temporary paths are built from the startup path and the current time: the
            // silent trimmed video, the trimmed audio and the extracted full audio.
            string text = System.Windows.Forms.Application.StartupPath + "/desk/videoedit/" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".mp4";
            string text2 = System.Windows.Forms.Application.StartupPath + "\\desk\\videoedit\\" + System.DateTime.Now.ToString(ResourceStrings.StringLookup.GetString(9432)) + ".mp4";
            string text3 = System.Windows.Forms.Application.StartupPath + ResourceStrings.StringLookup.GetString(30434) + System.DateTime.Now.ToString(ResourceStrings.StringLookup.GetString(9432)) + ".mp4";

            OpenCvSharp.VideoCapture videoCapture = new OpenCvSharp.VideoCapture(src);
            // Seconds become frame indices, truncated by the int cast; with begin 1.5, end 4 and
            // 30 fps, frames 45 to 119 are written, which is 2.5 seconds.
            int num = (int)((double)begin * videoCapture.Fps);
            int num2 = (int)((double)end * videoCapture.Fps);

            // The writer reuses the source frame rate and frame size, so the copied frames keep
            // their timing.
            VideoWriter videoWriter = new VideoWriter(text, FourCC.MP4V, videoCapture.Fps,
                new Size(videoCapture.FrameWidth, videoCapture.FrameHeight),
                true);
            // Every frame is read in order, including those outside the window; each Mat is
            // disposed in the same iteration.
            for (int i = 0; i < videoCapture.FrameCount; i++)
            {
                Mat mat = new Mat();
                videoCapture.Read(mat);
                if (i >= num && i < num2)
                {
                    videoWriter.Write(mat);
                }
                mat.Dispose();
            }
            // Both OpenCV objects are released before the external steps run, so the video file at
            // text is finished before it is read.
            videoCapture.Release();
            videoCapture.Dispose();
            videoWriter.Release();
            videoWriter.Dispose();
            // The arguments ask for the audio stream only (-vn), with the codec copied rather than
            // re-encoded.
            this.LaunchHiddenProcess("-i \"" + src + "\" -vn -acodec copy \"" + text3 + "\"");
            // If no audio file appeared, the silent video alone is copied to out2, overwriting it,
            // and a failed temp delete is ignored.
            if (!File.Exists(text3))
            {
                File.Copy(text, out2, true);
                try
                {
                    File.Delete(text);
                    return;
                }
                catch
                {
                    return;
                }
            }
            // The extracted audio is cut with a start and a duration in seconds; begin 1.5 and end
            // 4 give -ss 1.5 -t 2.5.
            string strata = "-i \"" + text3 + "\" -ss " + begin.ToString() + " -t " + (end - begin).ToString() + " -acodec copy \"" + text2 + "\"";
            this.LaunchHiddenProcess(strata);
            // The silent video and the trimmed audio are combined into out2, with the window
            // length inserted into the arguments.
            strata = string.Concat(new string[]
            {
                "-i \"",
                text,
                "\" -i \"",
                text2,
                "\"" + ResourceStrings.StringLookup.GetString(27430),
                (end - begin).ToString(),
                ResourceStrings.StringLookup.GetString(17082),
                "\"" + out2 + "\""
            });
            this.LaunchHiddenProcess(strata);
            // Each temporary file is deleted in its own try, so one failure does not stop the
            // other deletions.
            try
            {
                File.Delete(text3);
            }
            catch
            {
            }
            try
            {
                File.Delete(text2);
            }
            catch
            {
            }
            try
            {
                File.Delete(text);
            }
            catch
            {
            }
        }
        private void WriteTimedSegments(string[] files, decimal begin, decimal end, string out1, string outfileafter, int wd, int ht)
        {
            int num = 250;
            // Every file gets an equal slice; begin 0, end 10 and 4 files give 2.5 seconds each.
            // An empty array throws DivideByZeroException here.
            decimal num2 = (end - begin) / files.Length;
            // Batch count is the ceiling of files.Length / 250: 600 files give 750 / 250 = 3, and
            // exactly 500 files are corrected to 2 below.
            int num3 = (files.Length + (num - files.Length % num)) / num;
            if (files.Length % num == 0)
            {
                num3 = files.Length / num;
            }
            // Index of the first file in the current batch; it advances by 250 after each
            // non-final batch.
            int num4 = 0;
            for (int i = 1; i <= num3; i++)
            {
                // Each batch lists out1 first and then its own files, stopping at index i*250-1.
                string str = ResourceStrings.StringLookup.GetString(2872) + out1 + ResourceStrings.StringLookup.GetString(2884);
                for (int j = num4; j < files.Length; j++)
                {
                    str = str + ResourceStrings.StringLookup.GetString(16212) + files[j] + ResourceStrings.StringLookup.GetString(2884);
                    bool flag = j == i * num - 1;
                    if (flag)
                    {
                        break;
                    }
                }
                str += ResourceStrings.StringLookup.GetString(16226);
                string str2 = ResourceStrings.StringLookup.GetString(16336);
                for (int k = num4; k < files.Length; k++)
                {
                    // Windows use the absolute index k, so times continue across batches: 0–2.5,
                    // 2.5–5, 5–7.5, 7.5–10 in the example above.
                    string str3 = ResourceStrings.StringLookup.GetString(16674) + (begin + (decimal)k * num2).ToString() + ResourceStrings.StringLookup.GetString(11190) + (begin + ((decimal)k + 1m) * num2).ToString() + ResourceStrings.StringLookup.GetString(16416);
                    // Input numbers are counted from the batch start plus one, because input 0 of
                    // every batch is out1.
                    str = str + str2 + ResourceStrings.StringLookup.GetString(5720) + (k - num4 + 1).ToString() + ResourceStrings.StringLookup.GetString(30466) + wd.ToString() + ResourceStrings.StringLookup.GetString(5726) + ht.ToString() + str3;
                    str2 = ResourceStrings.StringLookup.GetString(16424) + (k - num4).ToString() + ResourceStrings.StringLookup.GetString(5732);
                    // A chain label is appended after every item except the last one of the batch
                    // or of the whole array.
                    bool flag2 = k < files.Length - 1 && k < i * num - 1;
                    if (flag2)
                    {
                        str = str + str2 + ResourceStrings.StringLookup.GetString(16436);
                    }
                    bool flag3 = k == i * num - 1;
                    if (flag3)
                    {
                        break;
                    }
                }
                // Only the final batch writes to outfileafter. Earlier batches write a numbered
                // intermediate file, and that file becomes out1, the first input of the next
                // batch.
                bool flag4 = num3 == i;
                if (flag4)
                {
                    str = str + ResourceStrings.StringLookup.GetString(16442) + outfileafter;
                }
                else
                {
                    out1 = System.Windows.Forms.Application.StartupPath + ResourceStrings.StringLookup.GetString(30494) + i.ToString() + ".mp4";
                    str = str + ResourceStrings.StringLookup.GetString(16442) + ResourceStrings.StringLookup.GetString(2884) + out1 + ResourceStrings.StringLookup.GetString(2884);
                    num4 = i * num;
                }
                this.LaunchHiddenProcess(str);
                // Half-second pause after each batch's process launch.
                Thread.Sleep(500);
            }
        }
        private void WriteScaledTimedSegments(string sourcefile, decimal begin, decimal end, int x_point1, int y_point1, int pic_wd, int pic_ht, int wd_after, int ht_after, int nFPS, double doubleZoomNum, string outfile, string outfileafter)
        {
            // These are per-step size increments; pic_wd 640, wd_after 1280 and nFPS 40 give 16
            // pixels per step.
            double num = (double)(wd_after - pic_wd) / (double)nFPS;
            double num2 = (double)(ht_after - pic_ht) / (double)nFPS;
            int num3 = 200;
            // The step count nFPS splits the time span, and every step reuses sourcefile as its
            // input.
            decimal num4 = (end - begin) / nFPS;
            // Same ceiling rule as WriteTimedSegments, with batches of 200.
            int num5 = (nFPS + (num3 - nFPS % num3)) / num3;
            if (nFPS % num3 == 0)
            {
                num5 = nFPS / num3;
            }
            int num6 = 0;
            for (int i = 1; i <= num5; i++)
            {
                string str = ResourceStrings.StringLookup.GetString(2872) + outfile + ResourceStrings.StringLookup.GetString(2884);
                for (int j = num6; j < nFPS; j++)
                {
                    str = str + ResourceStrings.StringLookup.GetString(16212) + sourcefile + ResourceStrings.StringLookup.GetString(12948);
                    bool flag = j == i * num3 - 1;
                    if (flag)
                    {
                        break;
                    }
                }
                str += ResourceStrings.StringLookup.GetString(16226);
                string str2 = ResourceStrings.StringLookup.GetString(16336);
                for (int k = num6; k < nFPS; k++)
                {
                    string str3 = ResourceStrings.StringLookup.GetString(16674) + (begin + (decimal)k * num4).ToString() + ResourceStrings.StringLookup.GetString(11190) + (begin + (decimal)(k + 1) * num4).ToString() + ResourceStrings.StringLookup.GetString(16416);
                    // The scale height grows linearly toward y_point1*doubleZoomNum at the last
                    // step; y 100, zoom 1.5 and nFPS 10 give 105 at k=0. It is clamped to at least
                    // 1.
                    double num7 = y_point1 + y_point1 * (doubleZoomNum - 1.0) * ((double)(k + 1) / (double)nFPS);
                    str = string.Concat(new string[]
                    {
                        str,
                        ResourceStrings.StringLookup.GetString(5720),
                        (k - num6 + 1).ToString(),
                        "]scale=-1:",
                        ((num7 > 1.0) ? num7 : 1.0).ToString(),
                        ResourceStrings.StringLookup.GetString(30546),
                        (k - num6 + 1).ToString(),
                        ResourceStrings.StringLookup.GetString(30554)
                    });
                    str = str + str2 + ResourceStrings.StringLookup.GetString(30546) + (k - num6 + 1).ToString() + ResourceStrings.StringLookup.GetString(5732);
                    // The size starts at pic_wd × pic_ht at k=0 and rises by num and num2 per
                    // step; at the last step it reaches pic_wd + (nFPS-1)*num, for example 640 +
                    // 39*16 = 1264.
                    str = str + ResourceStrings.StringLookup.GetString(30562) + (pic_wd + k * num).ToString(ResourceStrings.StringLookup.GetString(30582)) + ResourceStrings.StringLookup.GetString(5726) + (pic_ht + k * num2).ToString(ResourceStrings.StringLookup.GetString(30582)) + str3;
                    // The "[b" label links each step's output into the next step of the chain.
                    str2 = "[b" + (k - num6).ToString() + ResourceStrings.StringLookup.GetString(5732);
                    bool flag2 = k < nFPS - 1 && k < i * num3 - 1;
                    if (flag2)
                    {
                        str = str + str2 + ResourceStrings.StringLookup.GetString(16436);
                    }
                    bool flag3 = k == i * num3 - 1;
                    if (flag3)
                    {
                        break;
                    }
                }
                bool flag4 = num5 == i;
                if (flag4)
                {
                    str = str + ResourceStrings.StringLookup.GetString(16442) + outfileafter;
                }
                else
                {
                    // The intermediate name joins the timestamp to the batch number, and the next
                    // batch starts from that file.
                    outfile = System.Windows.Forms.Application.StartupPath + "\\desk\\videoedit\\" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + i.ToString() + ".mp4";
                    str = str + ResourceStrings.StringLookup.GetString(16442) + ResourceStrings.StringLookup.GetString(2884) + outfile + ResourceStrings.StringLookup.GetString(2884);
                    num6 = i * num3;
                }
                this.LaunchHiddenProcess(str);
                Thread.Sleep(500);
            }
        }
        private void ProcessBackgroundMatting(DataRow row, string outputFile)
        {
            double num = 20.0;
            OpenCvSharp.VideoCapture videoCapture = new OpenCvSharp.VideoCapture(row["srcfile"].ToString());
            // The 20 default is replaced by the source's frame rate, truncated to an int.
            num = (int)videoCapture.Get(VideoCaptureProperties.Fps);
            videoCapture.Dispose();
            string text = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The argument string carries the source path, the frame rate, the scale, pic_x, the
            // content-minus-addtime span and an output prefix stamped with text. The hh:mm:ss
            // format keeps hours as 0–23, so any days in the span are dropped.
            string[] array = new string[]
            {
                "FIND->ModelTrainWD.exe",
                row["srcfile"].ToString(),
                "\"",
                num.ToString(),
                ResourceStrings.StringLookup.GetString(29314),
                row["scale"].ToString(),
                "\"",
                row["pic_x"].ToString(),
                "\" \"",
                string.Format("{0:hh\\:mm\\:ss}", Convert.ToDateTime(row["content"]) - Convert.ToDateTime(row["addtime"])),
                ResourceStrings.StringLookup.GetString(29360),
                Application.StartupPath,
                ResourceStrings.StringLookup.GetString(16168),
                text,
                ResourceStrings.StringLookup.GetString(29374)
            };
            this.LaunchHiddenProcess(string.Concat(array));
            // Files in the bg folder are matched by an ordinal name prefix equal to the timestamp.
            // Each match is passed to ProcessImage with the same path as input and output, then
            // listed.
            string text2 = Application.StartupPath + "\\bg\\";
            DirectoryInfo directoryInfo = new DirectoryInfo(text2);
            FileInfo[] files = directoryInfo.GetFiles();
            List<string> list = new List<string>();
            foreach (FileInfo fileInfo in files)
            {
                bool flag = Path.GetFileName(fileInfo.FullName).StartsWith(text, StringComparison.Ordinal);
                if (flag)
                {
                    new MattingRunner().ProcessImage(fileInfo.FullName, fileInfo.FullName);
                    list.Add(fileInfo.FullName);
                }
            }
            // With no matching files, a message box is shown and no video is written.
            bool flag2 = Enumerable.Count<string>(list.ToArray()) == 0;
            if (flag2)
            {
                MessageBox.Show("处理失败", "");
            }
            else
            {
                string[] array2 = list.ToArray();
                decimal num2 = 0m;
                // The span runs from 0 to whole seconds between content and end_addtime; 30
                // seconds and 60 images give 0.5 seconds per image, with currentPath as the first
                // input.
                decimal num3 = (int)(Convert.ToDateTime(row["content"]) - Convert.ToDateTime(row["end_addtime"])).TotalSeconds;
                this.WriteTimedSegments(array2, num2, num3, this.currentPath, outputFile, Convert.ToInt32(row["img_width"]), Convert.ToInt32(row["img_height"]));
            }
            // The listed images are deleted after encoding, and failed deletions are ignored.
            int num4 = 0;
            while (num4 < list.Count)
            {
                try
                {
                    File.Delete(list[num4]);
                }
                catch
                {
                }
                num4++;
            }
        }
	}
}
