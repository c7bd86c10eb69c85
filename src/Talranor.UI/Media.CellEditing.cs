/*
 * Handles mouse and keyboard input on the Media form's dataGrid and works out where text and
 * overlays are anchored. A single cell click resets row defaults, recomputes position cells or
 * clamps values, and opens a colour picker. The OnCellMouseDialog handler applies a chosen font,
 * colour or value to every row. OnCellClickEnded records which cell was clicked and when, and
 * OnEditorMouseDown reads that to spot a second click that an editor captured. ColorEditEnabled is
 * lowered by the bulk colour path so OnCellClick's per-row colour picker stays quiet meanwhile.
 * ComputeAlignedPosition and CalculateLabelOffset map the same nine-way anchor choice onto video
 * and label coordinates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talranor.UI
{
	public partial class Media: Form
	{
		private void OnCellClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 for the column header row, which has no row cells to read.
			if (e.RowIndex < 0)
			{
				return;
			}
			// The row's kind string, read from a column found through StringLookup, picks the
			// branch taken below.
			string maybe = dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060512420)].Value.ToString();
			// With no path entered but a kind already set on this row, the user only gets a
			// message and the row is left untouched.
			if (string.IsNullOrEmpty(pathTextBox.Text) && !string.IsNullOrEmpty(maybe))
			{
				MessageBox.Show(ResourceStrings.StringLookup.GetString(869883231 >> 5 ^ 27181382), ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 755986935));
			}
			else
			{
				// Column names are lowercased before comparing here, so these two checks ignore
				// case.
				if (dataGrid.Columns[e.ColumnIndex].Name.ToLower() == ResourceStrings.StringLookup.GetString(1820043763 ^ -2121545372 ^ -303012257))
				{
					return;
				}
				if (dataGrid.Columns[e.ColumnIndex].Name.ToLower() == ResourceStrings.StringLookup.GetString(-461661875 ^ -461653441))
				{
					// One kind leaves the row exactly as it is.
					if (maybe == ResourceStrings.StringLookup.GetString(-657633544 ^ -657622406))
					{
						return;
					}
					dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327848818)].Value = ResourceStrings.StringLookup.GetString(~-760027744 ^ 760032639);
					// The double negation reduces to: the kind equals any one of four looked-up
					// values.
					if (!(!(maybe == ResourceStrings.StringLookup.GetString(-657633544 ^ -657625276)) && !(maybe == ResourceStrings.StringLookup.GetString(-558377065 ^ -558374027)) && !(maybe == ResourceStrings.StringLookup.GetString(~1485116132 ^ -1485125237))) || maybe == ResourceStrings.StringLookup.GetString(826729175 ^ 826725945))
					{
						// Those kinds get two fixed values plus fixed fore and back colours on one
						// cell, while every other kind gets two different fixed values.
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905264284)].Value = ResourceStrings.StringLookup.GetString(1888676943 ^ 1888642673);
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659814182)].Value = ResourceStrings.StringLookup.GetString(842144418 ^ 842174692);
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397373749)].Style.ForeColor = Color.FromArgb(255, 255, 128, 255);
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(811053438 ^ 811055030)].Style.BackColor = Color.FromArgb(255, 0, 128, 255);
					}
					else
					{
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642154813)].Value = ResourceStrings.StringLookup.GetString(1485480013 << 1 ^ -1323993534);
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811386261)].Value = ResourceStrings.StringLookup.GetString(-461661875 ^ -461656143);
					}
					// This kind sets one cell to 30 and another to 0, locks two cells read-only
					// and returns early. Because of the early return, the unlock step further down
					// is not reached.
					if (maybe == ResourceStrings.StringLookup.GetString(-1897745286 ^ -1897753094))
					{
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(369356511 >> 5 ^ 11548006)].Value = 30;
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060510684)].Value = 0;
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-657633544 ^ -657632664)].ReadOnly = true;
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(811053438 ^ 811052520)].ReadOnly = true;
						return;
					}
					// Two other kinds set one cell to 3 and stop here.
					if (maybe == ResourceStrings.StringLookup.GetString(-558377065 ^ -558370199) || maybe == ResourceStrings.StringLookup.GetString(-613091529 ^ -613101233))
					{
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-116705510 >> 3 ^ -14594827)].Value = 3;
						return;
					}
				}
				// Every kind except the one compared here has two cells made editable again.
				if (maybe != ResourceStrings.StringLookup.GetString(-143862685 ^ -143854109))
				{
					dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-143862685 ^ -143865613)].ReadOnly = false;
					dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(2105582126 ^ 245213292 ^ 1931286228)].ReadOnly = false;
				}
				// Unlike the checks above, this comparison is case-sensitive. Depending on another
				// cell's value, it either redraws the overlay frame or rewrites the row's position
				// cells via UpdateCellSize.
				if (dataGrid.Columns[e.ColumnIndex].Name == ResourceStrings.StringLookup.GetString(-398642867 ^ -640457948 ^ 837705857))
				{
					if (dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(1888676943 ^ 1888673447)].Value.ToString() == ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327853230))
					{
						RefreshOverlayFrame();
					}
					else UpdateCellSize(maybe, e.RowIndex);
				}
				else if (dataGrid.Columns[e.ColumnIndex].Name == ResourceStrings.StringLookup.GetString(-660824440 ^ -660821012))
				{
					// Clamps the cell to the range 0 to 100: for example, -5 becomes 0 and 150
					// becomes 100, while in-range values are kept.
					if (Convert.ToInt32(dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-659009556 ^ -658998648)].Value) < 0)
					{
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(unchecked(1372612501 + -946830584) ^ 425779193)].Value = 0;
					}
					if (Convert.ToInt32(dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(unchecked(-(869891733)) ^ -869878769)].Value) > 100)
					{
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(~-1231043404 ^ 1231031855)].Value = 100;
					}
				}
				else if (e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350066746)].Index && Convert.ToBoolean(dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418525052)].Value))
				{
					// The colour picker opens only when the row's boolean flag cell is true.
					// ColorEditEnabled is 0 while OnCellMouseDialog is applying a colour to all
					// rows, and in that case the click is ignored.
					if (ColorEditEnabled == 0)
					{
						return;
					}
					ColorDialog colorDialog = new ColorDialog();
					if (colorDialog.ShowDialog() == DialogResult.OK)
					{
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-1255225231 ^ -1255218659)].Style.BackColor = colorDialog.Color;
						// When the compared foreground equals the new background, the text would
						// be invisible, so the foreground is toggled. Black becomes white, and any
						// other colour becomes black.
						if (activeGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-461661875 ^ -461655263)].Style.ForeColor == dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-371641701 ^ -371648265)].Style.BackColor)
						{
							if (dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(62866640 ^ -141428734 ^ -198273346)].Style.ForeColor == Color.Black)
							{
								dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-389299027 ^ -389288255)].Style.ForeColor = Color.White;
							}
							else
							{
								dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 755980659)].Style.ForeColor = Color.Black;
							}
						}
						// Setting the selection colour too keeps the chosen colour visible while
						// the row is selected.
						dataGrid.Rows[e.RowIndex].Cells[ResourceStrings.StringLookup.GetString(1982243965 << 5 ^ -992696884)].Style.SelectionBackColor = colorDialog.Color;
					}
				}
			}
		}

		/// <summary>
		/// Each branch is chosen by matching the event's column index against a column found by
		/// name. Most branches change that column in every row rather than just the current one.
		/// </summary>
		private void OnCellMouseDialog(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817815258)].Index)
			{
				FontDialog fontDialog = new FontDialog();
				// A cancelled dialog changes nothing; OK sets the same Font object on one cell in
				// every row.
				if (fontDialog.ShowDialog() == DialogResult.OK)
				{
					foreach (DataGridViewRow dataGridViewRow in dataGrid.Rows)
					{
						dataGridViewRow.Cells[ResourceStrings.StringLookup.GetString(-1897745286 ^ -1897745742)].Style.Font = fontDialog.Font;
					}
					return;
				}
			}
			else if (e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327848634)].Index)
			{
				ColorDialog colorDialog = new ColorDialog();
				// Both ForeColor and SelectionForeColor are set, so selected and unselected rows
				// show the same text colour.
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					foreach (DataGridViewRow dataGridViewRow2 in dataGrid.Rows)
					{
						dataGridViewRow2.Cells[ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006719434)].Style.ForeColor = colorDialog.Color;
						dataGridViewRow2.Cells[ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327852690)].Style.SelectionForeColor = colorDialog.Color;
					}
					return;
				}
			}
			else if (e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(~-591761676 ^ 591767055)].Index)
			{
				ColorDialog colorDialog = new ColorDialog();
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					foreach (DataGridViewRow dataGridViewRow3 in dataGrid.Rows)
					{
						dataGridViewRow3.Cells[ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105379327)].Style.BackColor = colorDialog.Color;
						dataGridViewRow3.Cells[ResourceStrings.StringLookup.GetString(2013967417 ^ 2013967089)].Style.SelectionBackColor = colorDialog.Color;
					}
					return;
				}
			}
			else if (e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(-1256194691 ^ -1256204527)].Index)
			{
				// Lowering ColorEditEnabled keeps OnCellClick from opening its own picker while
				// this one is in use. It is set back to 1 afterwards whether or not the dialog was
				// confirmed.
				ColorEditEnabled = 0;
				ColorDialog colorDialog = new ColorDialog();
				// The current row's flag is read before the dialog opens and copied to every row,
				// but only on OK, so all rows end up sharing it.
				bool boolv = Convert.ToBoolean(dataGrid.CurrentRow.Cells[ResourceStrings.StringLookup.GetString(-613091529 ^ -613098149)].Value);
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					foreach (DataGridViewRow dataGridViewRow4 in dataGrid.Rows)
					{
						dataGridViewRow4.Cells[ResourceStrings.StringLookup.GetString(62866640 ^ -141428734 ^ -198273346)].Style.BackColor = colorDialog.Color;
						dataGridViewRow4.Cells[ResourceStrings.StringLookup.GetString(948348110 ^ 948342434)].Style.SelectionBackColor = colorDialog.Color;
						dataGridViewRow4.Cells[ResourceStrings.StringLookup.GetString(~-202139236 ^ 202132495)].Value = boolv;
					}
				}
				ColorEditEnabled = 1;
				return;
			}
			else if (e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(-251943439 ^ -251949199)].Index || e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500820114)].Index || e.ColumnIndex == dataGrid.Columns[ResourceStrings.StringLookup.GetString(~-591761676 ^ 591766609)].Index)
			{
				// After confirmation, the current row's back colour, fore colour and value in the
				// clicked column are copied to every row. The source is CurrentRow, not
				// e.RowIndex.
				if (MessageBox.Show(ResourceStrings.StringLookup.GetString(-843589129 >> 4 ^ -52693039), ResourceStrings.StringLookup.GetString(1698760291 ^ 1698794501), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				{
					return;
				}
				Color color = dataGrid.CurrentRow.Cells[e.ColumnIndex].Style.BackColor;
				Color color2 = dataGrid.CurrentRow.Cells[e.ColumnIndex].Style.ForeColor;
				object value = dataGrid.CurrentRow.Cells[e.ColumnIndex].Value;
				foreach (DataGridViewRow dataGridViewRow5 in dataGrid.Rows)
				{
					dataGridViewRow5.Cells[e.ColumnIndex].Style.BackColor = color;
					dataGridViewRow5.Cells[e.ColumnIndex].Style.ForeColor = color2;
					dataGridViewRow5.Cells[e.ColumnIndex].Value = value;
				}
				return;
			}
			else if (e.ColumnIndex != dataGrid.Columns[ResourceStrings.StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705424607)].Index)
			{
				if (MessageBox.Show(ResourceStrings.StringLookup.GetString(unchecked(-(869891733)) ^ -869922023), ResourceStrings.StringLookup.GetString(1957266983 ^ 1957235777), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				{
					return;
				}
				string value2 = dataGrid.CurrentRow.Cells[e.ColumnIndex].Value.ToString();
				foreach (DataGridViewRow dataGridViewRow6 in dataGrid.Rows)
				{
					dataGridViewRow6.Cells[e.ColumnIndex].Value = value2;
				}
			}
		}

		private void OnCellMouseIdle(object sender, DataGridViewCellMouseEventArgs e)
		{
			// This only acts while the grid is hosting a ComboBox as its editing control.
			if (sender == dataGrid && dataGrid.EditingControl is ComboBox list)
			{
				list.Focus(); // Mono gives the time cell's editor that this click opened no focus: what is typed would be lost
			}
		}

		// The editor that EditOnEnter opens on a click takes the second click of a double-click (OnEditorMouseDown):
		// it is timed from the end of the first click, whose own job (a preview) may take a while
		private DateTime cellClickTime;

		/// <summary>
		/// Holds the cell of the last finished click, or null when that click hit a header.
		/// </summary>
		private DataGridViewCell clickedCell;

		private void OnCellClickEnded(object sender, DataGridViewCellEventArgs e)
		{
			// Negative indices mean a header was clicked. Storing null then means no editor press
			// can match it.
			clickedCell = e.RowIndex < 0 || e.ColumnIndex < 0 ? null : dataGrid[e.ColumnIndex, e.RowIndex];
			cellClickTime = DateTime.Now;
		}

		private void OnEditorMouseDown(object sender, MouseEventArgs e)
		{
			DataGridViewCell cell = dataGrid.CurrentCell;
			// A press in the editor counts as the second click only if three things hold. It is on
			// the same cell, it comes within the system double-click time of the first click
			// ending, and it is in one of the six named columns. For example, with a 500 ms
			// double-click time, a press 620 ms after the first click is ignored.
			if (cell != clickedCell || (DateTime.Now - cellClickTime).TotalMilliseconds > SystemInformation.DoubleClickTime
				|| Array.IndexOf(new[] { "开始时间", "结束时间", "原文", "底色", "边框", "荧光" }, cell.OwningColumn.Name) < 0)
			{
				return;
			}
			dataGrid.EndEdit(); // the editor would write its text back over what the double-click sets
			// Replays the cell click through OnGridCellClick with the current cell's coordinates.
			OnGridCellClick(dataGrid, new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex));
		}

		private void UpdateCellSize(string fileName, int rowindex)
		{
			// Both values start at 0 and are written unchanged if ComputeAlignedPosition returns
			// early or matches no anchor.
			int zeroLeft = 0;
			int zeroTop = 0;
			this.ComputeAlignedPosition(rowindex, ref zeroLeft, ref zeroTop);
			dataGrid.Rows[rowindex].Cells[ResourceStrings.StringLookup.GetString(1563438798 ^ 1563439710)].Value = zeroLeft;
			dataGrid.Rows[rowindex].Cells[ResourceStrings.StringLookup.GetString(~-1231043404 ^ 1231038429)].Value = zeroTop;
		}

		/// <summary>
		/// Maps the row's anchor string to one of nine points on the video frame. zl and zt are
		/// always 0 here, so the left edge is 0, the top is 0 and the bottom is videoHeight. For
		/// example, with a 1920×1080 video the middle anchor gives 960,540. Halves use integer
		/// division, so a width of 1279 gives 639.
		/// </summary>
		private void ComputeAlignedPosition(int rowindex, ref int zeroLeft, ref int zeroTop)
		{
			// With no video size or no row, the ref values are left as the caller passed them.
			if ((this.videoWidth == 0 || this.videoHeight == 0) || rowindex < 0)
			{
				return;
			}
			string value = dataGrid.Rows[rowindex].Cells[ResourceStrings.StringLookup.GetString(1493286819 ^ 1493273931)].Value.ToString();
			int zl = 0;
			int zt = 0;
			string text = value;
			if (text == ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444549930))
			{
				zeroLeft = zl;
				zeroTop = zt;
			}
			else if (text == ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642155575))
			{
				zeroLeft = this.videoWidth / 2;
				zeroTop = zt;
			}
			else if (text == ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350073262))
			{
				zeroLeft = this.videoWidth;
				zeroTop = zt;
			}
			else if (text == ResourceStrings.StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130672864))
			{
				zeroLeft = zl;
				zeroTop = this.videoHeight / 2;
			}
			else if (text == ResourceStrings.StringLookup.GetString(unchecked(1339617338 + 524807399) ^ 1864428979))
			{
				zeroLeft = this.videoWidth / 2;
				zeroTop = this.videoHeight / 2;
			}
			else if (text == ResourceStrings.StringLookup.GetString(1005827558 ^ 1005814266))
			{
				zeroLeft = this.videoWidth;
				zeroTop = this.videoHeight / 2;
			}
			else if (text == ResourceStrings.StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883905500))
			{
				zeroLeft = zl;
				zeroTop = this.videoHeight - zt;
			}
			else if (text == ResourceStrings.StringLookup.GetString(472286411 ^ 472297727))
			{
				zeroLeft = this.videoWidth / 2;
				zeroTop = this.videoHeight - zt;
			}
			else if (text == ResourceStrings.StringLookup.GetString(unchecked(-(255210411)) ^ -255199209))
			{
				zeroLeft = this.videoWidth;
				zeroTop = this.videoHeight - zt;
			}
		}

		/// <summary>
		/// Positions a label's text inside a w×h area by one of nine anchors, using the text size
		/// that WordSize measures. For example, with w=640 and a text width of 100, centring gives
		/// X=(640-100)/2=270. Text wider than the area gives a negative X. A style that matches no
		/// anchor leaves X and Y unchanged.
		/// </summary>
		private void CalculateLabelOffset(Label label, string style, int w, int h, ref int X, ref int Y)
		{
			int txtWidth = 0;
			int txtHeight = 0;
			this.WordSize(label.Font, label.Text, ref txtWidth, ref txtHeight);
			string text = style;
			if (text == ResourceStrings.StringLookup.GetString(135369021 ^ 135373537))
			{
				X = 0;
				Y = 0;
			}
			else if (text == ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105365725))
			{
				X = (w - txtWidth) / 2;
				Y = 0;
			}
			else if (text == ResourceStrings.StringLookup.GetString(-461661875 ^ -461657419))
			{
				X = w - txtWidth;
				Y = 0;
			}
			else if (text == ResourceStrings.StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434885129))
			{
				X = 0;
				Y = (h - txtHeight) / 2;
			}
			else if (text == ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350072520))
			{
				X = (w - txtWidth) / 2;
				Y = (h - txtHeight) / 2;
			}
			else if (text == ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028516254))
			{
				X = w - txtWidth;
				Y = (h - txtHeight) / 2;
			}
			else if (text == ResourceStrings.StringLookup.GetString(2105582126 ^ 245213292 ^ 1931291378))
			{
				X = 0;
				Y = h - txtHeight;
			}
			else if (text == ResourceStrings.StringLookup.GetString(1144559951 ^ 1144565115))
			{
				X = (w - txtWidth) / 2;
				Y = h - txtHeight;
			}
			else if (text == ResourceStrings.StringLookup.GetString(unchecked(1339617338 + 524807399) ^ 1864427875))
			{
				X = w - txtWidth;
				Y = h - txtHeight;
			}
		}

		/// <summary>
		/// Runs up to ten passes over str. Each pass may replace font with a new one named from the
		/// text after a marker, keeping the old size. Each pass also removes one delimited span
		/// from str, so later passes see what follows it.
		/// </summary>
		private void ParseFontName(ref string str, ref Font font)
		{
			for (int i = 0; i < 10; i++)
			{
				if (str.IndexOf(ResourceStrings.StringLookup.GetString(-1991502632 << 4 ^ -1799264576)) >= 0 && str.IndexOf(ResourceStrings.StringLookup.GetString(1888676943 ^ 1888667359)) > 0 && str.IndexOf(ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727076247)) > str.IndexOf(ResourceStrings.StringLookup.GetString(~-760027744 ^ 760033567)))
				{
					// The name starts three characters after the position where the marker begins.
					string text = str.Substring(str.IndexOf(ResourceStrings.StringLookup.GetString(-807359981 ^ -807370413)) + 3);
					int num = text.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866627625));
					int num2 = text.IndexOf('\\');
					// Taken when the terminator comes before a backslash or no backslash exists,
					// so the name ends at the terminator. For example, with the terminator at 5
					// and a backslash at 8, the name is the first 5 characters.
					if (!(num >= num2 || num <= 0) || num2 < 0)
					{
						text = text.Substring(0, text.IndexOf(ResourceStrings.StringLookup.GetString(781496420 ^ 781490932)));
						font = new Font(text, font.Size);
					}
					else
					{
						// When a backslash comes before the terminator, the name is cut at the
						// backslash.
						if (num > num2 && num2 > 0)
						{
							text = text.Substring(0, text.IndexOf('\\'));
							font = new Font(text, font.Size);
						}
					}
				}
				if (str.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(-(1323542429)) ^ -1323556613)) >= 0 && str.IndexOf(ResourceStrings.StringLookup.GetString(842144418 ^ 842149938)) > 0 && str.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282166217)) > str.IndexOf(ResourceStrings.StringLookup.GetString(-389299027 ^ -389301195)))
				{
					// Takes the span from the start marker through the end marker inclusive, hence
					// the +1. Replace then removes every occurrence of that span from str.
					string value = (str.Substring(str.IndexOf(ResourceStrings.StringLookup.GetString(537208697 + 1051527463 ^ 1588742200)), str.IndexOf(ResourceStrings.StringLookup.GetString(1453936581 << 6 ^ -1437344816)) - str.IndexOf(ResourceStrings.StringLookup.GetString(1901393228 + 159111818 ^ 2060498766)) + 1)).ToString();
					str = str.Replace(value, "");
				}
			}
		}

		/// <summary>
		/// Pushes the pending edit into the cell right away instead of waiting for the cell to lose
		/// focus.
		/// </summary>
		private void OnGridCommitEdit(object sender, EventArgs e)
		{
			((DataGridView)sender).CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		private void OnDeleteCheckChanged(object sender, EventArgs e)
		{
			// Only checking the box triggers DeleteMark; unchecking it does nothing.
			if (this.DeleteCheckBox.Checked)
			{
				this.DeleteMark();
			}
		}

		private void OnKeyDownPaste(object sender, KeyEventArgs e)
		{
			// Ctrl+V is routed to the paste button, so its Click handlers run exactly as if it had
			// been pressed.
			if (e.Control && e.KeyCode == Keys.V)
			{
				this.PasteButton.PerformClick();
			}
		}
	}
}
