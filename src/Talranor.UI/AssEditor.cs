/*
 * Lets the user edit one subtitle row's text and overrides in a Windows Forms dialog, and writes
 * the changes back into that row's cells. The caller sets GridRow before the form loads. On load,
 * the row's type decides which alignment and duration controls appear, and the raw text fills the
 * editor. RenderPreview then parses the {\tag} override blocks into coloured, styled runs in a
 * read-only preview box. The font and colour buttons rewrite only the selected substring, splice
 * it back into the editor and re-render the preview. Alignment changes go into the row
 * immediately, while the text is written only on Save.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Talranor.UI
{
    /// <summary>
    /// Dialog that edits one DataGridViewRow in place; it returns nothing and communicates only by
    /// changing that row's cells.
    /// </summary>
    public class AssEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// The row being edited. It must be assigned through GridRow before Load runs, because Load
        /// reads its cells without a null check.
        /// </summary>
        private DataGridViewRow row_;

        private Button btnCancel;

        private Button btnOk;

        private RichTextBox richText;

        private Button btnFont;

        private RichTextBox richTextPreview;

        private Button btnColor;

        private Label lblTemplate;

        private ComboBox cmbTemplate;

        private Button btnHelp;

        private NumericUpDown timeSlot;

        private Label lblDuration;

        private ComboBox cmbAlignment;

        private Label lblAlignment;

        /// <summary>
        /// Raw text captured on load and cleared by Cancel.
        /// </summary>
        private string originalText = "";

        /// <summary>
        /// Row type read from the "ms" cell. Its exact string value chooses between the three
        /// layouts handled in Load, CmbAlignment_SelectedIndexChanged and BtnOk_Click.
        /// </summary>
        private string fileType = "";

        /// <summary>
        /// Key/value source for cmbTemplate: key is the label shown, value is the text inserted or
        /// previewed.
        /// </summary>
        private DataTable templateTable = new DataTable();

        /// <summary>
        /// Stays 0 until cmbTemplate has been bound and given its first selection, so
        /// BtnTemplate_Click ignores the change events that binding itself raises.
        /// </summary>
        private int templateReady = 0;

        private System.Drawing.Color[] palette = new System.Drawing.Color[]
        {
            ColorTranslator.FromHtml("#FF00FF"),
            ColorTranslator.FromHtml("#000000"),
            ColorTranslator.FromHtml("#00FFFF"),
            ColorTranslator.FromHtml("#FFFF00"),
            ColorTranslator.FromHtml("#008000"),
            ColorTranslator.FromHtml("#0000FF"),
            ColorTranslator.FromHtml("#800080"),
            ColorTranslator.FromHtml("#FF0000")
        };

        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public AssEditor()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so every designer control already exists when it
            // receives the form.
            Media.MendNumbers(this);
        }
        /// <summary>
        /// 窗体实例化时要传入的DataGridViewRow
        /// </summary>
        public DataGridViewRow GridRow
        {
            get
            {
                return this.row_;
            }
            set
            {
                this.row_ = value;
            }
        }
        /// <summary>
        /// 窗体Load时提供初始值
        /// </summary>
        private void AssEditor_Load(object sender, EventArgs e)
        {
            // The row must carry "ms" and "原文" cells; a null value in either throws here.
            this.fileType = this.row_.Cells["ms"].Value.ToString();
            this.Text = this.Text + " - " + this.fileType + "文件";
            this.originalText = this.row_.Cells["原文"].Value.ToString();
            this.richText.Text = this.row_.Cells["原文"].Value.ToString();
            // Renders the untouched text, so the preview matches the row before any edit.
            this.RenderPreview(this.originalText);
            this.templateTable.Columns.Add("key", typeof(string));
            this.templateTable.Columns.Add("value", typeof(string));
            // Every entry except the first uses the same string for label and value; the first is
            // labelled with the watermark type name but supplies a font name.
            this.templateTable.Rows.Add(new object[]
            {
                "水印",
                "宋体"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "黑体",
                "黑体"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "华文彩云",
                "华文彩云"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "华文行楷",
                "华文行楷"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "隶书",
                "隶书"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "幼圆",
                "幼圆"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "微软雅黑",
                "微软雅黑"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "新宋体",
                "新宋体"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "Segoe UI",
                "Segoe UI"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "Arial",
                "Arial"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "Times New Roman",
                "Times New Roman"
            });
            this.templateTable.Rows.Add(new object[]
            {
                "Verdana",
                "Verdana"
            });
            this.cmbTemplate.Items.Clear();
            // Assigning DataSource raises SelectedIndexChanged, which lands in BtnTemplate_Click
            // while templateReady is still 0 and is therefore ignored.
            this.cmbTemplate.DataSource = this.templateTable;
            this.cmbTemplate.DisplayMember = "key";
            this.cmbTemplate.ValueMember = "value";
            this.cmbTemplate.SelectedIndex = 0;
            // From here on, a template choice fills the empty editor or replaces the preview.
            this.templateReady = 1;
            // Hide everything first so each type below shows only its own controls.
            this.lblAlignment.Visible = false;
            this.cmbAlignment.Visible = false;
            this.lblDuration.Visible = false;
            this.timeSlot.Visible = false;
            // Items are rebuilt per type, so index meaning differs: four watermark positions here,
            // two or ten LRC choices below.
            this.cmbAlignment.Items.Clear();
            if (this.fileType == "水印")
            {
                this.lblAlignment.Visible = true;
                this.cmbAlignment.Visible = true;
                this.lblDuration.Visible = true;
                this.timeSlot.Visible = true;
                this.cmbAlignment.Items.Add("左对齐");
                this.cmbAlignment.Items.Add("居中对齐");
                this.cmbAlignment.Items.Add("右对齐");
                this.cmbAlignment.Items.Add("左中对齐");
                // timeSlot accepts 10 to 100 (designer minimum, default maximum), so the "w" cell
                // must hold a value in that range or NumericUpDown throws.
                this.timeSlot.Value = Convert.ToInt32(this.row_.Cells["w"].Value);
                // Setting SelectedIndex fires CmbAlignment_SelectedIndexChanged, which at once
                // writes "h" and the current timeSlot value back to the row; "h" must be 0 to 3.
                this.cmbAlignment.SelectedIndex = Convert.ToInt32(this.row_.Cells["h"].Value);
            }
            if (this.fileType == "LRC滚动" || this.fileType == "LRC动态颜色")
            {
                this.lblAlignment.Visible = true;
                this.cmbAlignment.Visible = true;
                this.cmbAlignment.Items.Add("左对齐");
                this.cmbAlignment.Items.Add("右对齐");
                if (this.fileType == "LRC滚动")
                {
                    // Scrolling LRC rows offer two alignments, so an effect index outside 0 to 1
                    // is reset to 0 before it is used as a SelectedIndex.
                    if (Convert.ToInt32(this.row_.Cells["特效"].Value) < 0 || Convert.ToInt32(this.row_.Cells["特效"].Value) > 1)
                    {
                        this.row_.Cells["特效"].Value = 0;
                    }
                }
                if (this.fileType == "LRC动态颜色")
                {
                    // Coloured LRC rows get the two items above plus eight more, ten in all, so
                    // the valid range is 0 to 9.
                    if (Convert.ToInt32(this.row_.Cells["特效"].Value) < 0 || Convert.ToInt32(this.row_.Cells["特效"].Value) > 9)
                    {
                        this.row_.Cells["特效"].Value = 0;
                    }
                    this.cmbAlignment.Items.Add("左上对齐");
                    this.cmbAlignment.Items.Add("中上对齐");
                    this.cmbAlignment.Items.Add("右上对齐");
                    this.cmbAlignment.Items.Add("左中对齐");
                    this.cmbAlignment.Items.Add("右中对齐");
                    this.cmbAlignment.Items.Add("左下对齐");
                    this.cmbAlignment.Items.Add("中下对齐");
                    this.cmbAlignment.Items.Add("右下对齐");
                }
                // Raises the change handler, which stores the same index back into "特效".
                this.cmbAlignment.SelectedIndex = Convert.ToInt32(this.row_.Cells["特效"].Value);
            }
        }
        /// <summary>
        /// 选择对齐方式时写回字幕行设置
        /// </summary>
        private void CmbAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection, including the programmatic one in Load, so changes reach
            // the row before Save and are not undone by Cancel.
            if (this.fileType == "水印")
            {
                this.row_.Cells["h"].Value = this.cmbAlignment.SelectedIndex;
                // timeSlot has no handler of its own; its value reaches the row only here and in
                // BtnOk_Click.
                this.row_.Cells["w"].Value = this.timeSlot.Value;
            }
            if (this.fileType == "LRC滚动" || this.fileType == "LRC动态颜色")
            {
                // For both LRC types the alignment index is stored as the row's effect number.
                this.row_.Cells["特效"].Value = this.cmbAlignment.SelectedIndex;
                if (this.cmbAlignment.SelectedIndex == 10)
                {
                    this.row_.Cells["原文"].Style.ForeColor = System.Drawing.Color.FromArgb(255, 255, 128, 255);
                    this.row_.Cells["原文"].Style.BackColor = System.Drawing.Color.FromArgb(255, 0, 128, 255);
                    this.row_.Cells["双色"].Style.BackColor = System.Drawing.Color.FromArgb(255, 128, 0, 255);
                    this.row_.Cells["双色"].Value = true;
                    this.row_.Cells["speed"].Style.BackColor = System.Drawing.Color.Fuchsia;
                    this.row_.Cells["speed"].Value = 2;
                    this.row_.Cells["特效"].Value = 0;
                }
                if (this.cmbAlignment.SelectedIndex == 11)
                {
                    this.row_.Cells["原文"].Style.ForeColor = this.palette[2];
                    this.row_.Cells["原文"].Style.BackColor = this.palette[4];
                    this.row_.Cells["双色"].Style.BackColor = this.palette[6];
                    this.row_.Cells["双色"].Value = true;
                    this.row_.Cells["speed"].Style.BackColor = System.Drawing.Color.Black;
                    this.row_.Cells["speed"].Value = 2;
                    this.row_.Cells["特效"].Value = 1;
                }
            }
        }
        /// <summary>
        /// 单击[确认]按钮时返回值
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Trimmed text replaces the row's original text; it is the only place editor text
            // reaches the row.
            this.row_.Cells["原文"].Value = this.richText.Text.Trim();
            if (this.fileType == "水印")
            {
                // Repeated so a duration changed after the last alignment change is still saved.
                this.row_.Cells["w"].Value = this.timeSlot.Value;
            }
            // Closes without setting DialogResult; callers see the result only through the row.
            base.Close();
        }
        /// <summary>
        /// 单击[取消]按钮时关闭窗体
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Leaves the row's text untouched; alignment and duration already written by the
            // change handler stay in place.
            this.originalText = "";
            base.Close();
        }
        /// <summary>
        /// 设置颜色、字体、样式
        /// </summary>
        private void RenderPreview(string stry)
        {
            // Rebuilds the preview from scratch on every call, run by run, keeping num as the
            // character offset of the next run.
            this.richTextPreview.Text = "";
            // Text without any '{' has no overrides and is shown plainly.
            if (stry.IndexOf('{') < 0)
            {
                this.richTextPreview.Text = stry;
                return;
            }
            // Each '{' starts one segment. Example: "{\fn黑体\fs20\c&H0000FF&}Hello" splits into ""
            // and "\fn黑体\fs20\c&H0000FF&}Hello".
            string[] array = stry.Split('{');
            int num = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != "")
                {
                    string[] array2 = array[i].Split('\\');
                    // Font and colour reset per segment, so overrides never carry into the next
                    // '{' block.
                    Font font = new System.Drawing.Font("微软雅黑", 9f);
                    System.Drawing.Color color = System.Drawing.Color.White;
                    string text = "";
                    // Tags are processed in order, each updating font or colour. The segment above
                    // gives "", "fn黑体", "fs20" and "c&H0000FF&}Hello"; the first is skipped as
                    // shorter than two characters.
                    for (int j = 0; j < array2.Length; j++)
                    {
                        if (array2[j].Length >= 2)
                        {
                            text = "";
                            try
                            {
                                // Only the tag holding '}' yields visible text: "c&H0000FF&}Hello"
                                // gives "Hello", and the tag is cut back to "c&H0000FF&}".
                                if (array2[j].IndexOf("}") >= 0)
                                {
                                    text = array2[j].Substring(array2[j].IndexOf("}"));
                                    text = text.Replace("}", "");
                                    if (text != "")
                                    {
                                        // Strips the visible text so the prefix checks below see
                                        // only the tag.
                                        array2[j] = array2[j].Replace(text, "");
                                    }
                                }
                                // "fn" followed by a name replaces the font, keeping its size; a
                                // name that cannot be built is ignored.
                                if (array2[j].Substring(0, 2) == "fn")
                                {
                                    try
                                    {
                                        font = new System.Drawing.Font(array2[j].Replace("fn", "").Replace("}", ""), font.Size);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (array2[j].Substring(0, 2) == "fs")
                                {
                                    try
                                    {
                                        // "fs" followed by a number keeps the name and changes the
                                        // size; a value that is not a number is ignored.
                                        font = new System.Drawing.Font(font.Name, (float)Convert.ToDouble(array2[j].Replace("fs", "").Replace("}", "")));
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (array2[j].Substring(0, 2) == "c&")
                                {
                                    try
                                    {
                                        // "c&H0000FF&}" splits on '&' into "c", "H0000FF" and "}";
                                        // after removing H, "0000FF" is decoded as red.
                                        string[] array3 = array2[j].Split('&');
                                        string text2 = array3[1].Replace("H", "");
                                        color = this.FromAssColor(text2);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // Tags before the one containing '}' append an empty run, so only
                            // their font and colour changes take effect.
                            this.richTextPreview.AppendText(text);
                            this.richTextPreview.Select(num, text.Length);
                            this.richTextPreview.SelectionColor = color;
                            // Styles are tested against the whole segment and only as cumulative
                            // combinations: b1 gives bold; b1 with i1 gives bold italic; i1 alone
                            // or u1 alone leaves the style unchanged.
                            if (array[i].IndexOf("b1") >= 0)
                            {
                                font = new System.Drawing.Font(font.Name, font.Size, FontStyle.Bold);
                            }
                            if (array[i].IndexOf("b1") >= 0 && array[i].IndexOf("i1") >= 0)
                            {
                                font = new System.Drawing.Font(font.Name, font.Size, FontStyle.Bold | FontStyle.Italic);
                            }
                            if (array[i].IndexOf("b1") >= 0 && array[i].IndexOf("i1") >= 0 && array[i].IndexOf("u1") >= 0)
                            {
                                font = new System.Drawing.Font(font.Name, font.Size, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                            }
                            if (array[i].IndexOf("b1") >= 0 && array[i].IndexOf("i1") >= 0 && array[i].IndexOf("u1") >= 0 && array[i].IndexOf("s1") >= 0)
                            {
                                font = new System.Drawing.Font(font.Name, font.Size, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout);
                            }
                            // Selection covers num to num plus text.Length, so colour and font
                            // apply only to the run just appended.
                            this.richTextPreview.SelectionFont = font;
                            // Advances the offset so the next run is selected after this one.
                            num += text.Length;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 单击[窗体帮助]时打开帮助窗体
        /// </summary>
        private void AssEditor_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Opens help modelessly; each click creates a new window.
            new HelpForm().Show();
        }
        /// <summary>
        /// 单击[字体]按钮时返回选定字体文本
        /// </summary>
        private void BtnFont_Click(object sender, EventArgs e)
        {
            // Both buttons work on the selected substring only and splice the result back into the
            // full text.
            if (this.richText.SelectionLength == 0)
            {
                MessageBox.Show("请先选择文本！");
                return;
            }
            string text = this.richText.Text;
            string text2 = this.richText.SelectedText;
            // Positions of existing overrides inside the selection steer the rewrite below; -1
            // means absent.
            int num = text2.IndexOf("{\\fn");
            int num2 = text2.IndexOf("}");
            int num3 = text2.IndexOf("\\fs");
            int num4 = text2.LastIndexOf("{\\fn");
            int num5 = text2.LastIndexOf("{\\fs");
            // Continues only when both last "{\fn" and last "{\fs" are found or both are missing.
            if (num4 >= 0 && num5 < 0 || (num4 < 0 && num5 >= 0))
            {
                MessageBox.Show("无法判断请分别修改字体名称和字体大小！");
                return;
            }
            // Cancelling the dialog leaves text and preview untouched.
            FontDialog fontDialog = new FontDialog();
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                if (num3 >= 0)
                {
                    if (num >= 0 && num2 >= num)
                    {
                        // Replaces the span from "{\fn" up to the first "\fs" with the new name
                        // and size; the tail of the old block after that "\fs" is left in place.
                        string text3 = text2.Substring(num, num3 - num);
                        text2 = text2.Replace(text3, "{\\fn" + fontDialog.Font.Name + "\\fs" + fontDialog.Font.Size.ToString());
                    }
                    else
                    {
                        // A bare "\fs" with no opening "{\fn" has every occurrence turned into a
                        // full new block with its own closing brace.
                        text2 = text2.Replace("\\fs", "{\\fn" + fontDialog.Font.Name + "\\fs" + fontDialog.Font.Size.ToString() + "}");
                    }
                }
                else
                {
                    // With several "{\fn" blocks, the span from the first to the last is replaced.
                    if (num >= 0 && num2 >= num && num4 > num)
                    {
                        string text4 = text2.Substring(num, num4 - num);
                        text2 = text2.Replace(text4, "{\\fn" + fontDialog.Font.Name + "\\fs" + fontDialog.Font.Size.ToString());
                    }
                    else
                    {
                        // No existing override: a new block is prefixed, e.g. Arial 12 on "Hello"
                        // gives "{\fnArial\fs12}Hello".
                        text2 = "{\\fn" + fontDialog.Font.Name + "\\fs" + fontDialog.Font.Size.ToString() + "}" + text2;
                    }
                }
                // Flags are inserted after '{' of every "{\fn" in the selection.
                if (fontDialog.Font.Bold && text2.IndexOf("b1") < 0)
                {
                    text2 = text2.Replace("{\\fn", "{\\b1\\fn");
                }
                else
                {
                    // The else branch also runs when bold was chosen but "b1" already appears, so
                    // every "\b1" is removed in both cases; the three flags below follow the same
                    // rule.
                    text2 = text2.Replace("\\b1", "");
                }
                if (fontDialog.Font.Italic && text2.IndexOf("i1") < 0)
                {
                    text2 = text2.Replace("{\\fn", "{\\i1\\fn");
                }
                else
                {
                    text2 = text2.Replace("\\i1", "");
                }
                if (fontDialog.Font.Underline && text2.IndexOf("u1") < 0)
                {
                    text2 = text2.Replace("{\\fn", "{\\u1\\fn");
                }
                else
                {
                    text2 = text2.Replace("\\u1", "");
                }
                if (fontDialog.Font.Strikeout && text2.IndexOf("s1") < 0)
                {
                    text2 = text2.Replace("{\\fn", "{\\s1\\fn");
                }
                else
                {
                    text2 = text2.Replace("\\s1", "");
                }
                // Rebuilds the full text from the part before the selection, the rewritten
                // selection and the part after it.
                text = text.Substring(0, this.richText.SelectionStart) + text2 + text.Substring(this.richText.SelectionStart + this.richText.SelectionLength);
                // Resetting Text drops the selection, so the next edit needs a fresh selection.
                this.richText.Text = text;
                this.RenderPreview(this.richText.Text);
            }
        }
        /// <summary>
        /// 单击[颜色]按钮时返回选定颜色文本
        /// </summary>
        private void BtnColor_Click(object sender, EventArgs e)
        {
            if (this.richText.SelectionLength == 0)
            {
                MessageBox.Show("请先选择文本！");
                return;
            }
            string text = this.richText.Text;
            string text2 = this.richText.SelectedText;
            int num = text2.IndexOf("{\\fn");
            int num2 = text2.IndexOf("}");
            int num3 = text2.IndexOf("\\fs");
            int num4 = text2.LastIndexOf("{\\fn");
            int num5 = text2.LastIndexOf("}");
            // Continues only when the selection holds both a last "{\fn" and a last "}" or
            // neither.
            if (num4 >= 0 && num5 < 0 || (num4 < 0 && num5 >= 0))
            {
                MessageBox.Show("无法判断请重新选择文本！");
                return;
            }
            string str = "";
            // Takes the span from the first "\fs" up to the last "}", e.g. "\fs20" in
            // "{\fnArial\fs20}Hi", as the anchor the colour tag is appended after.
            if (num3 >= 0 && text2.LastIndexOf("}") > num3)
            {
                str = text2.Substring(num3, text2.LastIndexOf("}") - num3);
            }
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                if (num >= 0)
                {
                    if (num3 >= 0)
                    {
                        // "{\fnArial\fs20}Hi" with pure red becomes
                        // "{\fnArial\fs20\c&H0000FF&}Hi".
                        text2 = text2.Replace(str, str + "\\c&H" + this.ToAssColor(colorDialog.Color));
                    }
                    else
                    {
                        // The colour tag is placed straight after "\fn", before the font name.
                        text2 = text2.Replace("{\\fn", "{\\fn\\c&H" + this.ToAssColor(colorDialog.Color));
                    }
                }
                else
                {
                    if (num3 >= 0)
                    {
                        text2 = text2.Replace(str, str + "\\c&H" + this.ToAssColor(colorDialog.Color));
                    }
                    else
                    {
                        // No font block: a standalone colour block is prefixed.
                        text2 = "{\\c&H" + this.ToAssColor(colorDialog.Color) + "}" + text2;
                    }
                }
                // Same splice as BtnFont_Click, followed by a fresh preview.
                text = text.Substring(0, this.richText.SelectionStart) + text2 + text.Substring(this.richText.SelectionStart + this.richText.SelectionLength);
                this.richText.Text = text;
                this.RenderPreview(this.richText.Text);
            }
        }
        /// <summary>
        /// 将System.Drawing.Color转换为Ass格式字幕颜色代码
        /// </summary>
        private string ToAssColor(System.Drawing.Color a)
        {
            // Builds RRGGBB hex and reads the three bytes back; alpha is ignored.
            string text = a.R.ToString("X2") + a.G.ToString("X2") + a.B.ToString("X2");
            int num = int.Parse(text.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            int num2 = int.Parse(text.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            int num3 = int.Parse(text.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            // ASS colours are written blue, green, red with a closing '&'; red (255,0,0) gives
            // "0000FF&".
            return string.Format("{0:X2}{1:X2}{2:X2}&", num3, num2, num);
        }
        /// <summary>
        /// 将Ass格式字幕颜色代码转换为System.Drawing.Color
        /// </summary>
        private System.Drawing.Color FromAssColor(string assColor)
        {
            // Expects at least six hex digits in BBGGRR order; "0000FF" gives red 255, green 0,
            // blue 0. Shorter or non-hex input throws, which RenderPreview catches.
            int red = int.Parse(assColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            int green = int.Parse(assColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            int blue = int.Parse(assColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            return System.Drawing.Color.FromArgb(red, green, blue);
        }
        /// <summary>
        /// 选择参照模板时填入编辑文本或预览
        /// </summary>
        private void BtnTemplate_Click(object sender, EventArgs e)
        {
            // Wired to cmbTemplate.SelectedIndexChanged, not to a button.
            if (this.templateReady == 0)
            {
                return;
            }
            // An empty editor receives the template value as its text.
            if (this.richText.Text.Trim() == "")
            {
                this.richText.Text = this.cmbTemplate.SelectedValue.ToString();
                return;
            }
            // With text present, the preview shows the value as plain text, replacing the rendered
            // preview until the next font or colour edit.
            this.richTextPreview.Text = this.cmbTemplate.SelectedValue.ToString();
        }
        private void BtnHelp_Click(object sender, EventArgs e)
        {
            // Same modeless help window as the form's title-bar help button.
            new HelpForm().Show();
        }
        /// <summary>
        /// Releases designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. All three alignment and duration controls start hidden and are shown by
        /// Load depending on the row type; timeSlot runs from 10 with a default of 30.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager
                resources = new System.ComponentModel.ComponentResourceManager(typeof(AssEditor));
            btnCancel = new System.Windows.Forms.Button();
            btnOk = new System.Windows.Forms.Button();
            richText = new System.Windows.Forms.RichTextBox();
            btnFont = new System.Windows.Forms.Button();
            richTextPreview = new System.Windows.Forms.RichTextBox();
            btnColor = new System.Windows.Forms.Button();
            lblTemplate = new System.Windows.Forms.Label();
            cmbTemplate = new System.Windows.Forms.ComboBox();
            btnHelp = new System.Windows.Forms.Button();
            timeSlot = new System.Windows.Forms.NumericUpDown();
            lblDuration = new System.Windows.Forms.Label();
            cmbAlignment = new System.Windows.Forms.ComboBox();
            lblAlignment = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)timeSlot).BeginInit();
            SuspendLayout();
            // 
            // BtnCancel
            // 
            btnCancel.Image = global::Talranor.Properties.Resources.Exit;
            btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnCancel.Location = new System.Drawing.Point(622, 4);
            btnCancel.Name = "BtnCancel";
            btnCancel.Size = new System.Drawing.Size(56, 29);
            btnCancel.TabIndex = 28;
            btnCancel.Text = "退出";
            btnCancel.UseCompatibleTextRendering = true;
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // BtnOk
            // 
            btnOk.Image = global::Talranor.Properties.Resources.Ok;
            btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnOk.Location = new System.Drawing.Point(564, 4);
            btnOk.Name = "BtnOk";
            btnOk.Size = new System.Drawing.Size(56, 29);
            btnOk.TabIndex = 27;
            btnOk.Tag = "";
            btnOk.Text = "保存";
            btnOk.UseCompatibleTextRendering = true;
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += BtnOk_Click;
            // 
            // RichText
            // 
            richText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            richText.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            richText.Location = new System.Drawing.Point(4, 36);
            richText.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            richText.Name = "RichText";
            richText.Size = new System.Drawing.Size(706, 284);
            richText.TabIndex = 29;
            richText.Text = "";
            // 
            // BtnFont
            // 
            btnFont.BackColor = System.Drawing.Color.Transparent;
            btnFont.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnFont.ForeColor = System.Drawing.Color.Black;
            btnFont.Location = new System.Drawing.Point(8, 6);
            btnFont.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            btnFont.Name = "BtnFont";
            btnFont.Size = new System.Drawing.Size(26, 23);
            btnFont.TabIndex = 1215;
            btnFont.Text = "A";
            btnFont.UseVisualStyleBackColor = false;
            btnFont.Click += BtnFont_Click;
            // 
            // RichTextPreview
            // 
            richTextPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            richTextPreview.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            richTextPreview.Location = new System.Drawing.Point(3, 322);
            richTextPreview.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            richTextPreview.Name = "RichTextPreview";
            richTextPreview.ReadOnly = true;
            richTextPreview.Size = new System.Drawing.Size(706, 185);
            richTextPreview.TabIndex = 1224;
            richTextPreview.Text = "";
            // 
            // BtnColor
            // 
            btnColor.Image = (System.Drawing.Image)resources.GetObject("BtnColor.Image");
            btnColor.Location = new System.Drawing.Point(33, 6);
            btnColor.Name = "BtnColor";
            btnColor.Size = new System.Drawing.Size(26, 23);
            btnColor.TabIndex = 1228;
            btnColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnColor.UseCompatibleTextRendering = true;
            btnColor.UseVisualStyleBackColor = true;
            btnColor.Click += BtnColor_Click;
            // 
            // label1
            // 
            lblTemplate.AutoSize = true;
            lblTemplate.Location = new System.Drawing.Point(64, 12);
            lblTemplate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblTemplate.Name = "label1";
            lblTemplate.Size = new System.Drawing.Size(83, 12);
            lblTemplate.TabIndex = 1230;
            lblTemplate.Text = "选定字体参照";
            // 
            // CmbTemplate
            // 
            cmbTemplate.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            cmbTemplate.FormattingEnabled = true;
            cmbTemplate.Location = new System.Drawing.Point(146, 8);
            cmbTemplate.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            cmbTemplate.Name = "CmbTemplate";
            cmbTemplate.Size = new System.Drawing.Size(93, 20);
            cmbTemplate.TabIndex = 1231;
            cmbTemplate.SelectedIndexChanged += BtnTemplate_Click;
            // 
            // btnHelp
            // 
            btnHelp.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            btnHelp.Location = new System.Drawing.Point(686, 7);
            btnHelp.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new System.Drawing.Size(22, 23);
            btnHelp.TabIndex = 1247;
            btnHelp.Tag = "";
            btnHelp.Text = "?";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += BtnHelp_Click;
            // 
            // TimeSlot
            // 
            timeSlot.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            timeSlot.Location = new System.Drawing.Point(422, 7);
            timeSlot.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            timeSlot.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            timeSlot.Name = "TimeSlot";
            timeSlot.Size = new System.Drawing.Size(47, 21);
            timeSlot.TabIndex = 1257;
            timeSlot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            timeSlot.Value = new decimal(new int[] { 30, 0, 0, 0 });
            timeSlot.Visible = false;
            // 
            // label2
            // 
            lblDuration.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblDuration.AutoSize = true;
            lblDuration.Location = new System.Drawing.Point(376, 11);
            lblDuration.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblDuration.Name = "label2";
            lblDuration.Size = new System.Drawing.Size(47, 12);
            lblDuration.TabIndex = 1256;
            lblDuration.Text = "展示时长";
            lblDuration.Visible = false;
            // 
            // CmbAlignment
            // 
            cmbAlignment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            cmbAlignment.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            cmbAlignment.FormattingEnabled = true;
            cmbAlignment.Location = new System.Drawing.Point(278, 8);
            cmbAlignment.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            cmbAlignment.Name = "CmbAlignment";
            cmbAlignment.Size = new System.Drawing.Size(97, 20);
            cmbAlignment.TabIndex = 1255;
            cmbAlignment.Visible = false;
            cmbAlignment.SelectedIndexChanged += CmbAlignment_SelectedIndexChanged;
            // 
            // label3
            // 
            lblAlignment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblAlignment.AutoSize = true;
            lblAlignment.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            lblAlignment.Location = new System.Drawing.Point(242, 11);
            lblAlignment.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblAlignment.Name = "label3";
            lblAlignment.Size = new System.Drawing.Size(35, 12);
            lblAlignment.TabIndex = 1254;
            lblAlignment.Text = "对齐：";
            lblAlignment.Visible = false;
            // 
            // AssEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(711, 510);
            Controls.Add(timeSlot);
            Controls.Add(lblAlignment);
            Controls.Add(btnHelp);
            Controls.Add(cmbAlignment);
            Controls.Add(lblDuration);
            Controls.Add(cmbTemplate);
            Controls.Add(btnColor);
            Controls.Add(richTextPreview);
            Controls.Add(btnFont);
            Controls.Add(richText);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(lblTemplate);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "AssEditor";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "纯文本编辑";
            HelpButtonClicked += AssEditor_HelpButtonClicked;
            Load += AssEditor_Load;
            ((System.ComponentModel.ISupportInitialize)timeSlot).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
