/*
 * Handles the Media form's subtitle commands plus some drawing and speech helpers. Pasted text
 * becomes rows of the shared dataTable. ExpandTimings spreads each row's time span evenly over its
 * characters, one row per character, and tags each with its source row in 词条索引. GroupRowsByValue
 * joins rows that share a tag back into one sentence, running from the group's first start to its
 * last end. Other handlers toggle option controls by category, pick a colour, fit the 原文 column
 * and open other forms, while helpers build RGB colour ramps, render gradient text and write
 * speech to WAV.
 */
using Talranor;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Speech.Synthesis;
using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        #region 点击配音生成重排Srt事件
        /// <summary>
        /// "点击配音生成重排Srt(&P)"
        /// </summary>
        private void PasteFromClipboard(object sender, System.EventArgs eventArgs)
        {
            // Cancel on this first prompt aborts before anything is touched.
            if (MessageBox.Show("请复制配音素材原话文稿，点击:【Yes】粘贴并开始生成重排"
                , "生成索引字幕SRT", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            // OK keeps the existing rows and appends to them; Cancel empties the table and resets
            // clearButton's Tag before the paste is added.
            if (MessageBox.Show("点击:【Yes】附加素材和重排，点击:【No】清除后再合成", "文稿生成重排字幕切片列表", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                dataTable.Rows.Clear();
                clearButton.Tag = "";
            }
            var text = Clipboard.GetText();
            // Line breaks are removed entirely rather than turned into spaces, so only '~'
            // separates pieces; for example "甲~乙~~丙" yields three rows, and the empty piece is
            // skipped.
            text = text.Replace("\r\n", "");
            var s = text.Split('~');
            for (var i = 0; i < s.Length; i++)
            {
                if (!string.IsNullOrEmpty(s[i]))
                {
                    dataTable.Rows.Add("0:0:0", "0:0:0", s[i]);
                    // Styles the grid row at the table's last index, which relies on the grid
                    // listing table rows in the same order.
                    dataGrid.Rows[dataTable.Rows.Count - 1].Cells["原文"].Style.Font = new Font("宋体", 14, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// 将文本朗读转换为语音并保存为WAV文件。
        /// 
        /// </summary>
        /// <param name="speakText">要朗读的文本。</param>
        /// <param name="wavFilePath">保存WAV文件的路径。</param>
        /// <param name="intRate">语速参数，范围通常在0到10之间。</param>
        /// <param name="intVolume">音量参数，范围通常在0到100之间。</param>
        /// <returns>
        /// 成功生成WAV文件返回true，否则返回false。
        /// </returns>
        public bool Word2Wav(string speakText, string wavFilePath, decimal intRate, int intVolume)
        {
            // DoEvents lets the busy label paint before the synchronous synthesis blocks the UI
            // thread.
            busyLabel.Visible = true;
            Application.DoEvents();
            try
            {
                using (SpeechSynthesizer speechSynthesizer = new SpeechSynthesizer())
                {
                    speechSynthesizer.Volume = intVolume;
                    // The decimal rate is truncated, so 2.7 becomes 2; a rate outside -10..10 or a
                    // volume outside 0..100 makes System.Speech throw, which ends up in the catch
                    // and returns false.
                    speechSynthesizer.Rate = (int)intRate;

                    speechSynthesizer.SelectVoiceByHints(VoiceGender.Male, VoiceAge.Child);
                    // Speak blocks until the whole prompt is written to this file; disposing the
                    // synthesizer at the end of the using releases the output.
                    speechSynthesizer.SetOutputToWaveFile(wavFilePath);
                    PromptBuilder promptBuilder = new PromptBuilder();
                    promptBuilder.StartVoice(VoiceGender.Male, VoiceAge.Child, 2);
                    promptBuilder.AppendText(speakText);
                    promptBuilder.EndVoice();
                    speechSynthesizer.Speak(promptBuilder);
                    speechSynthesizer.Pause();
                    speechSynthesizer.Resume();
                }
                busyLabel.Visible = false;
                return true;
            }
            catch (Exception)
            {
            }
            // Any exception, including a bad path or no matching voice, is swallowed here, so
            // false is the only sign of failure.
            busyLabel.Visible = false;
            return false;
        }

        private void ShowHelp(object sender, System.EventArgs eventArgs)
        {
            // Shown modeless, so each click opens another help window.
            HelpForm helpForm = new HelpForm();
            helpForm.Show();

        }
        private void ExpandTimings(object sender, EventArgs e)
        {
            if (dataTable.Rows.Count == 0)
                return;

            if (MessageBox.Show("生成重排将以素材字幕为根据，生成素材音频直出切片列表，点击【Yes】开始生成", "生成重排素材切片列表", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            // Works from a copy because the live table is cleared and refilled in the same pass.
            var d1 = dataTable.Copy();
            dataTable.Rows.Clear();
            double Ticks, Dtime;

            double jgmt;
            string Question = "";
            foreach (DataRow r in d1.Rows)
            {
                DateTime dtime = new DateTime(Convert.ToDateTime(r["开始时间"]).Year, Convert.ToDateTime(r["开始时间"]).Month, Convert.ToDateTime(r["开始时间"]).Day);
                // Start time as milliseconds since midnight of its own date, so only the time of
                // day counts; both time cells must convert to DateTime or the loop throws.
                Ticks = (Convert.ToDateTime(r["开始时间"]) - dtime).TotalMilliseconds;//毫秒数
                Dtime = (Convert.ToDateTime(r["结束时间"]) - Convert.ToDateTime(r["开始时间"])).TotalMilliseconds;
                Question = r["原文"].ToString().Trim();
                // Equal share per character. For example, a start of 0:00:01, an end of 0:00:04
                // and "你好吗" give 1000 ms each: 0:00:01.000-0:00:02.000, then
                // 0:00:02.000-0:00:03.000, then 0:00:03.000-0:00:04.000. A row whose trimmed text
                // is empty adds nothing and is dropped.
                jgmt = Dtime / Question.Length;
                for (int j = 0; j < Question.Length; j++)
                {
                    var tBegin = TimeSpan.FromMilliseconds(Ticks + j * jgmt).ToString("h\\:mm\\:ss\\.fff");
                    var timeEnd = TimeSpan.FromMilliseconds(Ticks + (j + 1) * jgmt).ToString("h\\:mm\\:ss\\.fff");
                    // 词条索引 records the row's position in the copy, which is the key
                    // GroupRowsByValue later groups on.
                    dataTable.Rows.Add(tBegin, timeEnd, Question.Substring(j, 1))["词条索引"] = r.Table.Rows.IndexOf(r);
                }
            }
            dataGrid.Refresh();
        }

        private void GroupRowsByValue(object sender, EventArgs e)
        {
            if (dataTable.Rows.Count == 0)
                return;
            if (MessageBox.Show("将直出的切片单句，整理为重排用的连贯句子，点击【Yes】自动生成重排;", "生成重排素材切片列表", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            var d1 = dataTable.Copy();

            dataTable.Rows.Clear();
            string Question = "";

            // Distinct 词条索引 values, one row per value, in order of first appearance.
            DataTable distinctTable = d1.DefaultView.ToTable(true, "词条索引");

            foreach (DataRow OO in distinctTable.Rows)
            {
                // Filters the copy with an expression such as "词条索引=3" and no sort; the value is
                // inserted as plain text.
                DataTable FS = dataStore.SelectRowsToTable(d1, "词条索引=" + OO["词条索引"].ToString(), "");
                if (FS.Rows.Count == 0)
                {
                    continue;
                }
                Question = "";
                foreach (DataRow R in FS.Rows)
                {
                    Question += R["原文"].ToString();
                }
                // Start comes from the group's first row and end from its last. The new 词条索引 is
                // the group's position in the distinct list, so tags are renumbered 0,1,2… For
                // example, rows tagged 0,0,1 holding 你,好,吗 become "你好" (0) and "吗" (1).
                dataTable.Rows.Add(Convert.ToDateTime(FS.Rows[0]["开始时间"]), Convert.ToDateTime(FS.Rows[FS.Rows.Count - 1]["结束时间"]), Question)["词条索引"] = OO.Table.Rows.IndexOf(OO);
            }
            dataGrid.Refresh();
        }

        #endregion

        #region 菜单项目"显示/隐藏 重排参数(&O)"
        /// <summary>
        /// "菜单项目"显示/隐藏 重排参数(&O)"
        /// </summary>
        private void UpdateOptionVisibility(object sender, System.EventArgs eventArgs)
        {
            // Every control is reset to its default state first, so nothing shown for a previous
            // category lingers after the branches below.
            coverLabel.Visible = true;
            bufferLabel.Visible = true;
            bitDepthUpDown.Visible = true;
            DurationInput.Visible = true;
            exportLabel.Visible = true;
            channelComboBox.Visible = true;
            leftUpDown.Visible = true;
            gainUpDown.Visible = true;
            exportPathLabel.Visible = true;
            widthUpDown.Visible = true;
            heightUpDown.Visible = true;

            HintPanel.Visible = false;
            colorButton.Visible = false;
            fileTextBox.ReadOnly = true;
            // Indexes 0 and 1, and -1 when nothing is selected, hide the export-related controls.
            if (categoryComboBox.SelectedIndex <= 1)
            {
                exportLabel.Visible = false;
                channelComboBox.Visible = false;
                leftUpDown.Visible = false;
                gainUpDown.Visible = false;
                exportPathLabel.Visible = false;
                widthUpDown.Visible = false;
                heightUpDown.Visible = false;
            }
            else if (categoryComboBox.SelectedIndex == 6 || categoryComboBox.SelectedIndex == 7)
            {
                HintLabel.Text = @"渐变色开始";
                HintPanel.Visible = true;
                // Index 7 additionally lets the user type into fileTextBox.
                if (categoryComboBox.SelectedIndex == 7)
                {
                    HintLabel.Text = @"渐变颜色集合";
                    fileTextBox.ReadOnly = false;
                }
            }
            else if (categoryComboBox.SelectedIndex == 4)
            {
                colorButton.Visible = true;
            }
        }
        #endregion
        #region 点击填充字体颜色按钮事件
        /// <summary>
        /// 点击填充字体颜色按钮
        /// </summary>
        private void PickButtonColor(object sender, System.EventArgs eventArgs)
        {
            ColorDialog ColorDialog1 = new ColorDialog();
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen colour is kept in the button's ForeColor; Cancel leaves it unchanged.
                colorButton.ForeColor = ColorDialog1.Color;
            }
        }
        #endregion

        #region 根据起始颜色和结束颜色生成指定步数的颜色数组
        /// <summary>
        /// Interpolates the R, G and B channels linearly, with alpha fixed at 255, and t = i/steps,
        /// so endColor itself is never reached. For example, black to white in 4 steps gives
        /// channel values 0, 63, 127, 191. A steps value of 0 returns an empty array, and a
        /// negative value makes the array allocation throw.
        /// </summary>
        public System.Drawing.Color[] GetColors(System.Drawing.Color startColor, System.Drawing.Color endColor, int steps)
        {
            int hStart = startColor.R;
            int sStart = startColor.G;
            int lStart = startColor.B;

            int hEnd = endColor.R;
            int sEnd = endColor.G;
            int lEnd = endColor.B;

            System.Drawing.Color[] colors = new System.Drawing.Color[steps];

            for (int i = 0; i < steps; i++)
            {
                int hInt = Interpolate(hStart, hEnd, (double)i / steps);
                int sInt = Interpolate(sStart, sEnd, (double)i / steps);
                int lInt = Interpolate(lStart, lEnd, (double)i / steps);

                colors[i] = System.Drawing.Color.FromArgb(hInt, sInt, lInt);
            }

            return colors;
        }
        #endregion

        #region 三色渐变
        /// <summary>
        /// The first steps/2 slots ramp from start to second, and the remaining steps - steps/2
        /// slots ramp from second to end. For example, steps 5 gives 2 then 3 colours, and slot 2
        /// is exactly secondColor.
        /// </summary>
        private System.Drawing.Color[] GetThreeColorGradient(System.Drawing.Color startColor, System.Drawing.Color secondColor, System.Drawing.Color endColor, int steps)
        {
            System.Drawing.Color[] colors = new System.Drawing.Color[steps];

            // 第一部分：从第一个颜色到第二个颜色的渐变
            System.Drawing.Color[] firstHalf = GetColors(startColor, secondColor, steps / 2);
            for (int i = 0; i < firstHalf.Length; i++)
            {
                colors[i] = firstHalf[i];
            }

            // 第二部分：从第二个颜色到第三个颜色的渐变
            System.Drawing.Color[] secondHalf = GetColors(secondColor, endColor, steps - steps / 2);
            for (int i = 0; i < secondHalf.Length; i++)
            {
                colors[i + steps / 2] = secondHalf[i];
            }

            return colors;
        }
        #endregion

        #region 插值计算，根据参数t计算线性插值后的整数值
        private static int Interpolate(int start, int end, double t)
        {
            // The cast truncates toward zero, so 63.75 becomes 63.
            return (int)((1 - t) * start + t * end);
        }
        #endregion

        #region "菜单项目-图片编辑器(&B)"
        /// <summary>
        /// "菜单项目-图片编辑器(&B)"
        /// </summary>
        private void ShowImageForm(object sender, System.EventArgs eventArgs)
        {
            new ImageForm().ShowDialog();
        }
        #endregion

        #region 表格列宽自适应
        private void OnGridBound(object sender, System.EventArgs eventArgs)
        {
            // Remembers the grid that raised the event in the activeGrid field for later use.
            activeGrid = (DataGridView)sender;
            FitLastColumn(activeGrid);
        }

        private void FitLastColumn(DataGridView grid)
        {
            // The grid must contain a column named 原文, or the lookups below fail.
            if (grid.Columns.Count == 0 || grid.RowCount == 0)
                return;
            int visibleWidth = 0;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                {
                    visibleWidth += column.Width;
                }
            }
            // Gives 原文 the width left after the other visible columns, the row header and a
            // 24-pixel margin, but never less than its MinimumWidth. For example, with a grid
            // width of 800, visible columns totalling 500 (200 of them 原文) and a header of 40:
            // 800-300-40-24 = 436.
            grid.Columns["原文"].Width = Math.Max(grid.Columns["原文"].MinimumWidth, grid.Width - (visibleWidth - grid.Columns["原文"].Width) - grid.RowHeadersWidth - 24);
        }
        #endregion

        #region 生成渐变文字图片
        private System.Drawing.Bitmap RenderGradientText(string text, Font font, System.Drawing.Color startColor, System.Drawing.Color endColor, int direction, ref int width, ref int height, int lineIndex)
        {
            AllowTransparency = true;
            width = 0;
            height = 0;
            // Width and height are zeroed, then filled by WordSize through ref, so the caller gets
            // the bitmap size back; a zero size makes the Bitmap constructor throw.
            WordSize(font, text, ref width, ref height);
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
            drawSurface.Dispose();
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(System.Drawing.Color.Transparent);
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            // A direction of 0 gives a horizontal gradient and any other value a vertical one; the
            // brush spans the whole bitmap.
            LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, width, height), startColor, endColor, direction == 0 ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
            brush.WrapMode = WrapMode.TileFlipXY;
            graphics.DrawString(text, font, brush, new PointF(0f, 0f));
            graphics.Dispose();
            // The caller owns the returned bitmap and must dispose it.
            return bitmap;
        }
        #endregion
    }
}
