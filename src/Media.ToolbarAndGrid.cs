/*
 * Handles the media form's toolbar, menu and subtitle-grid events. New grid rows get default
 * timing and styling. A click in the start-time column checks the row against videoWidth and
 * videoDuration before exporting it. GetVideoSize runs an external probe at ffmpegPath and returns
 * [width, height, seconds]. The grid's row values and cell styles are the shared state that the
 * add, click and export steps read and write.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AxWMPLib;

namespace Talranor.UI
{
	public partial class Media : Form
	{
		private void ToggleLibraryButton_Click(object a, EventArgs b)
		{
			// The button's own caption records the active layout. Caption 6012 means the group is
			// stretched from the player's corner to the bottom of the client area and raised, and
			// the caption becomes 6018. Any other caption moves the group back over gridPanel at
			// its size and restores 6012.
			if (this.previousButton.Text == ResourceStrings.StringLookup.Get(6012))
			{
				this.transportGroup.Location = this.mediaPlayer.Location;
				this.transportGroup.Height = this.ClientSize.Height - this.transportGroup.Top;
				this.transportGroup.BringToFront();
				this.previousButton.Text = ResourceStrings.StringLookup.Get(6018);
				return;
			}
			this.transportGroup.Location = this.gridPanel.Location;
			this.transportGroup.Size = this.gridPanel.Size;
			this.previousButton.Text = ResourceStrings.StringLookup.Get(6012);
		}

		/// <summary>
		/// Runs the probe with -i and no output target, so it prints the stream description to
		/// stderr and exits. Stderr lines go to bootstrap.OnOutputReceived, and bootstrap.output is
		/// searched afterwards. Any failure to start or wait is swallowed, and each value not found
		/// stays 0.
		/// </summary>
		public double[] GetVideoSize(string videoPath)
		{
			Media.Bootstrap bootstrap = new Media.Bootstrap();
			double[] array = new double[]
			{
				0.0,
				0.0,
				0.0
			};
			int num = 0;
			int num2 = 0;
			bootstrap.output = "";
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = this.ffmpegPath;
				// Double quotes are stripped so the path cannot end the quoted argument early; a
				// null path becomes an empty argument.
				process.StartInfo.Arguments = "-i \"" + (videoPath ?? "").Replace("\"", "") + "\" -hide_banner";
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.RedirectStandardOutput = true;
				process.StartInfo.RedirectStandardError = true;
				process.StartInfo.CreateNoWindow = true;
				process.ErrorDataReceived += new DataReceivedEventHandler(bootstrap.OnOutputReceived);
				process.Start();
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				// With no timeout, the calling thread blocks until the probe exits.
				process.WaitForExit();
				process.Close();
			}
			catch
			{
			}
			// Takes the first WIDTHxHEIGHT after a Video stream header, each side two to four
			// digits with a space before the width; e.g. "Stream #0:0: Video: h264, yuv420p,
			// 1920x1080" gives 1920 and 1080.
			Regex regex = new Regex("Stream(?:.*?)Video:(?:[\r\n]+|.)*? ([0-9]{2,4})x([0-9]{2,4})", RegexOptions.Compiled);
			Match match = regex.Match(bootstrap.output);
			if (match.Success)
			{
				num = int.Parse(match.Groups[1].Value);
				num2 = int.Parse(match.Groups[2].Value);
			}
			array[0] = (double)num;
			array[1] = (double)num2;
			// A match at position 0 is skipped, as is no match. The 11 characters after "Duration:
			// " are parsed as hh:mm:ss.ff, so "00:01:30.50" gives 90.5. Text that does not parse
			// leaves 0.
			if (bootstrap.output.IndexOf("Duration") > 0)
			{
				try
				{
					string text = bootstrap.output.Substring(bootstrap.output.IndexOf("Duration") + "Duration: ".Length, 11);
					array[2] = TimeSpan.Parse(text).TotalSeconds;
				}
				catch
				{
				}
			}
			return array;
		}

		private void RegisterMenuItem_Click(object a, EventArgs b)
		{
			new RegCode().ShowDialog();
		}

		private void DataGrid_CellValueChanged(object a, DataGridViewCellEventArgs b)
		{
			if (b.ColumnIndex < 0)
			{
				return;
			}
		}

		/// <summary>
		/// Starts the translation without awaiting it, so this handler returns once the async
		/// method first yields.
		/// </summary>
		private void TranslateRows(object a, EventArgs b)
		{
			this.TransAlltoEng_ClickAsync(a, b);
		}

		private void ResetView()
		{
		}

		private void DataGrid_CellContentClick(object a, DataGridViewCellEventArgs b)
		{
			// Header clicks report -1 indices and are ignored.
			if (b.RowIndex < 0 || b.ColumnIndex < 0)
			{
				return;
			}
			// Column checks use the clicked grid, while the start-time branch and the font seed
			// read their values from dataGrid.
			this.activeGrid = (DataGridView)a;
			if (this.activeGrid.Columns[b.ColumnIndex].Name.ToLower() == "开始时间")
			{
				// Four checks come before the export: a loaded video (non-zero width), a non-empty
				// start, a start before videoDuration and a non-empty end. An empty start returns
				// silently; the other failures show a message.
				if (this.videoWidth == 0)
				{
					MessageBox.Show("请先打开视频文件", "提示");
					return;
				}
				if (this.dataGrid.Rows[b.RowIndex].Cells["开始时间"].Value.ToString() == "")
				{
					return;
				}
				// The start goes through DateTime and back to HH:mm:ss, dropping any date and
				// fraction, so "00:01:30" becomes 90 seconds.
				if (TimeSpan.Parse(Convert.ToDateTime(this.dataGrid.Rows[b.RowIndex].Cells["开始时间"].Value).ToString("HH:mm:ss")).TotalSeconds >= (double)this.videoDuration)
				{
					MessageBox.Show("时间超过视频长度", "提示");
					return;
				}
				if (this.dataGrid.Rows[b.RowIndex].Cells["结束时间"].Value.ToString() == "")
				{
					MessageBox.Show("请添加该字幕终止时间", "提示");
					return;
				}
				// DoEvents lets the busy label paint and the stop take effect before ExportRow
				// holds the UI thread.
				this.busyLabel.Visible = true;
				Application.DoEvents();
				this.mediaPlayer.Ctlcontrols.stop();
				Application.DoEvents();
				this.ExportRow(this.dataGrid.Rows[b.RowIndex]);
				this.busyLabel.Visible = false;
				GC.Collect();
				return;
			}
			else if (b.ColumnIndex == this.activeGrid.Columns["font"].Index)
			{
				FontDialog fontDialog = new FontDialog();
				// The dialog is seeded from the font cell's style, but the chosen font goes to the
				// 原文 cell of the same row.
				fontDialog.Font = this.dataGrid.Rows[b.RowIndex].Cells["font"].Style.Font;
				if (fontDialog.ShowDialog() == DialogResult.OK)
				{
					this.activeGrid.Rows[b.RowIndex].Cells["原文"].Style.Font = fontDialog.Font;
				}
			}
			// Both normal and selection colours are set so the text looks the same when the row is
			// selected.
			if (b.ColumnIndex == this.activeGrid.Columns["前景色"].Index)
			{
				ColorDialog colorDialog = new ColorDialog();
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					this.activeGrid.Rows[b.RowIndex].Cells["原文"].Style.ForeColor = colorDialog.Color;
					this.activeGrid.Rows[b.RowIndex].Cells["原文"].Style.SelectionForeColor = colorDialog.Color;
				}
			}
			if (b.ColumnIndex == this.activeGrid.Columns["背景色"].Index)
			{
				ColorDialog colorDialog2 = new ColorDialog();
				if (colorDialog2.ShowDialog() == DialogResult.OK)
				{
					this.activeGrid.Rows[b.RowIndex].Cells["原文"].Style.BackColor = colorDialog2.Color;
					this.activeGrid.Rows[b.RowIndex].Cells["原文"].Style.SelectionBackColor = colorDialog2.Color;
				}
			}
		}

		private void ToolbarColorButton_Click(object a, EventArgs b)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				this.toolbarComboBox.ForeColor = colorDialog.Color;
			}
		}

		private void PlayExternalButton_Click(object a, EventArgs b)
		{
			this.PlayWithExternalPlayer(this.currentPath);
		}

		private void DataGrid_RowsAdded(object a, DataGridViewRowsAddedEventArgs b)
		{
			// An empty ms cell marks a row not yet set up; only such rows get defaults, but the
			// combo cells below are rebound for every added row.
			if (this.dataGrid.Rows[b.RowIndex].Cells["ms"].Value.ToString() == "")
			{
				this.dataGrid.Rows[b.RowIndex].Cells["ms"].Value = "字幕";
				// A zero end time becomes the video length when it is known, with the seconds
				// truncated, so 95.4 s gives "00:01:35". When the length is unknown, it becomes
				// five minutes.
				if (this.dataGrid.Rows[b.RowIndex].Cells["结束时间"].Value.ToString() == "00:00:00" && this.videoDuration > 0.0)
				{
					this.dataGrid.Rows[b.RowIndex].Cells["结束时间"].Value = TimeSpan.FromSeconds(this.videoDuration).ToString("hh\\:mm\\:ss");
				}
				else if (this.dataGrid.Rows[b.RowIndex].Cells["结束时间"].Value.ToString() == "00:00:00")
				{
					this.dataGrid.Rows[b.RowIndex].Cells["结束时间"].Value = "00:05:00";
				}
				this.dataGrid.Rows[b.RowIndex].Cells["原文"].Style.Font = new Font("微软雅黑", 14f);
				this.dataGrid.Rows[b.RowIndex].Cells["原文"].Style.ForeColor = Color.White;
				this.dataGrid.Rows[b.RowIndex].Cells["原文"].Style.SelectionForeColor = Color.White;
				this.dataGrid.Rows[b.RowIndex].Cells["原文"].Style.BackColor = Color.Black;
				this.dataGrid.Rows[b.RowIndex].Cells["原文"].Style.SelectionBackColor = Color.Black;
				this.dataGrid.Rows[b.RowIndex].Cells["pos"].Style.SelectionBackColor = Color.White;
				this.dataGrid.Rows[b.RowIndex].Cells["x"].Style.ForeColor = Color.Black;
				this.dataGrid.Rows[b.RowIndex].Cells["y"].Style.ForeColor = Color.Black;
				this.dataGrid.Rows[b.RowIndex].Cells["ms"].Style.ForeColor = Color.Black;
				this.dataGrid.Rows[b.RowIndex].Cells["x"].Style.BackColor = Color.White;
				this.dataGrid.Rows[b.RowIndex].Cells["y"].Style.BackColor = Color.White;
				this.dataGrid.Rows[b.RowIndex].Cells["pos"].Style.BackColor = Color.White;
				this.dataGrid.Rows[b.RowIndex].Cells["speed"].Style.BackColor = Color.White;
				this.dataGrid.Rows[b.RowIndex].Cells["speed"].Value = "1";
				this.dataGrid.Rows[b.RowIndex].Cells["x"].Value = "0";
				this.dataGrid.Rows[b.RowIndex].Cells["y"].Value = "0";
				this.dataGrid.Rows[b.RowIndex].Cells["pos"].Value = "0";
				this.dataGrid.Rows[b.RowIndex].Cells["external"].Value = "";
			}
			// Start cells take their list from deviceTable and end cells from presetTable.
			this.dataStore.SetComboBoxCell(this.dataGrid, "开始时间", b.RowIndex, "开始时间", "开始时间", this.deviceTable);
			this.dataStore.SetComboBoxCell(this.dataGrid, "结束时间", b.RowIndex, "结束时间", "结束时间", this.presetTable);
		}

		private void SourceComboBox_SelectedIndexChanged(object a, EventArgs b)
		{
			// Index 1 shows the en column; any other index, including -1 when nothing is selected,
			// hides it.
			if (this.sourceComboBox.SelectedIndex == 1)
			{
				this.dataGrid.Columns["en"].Visible = true;
				return;
			}
			this.dataGrid.Columns["en"].Visible = false;
		}

		private void PayLabel_MouseDown(object a, MouseEventArgs b)
		{
			// Only the right button opens the WxPayment dialog.
			if (b.Button == MouseButtons.Right)
			{
				new WxPayment().ShowDialog();
			}
		}

		private void EnableControlsButton_Click(object a, EventArgs b)
		{
			this.SetControlsEnabled(true);
		}

		private void DataGrid_MouseUp(object a, MouseEventArgs b)
		{
			DataGridView dataGridView = (DataGridView)a;
			if (b.Button == MouseButtons.Right)
			{
				// The menu opens at the cursor, placed by its screen coordinates.
				this.contextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
			}
		}

		private void ToolStripItem_Click(object a, EventArgs b)
		{
		}

		private void MenuItem_Click(object a, EventArgs b)
		{
		}
	}
}
