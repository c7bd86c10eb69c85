/*
 * Builds an ASS-style subtitle script from the rows of dataGrid and dataTable and burns it,
 * together with image overlays, into a video. Row times are first moved onto today's date. The
 * code then appends to markup, which starts from captionText plus footerText: either one karaoke
 * dialogue per 词条索引 group, or one dialogue per grid row. If anything was appended, the script goes
 * into a timestamped .sub file and is passed with input a and output b to LaunchHiddenProcess.
 * Rows matched by lookup 8636 are rendered to JPEG files instead and overlaid in a second run.
 * That run reads the first run's output when it exists, otherwise a, which is why b is a ref and
 * may be replaced.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Talranor.UI
{

    public partial class Media
    {
        //将表格中的字幕及背景图片输出到目标视频
        private void ExportRowsToReport(string a, ref string b)
        {
            // With no grid rows nothing is written, and controls are re-enabled before returning,
            // as on the other early exit.
            if (dataGrid.Rows.Count == 0)
            {
                SetControlsEnabled(true);
                return;
            }

            
            // One DateTime.Now is captured so every row gets the same date.
            DateTime today = DateTime.Now;
            foreach (DataRow item in dataTable.Rows)
            {
                //将时间统一到当天日期
                try
                {
                    // Keeps only the time of day: a start of 2001-03-04 00:01:02.345 becomes
                    // today's date at 00:01:02.345, stored as text. A row whose value does not
                    // convert is left as it was.
                    item["开始时间"] = new DateTime(today.Year, today.Month, today.Day, Convert.ToDateTime(item["开始时间"]).Hour, Convert.ToDateTime(item["开始时间"]).Minute, Convert.ToDateTime(item["开始时间"]).Second, Convert.ToDateTime(item["开始时间"]).Millisecond).ToString("yyyy-MM-dd HH:mm:ss.fff");
                    item["结束时间"] = new DateTime(today.Year, today.Month, today.Day, Convert.ToDateTime(item["结束时间"]).Hour, Convert.ToDateTime(item["结束时间"]).Minute, Convert.ToDateTime(item["结束时间"]).Second, Convert.ToDateTime(item["结束时间"]).Millisecond).ToString("yyyy-MM-dd HH:mm:ss.fff");
                }
                catch { }
            }
            string args = "";
            decimal scaleX=0;    //水平放大系数
            decimal scaleY=0;      //垂直放大系数
            // Maps grid coordinates into video coordinates: offsetX 1920 over videoWidth 960 gives
            // 2, so an x of 100 becomes 200. Decimal casts keep the fraction.
            scaleX = (decimal)offsetX / (decimal)videoWidth;
            scaleY = (decimal)offsetY / (decimal)videoHeight;
            string markup = captionText;
            string text="";
            string timeLine="";
            string xText = "", yText = "";
            int n1 = 0, n2 = 0;
            markup += footerText;
            // Records the length of caption plus footer, so the later length test can tell whether
            // any row added text.
            int baseLength = markup.Length;
            int styled = 0;
            // Index 1 builds one karaoke dialogue per 词条索引 value; any other index writes one line
            // per grid row.
            if (sourceComboBox.SelectedIndex == 1)
            {
                if (styled == 0)
                {

                    // The style section comes from the first grid row, and the lookup-30652
                    // placeholder gets that row's 原文 background colour as BGR text.
                    AppendRowStyle(dataGrid.Rows[0], ref markup);
                    styled = 1;
                    markup = markup.Replace(ResourceStrings.StringLookup.GetString(30652), ResourceStrings.StringLookup.GetString(30666) + ColorToBgrText(dataGrid.Rows[0].Cells["原文"].Style.BackColor) + ",");
                }
                // lineChars is the per-line character budget from MaxQuan on the cell font, raised
                // to at least 1.
                int lineChars = MaxQuan(dataGrid.Rows[0].Cells["原文"].Style.Font);
                if (lineChars < 1) { lineChars = 1; }
                // Distinct 词条索引 values, so each entry is emitted once even when several rows share
                // it.
                DataTable entries = dataTable.DefaultView.ToTable(true, "词条索引"); //去掉副本内容 
                foreach (DataRow item in entries.Rows)
                {
                    string entryIndex = item[0].ToString();
                    // The entry's rows sorted by start time; the dialogue runs from the first
                    // row's start to the last row's end.
                    DataRow[] entryRows = dataTable.Select("词条索引=" + entryIndex, "开始时间 ASC");
                    // Dropping the first character of "HH:mm:ss.ff" gives the one-digit hour form,
                    // so 01:02:03.45 becomes 1:02:03.45.
                    markup += ResourceStrings.StringLookup.GetString(30686) + Convert.ToDateTime(entryRows[0]["开始时间"]).ToString("HH:mm:ss.ff").Substring(1) + "," + Convert.ToDateTime(entryRows[entryRows.Length - 1]["结束时间"]).ToString("HH:mm:ss.ff").Substring(1) + ResourceStrings.StringLookup.GetString(30910);
                    // The entry is positioned by its first row; negative scaled coordinates are
                    // clamped to 0 before formatting.
                    n1 = (int)(scaleX * Convert.ToDecimal(entryRows[0]["x"]));
                    n2 = (int)(scaleY * Convert.ToDecimal(entryRows[0]["y"]));
                    xText = (n1 > 0 ? n1 : 0).ToString(ResourceStrings.StringLookup.GetString(244));
                    yText = (n2 > 0 ? n2 : 0).ToString(ResourceStrings.StringLookup.GetString(244));

                    markup += ResourceStrings.StringLookup.GetString(30782) + xText + "," + yText + ResourceStrings.StringLookup.GetString(30798);
                    // lineNo counts output lines, charCount counts the characters emitted so far
                    // for this entry, and headerDone marks whether the font header has been
                    // written.
                    int lineNo = 1, charCount = 0; int headerDone = 0;
                    foreach (DataGridViewRow row in dataGrid.Rows)
                    {
                        // Rows of other entries and rows with empty 原文 add nothing.
                        if (row.Cells["词条索引"].Value.ToString() != entryIndex || row.Cells["原文"].Value.ToString() == "") { continue; }
                        if (headerDone == 0)
                        {
                            // The override header is taken from the entry's first non-empty row:
                            // font name, size, primary colour in BGR hex, and bold, italic,
                            // underline and strikeout flags.
                            string header;
                            header = "{\\fn" + row.Cells["原文"].Style.Font.Name + ResourceStrings.StringLookup.GetString(11020) + row.Cells["原文"].Style.Font.Size.ToString() + "\\c&H" + ColorToBgrText(row.Cells["原文"].Style.ForeColor) + "&";
                            if (row.Cells["原文"].Style.Font.Bold) { header += "\\b1"; }
                            if (row.Cells["原文"].Style.Font.Italic) { header += "\\i1"; }
                            if (row.Cells["原文"].Style.Font.Underline) { header += "\\u1"; }
                            if (row.Cells["原文"].Style.Font.Strikeout) { header += "\\s1"; }
                            // Border (\bord, \3c) and shadow (\shad, \4c) tags are added only for
                            // positive 边框 and 荧光 values, coloured from that cell's background.
                            if (Convert.ToInt32(row.Cells["边框"].Value) > 0) { header += "\\bord" + row.Cells["边框"].Value.ToString() + "\\3c&H" + ColorToBgrText(row.Cells["边框"].Style.BackColor) + "&"; }
                            if (Convert.ToInt32(row.Cells["荧光"].Value) > 0) { header += "\\shad" + row.Cells["荧光"].Value.ToString() + "\\4c&H" + ColorToBgrText(row.Cells["荧光"].Style.BackColor) + "&"; }
                            header += "}";
                            markup += header;
                            headerDone = 1;
                        }

                        text = row.Cells["原文"].Value.ToString().Trim();
                        // \k takes centiseconds, so the duration in milliseconds is multiplied by
                        // 0.1: a row lasting 1.5 s gives {\k150.00}.
                        markup += "{\\k" + ((Convert.ToDateTime(row.Cells["结束时间"].Value) - Convert.ToDateTime(row.Cells["开始时间"].Value)).TotalMilliseconds * 0.1).ToString("0.00") + "}" + text;

                        charCount += text.Length;
                        // A break is added once the running count exceeds the budget for the lines
                        // so far. With lineChars 10 and texts of 4, 4 and 4 characters, the third
                        // text brings charCount to 12 > 10, so \N is added and the next break
                        // waits for more than 20.
                        if (charCount > lineChars * lineNo)
                        {
                            // A text holding both "。" and "，", with the comma after the period,
                            // gets no break, and lineNo stays the same, so the next row is tested
                            // against the same threshold.
                            if (text.IndexOf("。") >= 0 && text.IndexOf("，") >= 0 && text.IndexOf("，") > text.IndexOf("。")) { }
                            else
                            {
                                markup += "\\N";  //强制换行
                                lineNo++;
                            }
                        }
                    }
                    // Closes the entry's dialogue after all its rows.
                    markup += ResourceStrings.StringLookup.GetString(258);
                }
   
            }
            else
            {
                foreach (DataGridViewRow row in dataGrid.Rows)
                {
                    // Rows whose lookup-9074 value equals lookup 8636 are skipped here because the
                    // image pass below draws them.
                    if (row.Cells[ResourceStrings.StringLookup.GetString(9074)].Value.ToString() == ResourceStrings.StringLookup.GetString(8636) || row.Cells["原文"].Value.ToString() == "") { continue; }

                    // An empty lookup-9074 or lookup-13032 value stops the whole export with a
                    // message before anything is written; controls are re-enabled first.
                    if (row.Cells[ResourceStrings.StringLookup.GetString(9074)].Value.ToString() == "" || row.Cells[ResourceStrings.StringLookup.GetString(13032)].Value.ToString() == "")
                    {
                        MessageBox.Show(ResourceStrings.StringLookup.GetString(30888), ResourceStrings.StringLookup.GetString(744));
                        SetControlsEnabled(true);
                        return;
                    }

                    n1 = (int)(scaleX * Convert.ToDecimal(row.Cells["x"].Value));
                    n2 = (int)(scaleY * Convert.ToDecimal(row.Cells["y"].Value));
                    xText = (n1 > 0 ? n1 : 0).ToString(ResourceStrings.StringLookup.GetString(244));
                    yText = (n2 > 0 ? n2 : 0).ToString(ResourceStrings.StringLookup.GetString(244));
                    double duration = (Convert.ToDateTime(row.Cells["结束时间"].Value) - Convert.ToDateTime(row.Cells["开始时间"].Value)).TotalMilliseconds;

                    // Only the first row that passes the checks supplies the style section.
                    if (styled == 0)
                    {
                        AppendRowStyle(row, ref markup);
                        styled = 1;
                    }

                    timeLine = ResourceStrings.StringLookup.GetString(30686) + Convert.ToDateTime(row.Cells["开始时间"].Value).ToString("HH:mm:ss.ff").Substring(1) + "," + Convert.ToDateTime(row.Cells["结束时间"].Value).ToString("HH:mm:ss.ff").Substring(1) + ResourceStrings.StringLookup.GetString(30910);
                    // The position tag is added to every row except those whose lookup-9074 value
                    // equals lookup 13626.
                    if (row.Cells[ResourceStrings.StringLookup.GetString(9074)].Value.ToString() != ResourceStrings.StringLookup.GetString(13626))
                    {
                        timeLine = timeLine + ResourceStrings.StringLookup.GetString(30782) + xText + "," + yText + ResourceStrings.StringLookup.GetString(30798);
                    }
                    AppendRowMarkup(row, xText, yText, (int)duration, timeLine, ref markup, 0);

                    // A "背" row changes every ",0,0,0,1," written so far to ",0,0,0,3," and fills
                    // the lookup-30652 placeholder with its background colour. This must happen
                    // before the replace after the loop, which consumes any placeholder still
                    // left.
                    if (row.Cells[ResourceStrings.StringLookup.GetString(9074)].Value.ToString() == "背")
                    {
                        markup = markup.Replace(",0,0,0,1,", ",0,0,0,3,");
                        markup = markup.Replace(ResourceStrings.StringLookup.GetString(30652), ResourceStrings.StringLookup.GetString(30666) + ColorToBgrText(row.Cells["原文"].Style.BackColor) + ",");
                    }
                }
            }

            //确定有字幕内容时才进行的操作
            if (markup.Length > baseLength)
            {
                // Placeholders not filled earlier get the lookup-31002 text.
                markup = markup.Replace(ResourceStrings.StringLookup.GetString(30652), ResourceStrings.StringLookup.GetString(31002));
                // The script name comes from the current time to milliseconds and is relative to
                // the working directory.
                string subFile = System.DateTime.Now.ToString("yyMMddHHmmssfff") + "_t.sub";
                WriteTextFile(markup, subFile);
                // Pauses separate writing the script, starting the process and deleting the
                // script.
                System.Threading.Thread.Sleep(500);

                args = "-i \"" + a + ResourceStrings.StringLookup.GetString(31022) + subFile + ResourceStrings.StringLookup.GetString(16442) + b;
                LaunchHiddenProcess(args);

                System.Threading.Thread.Sleep(1000);
                try
                {
                    // A failed delete is ignored, leaving the .sub file behind.
                    System.IO.File.Delete(subFile);
                }
                catch { }
            }

            //书写用户自定义背景图片
            int imageCount = 0;
            // Each lookup-8636 row with text is rendered to StartupPath/Temp/<row index>_pcs.jpg,
            // its path is stored in the 背景图 cell, and imageCount counts the rows.
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                if (row.Cells[ResourceStrings.StringLookup.GetString(9074)].Value.ToString() != ResourceStrings.StringLookup.GetString(8636)) { continue; }
                if (row.Cells["原文"].Value.ToString() == "") { continue; }

                //处理用户自定义背景图片
                string fullss = System.Windows.Forms.Application.StartupPath + "/Temp/" + row.Index.ToString() + "_pcs.jpg";
                row.Cells["背景图"].Value = fullss;


                if (row.Cells["原文"].Value.ToString() != "")
                {
                    RenderCellToImage(row, fullss);
                }

                imageCount += 1;
            }


            if (imageCount > 0)
            {
                // The overlay run reads a by default, or the subtitle run's output if b exists.
                args = a; //设置为原始数据

                if (System.IO.File.Exists(b))
                {
                    // b is moved to a name where the album box text gets a "1" prefix, so
                    // ...\abc.mp4 becomes ...\1abc.mp4 and b is free for the final output.
                    args = b.Replace(albumBox.Text.Trim(), "1" + albumBox.Text.Trim());
                    System.IO.File.Move(b, args);

                    // If the moved file is not found, the input falls back to b, and a new output
                    // name is built under titleBox's \Sub\ folder from the time and currentPath's
                    // extension; the caller sees the new b.
                    if (!System.IO.File.Exists(args))
                    {
                        args = b;
                        albumBox.Text = System.DateTime.Now.ToString("MMddssfff") + System.IO.Path.GetExtension(currentPath);
                        b = titleBox.Text.Trim() + "\\Sub\\" + albumBox.Text.Trim();
                    }
                }
                //构建字符串用于添加视频字幕和背景图
                args = "-i \"" + args + "\"";


                // Image rows come from dataTable through TableFilter.DistinctRowsWithValue, and
                // their 背景图 values become the extra inputs.
                DataTable images = TableFilter.DistinctRowsWithValue(dataTable, "ms", ResourceStrings.StringLookup.GetString(31122)); //去掉副本内容 

                foreach (DataRow item in images.Rows)
                {
                    // Each image is appended after the video input, so the image at position i in
                    // images is input i + 1.
                    args = args + " -i \"" + item["背景图"].ToString() + ResourceStrings.StringLookup.GetString(2884);
                }
                args += ResourceStrings.StringLookup.GetString(16226);

                int imageIndex = 0;
                foreach (DataRow item in images.Rows)
                {
                    // The index is the row's position in images, matching the input order above.
                    imageIndex = item.Table.Rows.IndexOf(item);
                    args = args + ResourceStrings.StringLookup.GetString(5720) + (imageIndex + 1).ToString() + ResourceStrings.StringLookup.GetString(16266) + item[ResourceStrings.StringLookup.GetString(10768)].ToString() + ResourceStrings.StringLookup.GetString(7312) + item[ResourceStrings.StringLookup.GetString(10762)].ToString() + ResourceStrings.StringLookup.GetString(16318) + imageIndex.ToString() + ResourceStrings.StringLookup.GetString(16328);
                }

                string previous = ResourceStrings.StringLookup.GetString(16336);
                foreach (DataRow item in images.Rows)
                {
                    // Start and end are turned into seconds of the day, so 00:01:05.500 gives
                    // 65.5.
                    string startSeconds = TimeSpan.Parse(Convert.ToDateTime(item["开始时间"]).ToString("HH:mm:ss.fff")).TotalSeconds.ToString();
                    string endSeconds = TimeSpan.Parse(Convert.ToDateTime(item["结束时间"]).ToString("HH:mm:ss.fff")).TotalSeconds.ToString();
                    // The unscaled x and y are shifted by half the lookup-10768 and lookup-10762
                    // values: x 100 with 300 gives -50, which is clamped to 0. top is also capped
                    // so that top plus the lookup-10762 value stays within videoHeight.
                    int left = (int)(Convert.ToDouble(item["x"]) - Convert.ToDouble(item[ResourceStrings.StringLookup.GetString(10768)]) / 2d);
                    int top = (int)(Convert.ToDouble(item["y"]) - Convert.ToDouble(item[ResourceStrings.StringLookup.GetString(10762)]) / 2d);
                    if (left < 0) { left = 0; }
                    if (top < 0) { top = 0; }
                    if (top > videoHeight - Convert.ToInt32(item[ResourceStrings.StringLookup.GetString(10762)]))
                    {
                        top = videoHeight - Convert.ToInt32(item[ResourceStrings.StringLookup.GetString(10762)]);
                    }

                    imageIndex = item.Table.Rows.IndexOf(item);
                    // Each step joins previous (lookup 16336 at first, later text built from the
                    // prior image index) with this image's index, position and seconds; every step
                    // but the last is followed by the lookup-16436 separator.
                    args = args + previous + ResourceStrings.StringLookup.GetString(16318) + imageIndex.ToString() + ResourceStrings.StringLookup.GetString(16350) + left.ToString() + ResourceStrings.StringLookup.GetString(5726) + top.ToString() + ResourceStrings.StringLookup.GetString(16372) + startSeconds + "," + endSeconds + ResourceStrings.StringLookup.GetString(16416);
                    previous = ResourceStrings.StringLookup.GetString(16424) + imageIndex.ToString() + ResourceStrings.StringLookup.GetString(5732);
                    if (item.Table.Rows.IndexOf(item) < images.Rows.Count - 1)
                    {
                        args = args + previous + ResourceStrings.StringLookup.GetString(16436);
                    }
                    imageIndex++;
                }

                //添加视频字幕和背景图
                args = args + ResourceStrings.StringLookup.GetString(16442) + b;
                // The second run writes to b, and after a short pause the temporary JPEGs are
                // deleted, with failures ignored.
                LaunchHiddenProcess(args);
                System.Threading.Thread.Sleep(200);

                foreach (DataRow item in images.Rows)
                {
                    try
                    {
                        System.IO.File.Delete(item["背景图"].ToString());
                    }
                    catch { }
                }
            }
        }

    }
}
