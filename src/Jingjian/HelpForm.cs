using System.Drawing;
using System.Windows.Forms;

namespace Talranor.UI
{
    // Help for writing subtitle text, opened from the text and style editors.
    public class HelpForm : Form
    {
        public HelpForm()
        {
            Text = "帮助";
            ClientSize = new Size(460, 300);
            StartPosition = FormStartPosition.CenterScreen;
            TextBox helpText = new TextBox();
            helpText.Dock = DockStyle.Fill;
            helpText.Multiline = true;
            helpText.ReadOnly = true;
            helpText.ScrollBars = ScrollBars.Vertical;
            helpText.Font = new Font("宋体", 10F, FontStyle.Regular, GraphicsUnit.Point, 134);
            helpText.Text = string.Join("\r\n", new string[]
            {
                "字幕文本中可用的标记：",
                "\\N             换行",
                "{\\b1}...{\\b0}   粗体",
                "{\\i1}...{\\i0}   斜体",
                "{\\fs36}         字号",
                "{\\c&HBBGGRR&}   颜色（蓝绿红十六进制）",
                "{\\pos(x,y)}     位置",
                "{\\fad(300,300)} 淡入淡出（毫秒）",
                "",
                "时间格式：时:分:秒.毫秒，如 00:01:02.500"
            });
            Controls.Add(helpText);
        }
    }
}
