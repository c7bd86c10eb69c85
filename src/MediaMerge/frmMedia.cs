/*
 * Holds the helper methods and event handlers of a media form that collects audio, video and Word
 * files into a grid and turns timestamped caption rows into cleaned dialogue lines.
 * SpreadTimestamps rebuilds a caption table in place over several passes: it groups rows by start
 * time, strips text repeated from earlier rows, keeps only the newly added text of each row, and
 * can then compress the end times. ReadTextFile and ExtractWordText return a file's text, or an
 * empty string on failure. The click handlers fill fileTable, and through it fileGrid2, with
 * picked files, stamp cells with the player position, and open files in a player.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxWMPLib;
using WMPLib;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        #region 方法
        /// <summary>
        /// Works on d in place, using the createtime, endtime, translatestr, changerow, text and
        /// multirow columns. Each pass marks the last row of every run of equal createtime with
        /// changerow=1, copies d to sd, clears d and refills it group by group. Passing 0 for
        /// vTimeMileage skips the final time correction.
        /// </summary>
        void SpreadTimestamps(ref DataTable d, int vTimeMileage)
        {
            if (d.Rows.Count == 0)
                return;
            // sTime holds the start time of the run in progress, formatted the same way as the
            // rewritten cells so the two can be compared as strings.
            string sTime = Convert.ToDateTime(d.Rows[0]["createtime"]).ToString("HH:mm:ss.fff");
            foreach(DataRow dr in d.Rows)
            {
                // Rewriting both times as zero-padded HH:mm:ss.fff text makes text order match
                // time order, which the createtime>= filters further down depend on.
                dr["createtime"] = Convert.ToDateTime(dr["createtime"]).ToString("HH:mm:ss.fff");
                dr["endtime"] = Convert.ToDateTime(dr["endtime"]).ToString("HH:mm:ss.fff");
                // A new start time closes the previous run, so the row before it becomes that
                // run's closing row (changerow=1).
                if (Convert.ToDateTime(dr["createtime"]).ToString("HH:mm:ss.fff")!=sTime && dr.Table.Rows.IndexOf(dr) > 0)
                {
                    d.Rows[dr.Table.Rows.IndexOf(dr) - 1]["changerow"] = 1;
                    sTime= Convert.ToDateTime(dr["createtime"]).ToString("HH:mm:ss.fff");
                }
                else
                {
                    dr["changerow"] = 0;
                }
            }
            // The last row always closes the final run, even when every row shares a single start
            // time.
            d.Rows[d.Rows.Count-1]["changerow"] = 1;
            //删除内容相同的记录
            DataTable sd = d.Copy();
            // d is emptied here and rebuilt only from what each group yields, so rows never passed
            // back through CopyMatchingRows drop out.
            d.Rows.Clear();
            string stxt = "";
            DataTable d1 = dataStore.SelectRowsToTable(sd, "changerow=1", "");
            foreach (DataRow dr in d1.Rows)
            {
                // The rows examined for a closing row are the non-closing rows whose start is at
                // or after its createtime, in the order SelectRowsToTable returns them.
                DataTable d2 = dataStore.SelectRowsToTable(sd, "changerow<>1 and  createtime>='" + dr["createtime"].ToString() + "'", "");
                if (d2.Rows.Count == 0)
                    continue;
                // sTime is reused here to hold the last candidate's text, which is used to test
                // whether earlier rows are contained in it.
                sTime = d2.Rows[d2.Rows.Count - 1]["translatestr"].ToString();
                foreach (DataRow dr1 in d2.Rows)
                {
                    // A full-width comma is treated as a full stop, so text split at either mark
                    // still matches.
                    stxt = dr1["translatestr"].ToString().Trim().Replace("，", "。");
                    // When a row's text appears in the last row's text, every later row starts at
                    // this row's end and has this text removed from it, so each piece of wording
                    // is kept only once.
                    if (sTime.IndexOf(stxt) >= 0 && dr1.Table.Rows.IndexOf(dr1) < d2.Rows.Count - 1)
                    {
                        for (int j = dr1.Table.Rows.IndexOf(dr1) + 1; j <= d2.Rows.Count - 1;j++ )
                        {
                            d2.Rows[j]["createtime"] = dr1["endtime"];
                            string s = d2.Rows[j]["translatestr"].ToString();
                            if (s.IndexOf(stxt) >= 0)
                            {
                                d2.Rows[j]["translatestr"] = s.Replace(stxt, "");
                            }
                            else
                            {
                                // Fallback matches: first without full stops, then the raw text
                                // with commas removed, for rows whose punctuation differs from
                                // stxt.
                                string stxt1 = stxt.Replace("。", "");
                                if (s.IndexOf(stxt1) >= 0)
                                {
                                    d2.Rows[j]["translatestr"] = s.Replace(stxt1, "");
                                }
                                else
                                {
                                    stxt1 = dr1["translatestr"].ToString().Trim().Replace("，", "");
                                    d2.Rows[j]["translatestr"] = s.Replace(stxt1, "");
                                }
                                stxt1 = d2.Rows[j]["translatestr"].ToString();
                                // Removing a phrase can leave a stray leading full stop. It is
                                // trimmed only when at least one more character follows it.
                                if (stxt1.Length > 1)
                                {
                                    if (stxt1.Substring(0, 1) == "。")
                                    {
                                        d2.Rows[j]["translatestr"] = stxt1.Substring(1);
                                    }
                                }
                            }

                        }
                    }
                }
                // The adjusted candidate rows are passed to CopyMatchingRows with d as the target,
                // which is how d is refilled for this group.
                dataStore.CopyMatchingRows(d, d2);
            }
            //切换行数
            if (d.Rows.Count == 0)
                return;
            // The markers are recomputed, because the first pass can have changed start times and
            // rows.
            sTime = Convert.ToDateTime(d.Rows[0]["createtime"]).ToString("HH:mm:ss.fff");
            foreach (DataRow dr in d.Rows)
            {
                if (Convert.ToDateTime(dr["createtime"]).ToString("HH:mm:ss.fff") != sTime && dr.Table.Rows.IndexOf(dr) > 0)
                {
                    d.Rows[dr.Table.Rows.IndexOf(dr) - 1]["changerow"] = 1;
                    sTime = Convert.ToDateTime(dr["createtime"]).ToString("HH:mm:ss.fff");
                }
                else
                {
                    dr["changerow"] = 0;
                }
            }
            d.Rows[d.Rows.Count - 1]["changerow"] = 1;
            sd = d.Copy();
            d.Rows.Clear();
            d1 = dataStore.SelectRowsToTable(sd, "changerow=1", "");
            foreach (DataRow dr in d1.Rows)
            {
                DataTable d2 =dataStore.SelectRowsToTable(sd, "changerow<>1 and  createtime>='" + dr["createtime"].ToString() + "'", "");
                if (d2.Rows.Count == 0)
                    continue;
                foreach (DataRow dr1 in d2.Rows)
                {
                    if (dr1.Table.Rows.IndexOf(dr1) > 0)
                    {
                        // When two neighbouring rows carry the same trimmed text, the earlier one
                        // is blanked, so only the later copy survives the translatestr<>'' filter.
                        if (dr1["translatestr"].ToString().Trim() == d2.Rows[dr1.Table.Rows.IndexOf(dr1)-1]["translatestr"].ToString().Trim())
                        {
                            dr1["translatestr"]= d2.Rows[dr1.Table.Rows.IndexOf(dr1) - 1]["translatestr"];
                            d2.Rows[dr1.Table.Rows.IndexOf(dr1) - 1]["translatestr"] = "";
                        }
                    }
                }
                d2 = dataStore.SelectRowsToTable(d2, "translatestr<>''", "");
                if (d2.Rows.Count == 0)
                    continue;
                // The longest (last) text of the group becomes the reference. Shorter rows are cut
                // to the reference's prefix of their own length, and rows that are not shorter are
                // dropped unless they are the last row.
                sTime = d2.Rows[d2.Rows.Count - 1]["translatestr"].ToString().Trim();
                foreach (DataRow dr1 in d2.Rows)
                {
                    if (dr1["translatestr"].ToString().Trim().Length < sTime.Length)
                    {

                        dr1["translatestr"] = sTime.Substring(0, dr1["translatestr"].ToString().Trim().Length);
                    }
                    else
                    {
                        if (dr1.Table.Rows.IndexOf(dr1) < d2.Rows.Count - 1)
                        {
                            dr1["translatestr"] = "";
                        }
                    }
                }

                d2 = dataStore.SelectRowsToTable(d2, "translatestr<>''", "");
                // Example: texts "ab" then "abc". The second row starts at the first row's end and
                // keeps only "c", because "abc" is longer than the stored "ab". A row whose
                // previous text is empty or not shorter is blanked.
                foreach (DataRow dr1 in d2.Rows)
                {
                    dr1["text"] = dr1["translatestr"];
                    sTime = dr1["translatestr"].ToString().Trim();
                    if (dr1.Table.Rows.IndexOf(dr1) > 0)
                    {
                        dr1["createtime"] = d2.Rows[dr1.Table.Rows.IndexOf(dr1) - 1]["endtime"];
                        string sTime1 = d2.Rows[dr1.Table.Rows.IndexOf(dr1) - 1]["text"].ToString().Trim();
                        if (sTime.Length>0 && (sTime.Length > sTime1.Length && sTime1.Length>0))
                        {
                            dr1["translatestr"] = sTime.Replace(sTime1, "");
                        }
                        else
                        {
                            dr1["translatestr"] = "";
                        }
                    }
                    // multirow records the index of the closing row in d1, which tags every
                    // surviving row with its group number.
                    dr1["multirow"] = dr.Table.Rows.IndexOf(dr);
                }
                d2 = dataStore.SelectRowsToTable(d2, "translatestr<>''", "");
                dataStore.CopyMatchingRows(d, d2);
            }
            //对白时间修正
            if (vTimeMileage == 0)
                return;
            // md is the per-row shift. For example, a last end of 100 s, vTimeMileage 40 and 4
            // rows give md 15. Row j loses (j+1)×15 s, so the last row ends at exactly 40 s.
            double md = 1;
            int i = 1;
            if (d.Rows.Count > 0)
                md= (TimeSpan.Parse(Convert.ToDateTime(d.Rows[d.Rows.Count-1]["endtime"]).ToString("HH:mm:ss.fff"))
                    .TotalSeconds - vTimeMileage) / (double)d.Rows.Count;
            // Each row starts where the row before it now ends. The earlier row's end was already
            // shifted, so the rows stay contiguous.
            for (int j = 0; j < d.Rows.Count;j++ )
            {
                if(j>0)
                    d.Rows[j]["createtime"] = d.Rows[j - 1]["endtime"];
                d.Rows[j]["endtime"] = Convert.ToDateTime(d.Rows[j]["endtime"]).AddSeconds(-i*md);
                i++;
            }
        }

        /// <summary>
        /// Reads every line using the system default encoding and appends CRLF after each line,
        /// including the last. A read error shows its message and yields an empty string. The
        /// reader is created before the try block, so an error from opening the file reaches the
        /// caller.
        /// </summary>
        string ReadTextFile(string myFilepath)
        {
            string temp = "";
            StreamReader sr = new StreamReader(myFilepath, System.Text.Encoding.Default);
            try
            {
                string vg;
                while ((vg = sr.ReadLine()) != null)
                {
                    temp += vg + "\r\n";
                }

                sr.Close();
                return temp;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return "";
            }
        }



        /// <summary>
        /// 提取Word内容
        /// </summary>
        /// <param name="_FileName"></param>
        /// <returns></returns>
        string ExtractWordText(string _FileName)
        {
            OpenFileDialog vOpenFileDialog = new OpenFileDialog();
            vOpenFileDialog.DefaultExt = ".docx";
            vOpenFileDialog.Filter = "Word文件(*.docx)|*.docx";
            try
            {
                // Opens the file in a hidden Word instance, takes the whole body text, then closes
                // the document and quits Word. Any failure yields an empty string.
                Microsoft.Office.Interop.Word.Application vWordApp = new Microsoft.Office.Interop.Word.Application();
                vWordApp.Visible = false;
     
                //把word文件变成类Document
                Microsoft.Office.Interop.Word.Documents vDoces = vWordApp.Documents;
                object vFile = _FileName;
                object vMissing = Type.Missing;
                Microsoft.Office.Interop.Word.Document vDoc = vDoces.Open(ref vFile, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing, ref vMissing);
            
                string temp = vDoc.Content.Text;
                ((Microsoft.Office.Interop.Word._Document)vDoc).Close(ref vMissing, ref vMissing, ref vMissing);

                ((Microsoft.Office.Interop.Word._Application)vWordApp).Quit(ref vMissing, ref vMissing, ref vMissing);
                // Releasing the COM reference after Quit lets the Word process end.
                if (Marshal.IsComObject(vWordApp)) Marshal.ReleaseComObject(vWordApp);//方法关闭后Word进程并未关闭,用这个方法把它关闭。
       
                // Word's control characters are mapped to plain text: cell-end marks become line
                // breaks, field begin and end marks become brackets, page breaks become char 11,
                // and a few symbols and quote marks are normalised.
                temp = temp.Replace("\a", "\r");
                temp = temp.Replace("\x13", "【");
                temp = temp.Replace("\x15", "】");
                temp = temp.Replace("♬", ".");
                temp = temp.Replace("±", "#");
                temp = temp.Replace("\f", ((char)11).ToString());
                temp = temp.Replace("＂", "\"");
                temp = temp.Replace("\uF0BC", "……");
                temp = temp.Replace("`", "‘");
                temp = temp.Replace("´", "’");
                return temp;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Deletes the rows selected in ImageGrid, then rebuilds the thumbnails.
        /// </summary>
        private void OnRefreshClick(object sender, EventArgs e)
        {
            dataStore.DeleteSelectedRows(ImageGrid);
            RebuildThumbnails();

        }
        private void OnAddFilesClick(object sender, EventArgs e)
        {
           
            // A title must be entered before any file can be added.
            if (string.IsNullOrEmpty(pathTextBox.Text))
            {
                MessageBox.Show("剧名不能为空", "提示");
                return;
            }
            OpenFileDialog openDlg = new OpenFileDialog();
             openDlg.Filter = "(*.mp4,*.mp3,*.wav,*.docx)|*.mp4;*.mp3;*.wav;*.docx";
            openDlg.Multiselect = true;
            // Media type 5 and every type from 15 up allow only a single .mp4 file.
            if (MediaTypeBox.SelectedIndex == 5 || MediaTypeBox.SelectedIndex >= 15)
            {
                openDlg.Filter = "(*.mp4)|*.mp4";
                openDlg.Multiselect = false;
            }
            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                double[] vs = new double[3];
                for (int i = 0; i < openDlg.FileNames.Length; i++)
                {
                    vs = GetVideoSize(openDlg.FileNames[i]);
                    // The duration vs[2] is capped at videoDuration, truncated to whole seconds
                    // and stored as a date after the Unix epoch, so its time of day shows the
                    // length. For example, 90.7 s becomes 00:01:30.
                    fileTable.Rows.Add("", DateTimeOffset.FromUnixTimeSeconds(
                        (Int32)(vs[2] <= videoDuration ? vs[2] : videoDuration)).DateTime, openDlg.FileNames[i],
                        vs[0], vs[1], vs[2], 0, 0);
                    // The grid row is located by fileTable's row count, which assumes fileGrid2
                    // shows fileTable's rows in the same order.
                    fileGrid2.Rows[fileTable.Rows.Count - 1].Cells["Width"].Tag = vs[0].ToString();
                    fileGrid2.Rows[fileTable.Rows.Count - 1].Cells["Height"].Tag = vs[1].ToString();

                }
            }
        }


    

        private void OnFileGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == 0 || e.ColumnIndex == 1)
            {
                // Position strings shorter than five characters, such as an empty one when nothing
                // is loaded, are ignored. A five-character mm:ss value gets "00:" in front, so the
                // cell always holds hh:mm:ss.
                if (mediaPlayer.Ctlcontrols.currentPositionString.Trim().Length >= 5)
                {
                    fileGrid2.EndEdit(); // Mono opens the cell's editor on the second click, which would write its old text back
                    fileGrid2.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (mediaPlayer.Ctlcontrols.currentPositionString.Trim().Length == 8 ? "" : "00:") + mediaPlayer.Ctlcontrols.currentPositionString;
                }
            }
            if (e.ColumnIndex == 2)
            {
                string filepath = fileGrid2.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                // .mp4 and .mp3 files go to the external player. Every other extension, for
                // example .wav or .docx, opens in a new TalranorMediaPlayer window.
                if (Path.GetExtension(filepath).ToLower() == ".mp4" || Path.GetExtension(filepath).ToLower() == ".mp3")
                {
                    PlayWithExternalPlayer(filepath);

                }

                else
                {
                    TalranorMediaPlayer vForm1 = new TalranorMediaPlayer();
                    vForm1.MediaFile = filepath;
                    vForm1.Show();

                }
            }
        }

        private void OnFileGridRefreshClick(object sender, EventArgs e)
        {
            dataStore.DeleteSelectedRows(fileGrid2);
        }

        private void OnClearClick(object sender, EventArgs e)
        {
            fileTable.Rows.Clear();
        }

   

        private void OnAboutClick2(object sender, EventArgs e)
        {
            string binstr = "当前版本:\n";
            binstr +=  "1.调整单行与换行行高\n区分导出对白的后缀\n";
            binstr += "客户版\n";
            MessageBox.Show(binstr, "当前版本说明");
        }

        /// <summary>
        /// Commits the current cell's value to the grid right away, without waiting for the user to
        /// leave the cell.
        /// </summary>
        private void OnCommitEditRequested(object sender, EventArgs e)
        {
            ((DataGridView)sender).CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// The interval label and input are shown only while the interval box is checked.
        /// </summary>
        private void OnIntervalCheckChanged(object sender, EventArgs e)
        {
            intervalLabel.Visible = intervalCheckBox.Checked;
            intervalInput.Visible = intervalCheckBox.Checked;
        }
        #endregion
    }
}
