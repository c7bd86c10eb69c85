/*
 * Cuts a WAV file longer than 60 seconds into 60-second pieces, runs each piece through a
 * streaming speech recognizer, and merges the recognized lines into the form's shared dataTable
 * with rebuilt timings. The same file also translates that table's text and imports lines from
 * text files into it. AutoDiscering drives recognition: for each piece it builds a new recognizer
 * and AudioWriter, and these share one RecordingContext and MediaInfo whose PendingTable and Index
 * carry state between pieces. Rows hold a start time, an end time and the text in 原文. The two
 * translation methods rewrite 原文 and en in place and pick their languages from themeTable and
 * layoutTable by the selected combo indexes.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Talranor.BLL;
using NAudio.Wave;

namespace Talranor.UI
{
    public partial class Media : System.Windows.Forms.Form
    {
        /// <summary>
        /// The values 0 and 1 are fixed explicitly, so they cast to and from int unchanged.
        /// </summary>
        public enum RecordType : int
        {
            loudspeaker = 0,
            microphone = 1
        }

        /// <summary>
        /// Returns false after showing a message when the input or a piece is missing or
        /// recognition throws, and true once every piece is processed and temp files are removed;
        /// dataTable is cleared first, so results replace earlier rows.
        /// </summary>
        async Task<bool> AutoDiscering(string wavfile)
        {
            MediaInfo info = new MediaInfo();
            info.Owner = this;
            if (!File.Exists(wavfile))
            {
                MessageBox.Show("系统未找到需要识别文件！", "提示");
                return false;
            }
            dataTable.Rows.Clear();
            //分割
            double[] vs = GetVideoSize(wavfile);
            // Index 2 of GetVideoSize's result is taken as the duration in seconds.
            videoDuration = vs[2];
            info.ChunkSeconds = 60;
            string[] tmpfiles = new string[] { wavfile };
            // Files of 60 seconds or less are recognized whole, with tmpfiles holding only the
            // input path.
            if (videoDuration > info.ChunkSeconds)
            {
                //余秒数
                int tmpDurMod = (int)videoDuration % info.ChunkSeconds;
                //加整秒数
                int tmplen = tmpDurMod == 0 ? (int)videoDuration : (int)videoDuration + (info.ChunkSeconds - tmpDurMod);
                // The piece count is the duration rounded up to whole minutes: 150.5 s truncates
                // to 150, the remainder is 30, padding gives 180, so there are 3 pieces.
                tmpfiles = new string[tmplen / info.ChunkSeconds];
                for (int i = 0; i < tmpfiles.Length; i++)
                {
                    tmpfiles[i] = Application.StartupPath + @"\temp" + i.ToString() + ".wav";
                }
                for (int i = 0; i < tmpfiles.Length; i++)
                {
                    try
                    {
                        // Leftover temp files from an earlier run are removed before being
                        // rewritten, and a failed delete is ignored.
                        File.Delete(tmpfiles[i]);
                    }
                    catch
                    {
                    }
                    // Each piece spans i*60 to (i+1)*60 seconds, except the last, which ends at
                    // the true duration, e.g. 120 to 150.5 s for the third piece above.
                    new NAudioData().SplitWav(wavfile, tmpfiles[i], TimeSpan.FromSeconds(i * info.ChunkSeconds), (i == tmpfiles.Length - 1) ? TimeSpan.FromSeconds(videoDuration) : TimeSpan.FromSeconds((i + 1) * info.ChunkSeconds));
                    Thread.Sleep(100);
                }
            }
            // The label's current text is kept in Tag so it can be restored at the end.
            busyLabel.Tag = busyLabel.Text;
            info.StartTime = "";
            info.EndTime = "";
            info.PreviousStartTime = "";
            info.Title = "";
            info.LastText = "";
            info.PendingTable = dataTable.Clone();
            info.LogLine = "";
            info.SegmentTable = dataTable.Clone();
            info.BaseName = DateTime.Now.ToString("yyyy-MM-dd");
            RecordingContext context = new RecordingContext();
            context.Track = info;
            Talranor.BLL.ASRController.Builder _builder = null;
            DataRow _dr1;
            AudioFileReader afr;
            double modval;
            double avgseconds = 1;
            int _aa;
            // context.Index is both the loop counter and the piece number the writer sees; a
            // piece's times are offset in the whole file by Index * ChunkSeconds.
            for (context.Index = 0; context.Index < tmpfiles.Length; context.Index++)
            {
                AudioWriter writer = new AudioWriter();
                writer.Recording = context;
                writer.Transcript = dataTable.Clone();
                info.PendingTable.Rows.Clear();
                // Rows past lastRow are the ones this piece adds, and the retiming below touches
                // only those.
                int lastRow = dataTable.Rows.Count - 1;
                if (!File.Exists(tmpfiles[context.Index]))
                {
                    MessageBox.Show("系统未找到该识别文件" + tmpfiles[context.Index] + "！", "提示");
                    return false;
                }
                // A new recognizer is built for each piece, with voice activity detection on and
                // the engine model taken from formatCombo's selected value.
                _builder = new Talranor.BLL.ASRController.Builder();
                _builder.appid = AppId;
                _builder.secretid = ApiId;
                _builder.secretkey = ApiKey;
                _builder.needvad = 1;
                _builder.engine_model_type = formatCombo.SelectedValue.ToString();

                writer.Recognizer = _builder.build();

                busyLabel.Text = "正在识别文件" + (context.Index + 1).ToString() + "/" + tmpfiles.Length.ToString();
                // DoEvents lets the status text repaint before the blocking sleep and the
                // recognition.
                Application.DoEvents();
                writer.AudioFile = File.OpenRead(tmpfiles[context.Index]);
                Thread.Sleep(1000);
                try
                {
                    // The recognizer pulls audio through writer.WriteAudioAsync and passes results
                    // to writer.ProcessLineAsync; waitAsync returns once the piece is finished.
                    await writer.Recognizer.startAsync(new Talranor.BLL.ASRController.DataSource(writer.WriteAudioAsync), new Talranor.BLL.ASRController.MessageHandler(writer.ProcessLineAsync));
                    await writer.Recognizer.waitAsync();
                }
                catch (Exception ex)
                {
                    writer.AudioFile.Close();
                    writer.AudioFile.Dispose();
                    MessageBox.Show("识别文件" + tmpfiles[context.Index] + "失败：" + ex.Message, "提示");
                    return false;
                }
                writer.AudioFile.Close();
                writer.AudioFile.Dispose();

                // The piece's real length, read back from the file, feeds the retiming as modval.
                afr = new AudioFileReader(tmpfiles[context.Index]);
                modval = afr.TotalTime.TotalSeconds;
                afr.Dispose();
                if (sourceComboBox.SelectedIndex == 0)
                {
                    try
                    {
                        if (info.PendingTable.Rows.Count > 0)
                        {
                            // When the last text has more than 11 characters and both combos are
                            // at low indexes, all pending rows are shifted and copied; otherwise
                            // only the last pending row is added, its times moved by the piece
                            // offset, e.g. 60000 ms for the second piece.
                            if (info.LastText.Length > 11 && formatCombo.SelectedIndex <= 1 && deviceComboBox.SelectedIndex <= 2)
                            {
                                AdjustRowTimings(ref info.PendingTable, context.Index, info.ChunkSeconds);
                                dataStore.CopyMatchingRows(dataTable, info.PendingTable);
                            }
                            else
                            {
                                if (info.PendingTable.Rows.Count > 0)
                                {
                                    _dr1 = dataTable.NewRow();
                                    _dr1["开始时间"] = Convert.ToDateTime(info.PendingTable.Rows[info.PendingTable.Rows.Count - 1]["开始时间"]).AddMilliseconds(context.Index * info.ChunkSeconds * 1000);
                                    _dr1["结束时间"] = Convert.ToDateTime(info.PendingTable.Rows[info.PendingTable.Rows.Count - 1]["结束时间"]).AddMilliseconds(context.Index * info.ChunkSeconds * 1000);
                                    _dr1["原文"] = info.PendingTable.Rows[info.PendingTable.Rows.Count - 1]["原文"].ToString();
                                    dataTable.Rows.Add(_dr1);
                                    _dr1 = null;
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                    avgseconds = 1;
                    _aa = 1;
                    //按1秒算，将结束时间倒推，总时间
                    if (dataTable.Rows.Count - (lastRow + 1) > 0)
                    {
                        // Spreads how far the last end time overshoots the piece end across the
                        // new rows: for the second piece (offset 60) of 60 s with a last end of
                        // 00:02:10, (130-60-60)/2 gives 5 s for two new rows. The end value's time
                        // of day is read as seconds.
                        avgseconds = (TimeSpan.Parse(Convert.ToDateTime(dataTable.Rows[dataTable.Rows.Count - 1]["结束时间"]).ToString("HH:mm:ss")).TotalSeconds - context.Index * info.ChunkSeconds - modval) / (dataTable.Rows.Count - (lastRow + 1));
                    }
                    for (int j = lastRow + 1; j < dataTable.Rows.Count; j++)
                    {
                        // Each new row after the first starts where the previous row ends, and
                        // that row has already been shortened.
                        if (j > lastRow + 1)
                        {
                            //开始时间替换
                            dataTable.Rows[j]["开始时间"] = dataTable.Rows[j - 1]["结束时间"];
                        }
                        // The n-th new row's end is pulled back by n*avgseconds, so with 5 s the
                        // first row loses 5 s and the second 10 s.
                        dataTable.Rows[j]["结束时间"] = Convert.ToDateTime(dataTable.Rows[j]["结束时间"]).AddSeconds(-(_aa * avgseconds));
                        _aa++;
                    }
                }
                // For source index 1 the writer's own Transcript is merged instead, its times
                // spread over the piece's whole-second length.
                if (sourceComboBox.SelectedIndex == 1)
                {
                    //恢复时间法
                    SpreadTimestamps(ref writer.Transcript, (int)modval);
                    dataStore.CopyMatchingRows(dataTable, writer.Transcript);
                }
                _builder = null;
                afr = null;
            }

            //clear all temp audio file
            _aa = 0;
            // Stops at the first temp name equal to currentPath, so that file and any later ones
            // are kept; in a single-piece run the list holds the input itself.
            while (_aa < tmpfiles.Length && tmpfiles[_aa] != currentPath)
            {
                try
                {
                    File.Delete(tmpfiles[_aa]);
                }
                catch { }
                _aa++;
            }

            // The input WAV is deleted too, unless it is the current media path.
            if (File.Exists(wavfile) && wavfile != currentPath)
            {
                try
                {
                    File.Delete(wavfile);
                }
                catch
                {

                }
            }
            busyLabel.Text = busyLabel.Tag.ToString();
            dataGrid.Refresh();
            return true;
        }

        /// <summary>
        /// Charges for a full translation: it prices the text by character count, opens the payment
        /// dialog, and continues only if apiClient then reports a nonzero max cost.
        /// </summary>
        async private void TransAlltoEng_ClickAsync(object sender, EventArgs e)
        {
            // Refuses when the device combo is at its first entry or both combos show the same
            // text.
            if (deviceComboBox.SelectedIndex == 0 || formatCombo.Text == deviceComboBox.Text)
            {
                MessageBox.Show("请先进行自动识别且无需翻译选项不可使用翻译", "提示");
                return;
            }
            if (MessageBox.Show("全文翻译将消耗点数，确定是否继续？", "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                int TranslateNum = 0;
                foreach (DataRow row in dataTable.Rows)
                {
                    TranslateNum += row["原文"].ToString().Trim().Length;//记录翻译字数
                }
                // Charges 0.0001 per trimmed character, rounded to two places, with a 0.10
                // minimum: 3000 characters cost 0.30, and 500 cost 0.05, which is raised to 0.10.
                decimal AllCostNum = Math.Round(TranslateNum * 0.0001M, 2);
                if (AllCostNum < 0.10M)
                {
                    AllCostNum = 0.10M;
                }
                //打开购买点数页面
                paymentClient.Text = "全文共 " + TranslateNum.ToString();
                paymentClient.TotalAmount = AllCostNum;
                paymentClient.ShowDialog();
                if (apiClient.GetMaxCost() == 0)
                    return;
                SetControlsEnabled(false);
                string RespText = "";
                foreach (DataRow row in dataTable.Rows)
                {
                    if (row["原文"].ToString() != "")
                    {
                        // en gets the original first, so an empty response leaves both columns
                        // holding it.
                        row["en"] = row["原文"];
                        // The source language comes from column 2 of themeTable's row at
                        // formatCombo's index, and the target from column 1 of layoutTable's row
                        // at deviceCombo's index.
                        RespText = await translator.TencentTranslation(row["原文"].ToString(), themeTable.Rows[formatCombo.SelectedIndex][2].ToString(), layoutTable.Rows[deviceComboBox.SelectedIndex][1].ToString());
                        Thread.Sleep(100);
                        if (RespText != "")
                        {
                            // When checked, 原文 keeps the original and en gets the translation;
                            // when unchecked, the two are swapped.
                            if (columnVisibilityCheckBox.Checked)
                            {
                                row["en"] = RespText;
                            }
                            else
                            {
                                row["en"] = row["原文"];
                                row["原文"] = RespText;
                            }
                        }
                    }
                    Thread.Sleep(100);
                }
                SetControlsEnabled(true);
                // Clears the max cost that the check above reads before translating.
                apiClient.SetMaxCost(0);
            }
        }

        /// <summary>
        /// Translates every row with no prompt or payment step, and returns silently under the same
        /// guard as the click handler.
        /// </summary>
        public async void TranstoEng()
        {
            if (deviceComboBox.SelectedIndex == 0 || formatCombo.Text == deviceComboBox.Text)
            {
                return;
            }
            translator.AppId = AppId;
            translator.ApiId = ApiId;
            translator.ApiKey = ApiKey;
            string RespText = "";
            foreach (DataRow row in dataTable.Rows)
            {
                if (row["原文"].ToString() != "")
                {
                    row["en"] = row["原文"].ToString();
                    //免费标准速度翻译
                    RespText = await translator.FreeTranslation(row["原文"].ToString(), themeTable.Rows[formatCombo.SelectedIndex][2].ToString(), layoutTable.Rows[deviceComboBox.SelectedIndex][1].ToString());
                    // Unlike the paid path, the translation always replaces 原文 and en keeps the
                    // original.
                    row["原文"] = RespText;
                    Thread.Sleep(100);
                    // An empty free result falls back to the paid call on the trimmed original; if
                    // that is empty too, 原文 stays empty.
                    if (RespText == "")
                    {
                        row["原文"] = await translator.TencentTranslation(row["en"].ToString().Trim(), themeTable.Rows[formatCombo.SelectedIndex][2].ToString(), layoutTable.Rows[deviceComboBox.SelectedIndex][1].ToString());
                        Thread.Sleep(100);
                    }
                }
            }
        }

        /// <summary>
        /// 导入文本文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async private void Mfile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.DefaultExt = "*.txt";
            openFileDialog1.Filter = "txt文件(*.txt)|*.txt";
            string _txt = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                startRecordButton.Enabled = false;
                string localFilePath = openFileDialog1.FileName;
                // The extension chooses the reader: .txt goes through ReadTextFile, and .xml and
                // .dfxp go through ExtractWordText.
                if (Path.GetExtension(localFilePath).ToLower() == ".txt")
                {
                    _txt = ReadTextFile(localFilePath);
                }
                if (Path.GetExtension(localFilePath).ToLower() == ".xml" || Path.GetExtension(localFilePath).ToLower() == ".dfxp")
                {
                    _txt = ExtractWordText(localFilePath);
                }
                startRecordButton.Enabled = true;
                // CRLF becomes '~' before splitting, so a '~' already in the text also splits a
                // line, while bare LF breaks do not.
                _txt = _txt.Replace("\r\n", "~");
                string[] linesItem = _txt.Split(new char[] { '~' });
                for (int i = 0; i < linesItem.Length; i++)
                {
                    if (!string.IsNullOrEmpty(linesItem[i]))
                    {
                        // Imported lines get empty start and end times and fill the third column;
                        // lines of only whitespace still become rows.
                        dataTable.Rows.Add("", "", linesItem[i]);
                    }
                }
                localFilePath = null;
                linesItem = null;
            }
        }
    }
}
