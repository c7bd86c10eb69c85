/*
 * Builds one grid row's formatting onto a caller-supplied style string: a setting text chosen from
 * two combo boxes, the font name, size and foreground colour of the row's cells, then footerText2.
 * As a side effect it stores one cell's value in lastCellValue.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Talranor.UI
{
	public partial class Media : Form
	{
		private void AppendRowStyle(DataGridViewRow row, ref string style)
		{
			// Default text, kept when no checked index matches, for example formatCombo at -1 and
			// deviceComboBox at 0.
			string text = ResourceStrings.StringLookup.GetString(-873864238 ^ 1030908785 ^ -157552381);
			if (this.formatCombo.SelectedIndex == 0)
			{
				text = ResourceStrings.StringLookup.GetString(-398642867 ^ -640457948 ^ 837692361);
			}
			if (this.formatCombo.SelectedIndex == 1)
			{
				text = ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397376087);
			}
			if (this.formatCombo.SelectedIndex == 2)
			{
				text = ResourceStrings.StringLookup.GetString(-660824440 ^ -660805828);
			}
			// The device checks run after the format checks, so a device index from 1 to 3
			// overrides any format choice.
			if (this.deviceComboBox.SelectedIndex == 1)
			{
				text = ResourceStrings.StringLookup.GetString(unchecked(-(255210411)) ^ -255216139);
			}
			if (this.deviceComboBox.SelectedIndex == 2)
			{
				text = ResourceStrings.StringLookup.GetString(1982243965 << 5 ^ -992676342);
			}
			if (this.deviceComboBox.SelectedIndex == 3)
			{
				text = ResourceStrings.StringLookup.GetString(1698760291 ^ 1698791383);
			}
			// The style string is passed by ref, so every append here reaches the caller.
			style = style + ResourceStrings.StringLookup.GetString(-807359981 ^ -807349331) + row.Cells[ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444552766)].Style.Font.Name + ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105367681) + row.Cells[ResourceStrings.StringLookup.GetString(1563438798 ^ 1563437062)].Style.Font.Size.ToString();
			// The colour goes through ColorToBgrText, not ToString.
			style = style + ResourceStrings.StringLookup.GetString(-1208871852 >> 6 ^ -18890853) + this.ColorToBgrText(row.Cells[ResourceStrings.StringLookup.GetString(1892787074 + -815267202 ^ 1077518536)].Style.ForeColor) + ResourceStrings.StringLookup.GetString(537208697 + 1051527463 ^ 1588742520);
			style += ResourceStrings.StringLookup.GetString(-727666884 - -1387466982 ^ 659798470);
			style += ResourceStrings.StringLookup.GetString(1996421492 ^ 1996391284);
			// Overwrites lastCellValue with this row's cell text.
			this.lastCellValue = row.Cells[ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905263252)].Value.ToString();
			style += ResourceStrings.StringLookup.GetString(-727666884 - -1387466982 ^ 659798568);
			style = style + ResourceStrings.StringLookup.GetString(-660824440 ^ -660818626) + text + ResourceStrings.StringLookup.GetString(1929778150 + -1428960778 ^ 500817118);
			style = style + ResourceStrings.StringLookup.GetString(1563438798 ^ 1563448528);
			// footerText2 goes last, unchanged; if it is null, the concatenation adds nothing.
			style += this.footerText2;
		}
	}
}
