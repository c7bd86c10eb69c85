/*
 * Previews one subtitle grid row. ExportRow cuts a clip of at most five seconds from the row's
 * 开始时间 and renders the row onto it, either as a subtitle script or as an image overlay, through
 * LaunchHiddenProcess. It then points mediaPlayer at the result. The click handler fills the time
 * cells from the player position, opens AssEditor for 原文, and sets the cell colours that ExportRow
 * reads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Talranor.UI
{
	public partial class Media : Form
	{
		private void ExportRow(DataGridViewRow row)
		{
			// The button stays disabled for the whole render, which runs synchronously, and is
			// re-enabled at the end.
			actionButton.Enabled = false;
			string file1 = Application.StartupPath + "\\a.mp4";
			double sec1 = videoDuration;
			DateTime time; 
			// The clip lasts five seconds when at least five remain after the start, otherwise it
			// runs to the video's end; the start is compared in whole seconds.
			if (sec1 - TimeSpan.Parse(Convert.ToDateTime(row.Cells["开始时间"].Value).ToString("HH:mm:ss")).TotalSeconds >= 5) {
				LaunchHiddenProcess("-ss " + Convert.ToDateTime(row.Cells["开始时间"].Value).ToString("HH:mm:ss.fff") + " -to " + Convert.ToDateTime(row.Cells["开始时间"].Value).AddSeconds(5).ToString("HH:mm:ss.fff") + " -i \"" + currentPath + "\" \"" + file1 + "\"");
			}
			else {
				LaunchHiddenProcess("-ss " + Convert.ToDateTime(row.Cells["开始时间"].Value).ToString("HH:mm:ss.fff") + " -to " + TimeSpan.FromSeconds(videoDuration).ToString(@"hh\:mm\:ss\.fff") + " -i \"" + currentPath + "\" \"" + file1 + "\"");
			}
			// These ratios map grid coordinates onto video pixels, and the results are clamped to
			// zero from below.
			decimal rx = (decimal)offsetX / (decimal)videoWidth;
			decimal ry = (decimal)offsetY / (decimal)videoHeight;
			string file = captionText;
			string x = "";
			string y = "";
			int wi = 0;
			int he = 0;
			file = file + footerText;
			wi = (int)(rx * Convert.ToDecimal(row.Cells["x"].Value));
			he = (int)(ry * Convert.ToDecimal(row.Cells["y"].Value));
			x = (wi > 0 ? wi : 0).ToString("0");
			y = (he > 0 ? he : 0).ToString("0");
			AppendRowStyle(row, ref file);
			int time1 = 5000;
			// time1 is the caption length in ms, matching the clip: a duration of 62 and a start
			// of 00:00:59 give 3000.
			if (Convert.ToInt32(videoDuration) - TimeSpan.Parse(Convert.ToDateTime(row.Cells["开始时间"].Value).ToString("HH:mm:ss")).TotalSeconds < 5) {
				time1 = (int)(Convert.ToInt32(videoDuration) - TimeSpan.Parse(Convert.ToDateTime(row.Cells["开始时间"].Value).ToString("HH:mm:ss")).TotalSeconds) * 1000;
			}
			// Integer division drops fractional seconds from the dialogue end time.
			string image = "\r\nDialogue: 0,0:00:00.00," + TimeSpan.FromSeconds((double)(time1 / 1000)).ToString(@"h\:mm\:ss\.ff") + ",Def,0,,";
			if (row.Cells["bgbm"].Value.ToString() == "box") {
				// For box, the style field changes from 1 to 3 and the first ',&,' placeholder
				// takes the 底色 colour in BGR; any placeholder left over becomes &H0&.
				file = file.Replace(",0,0,0,1,", ",0,0,0,3,");
				file = file.Replace(",&,", ",&H00" + ColorToBgrText(row.Cells["底色"].Style.BackColor) + ",");
			}
			file = file.Replace(",&,", ",&H0&,");
			if (row.Cells["bgbm"].Value.ToString() != "none") {
				image = image + "{\\pos(" + x + "," + y + ")}";
			}

			// The name has one-second resolution, so exports within the same second share a file.
			string file2 = Application.StartupPath + "\\Temp\\" + DateTime.Now.ToString("MMddHHmmss") + ".avi";
			if (row.Cells["bgbm"].Value.ToString() == "image")
			{
				time = DateTime.Now;
				string id = time.ToString("yyyyMMddHHmmss") + ".png";
				RenderCellToImage(row, id);
				int ww = Convert.ToInt32(row.Cells["w"].Value);
				int hh = Convert.ToInt32(row.Cells["h"].Value);
				// The top-left corner is the centre minus half the size: x 400, w 200 gives 300; y
				// 50, h 120 gives -10, clamped to 0. The bottom edge is kept inside the video
				// height.
				int ss = (int)(Convert.ToDouble(row.Cells["x"].Value) - ww / 2d);
				int cc = (int)(Convert.ToDouble(row.Cells["y"].Value) - hh / 2d);
				if (ss < 0) {
					ss = 0;
				}
				if (cc < 0) {
					cc = 0;
				}
				if (cc > videoHeight - hh) {
					cc = videoHeight - hh;
				}
				string st = " -y -i \"" + file1 + "\" -i \"" + id + "\" ";
				st += "-filter_complex \"[1:v]scale=" + ww.ToString() + "x" + hh.ToString() + "[img];";
				st += "[0:v][img]overlay=x=" + ss.ToString() + ":y=" + cc.ToString() + "\"";
				st += " -c:v libx264 -profile:v baseline -level 3.0 -pix_fmt yuv420p \"" + file2 + "\"";
				LaunchHiddenProcess(st);
				try {
					File.Delete(id);
				}
				catch { }
			}
			else {
				// The script is written to a text file and burned in with the ass filter, after a
				// 500 ms pause.
				AppendRowMarkup(row, x, y, time1, image, ref file, 1);

				file = file.Replace(",&,", ",&H0&,");
				time = DateTime.Now;
				string id1 = time.ToString("yyyyMMddHHmmss") + ".txt";
				WriteTextFile(file, id1);
				Thread.Sleep(500);
				LaunchHiddenProcess(" -y -i \"" + file1 + "\" -vf \"ass=" + id1 + "\" -c:v libx264 -profile:v baseline -level 3.0 -pix_fmt yuv420p \"" + file2 + "\"");
				try {
					File.Delete(id1);
				}
				catch { }
			}
			// The player only switches when the render produced an output file.
			if (File.Exists(file2)) {
				mediaPlayer.URL = file2;
			}
			try {
				File.Delete(file1);
			}
			catch { }
			actionButton.Enabled = true;
			ReleaseMemory();
		}
		private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) {
				return;
			}
            if (dataGrid.Columns[e.ColumnIndex].Name == "开始时间" || dataGrid.Columns[e.ColumnIndex].Name == "结束时间") {
                string time = mediaPlayer.Ctlcontrols.currentPositionString;
				// Positions in 'mm:ss' form get an hour prefix, so '01:23' becomes '00:01:23.000'.
				time = time.Length == 5 ? "00:" + time + ".000" : time + ".000";
				dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = time;
			}
			else if (dataGrid.Columns[e.ColumnIndex].Name == "原文") {
				// ColorEditEnabled is 0 while the modal editor is open; selecting ms afterwards
				// moves the selection off the clicked cell.
				ColorEditEnabled = 0;
				AssEditor t = new AssEditor();
				t.GridRow = dataGrid.Rows[e.RowIndex];
                t.ShowDialog();
				dataGrid.Rows[e.RowIndex].Cells["ms"].Selected = true;
				dataGrid.Refresh();
				ColorEditEnabled = 1;
			}
			else if (dataGrid.Columns[e.ColumnIndex].Name == "底色" || dataGrid.Columns[e.ColumnIndex].Name == "边框" || dataGrid.Columns[e.ColumnIndex].Name == "荧光") {
                ColorDialog c = new ColorDialog();
				if (c.ShowDialog() == DialogResult.OK) {
					dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = c.Color;
					dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = c.Color;
					// A black pick gets white text, and text matching the background flips between
					// black and white.
					if (dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor == Color.Black) {
						dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.White;
					}
					if (dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor == dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor) {
						if (dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor == Color.White) {
							dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.Black;
						}
						else {
							dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = Color.White;
						}
					}
					dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor;
				}
			}
		}
	}
}
