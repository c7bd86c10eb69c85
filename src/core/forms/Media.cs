/*
 * Runs the media jobs behind the form's process button. It gates on TestPay and the chosen input,
 * then picks one job from the selected index of MediaTypeBox and, for several jobs, from a second
 * combo box. Most jobs build a command line from StringLookup fragments, the input in currentPath
 * and an output path, and pass it to LaunchHiddenProcess. Others write files directly through
 * OpenCV, speech synthesis, MattingRunner or generated PNG frame sequences. Output names are
 * timestamps stored in albumBox inside the folder named by titleBox. Controls are disabled while a
 * job runs and re-enabled when it ends or stops early.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Speech.Synthesis;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BackgroundMatting;
using Fireworks;
using Talranor.BLL;
using OpenCvSharp;
using StringLookup = ResourceStrings.StringLookup;

namespace Talranor.UI
{
	public partial class Media : Form
	{
		/// <summary>
		/// Indexes 20 and 18 are handled first because they read no input file. The other jobs need
		/// currentPath (except index 2) and must pass the extension checks. After that, every
		/// section tests SelectedIndex on its own, so only the matching section runs. All sections
		/// except index 0 then reach the common cleanup at the end of the else block.
		/// </summary>
		private void toolBarButtonDeleteSub_Click(object sender, System.EventArgs e)
		{
			// Playback is stopped and the player's URL cleared before any job starts, so the
			// preview is not playing while new output is produced.
			mediaPlayer.Ctlcontrols.stop();
			mediaPlayer.URL = null;
			// Nothing below runs unless TestPay returns true. This return comes before any control
			// is disabled, so nothing needs restoring.
			if (!TestPay())
			{
				return;
			}
			apiClient.SetMaxCost(decimal.Zero);
			// titleBox holds the output folder. Every output path below is that folder, the
			// directory separator and the name in albumBox, so the folder is created first when
			// missing. CreateDirectory also creates any missing parent folders.
			if (!Directory.Exists(titleBox.Text.Trim()))
			{
				Directory.CreateDirectory(titleBox.Text.Trim());
			}
			// Index 20 turns the text in outputPathBox into a wave file. It runs before the
			// input-file check because it reads no input file.
			if (MediaTypeBox.SelectedIndex == 20)
			{
				ProcessButton.Enabled = false;
				// The name is the current time as fourteen digits (yyyyMMddHHmmss) plus a
				// looked-up suffix. Two runs within the same second therefore produce the same
				// name.
				albumBox.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + StringLookup.Get(1996421492 ^ 1996420454);
				string text = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
				using (SpeechSynthesizer speechSynthesizer = new SpeechSynthesizer())
				{
					// SpeechSynthesizer accepts Volume from 0 to 100 and Rate from -10 to 10 and
					// throws ArgumentOutOfRangeException outside those ranges. bitrateUpDown and
					// channelUpDown must stay within them.
					speechSynthesizer.Volume = (int)bitrateUpDown.Value;
					speechSynthesizer.Rate = (int)channelUpDown.Value;
					speechSynthesizer.SelectVoiceByHints(VoiceGender.Male, VoiceAge.Child);
					// The synthesized audio goes to the file at text instead of the speakers. The
					// using block disposes the synthesizer when speaking is done, which closes
					// that file.
					speechSynthesizer.SetOutputToWaveFile(text);
					PromptBuilder promptBuilder = new PromptBuilder();
					promptBuilder.StartVoice(VoiceGender.Male, VoiceAge.Child, 2);
					promptBuilder.AppendText(outputPathBox.Text.Trim());
					promptBuilder.EndVoice();
					// Speak returns only after the whole prompt has been rendered. The button is
					// therefore re-enabled and Done shown only after the file is written.
					speechSynthesizer.Speak(promptBuilder);
					speechSynthesizer.Pause();
					speechSynthesizer.Resume();
				}
				ProcessButton.Enabled = true;
				MessageBox.Show("Done", "Talranor");
				return;
			}
			// Index 18 toggles recording, and the button caption decides the direction. The
			// caption must contain Stop exactly while a recording is running, and nothing else may
			// put that word in it.
			if (MediaTypeBox.SelectedIndex == 18)
			{
				if (ProcessButton.Text.IndexOf("Stop") < 0)
				{
					// While recording, the type box and the other controls are locked so the job
					// cannot change. The process button alone is re-enabled so this same handler
					// can stop the recording.
					MediaTypeBox.Enabled = false;
					SetControlsEnabled(false);
					albumBox.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + StringLookup.Get(~-1118067699 ^ 1118066656);
					ProcessButton.Text = "Stop";
					// The recording goes to a timestamped file with a looked-up extension in the
					// output folder.
					StartRecordAudio(titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim());
					ProcessButton.Enabled = true;
				}
				else
				{
					// Stopping restores the caption first, then ends the recording and unlocks the
					// controls. ReleaseMemory runs on both the start and the stop path.
					ProcessButton.Text = "Record";
					StopRecordAudio();
					MediaTypeBox.Enabled = true;
					SetControlsEnabled(true);
				}
				ReleaseMemory();
				return;
			}
			// Every remaining index except 2 needs an input file in currentPath. Index 2 works
			// from the rows of ImageTable instead.
			if (currentPath == "" && MediaTypeBox.SelectedIndex != 2)
			{
				if (MediaTypeBox.SelectedIndex >= 20 && MediaTypeBox.SelectedIndex <= 25)
				{
					MessageBox.Show("You need add Fg.file", "Talranor");
				}
				else
				{
					MessageBox.Show("You need add file", "Talranor");
				}
				return;
			}
			// Indexes 3, 6, 7 and 11 require every row of fileTable to have one of six looked-up
			// extensions, compared in lower case. The first row that matches none stops the job.
			// An empty table passes.
			if (MediaTypeBox.SelectedIndex == 3 || MediaTypeBox.SelectedIndex == 6 || MediaTypeBox.SelectedIndex == 7 || MediaTypeBox.SelectedIndex == 11)
			{
				foreach (DataRow row in fileTable.Rows)
				{
					if (Path.GetExtension(row[2].ToString()).ToLower() != StringLookup.Get(-398642867 ^ -640457948 ^ 837704033) && Path.GetExtension(row[2].ToString()).ToLower() != StringLookup.Get(~-202139236 ^ 202140831) && Path.GetExtension(row[2].ToString()).ToLower() != StringLookup.Get(-765056961 ^ -765061869) && Path.GetExtension(row[2].ToString()).ToLower() != StringLookup.Get(939033476 ^ -2136864263 ^ -1218805411) && Path.GetExtension(row[2].ToString()).ToLower() != StringLookup.Get(-389299027 ^ -389296199) && Path.GetExtension(row[2].ToString()).ToLower() != StringLookup.Get(unchecked(773894509 - -1514353041) ^ -2006717364))
					{
						MessageBox.Show("Wrong MediaFile", "Talranor");
						return;
					}
				}
			}
			// Indexes 15 and 5 apply the same all-rows test against a second set of six looked-up
			// extensions and report a wrong image.
			if (MediaTypeBox.SelectedIndex == 15 || MediaTypeBox.SelectedIndex == 5)
			{
				foreach (DataRow row2 in fileTable.Rows)
				{
					if (Path.GetExtension(row2[2].ToString()).ToLower() != StringLookup.Get(139422547 + 1951919930 ^ 2091345859) && Path.GetExtension(row2[2].ToString()).ToLower() != StringLookup.Get(-116705510 >> 3 ^ -14587151) && Path.GetExtension(row2[2].ToString()).ToLower() != StringLookup.Get(2013967417 ^ 2013956451) && Path.GetExtension(row2[2].ToString()).ToLower() != StringLookup.Get(-2126386106 ^ -2126388516) && Path.GetExtension(row2[2].ToString()).ToLower() != StringLookup.Get(-970840571 + 265416676 ^ -705422513) && Path.GetExtension(row2[2].ToString()).ToLower() != StringLookup.Get(-1589125145 << 4 ^ 343786262))
					{
						MessageBox.Show("Wrong Image", "Talranor");
						return;
					}
				}
			}
			// From here on, controls stay disabled until a section finishes. Each early return
			// below re-enables them before leaving.
			SetControlsEnabled(false);
			// backingTables is a field, so the three tables gathered here stay reachable from the
			// form after the handler returns.
			backingTables = new DataTable[3]
			{
				ImageTable,
				fileTable,
				dataTable
			};
			// In every row of the three tables, the 开始时间 and 结束时间 values keep their time of day,
			// down to milliseconds, but take today's date. For example, 08:15:30.250 on any day
			// becomes 08:15:30.250 today. A value that fails to convert jumps to the empty catch
			// and skips the rest of that row, so a start already rewritten stays rewritten.
			for (int i = 0; i < backingTables.Length; i++)
			{
				foreach (DataRow row3 in backingTables[i].Rows)
				{
					try
					{
						row3["开始时间"] = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToDateTime(row3["开始时间"]).Hour, Convert.ToDateTime(row3["开始时间"]).Minute, Convert.ToDateTime(row3["开始时间"]).Second, Convert.ToDateTime(row3["开始时间"]).Millisecond);
						row3["结束时间"] = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToDateTime(row3["结束时间"]).Hour, Convert.ToDateTime(row3["结束时间"]).Minute, Convert.ToDateTime(row3["结束时间"]).Second, Convert.ToDateTime(row3["结束时间"]).Millisecond);
					}
					catch
					{
					}
				}
			}
			// The busy label is raised, and DoEvents lets the form repaint it before the long,
			// blocking work on the UI thread begins.
			busyLabel.BringToFront();
			busyLabel.Visible = true;
			Application.DoEvents();
			// text4 holds videoDuration as text for the commands that need the length of the
			// input.
			string text4 = videoDuration.ToString();
			// Default output is a fourteen-digit timestamp with the input file's extension, in the
			// output folder. Sections that need another format overwrite albumBox and text5. text6
			// collects the command line of the chosen job.
			albumBox.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + Path.GetExtension(currentPath);
			string text5 = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
			string text6 = "";
			// Index 0 is its own branch. The shared cleanup at the end of the else block is not
			// run for it; it re-enables the controls itself.
			if (MediaTypeBox.SelectedIndex == 0)
			{
				if (mainTabs.SelectedIndex == 1)
				{
					// On the second tab, a vertical gradient from calibrateButton's to
					// applyButton's fore colour is drawn into a bitmap offsetUpDown wide and
					// scaleUpDown high. The bitmap is saved as a PNG and passed with
					// thresholdUpDown to a command. currentPath then points to a looked-up file.
					Bitmap bitmap = new Bitmap((int)offsetUpDown.Value, (int)scaleUpDown.Value);
					Graphics graphics = Graphics.FromImage(bitmap);
					LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, (int)offsetUpDown.Value, (int)scaleUpDown.Value), calibrateButton.ForeColor, applyButton.ForeColor, LinearGradientMode.Vertical);
					graphics.FillRectangle(brush, 0, 0, (int)offsetUpDown.Value, (int)scaleUpDown.Value);
					// The PNG is named with the time as HHmmss under the startup folder, so the
					// name only has to be unique within one second. It is deleted right after the
					// command, and a failed delete is ignored.
					string text7 = Application.StartupPath + Path.DirectorySeparatorChar + DateTime.Now.ToString("HHmmss") + ".png";
					bitmap.Save(text7, ImageFormat.Png);
					graphics.Dispose();
					LaunchHiddenProcess(StringLookup.Get(-897071285 << 2 ^ 706683046) + thresholdUpDown.Value + StringLookup.Get(-558377065 ^ -558372337) + text7 + StringLookup.Get(2013967417 ^ 2013956509));
					currentPath = StringLookup.Get(-415644140 ^ -415631332);
					try
					{
						File.Delete(text7);
					}
					catch
					{
					}
					// If filePathTextBox has a path, a second command combines that file with the
					// duration in text4, and currentPath moves to another looked-up file.
					// pathTextBox shows whichever path was set last.
					if (filePathTextBox.Text != "")
					{
						LaunchHiddenProcess(StringLookup.Get(1996421492 ^ 1996408680) + filePathTextBox.Text.Trim() + StringLookup.Get(-850085727 ^ -850098487) + text4 + StringLookup.Get(unchecked(1892787074 + -815267202) ^ 1077516406));
						currentPath = StringLookup.Get(-1256194691 ^ -1256209431);
					}
					pathTextBox.Text = currentPath;
				}
				// ExportRowsToReport gets text5 by reference, so it can replace the output path as
				// well as read it.
				ExportRowsToReport(currentPath, ref text5);
				busyLabel.Visible = true;
				SetControlsEnabled(true);
			}
			else
			{
				// Index 1 writes the images in ThumbnailList, in display order, into an XVID
				// video. The frame rate comes from sampleRateUpDown. An empty list ends the job at
				// once.
				if (MediaTypeBox.SelectedIndex == 1)
				{
					if (ThumbnailList.Items.Count == 0)
					{
						SetControlsEnabled(true);
						return;
					}
					double num = (double)sampleRateUpDown.Value;
					Mat mat = new Mat();
					// The first item's image fixes the frame size for the whole video, because
					// every later frame is resized to it.
					mat = Cv2.ImRead(ThumbnailList.Items[0].Tag.ToString(), ImreadModes.Color);
					OpenCvSharp.Size size2 = new OpenCvSharp.Size(mat.Width, mat.Height);
					// The video gets its own timestamped name with a looked-up extension in place
					// of the input file's extension.
					albumBox.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + StringLookup.Get(~-1105377592 ^ 1105376203);
					text5 = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
					string filenametest = "";
					// If the writer cannot be opened for this codec and path, the job stops with a
					// message and controls are restored.
					VideoWriter videoWriter = new VideoWriter(text5, FourCC.XVID, num, size2, isColor: true);
					if (!videoWriter.IsOpened())
					{
						MessageBox.Show("This video writer is not opened!\r\nFile is not recognized!", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					// The outer loop walks positions 0 to Count-1, and the inner loop finds the
					// item at that position, so frames follow each item's Index. Images that fail
					// to load give an empty Mat and are skipped rather than written as frames.
					for (int j = 0; j < ThumbnailList.Items.Count; j++)
					{
						foreach (ListViewItem item in ThumbnailList.Items)
						{
							if (item.Index == j)
							{
								filenametest = item.Tag.ToString();
								Mat mat2 = new Mat();
								mat2 = Cv2.ImRead(filenametest, ImreadModes.Color);
								if (!mat2.Empty())
								{
									Mat mat3 = new Mat();
									// Each frame is resized with linear interpolation to the first
									// image's size, because the writer was opened with that size.
									Cv2.Resize(mat2, mat3, size2, 0.0, 0.0, InterpolationFlags.Linear);
									videoWriter.Write(mat3);
									mat3.Release();
								}
								mat2.Release();
							}
						}
					}
					// Releasing the writer finishes the file. This section has no return, so
					// control goes on to the shared cleanup.
					videoWriter.Release();
				}
				// Index 2 builds a video from ImageTable rows. SelectRowsToTable filters the table
				// twice, and whether the second, narrower selection has rows decides between
				// processing rows one at a time and a single combined command.
				if (MediaTypeBox.SelectedIndex == 2)
				{
					if (ImageTable.Rows.Count == 0)
					{
						MessageBox.Show("No file(s).", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					text6 = StringLookup.Get(436705053 << 1 ^ 873407382) + currentPath;
					DataTable sourceDataTable = dataStore.SelectRowsToTable(ImageTable, StringLookup.Get(1439861937 ^ 1439871611), "");
					DataTable sourceDataTable2 = dataStore.SelectRowsToTable(sourceDataTable, StringLookup.Get(-251943439 ^ -251946193), StringLookup.Get(1596620413 ^ 1596604549));
					// text8 is the input of the next step. It starts as currentPath and, when more
					// than one row is selected, becomes the previous row's output, so each row
					// builds on the result before it.
					string text8 = currentPath;
					if (sourceDataTable2.Rows.Count > 0)
					{
						foreach (DataRow row4 in sourceDataTable2.Rows)
						{
							// Start and end become seconds since midnight. The frame count is the
							// span cut to whole seconds times 25: from 1.5 s to 4.2 s, the span
							// 2.7 becomes 2 and gives 50 frames.
							double num2 = TimeSpan.Parse(Convert.ToDateTime(row4["开始时间"]).ToString("HH:mm:ss.fff")).TotalSeconds;
							double num3 = TimeSpan.Parse(Convert.ToDateTime(row4["结束时间"]).ToString("HH:mm:ss.fff")).TotalSeconds;
							int num4 = (int)(num3 - num2) * 25;
							string text9 = row4[StringLookup.Get(-389299027 ^ -389286381)].ToString();
							// When the row's flag column is true, MattingRunner writes a processed
							// PNG named from the startup folder, the row index and the time. The
							// row uses that PNG only if the file was actually created; otherwise
							// it keeps the original image.
							if (Convert.ToBoolean(row4[StringLookup.Get(1996421492 ^ 1996409728)]))
							{
								string text10 = Application.StartupPath + StringLookup.Get(948348110 ^ 948345830) + row4.Table.Rows.IndexOf(row4) + DateTime.Now.ToString(StringLookup.Get(unchecked(-1170216127 + 888040294) ^ -282170977)) + ".png";
								new MattingRunner().ProcessImage(text9, text10);
								if (File.Exists(text10))
								{
									text9 = text10;
								}
							}
							// Start and end are passed as whole seconds, together with six integer
							// columns of the row, the frame count, a double column, the current
							// input text8 and the output text5.
							WriteScaledTimedSegments(text9, (decimal)(int)num2, (decimal)(int)num3, Convert.ToInt32(row4[StringLookup.Get(-143862685 ^ -143858007)]), Convert.ToInt32(row4[StringLookup.Get(547721137 ^ 547732841)]), Convert.ToInt32(row4[StringLookup.Get(948348110 ^ 948353118)]), Convert.ToInt32(row4[StringLookup.Get(-389299027 ^ -389294021)]), Convert.ToInt32(row4[StringLookup.Get(1485480013 << 1 ^ -1323994232)]), Convert.ToInt32(row4[StringLookup.Get(1428984116 << 4 ^ 1388912730)]), num4, Convert.ToDouble(row4[StringLookup.Get(1381588040 ^ 1381592952)]), text8, text5);
							// With several rows, the file just written becomes the next input and
							// a fresh timestamped output path is made. The final result is the
							// last text5.
							if (sourceDataTable2.Rows.Count > 1)
							{
								text8 = text5;
								albumBox.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + Path.GetExtension(currentPath);
								text5 = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
							}
						}
					}
					else
					{
						// Otherwise one command covers all rows. Column 4 of each row holds its
						// image, which goes through the same optional matting as above before
						// being added as an input fragment.
						foreach (DataRow row5 in sourceDataTable.Rows)
						{
							string str = row5[4].ToString();
							if (Convert.ToBoolean(row5[StringLookup.Get(~-591761676 ^ 591766527)]))
							{
								string value = Application.StartupPath + StringLookup.Get(1958951015 ^ 584654481 ^ 1444551134) + row5.Table.Rows.IndexOf(row5) + DateTime.Now.ToString(StringLookup.Get(842144418 ^ 842147226)) + ".png";
								new MattingRunner().ProcessImage(str, value);
								if (File.Exists(value))
								{
									str = value;
								}
							}
							text6 = text6 + StringLookup.Get(-2126386106 ^ -2126392558) + str + StringLookup.Get(-1941087447 ^ -1941090195);
						}
						text6 += StringLookup.Get(436705053 << 1 ^ 873402712);
						int num5 = 1;
						// Each row then adds a fragment numbered by its position plus one, with
						// two of its column values and a label built from its zero-based position.
						foreach (DataRow row6 in sourceDataTable.Rows)
						{
							num5 = row6.Table.Rows.IndexOf(row6);
							text6 = text6 + StringLookup.Get(unchecked(-(-894236914)) ^ 894234282) + (num5 + 1) + StringLookup.Get(unchecked(-(-1399543877)) ^ 1399547855) + row6[StringLookup.Get(-1208871852 >> 6 ^ -18876431)].ToString() + StringLookup.Get(-1350060118 ^ -1350063302) + row6[StringLookup.Get(1975706706 ^ 1975704572)].ToString() + StringLookup.Get(1225226297 ^ 1225213831) + num5 + StringLookup.Get(1376627474 >> 4 ^ 86041977);
						}
						num5 = 0;
						// text11 starts as a fixed fragment and, after each row, becomes that
						// row's label, so row n is joined to what row n-1 produced. Times enter as
						// seconds since midnight. The joining fragment is appended only while more
						// rows follow.
						string text11 = StringLookup.Get(1511974463 >> 1 ^ 755977423);
						foreach (DataRow row7 in sourceDataTable.Rows)
						{
							string text12 = TimeSpan.Parse(Convert.ToDateTime(row7["开始时间"]).ToString("HH:mm:ss.fff")).TotalSeconds.ToString();
							string text13 = TimeSpan.Parse(Convert.ToDateTime(row7["结束时间"]).ToString("HH:mm:ss.fff")).TotalSeconds.ToString();
							num5 = row7.Table.Rows.IndexOf(row7);
							text6 = text6 + text11 + StringLookup.Get(-1256194691 ^ -1256209725) + num5 + StringLookup.Get(1493286819 ^ 1493270653) + row7[StringLookup.Get(1659815195 ^ 1659820427)].ToString() + StringLookup.Get(1982243965 << 5 ^ -992699906) + row7[StringLookup.Get(-461661875 ^ -461666853)].ToString() + StringLookup.Get(~-202139236 ^ 202135959) + text12 + StringLookup.Get(~-202139236 ^ 202132949) + text13 + StringLookup.Get(1975706706 ^ 1975690354);
							text11 = StringLookup.Get(-660824440 ^ -660808032) + num5 + StringLookup.Get(1982243965 << 5 ^ -992699964);
							if (row7.Table.Rows.IndexOf(row7) < sourceDataTable.Rows.Count - 1)
							{
								text6 = text6 + text11 + StringLookup.Get(~1485116132 ^ -1485132497);
							}
						}
						// The output path ends the command, which is launched once for all rows.
						text6 = text6 + StringLookup.Get(1376627474 >> 4 ^ 86022795) + text5;
						LaunchHiddenProcess(text6);
					}
				}
				// Index 3 combines currentPath with the files of the selected fileTable rows in
				// one command. The exception is a row whose flag sends the job to MixFade instead.
				if (MediaTypeBox.SelectedIndex == 3)
				{
					if (fileTable.Rows.Count == 0)
					{
						MessageBox.Show("No Files", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					// num6 starts at 1. A looked-up temporary file is deleted, recreated from
					// currentPath by a command, and compared in size with the input. If both are
					// non-empty and differ by at most 0.5% (1,000,000 and 996,000 bytes differ by
					// 0.4%), num6 becomes 0 and the extra fragment near the end of the command is
					// left out.
					int num6 = 1;
					string text14 = StringLookup.Get(-1941031427 << 2 ^ 825792426);
					try
					{
						File.Delete(text14);
					}
					catch
					{
					}
					LaunchHiddenProcess(StringLookup.Get(unchecked(-1170216127 + 888040294) ^ -282174709) + currentPath + StringLookup.Get(369356511 >> 5 ^ 11558662) + text14);
					FileInfo fileInfo = new FileInfo(currentPath);
					FileInfo fileInfo2 = new FileInfo(text14);
					if (fileInfo.Length > 0 && fileInfo2.Length > 0 && Math.Abs((double)(fileInfo.Length - fileInfo2.Length) / (double)fileInfo.Length) <= 0.005)
					{
						num6 = 0;
					}
					// The temporary file is deleted again; it is used only for the size test.
					try
					{
						File.Delete(text14);
					}
					catch
					{
					}
					DataTable selectedRows = dataStore.SelectRowsToTable(fileTable, StringLookup.Get(unchecked(139422547 + 1951919930) ^ 2091344967), "");
					// The command starts with currentPath, adds each selected row's file from
					// column 2 as another input, then adds a fixed fragment.
					text6 = StringLookup.Get(1563438798 ^ 1563435874) + currentPath;
					foreach (DataRow row8 in selectedRows.Rows)
					{
						text6 = text6 + StringLookup.Get(-371641701 ^ -371651121) + row8[2].ToString() + StringLookup.Get(-660824440 ^ -660826676);
					}
					text6 += StringLookup.Get(-558377065 ^ -558372619);
					int num7 = 0;
					// The first selected row whose flag column is true ends the section through
					// MixFade instead of the combined command. If two of its date columns are 20
					// seconds or more apart, the user is asked to confirm first, and Cancel stops
					// the job.
					foreach (DataRow row9 in selectedRows.Rows)
					{
						num7 = row9.Table.Rows.IndexOf(row9);
						if (Convert.ToBoolean(row9[StringLookup.Get(1225226297 ^ 1225214669)]))
						{
							if ((Convert.ToDateTime(row9[StringLookup.Get(1547394971 + 319222046 ^ 1866618371)]) - Convert.ToDateTime(row9[StringLookup.Get(unchecked(1340068760 - -2143500759) ^ -811398205)])).TotalSeconds >= 20.0 && MessageBox.Show("Are you sure to fade out so long?", StringLookup.Get(1144559951 ^ 1144559521), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
							{
								SetControlsEnabled(true);
								return;
							}
							MixFade(row9, text5);
							SetControlsEnabled(true);
							return;
						}
						// Rows without the flag add a fragment numbered by position plus one, with
						// two column values, the start time in seconds and a label from the
						// zero-based position.
						text6 = text6 + StringLookup.Get(1376627474 >> 4 ^ 86035689) + (num7 + 1) + StringLookup.Get(unchecked(537208697 + 1051527463) ^ 1588727594) + row9[StringLookup.Get(unchecked(2070619872 + 1216930986) ^ -1007404736)].ToString() + StringLookup.Get(811053438 ^ 811050784) + row9[StringLookup.Get(-2020528797 ^ -2020532293)].ToString() + StringLookup.Get(-461661875 ^ -461645423) + TimeSpan.Parse(Convert.ToDateTime(row9["开始时间"]).ToString(StringLookup.Get(547721137 ^ 547737417))).TotalSeconds + StringLookup.Get(826729175 ^ 826713051) + num7 + StringLookup.Get(1833002233 ^ 1832999729);
					}
					// text15 carries the label made by the previous row, starting as a fixed
					// fragment. Each row consumes it, replaces it with its own label and appends
					// that label. A separator follows every row except the last.
					string text15 = StringLookup.Get(369356511 >> 5 ^ 11542694);
					foreach (DataRow row10 in selectedRows.Rows)
					{
						string text16 = TimeSpan.Parse(Convert.ToDateTime(row10["开始时间"]).ToString(StringLookup.Get(-538573206 ^ -538556782))).TotalSeconds.ToString();
						string text17 = TimeSpan.Parse(Convert.ToDateTime(row10["结束时间"]).ToString(StringLookup.Get(2073619321 ^ 2073602945))).TotalSeconds.ToString();
						num7 = row10.Table.Rows.IndexOf(row10);
						text6 = text6 + text15 + StringLookup.Get(939033476 ^ -2136864263 ^ -1218786457) + num7 + StringLookup.Get(1439861937 ^ 1439871855) + row10[StringLookup.Get(1718612772 ^ 1718611892)].ToString() + StringLookup.Get(-1687297609 ^ -1687291927) + row10[StringLookup.Get(unchecked(2070619872 + 1216930986) ^ -1007413476)].ToString() + StringLookup.Get(1718612772 ^ 1718596102) + text16 + StringLookup.Get(~1727085830 ^ -1727076017) + text17 + StringLookup.Get(135369021 ^ 135385373);
						text15 = StringLookup.Get(2013967417 ^ 2013983761) + num7 + StringLookup.Get(-897071285 << 2 ^ 706677576);
						text6 += text15;
						if (num7 < selectedRows.Rows.Count - 1)
						{
							text6 += StringLookup.Get(unchecked(2070619872 + 1216930986) ^ -1007400002);
						}
					}
					// The last row's label goes after a closing fragment, so it names the final
					// result. The size-test fragment and the output path are added after it.
					text6 = text6 + StringLookup.Get(unchecked(1547394971 + 319222046) ^ 1866600949) + text15 + StringLookup.Get(1698760291 ^ 1698762023);
					if (num6 == 1)
					{
						text6 += StringLookup.Get(-371641701 ^ -371624965);
					}
					text6 = text6 + StringLookup.Get(1453936581 << 6 ^ -1437355978) + text5;
					LaunchHiddenProcess(text6);
				}
				// Index 4 applies an effect between echoUpDown (start) and ClipLengthInput (end),
				// in seconds. Both must lie within videoDuration, and the start must not exceed
				// the end.
				if (MediaTypeBox.SelectedIndex == 4)
				{
					if (echoUpDown.Value > (decimal)videoDuration || ClipLengthInput.Value > (decimal)videoDuration || echoUpDown.Value > ClipLengthInput.Value)
					{
						MessageBox.Show("Invaild time data!", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					// num8 is the frame rate, 20 per second, used for the generated PNG overlays
					// below.
					int num8 = 20;
					// text18 gives the range as TimeSpan text in general short form. text19 gives
					// the same range as plain second values. Each mode uses one or the other.
					string text18 = StringLookup.Get(842144418 ^ 842160992) + TimeSpan.FromSeconds((double)echoUpDown.Value).ToString("g") + StringLookup.Get(1859282575 ^ 1859266369) + TimeSpan.FromSeconds((double)ClipLengthInput.Value).ToString("g");
					string text19 = StringLookup.Get(~-760027744 ^ 760044413) + echoUpDown.Value + StringLookup.Get(1484654652 ^ 1484661642) + ClipLengthInput.Value + StringLookup.Get(unchecked(1339617338 + 524807399) ^ 1864408321) + StringLookup.Get(-1941087447 ^ -1941090195);
					// If the mode text contains a looked-up marker, ModeCombo.Tag holds a complete
					// command. A looked-up substring is removed from it, and it runs through
					// RunProcessCaptureError instead of the hidden launcher.
					if (ModeCombo.Text.IndexOf(StringLookup.Get(unchecked(-(1717301458)) ^ -1717285134)) >= 0)
					{
						text6 = ModeCombo.Tag.ToString().Trim();
						if (text6.IndexOf(StringLookup.Get(661944070 ^ 661927662)) >= 0)
						{
							text6 = text6.Replace(StringLookup.Get(unchecked(-970840571 + 265416676) ^ -705407999), "");
						}
						RunProcessCaptureError(text6);
						SetControlsEnabled(true);
						return;
					}
					// Modes 0 to 30 each build one command from the input, a time range and the
					// output. Modes that set text6 and do not return are launched after the mode
					// 40 check.
					if (ModeCombo.SelectedIndex == 0)
					{
						text6 = StringLookup.Get(1428984116 << 4 ^ 1388912364) + currentPath + StringLookup.Get(unchecked(-547915729 + -886972478) ^ -1434905077) + text19 + StringLookup.Get(1996421492 ^ 1996405710) + text5;
					}
					if (ModeCombo.SelectedIndex == 1)
					{
						text6 = StringLookup.Get(-2126386106 ^ -2126388758) + currentPath + StringLookup.Get(436705053 << 1 ^ 873426172) + text19 + StringLookup.Get(unchecked(1340068760 - -2143500759) ^ -811380779) + text5;
					}
					if (ModeCombo.SelectedIndex == 2)
					{
						text6 = StringLookup.Get(-251943439 ^ -251942819) + currentPath + StringLookup.Get(1428984116 << 4 ^ 1388924986) + text19 + StringLookup.Get(-1964128796 ^ -1964144802) + text5;
					}
					if (ModeCombo.SelectedIndex == 3)
					{
						text6 = StringLookup.Get(948348110 ^ 948349282) + currentPath + StringLookup.Get(1225226297 ^ 1225210779) + text18 + StringLookup.Get(-1854818326 << 5 ^ 775340026) + text5;
					}
					if (ModeCombo.SelectedIndex == 4)
					{
						text6 = StringLookup.Get(-1350060118 ^ -1350059514) + currentPath + StringLookup.Get(-2020528797 ^ -2020512033) + text19 + StringLookup.Get(-1256194691 ^ -1256210489) + text5;
					}
					if (ModeCombo.SelectedIndex == 5)
					{
						text6 = StringLookup.Get(-461661875 ^ -461663007) + currentPath + StringLookup.Get(-613091529 ^ -613108991) + text18 + StringLookup.Get(-558377065 ^ -558394067) + text5;
					}
					if (ModeCombo.SelectedIndex == 6)
					{
						// Mode 6 builds its own range with different fragments and uses both
						// ValueInput and its reciprocal. ValueInput must not be zero, because
						// decimal division by zero throws DivideByZeroException.
						text18 = StringLookup.Get(1888676943 ^ 1888660877) + TimeSpan.FromSeconds((double)echoUpDown.Value).ToString("g") + StringLookup.Get(-1292912344 >> 3 ^ -161630485) + TimeSpan.FromSeconds((double)ClipLengthInput.Value).ToString("g");
						text6 = StringLookup.Get(-1897745286 ^ -1897743914) + currentPath + StringLookup.Get(~-1105377592 ^ 1105395033) + ValueInput.Value.ToString(StringLookup.Get(1596620413 ^ 1596603091)) + StringLookup.Get(~-1105377592 ^ 1105395087) + (decimal.One / ValueInput.Value) + StringLookup.Get(-461661875 ^ -461644375) + text18 + StringLookup.Get(-558377065 ^ -558394067) + text5;
					}
					if (ModeCombo.SelectedIndex == 7)
					{
						// Mode 7 passes the video's width and height and ValueInput formatted
						// twice. SecondaryCombo index 1 swaps in a different set of fragments
						// around the same values.
						text6 = StringLookup.Get(-1350060118 ^ -1350059514) + currentPath + StringLookup.Get(-1255225231 ^ -1255240337) + videoWidth + StringLookup.Get(369356511 >> 5 ^ 11535334) + videoHeight + StringLookup.Get(-1281668720 ^ -1419162496 ^ 418529352) + ValueInput.Value.ToString(StringLookup.Get(62866640 ^ -141428734 ^ -198248174)) + StringLookup.Get(1718612772 ^ 1718597358) + ValueInput.Value.ToString(StringLookup.Get(2105582126 ^ 245213292 ^ 1931300738)) + StringLookup.Get(unchecked(-(-866381218)) ^ 866364300) + text5;
						if (SecondaryCombo.SelectedIndex == 1)
						{
							text6 = StringLookup.Get(unchecked(1340068760 - -2143500759) ^ -811401021) + currentPath + StringLookup.Get(unchecked(773894509 - -1514353041) ^ -2006734880) + videoWidth + StringLookup.Get(576929367 >> 4 ^ 36056949) + videoHeight + StringLookup.Get(1439861937 ^ 1439877859) + ValueInput.Value.ToString(StringLookup.Get(-1854818326 << 5 ^ 775338112)) + StringLookup.Get(~-1231043404 ^ 1231060465) + ValueInput.Value.ToString(StringLookup.Get(826729175 ^ 826713879)) + StringLookup.Get(-843589129 >> 4 ^ -52741199) + text5;
						}
					}
					if (ModeCombo.SelectedIndex == 8)
					{
						text6 = StringLookup.Get(1112318318 << 3 ^ 308610780) + currentPath + StringLookup.Get(~650945206 ^ -650962345) + text19 + StringLookup.Get(1982243965 << 5 ^ -992686822) + text5;
					}
					if (ModeCombo.SelectedIndex == 9)
					{
						// Mode 9 needs text in fileTextBox; an empty box stops the job with a
						// message.
						if (fileTextBox.Text.Trim() == "")
						{
							MessageBox.Show("You need input text", "Talranor");
							SetControlsEnabled(true);
							return;
						}
						// The same 0.5% size test chooses the route. If num9 is still 1, a
						// looked-up part of the input is extracted to a temporary file, the text
						// is applied over the range into a second temporary file, and both are
						// combined over videoDuration into the output. Otherwise a single command
						// applies the text directly.
						int num9 = 1;
						string text20 = StringLookup.Get(unchecked(-159671270 - 1025345620) ^ -1185000552);
						try
						{
							File.Delete(text20);
						}
						catch
						{
						}
						LaunchHiddenProcess(StringLookup.Get(unchecked(-(1717301458)) ^ -1717304702) + currentPath + StringLookup.Get(-1376731581 ^ 574979287 ^ -1883929884) + text20);
						FileInfo fileInfo3 = new FileInfo(currentPath);
						FileInfo fileInfo4 = new FileInfo(text20);
						if (fileInfo3.Length > 0 && fileInfo4.Length > 0 && Math.Abs((double)(fileInfo3.Length - fileInfo4.Length) / (double)fileInfo3.Length) <= 0.005)
						{
							num9 = 0;
						}
						try
						{
							File.Delete(text20);
						}
						catch
						{
						}
						if (num9 == 1)
						{
							string text21 = DateTime.Now.ToString("yyyyMMddHHmmss") + StringLookup.Get(-119060340 ^ -1935830797 ^ 1954206829);
							LaunchHiddenProcess(StringLookup.Get(-1854818326 << 5 ^ 775352556) + currentPath + StringLookup.Get(661944070 ^ 661925986) + text21);
							string text22 = DateTime.Now.ToString("yyyyMMddHHmmss") + StringLookup.Get(unchecked(-727666884 - -1387466982) ^ 659802846);
							text6 = StringLookup.Get(1898400519 ^ 1898399403) + currentPath + StringLookup.Get(unchecked(-(1323542429)) ^ -1323538633) + fileTextBox.Text.Trim() + StringLookup.Get(-1281668720 ^ -1419162496 ^ 418529902) + text18 + StringLookup.Get(unchecked(1892787074 + -815267202) ^ 1077538366) + text22;
							LaunchHiddenProcess(text6);
							text6 = StringLookup.Get(~-1105377592 ^ 1105391955) + text22 + StringLookup.Get(1225226297 ^ 1225207887) + text21 + StringLookup.Get(-1281668720 ^ -1419162496 ^ 418528120) + videoDuration + StringLookup.Get(1718612772 ^ 1718595998) + text5;
							LaunchHiddenProcess(text6);
							// Both temporary files are deleted once the output command has been
							// launched, and failed deletes are ignored.
							try
							{
								File.Delete(text21);
							}
							catch
							{
							}
							try
							{
								File.Delete(text22);
							}
							catch
							{
							}
						}
						else
						{
							text6 = StringLookup.Get(-1091400286 << 6 ^ -1130142420) + currentPath + StringLookup.Get(1833002233 ^ 1832999853) + fileTextBox.Text.Trim() + StringLookup.Get(1511974463 >> 1 ^ 755973051) + text5;
							LaunchHiddenProcess(text6);
						}
						SetControlsEnabled(true);
						return;
					}
					// Modes 10 and 11 draw an ellipse over a blue-violet to blue gradient on each
					// frame. The frame count is the span cut to whole seconds times 20: from 2.5 s
					// to 5 s, that is 2 × 20 = 40 frames.
					if (ModeCombo.SelectedIndex == 10 || ModeCombo.SelectedIndex == 11)
					{
						int num10 = (int)(ClipLengthInput.Value - echoUpDown.Value) * num8;
						// The step is half the width or height divided by the frame count. For a
						// width of 1280 over 40 frames, the ellipse moves 16 pixels a frame, so
						// mode 10 goes from 656 to 1280 along x and mode 11 from 1280 back to 656.
						// A span under one second gives zero frames, and nothing is drawn.
						double num11 = videoWidth / 2.0 / num10;
						double num12 = videoHeight / 2.0 / num10;
						Ellipse ellipse = new Ellipse(videoWidth, videoHeight, 0);
						string[] array = new string[num10];
						// Frame files share a looked-up prefix in the startup folder, the time as
						// HHmmss and a four-digit frame number; frame 7 ends in 0007.png.
						string path = Application.StartupPath + StringLookup.Get(103043497 ^ 103050881) + DateTime.Now.ToString("HHmmss");
						for (int k = 0; k < array.Length; k++)
						{
							array[k] = path + k.ToString().PadLeft(4, '0') + ".png";
							Bitmap bitmap2 = new Bitmap(videoWidth, videoHeight);
							Graphics graphics2 = Graphics.FromImage(bitmap2);
							graphics2.SmoothingMode = SmoothingMode.AntiAlias;
							LinearGradientBrush brush2 = new LinearGradientBrush(new Rectangle(0, 0, videoWidth, videoHeight), Color.BlueViolet, Color.Blue, LinearGradientMode.Vertical);
							graphics2.FillRectangle(brush2, 0, 0, videoWidth, videoHeight);
							brush2.Dispose();
							if (ModeCombo.SelectedIndex == 10)
							{
								ellipse.Draw(ref graphics2, (int)(videoWidth / 2 + num11 * (k + 1)), (int)(videoHeight / 2 + num12 * (k + 1)));
							}
							else
							{
								ellipse.Draw(ref graphics2, (int)(videoWidth / 2 + num11 * (num10 - k)), (int)(videoHeight / 2 + num12 * (num10 - k)));
							}
							bitmap2.MakeTransparent(Color.Transparent);
							bitmap2.Save(array[k], ImageFormat.Png);
							graphics2.Dispose();
							bitmap2.Dispose();
						}
						// WriteTimedSegments lays the frames over the start-to-end range of
						// currentPath into text5. The frames are deleted only after it returns, so
						// they must exist for the whole call.
						WriteTimedSegments(array, echoUpDown.Value, ClipLengthInput.Value, currentPath, text5, 0, 0);
						for (int l = 0; l < array.Length; l++)
						{
							File.Delete(array[l]);
						}
						SetControlsEnabled(true);
						return;
					}
					if (ModeCombo.SelectedIndex == 12)
					{
						LaunchHiddenProcess(StringLookup.Get(369356511 >> 5 ^ 11539162) + currentPath + StringLookup.Get(unchecked(-(-866381218)) ^ 866362406) + echoUpDown.Value + StringLookup.Get(-119060340 ^ -1935830797 ^ 1954189779) + (ClipLengthInput.Value - echoUpDown.Value) + StringLookup.Get(unchecked(1901393228 + 159111818) ^ 2060488044) + text5);
						SetControlsEnabled(true);
						return;
					}
					if (ModeCombo.SelectedIndex == 13)
					{
						LaunchHiddenProcess(StringLookup.Get(-873864238 ^ 1030908785 ^ -157580017) + currentPath + StringLookup.Get(1144559951 ^ 1144574201) + echoUpDown.Value + StringLookup.Get(-850085727 ^ -850071283) + (ClipLengthInput.Value - echoUpDown.Value) + StringLookup.Get(1898400519 ^ 1898383805) + text5);
						SetControlsEnabled(true);
						return;
					}
					// Modes 14 to 16 animate meteors: 100 for modes 14 and 15, 50 for mode 16.
					// Each meteor is created with variant SelectedIndex - 14, which is 0 to 2.
					if (ModeCombo.SelectedIndex >= 14 && ModeCombo.SelectedIndex <= 16)
					{
						int num13 = (int)(ClipLengthInput.Value - echoUpDown.Value) * num8;
						Random random = new Random();
						int num14 = 100;
						if (ModeCombo.SelectedIndex == 15)
						{
							num14 = 100;
						}
						if (ModeCombo.SelectedIndex == 16)
						{
							num14 = 50;
						}
						// Meteors are created once, then moved and drawn on every frame, so their
						// positions carry from frame to frame. Each frame starts fully
						// transparent, so only the meteors overlay the video.
						Meteor[] meteors = new Meteor[num14];
						for (int n = 0; n < num14; n++)
						{
							meteors[n] = new Meteor(random, videoWidth, videoHeight, ModeCombo.SelectedIndex - 14);
						}
						string[] array2 = new string[num13];
						string path2 = Application.StartupPath + StringLookup.Get(576929367 >> 4 ^ 36048077) + DateTime.Now.ToString("HHmmss");
						for (int k = 0; k < array2.Length; k++)
						{
							array2[k] = path2 + k.ToString().PadLeft(4, '0') + ".png";
							Bitmap bitmap3 = new Bitmap(videoWidth, videoHeight);
							Graphics graphics3 = Graphics.FromImage(bitmap3);
							graphics3.SmoothingMode = SmoothingMode.AntiAlias;
							graphics3.Clear(Color.Transparent);
							for (int n = 0; n < num14; n++)
							{
								meteors[n].Move();
								meteors[n].Draw(ref graphics3);
							}
							bitmap3.Save(array2[k], ImageFormat.Png);
							graphics3.Dispose();
							bitmap3.Dispose();
						}
						WriteTimedSegments(array2, echoUpDown.Value, ClipLengthInput.Value, currentPath, text5, 0, 0);
						for (int l = 0; l < array2.Length; l++)
						{
							File.Delete(array2[l]);
						}
						SetControlsEnabled(true);
						return;
					}
					// Modes 17 and 18 follow the same frame, timing and cleanup pattern with 50
					// hearts of variant 0 or 1.
					if (ModeCombo.SelectedIndex >= 17 && ModeCombo.SelectedIndex <= 18)
					{
						int num15 = (int)(ClipLengthInput.Value - echoUpDown.Value) * num8;
						Random random2 = new Random();
						int num16 = 50;
						LoveHeart[] hearts = new LoveHeart[num16];
						for (int n = 0; n < num16; n++)
						{
							hearts[n] = new LoveHeart(random2, videoWidth, videoHeight, ModeCombo.SelectedIndex - 17);
						}
						string[] array3 = new string[num15];
						string path3 = Application.StartupPath + StringLookup.Get(-1281668720 ^ -1419162496 ^ 418527800) + DateTime.Now.ToString("HHmmss");
						for (int k = 0; k < array3.Length; k++)
						{
							Bitmap bitmap4 = new Bitmap(videoWidth, videoHeight);
							Graphics graphics4 = Graphics.FromImage(bitmap4);
							graphics4.SmoothingMode = SmoothingMode.AntiAlias;
							graphics4.Clear(Color.Transparent);
							array3[k] = path3 + k.ToString().PadLeft(4, '0') + ".png";
							for (int n = 0; n < num16; n++)
							{
								hearts[n].Move();
								hearts[n].Draw(ref graphics4);
							}
							bitmap4.Save(array3[k], ImageFormat.Png);
							graphics4.Dispose();
							bitmap4.Dispose();
						}
						WriteTimedSegments(array3, echoUpDown.Value, ClipLengthInput.Value, currentPath, text5, 0, 0);
						for (int l = 0; l < array3.Length; l++)
						{
							File.Delete(array3[l]);
						}
						SetControlsEnabled(true);
						return;
					}
					// Mode 19 draws 50 fireworks, calling DrawFrame once per firework per frame
					// with no separate Move step. Timing and cleanup are the same as for the other
					// overlays.
					if (ModeCombo.SelectedIndex == 19)
					{
						int num17 = (int)(ClipLengthInput.Value - echoUpDown.Value) * num8;
						Random random3 = new Random();
						int num18 = 50;
						Firework[] fireworks = new Firework[num18];
						for (int n = 0; n < num18; n++)
						{
							fireworks[n] = new Firework(random3, videoWidth, videoHeight);
						}
						string[] array4 = new string[num17];
						string path4 = Application.StartupPath + StringLookup.Get(unchecked(1929778150 + -1428960778) ^ 500818676) + DateTime.Now.ToString("HHmmss");
						for (int k = 0; k < array4.Length; k++)
						{
							array4[k] = path4 + k.ToString().PadLeft(4, '0') + ".png";
							Bitmap bitmap5 = new Bitmap(videoWidth, videoHeight);
							Graphics graphics5 = Graphics.FromImage(bitmap5);
							graphics5.SmoothingMode = SmoothingMode.AntiAlias;
							graphics5.Clear(Color.Transparent);
							for (int n = 0; n < num18; n++)
							{
								fireworks[n].DrawFrame(ref graphics5);
							}
							bitmap5.Save(array4[k], ImageFormat.Png);
							graphics5.Dispose();
							bitmap5.Dispose();
						}
						WriteTimedSegments(array4, echoUpDown.Value, ClipLengthInput.Value, currentPath, text5, 0, 0);
						for (int l = 0; l < array4.Length; l++)
						{
							File.Delete(array4[l]);
						}
						SetControlsEnabled(true);
						return;
					}
					// Modes 20 and 21 repeat the ellipse motion of modes 10 and 11 with an Ellipse
					// created with variant 1.
					if (ModeCombo.SelectedIndex == 20 || ModeCombo.SelectedIndex == 21)
					{
						int num19 = (int)(ClipLengthInput.Value - echoUpDown.Value) * num8;
						double num20 = videoWidth / 2.0 / num19;
						double num21 = videoHeight / 2.0 / num19;
						Ellipse ellipse2 = new Ellipse(videoWidth, videoHeight, 1);
						string[] array5 = new string[num19];
						string path5 = Application.StartupPath + StringLookup.Get(1225226297 ^ 1225213713) + DateTime.Now.ToString("HHmmss");
						for (int k = 0; k < array5.Length; k++)
						{
							array5[k] = path5 + k.ToString().PadLeft(4, '0') + ".png";
							Bitmap bitmap6 = new Bitmap(videoWidth, videoHeight);
							Graphics graphics6 = Graphics.FromImage(bitmap6);
							graphics6.SmoothingMode = SmoothingMode.AntiAlias;
							LinearGradientBrush brush3 = new LinearGradientBrush(new Rectangle(0, 0, videoWidth, videoHeight), Color.BlueViolet, Color.Blue, LinearGradientMode.Vertical);
							graphics6.FillRectangle(brush3, 0, 0, videoWidth, videoHeight);
							brush3.Dispose();
							if (ModeCombo.SelectedIndex == 20)
							{
								ellipse2.Draw(ref graphics6, (int)(videoWidth / 2 + num20 * (k + 1)), (int)(videoHeight / 2 + num21 * (k + 1)));
							}
							else
							{
								ellipse2.Draw(ref graphics6, (int)(videoWidth / 2 + num20 * (num19 - k)), (int)(videoHeight / 2 + num21 * (num19 - k)));
							}
							bitmap6.MakeTransparent(Color.Transparent);
							bitmap6.Save(array5[k], ImageFormat.Png);
							graphics6.Dispose();
							bitmap6.Dispose();
						}
						WriteTimedSegments(array5, echoUpDown.Value, ClipLengthInput.Value, currentPath, text5, 0, 0);
						for (int l = 0; l < array5.Length; l++)
						{
							File.Delete(array5[l]);
						}
						SetControlsEnabled(true);
						return;
					}
					// Mode 22 switches the output to a looked-up extension and passes half the
					// video width, formatted with a looked-up pattern, into the command.
					if (ModeCombo.SelectedIndex == 22)
					{
						albumBox.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + StringLookup.Get(~-1231043404 ^ 1231057579);
						text5 = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
						text6 = StringLookup.Get(unchecked(-547915729 + -886972478) ^ -1434887587) + currentPath + StringLookup.Get(-461661875 ^ -461663159) + text18 + StringLookup.Get(-807359981 ^ -807345153) + (videoWidth / 2).ToString(StringLookup.Get(-1256194691 ^ -1256194679)) + StringLookup.Get(1493286819 ^ 1493300661) + text5;
						LaunchHiddenProcess(text6);
						SetControlsEnabled(true);
						return;
					}
					if (ModeCombo.SelectedIndex == 23)
					{
						text6 = StringLookup.Get(-1964128796 ^ -1964128184) + currentPath + StringLookup.Get(1511974463 >> 1 ^ 755972533) + text19 + StringLookup.Get(~1485116132 ^ -1485131871) + text5;
					}
					if (ModeCombo.SelectedIndex == 24)
					{
						text6 = StringLookup.Get(-180937371 ^ 2069418721 ^ -1905278424) + currentPath + StringLookup.Get(-1350060118 ^ -1350042246) + text19 + StringLookup.Get(~-1105377592 ^ 1105394573) + text5;
					}
					if (ModeCombo.SelectedIndex == 25)
					{
						text6 = StringLookup.Get(369356511 >> 5 ^ 11539162) + currentPath + StringLookup.Get(-(-894236914) ^ 894219252) + text19 + StringLookup.Get(-970840571 + 265416676 ^ -705407149) + text5;
					}
					if (ModeCombo.SelectedIndex == 26)
					{
						text6 = StringLookup.Get(~-1118067699 ^ 1118066270) + currentPath + StringLookup.Get(62866640 ^ -141428734 ^ -198248532) + text19 + StringLookup.Get(unchecked(-1357926158 + -778216377) ^ -2136125565) + text5;
					}
					if (ModeCombo.SelectedIndex == 27)
					{
						text6 = StringLookup.Get(2057026309 >> 1 ^ 1028509742) + currentPath + StringLookup.Get(1996421492 ^ 1996403394) + text19 + StringLookup.Get(781496420 ^ 781513438) + text5;
					}
					if (ModeCombo.SelectedIndex == 28)
					{
						text6 = StringLookup.Get(-461661875 ^ -461663007) + currentPath + StringLookup.Get(1485480013 << 1 ^ -1324020924) + text19 + StringLookup.Get(unchecked(773894509 - -1514353041) ^ -2006736828) + text5;
					}
					if (ModeCombo.SelectedIndex == 29)
					{
						text6 = StringLookup.Get(unchecked(1929778150 + -1428960778) ^ 500813936) + currentPath + StringLookup.Get(948348110 ^ 948365454) + text18 + StringLookup.Get(1232114486 ^ 1232130444) + text5;
					}
					if (ModeCombo.SelectedIndex == 30)
					{
						text6 = StringLookup.Get(1228700439 ^ 1228699323) + currentPath + StringLookup.Get(unchecked(1901393228 + 159111818) ^ 2060485320) + text19 + StringLookup.Get(~-1118067699 ^ 1118050632) + text5;
					}
					// Mode 40 shows the command it builds in a message box, then it is launched
					// like the others.
					if (ModeCombo.SelectedIndex == 40)
					{
						text6 = StringLookup.Get(-1941031427 << 2 ^ 825799786) + text5;
						MessageBox.Show(text6, "Talranor");
					}
					// Every index 4 mode that has not returned is launched here, and control then
					// goes on to the shared cleanup.
					LaunchHiddenProcess(text6);
				}
				// Index 5 runs one command per image row with currentPath, the image and the
				// duration, each writing to the same output path. intervalCheckBox selects a
				// second set of fragments.
				if (MediaTypeBox.SelectedIndex == 5)
				{
					if (fileTable.Rows.Count == 0)
					{
						MessageBox.Show("No image!", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					// Encoding to UTF-8 and decoding back leaves ordinary text unchanged. An
					// unpaired surrogate would come back as the replacement character.
					byte[] bytes = Encoding.UTF8.GetBytes(currentPath);
					currentPath = Encoding.UTF8.GetString(bytes);
					foreach (DataRow row11 in fileTable.Rows)
					{
						string input = row11[2].ToString();
						text4 = videoDuration.ToString();
						input = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(input));
						text6 = StringLookup.Get(-613091529 ^ -613105837) + currentPath + StringLookup.Get(~650945206 ^ -650963649) + input + StringLookup.Get(-26233970 ^ -26243610) + text4 + StringLookup.Get(1225226297 ^ 1225210499) + text5;
						if (intervalCheckBox.Checked)
						{
							text6 = StringLookup.Get(939033476 ^ -2136864263 ^ -1218803759) + currentPath + StringLookup.Get(unchecked(773894509 - -1514353041) ^ -2006742382) + input + StringLookup.Get(1228700439 ^ 1228673935) + text4 + StringLookup.Get(-659009556 ^ -659026602) + text5;
						}
						LaunchHiddenProcess(text6);
					}
				}
				// Index 6 first runs a command on currentPath, then one per image whose result is
				// numbered by the row's index, then one command that combines those numbered
				// results into the output.
				if (MediaTypeBox.SelectedIndex == 6)
				{
					if (fileTable.Rows.Count == 0)
					{
						MessageBox.Show("No Image!", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					LaunchHiddenProcess(StringLookup.Get(547721137 ^ 547717661) + currentPath + StringLookup.Get(1898400519 ^ 1898390505));
					foreach (DataRow row12 in fileTable.Rows)
					{
						LaunchHiddenProcess(StringLookup.Get(1975706706 ^ 1975709546) + row12[2].ToString() + StringLookup.Get(1557602951 ^ 1557613531) + row12.Table.Rows.IndexOf(row12) + StringLookup.Get(-1281668720 ^ -1419162496 ^ 418540758));
					}
					text6 = StringLookup.Get(-659009556 ^ -659020228);
					foreach (DataRow row13 in fileTable.Rows)
					{
						text6 = text6 + StringLookup.Get(unchecked(-(255210411)) ^ -255220307) + row13.Table.Rows.IndexOf(row13) + StringLookup.Get(~-1725528795 ^ 1725502236);
					}
					text6 += StringLookup.Get(842144418 ^ 842142182);
					text6 = text6 + StringLookup.Get(-873864238 ^ 1030908785 ^ -157556059) + text5;
					LaunchHiddenProcess(text6);
					// The one-second pause comes before the temporary files are deleted. Every
					// delete ignores failures, including files that were never created.
					Thread.Sleep(1000);
					try
					{
						File.Delete(StringLookup.Get(1560120181 ^ 1560142123));
					}
					catch
					{
					}
					foreach (DataRow row14 in fileTable.Rows)
					{
						try
						{
							File.Delete(StringLookup.Get(1493286819 ^ 1493292499) + row14.Table.Rows.IndexOf(row14) + StringLookup.Get(unchecked(-(1631185164)) ^ -1631158478));
						}
						catch
						{
						}
					}
				}
				// Index 7 lays the images out on a grid with hotkeyUpDown images per row.
				// timeoutUpDown is the horizontal step and notifyUpDown the vertical step. The
				// products hotkeyUpDown × timeoutUpDown and rows × notifyUpDown go into the
				// command.
				if (MediaTypeBox.SelectedIndex == 7)
				{
					if (fileTable.Rows.Count == 0)
					{
						MessageBox.Show("No Image!", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					int num22 = (int)hotkeyUpDown.Value;
					int num23 = (int)timeoutUpDown.Value;
					int num24 = (int)notifyUpDown.Value;
					// Rows are (count + perRow) / perRow in integer division, so 5 images at 2 per
					// row gives 7 / 2 = 3. hotkeyUpDown must not be zero, since integer division
					// by zero throws.
					int num25 = Convert.ToInt32((fileTable.Rows.Count + num22) / num22);
					text6 = StringLookup.Get(472286411 ^ 472287591) + currentPath;
					foreach (DataRow row15 in fileTable.Rows)
					{
						text6 = text6 + StringLookup.Get(1376627474 >> 4 ^ 86042085) + row15[2]?.ToString() + StringLookup.Get(-116705510 >> 3 ^ -14586457);
					}
					text6 = text6 + StringLookup.Get(1767058813 ^ 1767065345) + (num22 * num23) + StringLookup.Get(unchecked(-159671270 - 1025345620) ^ -1185020520) + (num25 * num24) + StringLookup.Get(unchecked(-(-1399543877)) ^ 1399534323);
					// num27 counts columns and num28 counts rows. num27 starts at 1 and wraps to 0
					// when it reaches perRow, which bumps num28. With 3 per row, images 1 and 2
					// sit at x = 1 and 2 steps on row 0, and images 3, 4 and 5 at x = 0, 1 and 2
					// steps on row 1.
					int num26 = 0;
					string text23 = "";
					int num27 = 1;
					int num28 = 0;
					foreach (DataRow row16 in fileTable.Rows)
					{
						num26 = row16.Table.Rows.IndexOf(row16) + 1;
						text23 = (row16.Table.Rows.IndexOf(row16) + 1).ToString();
						// With one image per row, x is always 0 and image n sits at y = n steps,
						// since num28 + 1 is used for that case.
						text6 = text6 + StringLookup.Get(-119060340 ^ -1935830797 ^ 1954205223) + text23 + StringLookup.Get(unchecked(-(1323542429)) ^ -1323552065) + num23 + StringLookup.Get(1659815195 ^ 1659809773) + num24 + StringLookup.Get(-2126386106 ^ -2126411962) + text23 + StringLookup.Get(~181498274 ^ -181476011) + (num26 - 1) + StringLookup.Get(unchecked(-1170216127 + 888040294) ^ -282182221) + text23 + StringLookup.Get(unchecked(-(1717301458)) ^ -1717292816) + ((num22 == 1) ? 0 : (num23 * num27)) + StringLookup.Get(-679265323 ^ -49662990 ^ 713629305) + (((num22 == 1) ? (num28 + 1) : num28) * num24);
						num27++;
						if (num27 >= num22)
						{
							num27 = 0;
							num28++;
						}
						// A joining fragment follows every image except the last.
						if (row16.Table.Rows.IndexOf(row16) < fileTable.Rows.Count - 1)
						{
							text6 = text6 + StringLookup.Get(-415644140 ^ -415660274) + text23 + StringLookup.Get(-1491417251 >> 2 ^ -372863457);
						}
					}
					text6 = text6 + StringLookup.Get(2057026309 >> 1 ^ 1028503196) + text5;
					LaunchHiddenProcess(text6);
				}
				// Index 8 edits the range from bitDepthUpDown to DurationInput seconds, with the
				// operation chosen by categoryComboBox. text24 holds the range as TimeSpan text
				// and text25 as second values.
				if (MediaTypeBox.SelectedIndex == 8)
				{
					string text24 = StringLookup.Get(unchecked(-1170216127 + 888040294) ^ -282192027) + TimeSpan.FromSeconds((double)bitDepthUpDown.Value).ToString("g") + StringLookup.Get(-1292912344 >> 3 ^ -161630485) + TimeSpan.FromSeconds((double)DurationInput.Value).ToString("g");
					string text25 = StringLookup.Get(unchecked(139422547 + 1951919930) ^ 2091326383) + bitDepthUpDown.Value + StringLookup.Get(1453936581 << 6 ^ -1437345034) + DurationInput.Value + StringLookup.Get(1996421492 ^ 1996405076);
					if (categoryComboBox.SelectedIndex == 0)
					{
						// In category 0, a start of zero runs one command with the start and the
						// length (end minus start); any other start goes through TrimVideo. Either
						// way, the section returns here.
						if (bitDepthUpDown.Value == decimal.Zero)
						{
							text6 = StringLookup.Get(1428984116 << 4 ^ 1388925570) + TimeSpan.FromSeconds((double)bitDepthUpDown.Value).ToString("g") + StringLookup.Get(-873864238 ^ 1030908785 ^ -157555835) + TimeSpan.FromSeconds((double)(DurationInput.Value - bitDepthUpDown.Value)).ToString("g") + StringLookup.Get(unchecked(773894509 - -1514353041) ^ -2006720666) + currentPath + StringLookup.Get(1439861937 ^ 1439885187) + text5;
							LaunchHiddenProcess(text6);
						}
						else
						{
							TrimVideo(bitDepthUpDown.Value, DurationInput.Value, currentPath, text5);
						}
						SetControlsEnabled(true);
						return;
					}
					if (categoryComboBox.SelectedIndex == 1)
					{
						// Category 1 trims 0 to the start and the end to videoDuration into two
						// temporary files in the startup folder, runs a command on each, then runs
						// one that writes the output. The pauses separate the steps. Afterwards
						// the temporary files and two looked-up files are deleted.
						string text26 = Application.StartupPath + StringLookup.Get(unchecked(139422547 + 1951919930) ^ 2091345317) + DateTime.Now.ToString("HHmmss") + StringLookup.Get(-1991502632 << 4 ^ -1799280946) + Path.GetExtension(currentPath);
						string text27 = Application.StartupPath + StringLookup.Get(1563438798 ^ 1563431398) + DateTime.Now.ToString("HHmmss") + StringLookup.Get(-1037144480 ^ -1037141024) + Path.GetExtension(currentPath);
						TrimVideo(decimal.Zero, bitDepthUpDown.Value, currentPath, text26);
						Thread.Sleep(500);
						TrimVideo(DurationInput.Value, (decimal)videoDuration, currentPath, text27);
						Thread.Sleep(500);
						LaunchHiddenProcess(StringLookup.Get(939033476 ^ -2136864263 ^ -1218803759) + text26 + StringLookup.Get(2073619321 ^ 2073591853));
						LaunchHiddenProcess(StringLookup.Get(1888676943 ^ 1888674275) + text27 + StringLookup.Get(unchecked(1901393228 + 159111818) ^ 2060493842));
						Thread.Sleep(500);
						LaunchHiddenProcess(StringLookup.Get(unchecked(972119786 + -524314662) ^ 447781616) + text5);
						Thread.Sleep(1000);
						try
						{
							File.Delete(text26);
						}
						catch
						{
						}
						try
						{
							File.Delete(text27);
						}
						catch
						{
						}
						try
						{
							File.Delete(StringLookup.Get(-286603341 ^ -286610571));
						}
						catch
						{
						}
						try
						{
							File.Delete(StringLookup.Get(1228700439 ^ 1228675021));
						}
						catch
						{
						}
					}
					if (categoryComboBox.SelectedIndex == 2)
					{
						text6 = StringLookup.Get(472286411 ^ 472287591) + currentPath + StringLookup.Get(781496420 ^ 781507722) + widthUpDown.Value + StringLookup.Get(842144418 ^ 842140924) + heightUpDown.Value + StringLookup.Get(-26233970 ^ -26237488) + leftUpDown.Value + StringLookup.Get(unchecked(778015568 + -1595833200) ^ -817823298) + gainUpDown.Value + StringLookup.Get(-1645210846 << 1 ^ 1004546880) + text24 + StringLookup.Get(~181498274 ^ -181482265) + text5;
					}
					// Category 3 repeats the 0.5% size test. When the sizes match, a looked-up
					// fragment is removed from the finished command.
					if (categoryComboBox.SelectedIndex == 3)
					{
						int num29 = 1;
						string text28 = StringLookup.Get(~-760027744 ^ 760044033);
						try
						{
							File.Delete(text28);
						}
						catch
						{
						}
						LaunchHiddenProcess(StringLookup.Get(-1292912344 >> 3 ^ -161613175) + currentPath + StringLookup.Get(1958951015 ^ 584654481 ^ 1444563952));
						FileInfo fileInfo5 = new FileInfo(currentPath);
						FileInfo fileInfo6 = new FileInfo(text28);
						if (fileInfo5.Length > 0 && fileInfo6.Length > 0 && Math.Abs((double)(fileInfo5.Length - fileInfo6.Length) / (double)fileInfo5.Length) <= 0.005)
						{
							num29 = 0;
						}
						try
						{
							File.Delete(text28);
						}
						catch
						{
						}
						text6 = StringLookup.Get(803583582 ^ 803585010) + currentPath + StringLookup.Get(811053438 ^ 811064380) + widthUpDown.Value + StringLookup.Get(1557602951 ^ 1557607641) + heightUpDown.Value + StringLookup.Get(1596620413 ^ 1596614691) + leftUpDown.Value + StringLookup.Get(826729175 ^ 826733705) + gainUpDown.Value + StringLookup.Get(1859282575 ^ 1859259377) + leftUpDown.Value + StringLookup.Get(unchecked(-(-1130661606)) ^ 1130664120) + gainUpDown.Value + text25 + StringLookup.Get(1493286819 ^ 1493291623) + text5;
						if (num29 == 0)
						{
							text6 = text6.Replace(StringLookup.Get(-1329663125 ^ -1329679861), "");
						}
					}
					if (categoryComboBox.SelectedIndex == 4)
					{
						// Category 4 also passes the lower-cased name of colorButton's fore
						// colour. Categories 2, 4 and 5 take their geometry from width, height,
						// left and gain.
						text6 = StringLookup.Get(-613091529 ^ -613090661) + currentPath + StringLookup.Get(-1687297609 ^ -1687318601) + leftUpDown.Value + StringLookup.Get(unchecked(1929778150 + -1428960778) ^ 500806648) + gainUpDown.Value + StringLookup.Get(1228700439 ^ 1228674361) + widthUpDown.Value + StringLookup.Get(~-760027744 ^ 760049833) + heightUpDown.Value + StringLookup.Get(unchecked(-(-327853146)) ^ 327862882) + colorButton.ForeColor.Name.ToLower() + StringLookup.Get(-558377065 ^ -558384675) + text25 + StringLookup.Get(-1329663125 ^ -1329679919) + text5;
					}
					if (categoryComboBox.SelectedIndex == 5)
					{
						text6 = StringLookup.Get(unchecked(-(-866381218)) ^ 866354172) + currentPath + StringLookup.Get(-116705510 >> 3 ^ -14612339) + widthUpDown.Value + StringLookup.Get(-1941087447 ^ -1941092423) + heightUpDown.Value + StringLookup.Get(unchecked(1547394971 + 319222046) ^ 1866620349) + text24 + StringLookup.Get(1888676943 ^ 1888674123) + text5;
					}
					// Category 6 needs text in fileTextBox and places it at the left and gain
					// offsets over the range.
					if (categoryComboBox.SelectedIndex == 6)
					{
						if (fileTextBox.Text.Trim() == "")
						{
							MessageBox.Show("You need input text", "Talranor");
							SetControlsEnabled(true);
							return;
						}
						text6 = StringLookup.Get(-1350060118 ^ -1350059514) + currentPath + StringLookup.Get(1898400519 ^ 1898411091) + fileTextBox.Text.Trim() + StringLookup.Get(~-1725528795 ^ 1725502466) + leftUpDown.Value + StringLookup.Get(-1687297609 ^ -1687291927) + gainUpDown.Value + StringLookup.Get(1376627474 >> 4 ^ 86029613) + text24 + StringLookup.Get(781496420 ^ 781513438) + text5;
					}
					if (categoryComboBox.SelectedIndex == 7)
					{
						if (fileTextBox.Text.Trim() == "")
						{
							MessageBox.Show("You need input text", "Talranor");
							SetControlsEnabled(true);
							return;
						}
						// Category 7 looks for a font file in order. First a looked-up file is
						// copied from a folder named by an environment variable if it is present
						// there and missing locally. Then it tries a file named after
						// fileTextBox's font with one suffix, then another suffix, and finally a
						// looked-up default in the startup folder.
						string text29 = Application.StartupPath + StringLookup.Get(1225226297 ^ 1225201619);
						string text30 = Environment.GetEnvironmentVariable(StringLookup.Get(1557602951 ^ 1557615235)) + StringLookup.Get(1112318318 << 3 ^ 308640612);
						if (File.Exists(text30) && !File.Exists(text29))
						{
							File.Copy(text30, text29, true);
						}
						text29 = Application.StartupPath + StringLookup.Get(582600105 ^ 582600755) + fileTextBox.Font.Name + StringLookup.Get(unchecked(-(869891733)) ^ -869863087);
						text30 = Environment.GetEnvironmentVariable(StringLookup.Get(unchecked(-(869891733)) ^ -869863057)) + StringLookup.Get(-251943439 ^ -251931209) + fileTextBox.Font.Name + StringLookup.Get(-1491417251 >> 2 ^ -372850195);
						if (File.Exists(text30) && !File.Exists(text29))
						{
							File.Copy(text30, text29, true);
						}
						if (!File.Exists(text29))
						{
							text29 = Application.StartupPath + StringLookup.Get(-1964128796 ^ -1964128130) + fileTextBox.Font.Name + StringLookup.Get(2057026309 >> 1 ^ 1028500954);
							text30 = Environment.GetEnvironmentVariable(StringLookup.Get(1898400519 ^ 1898396419)) + StringLookup.Get(2105582126 ^ 245213292 ^ 1931311620) + fileTextBox.Font.Name + StringLookup.Get(-1854818326 << 5 ^ 775327000);
							if (File.Exists(text30) && !File.Exists(text29))
							{
								File.Copy(text30, text29, true);
							}
							if (!File.Exists(text29))
							{
								text29 = Application.StartupPath + StringLookup.Get(unchecked(-(-327853146)) ^ 327863216);
							}
						}
						// The command gets only the font's file name, plus the font size, the text
						// and its position.
						text6 = StringLookup.Get(1484654652 ^ 1484653968) + currentPath + StringLookup.Get(unchecked(1372612501 + -946830584) ^ 425761529) + fileTextBox.Text.Trim() + StringLookup.Get(-1897745286 ^ -1897741080) + leftUpDown.Value + StringLookup.Get(-26233970 ^ -26223190) + gainUpDown.Value + StringLookup.Get(472286411 ^ 472314965) + Path.GetFileName(text29) + StringLookup.Get(-1687297609 ^ -1687318271) + fileTextBox.Font.Size + StringLookup.Get(-119060340 ^ -1935830797 ^ 1954195633) + text5;
					}
					if (categoryComboBox.SelectedIndex == 8)
					{
						text6 = StringLookup.Get(unchecked(1547394971 + 319222046) ^ 1866620181) + currentPath + StringLookup.Get(-1854818326 << 5 ^ 775326814);
					}
					LaunchHiddenProcess(text6);
				}
				if (MediaTypeBox.SelectedIndex == 9)
				{
					// Index 9 asks for text in a dialog preset with a looked-up default. An empty
					// answer cancels the job, restores the controls, hides the busy label and
					// returns.
					InputBox inputBox = new InputBox();
					inputBox.Text = "Text editor";
					inputBox.MesName = "AddText";
					inputBox.Message_ = StringLookup.Get(unchecked(972119786 + -524314662) ^ 447775986);
					inputBox.ShowDialog();
					if (string.IsNullOrEmpty(inputBox.Message_))
					{
						SetControlsEnabled(true);
						busyLabel.Visible = false;
						return;
					}
					text6 = StringLookup.Get(472286411 ^ 472287591) + currentPath + StringLookup.Get(1184638376 ^ 1184651242) + inputBox.Message_.Trim() + StringLookup.Get(-873864238 ^ 1030908785 ^ -157549839) + text5;
					LaunchHiddenProcess(text6);
				}
				// Index 10 needs a known duration and a nonzero rate from rateUpDown.
				// durationUpDown is the start and speedUpDown the end; both must lie within the
				// video, and the start must not exceed the end.
				if (MediaTypeBox.SelectedIndex == 10)
				{
					if (videoDuration == 0.0 || rateUpDown.Value == decimal.Zero)
					{
						SetControlsEnabled(true);
						return;
					}
					if (speedUpDown.Value > (decimal)videoDuration || durationUpDown.Value > (decimal)videoDuration || durationUpDown.Value > speedUpDown.Value)
					{
						MessageBox.Show("Invaild time data!", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					string text31 = DateTime.Now.ToString("HHmmss");
					// Output files go into the output folder with names prefixed by the time as
					// HHmmss (text31). Start and end are cut to whole seconds before formatting.
					LaunchHiddenProcess(StringLookup.Get(95330035 ^ 95327071) + currentPath + StringLookup.Get(-613091529 ^ -613120703) + rateUpDown.Value + StringLookup.Get(unchecked(773894509 - -1514353041) ^ -2006740868) + videoWidth + StringLookup.Get(95330035 ^ 95322723) + videoHeight + StringLookup.Get(unchecked(1929778150 + -1428960778) ^ 500805502) + TimeSpan.FromSeconds((double)(int)durationUpDown.Value).ToString("g") + StringLookup.Get(-1491417251 >> 2 ^ -372838375) + TimeSpan.FromSeconds((double)(int)speedUpDown.Value).ToString("g") + StringLookup.Get(1833002233 ^ 1832982089) + titleBox.Text.Trim() + StringLookup.Get(-765056961 ^ -765057627) + text31 + StringLookup.Get(-1897745286 ^ -1897740604));
					// With coverCheckBox set, every file in the output folder whose name starts
					// with that prefix is run through MattingRunner and overwritten in place.
					if (coverCheckBox.Checked)
					{
						DirectoryInfo directoryInfo = new DirectoryInfo(titleBox.Text.Trim());
						FileInfo[] files = directoryInfo.GetFiles();
						foreach (FileInfo fileInfo7 in files)
						{
							if (Path.GetFileName(fileInfo7.FullName).StartsWith(text31, StringComparison.Ordinal))
							{
								new MattingRunner().ProcessImage(fileInfo7.FullName, fileInfo7.FullName);
							}
						}
					}
					busyLabel.Visible = false;
					// Choosing OK opens the output folder with a looked-up program.
					if (MessageBox.Show("OK!", StringLookup.Get(unchecked(-(255210411)) ^ -255212869), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
					{
						Process.Start(StringLookup.Get(-398642867 ^ -640457948 ^ 837701929), titleBox.Text.Trim());
					}
				}
				// Index 11 walks the fileTable rows in order. For each one it builds pieces from
				// the input around the row's time, runs a command on the row's file, and joins
				// everything into text5. input2 starts as currentPath and then becomes text5, so
				// each row works on the previous result.
				if (MediaTypeBox.SelectedIndex == 11)
				{
					string input2 = currentPath;
					int num30 = 0;
					foreach (DataRow row17 in fileTable.Rows)
					{
						string str2 = StringLookup.Get(1698760291 ^ 1698788511) + Path.GetExtension(currentPath);
						string str3 = StringLookup.Get(-1687297609 ^ -1687317827) + Path.GetExtension(currentPath);
						string text32 = row17[0].ToString();
						// An empty time in column 0 stops the section. A five-character time gets
						// a looked-up prefix before Convert.ToDateTime parses it.
						if (text32.Length == 0)
						{
							SetControlsEnabled(true);
							MessageBox.Show("Not found file", "Talranor");
							return;
						}
						if (text32.Length == 5)
						{
							text32 = StringLookup.Get(811053438 ^ 811056136) + text32;
						}
						// num30 adds the column-5 values of all earlier rows to this row's time,
						// because each earlier row lengthened the result. For example, a row at 10
						// s with column 5 = 4 moves the next row's 20 s to 24 s.
						text6 = StringLookup.Get(unchecked(972119786 + -524314662) ^ 447806312) + input2 + StringLookup.Get(unchecked(1929778150 + -1428960778) ^ 500805364) + (TimeSpan.Parse(Convert.ToDateTime(text32).ToString("HH:mm:ss.fff")).TotalSeconds + num30) + StringLookup.Get(~-760027744 ^ 760047885) + str2;
						LaunchHiddenProcess(text6);
						// Each command is followed by a one-second pause before the next one
						// starts.
						Thread.Sleep(1000);
						text6 = StringLookup.Get(-389299027 ^ -389297919) + input2 + StringLookup.Get(unchecked(-(-1130661606)) ^ 1130689604) + (TimeSpan.Parse(Convert.ToDateTime(text32).ToString("HH:mm:ss.fff")).TotalSeconds + num30) + StringLookup.Get(-251943439 ^ -251931001) + (Convert.ToInt32(row17[5]) + num30) + StringLookup.Get(-1687297609 ^ -1687317787) + str3;
						LaunchHiddenProcess(text6);
						Thread.Sleep(1000);
						LaunchHiddenProcess(StringLookup.Get(1718612772 ^ 1718615688) + Path.GetFileName(str2) + StringLookup.Get(576929367 >> 4 ^ 36068107));
						Thread.Sleep(1000);
						LaunchHiddenProcess(StringLookup.Get(-1281668720 ^ -1419162496 ^ 418515132) + row17[2].ToString() + StringLookup.Get(781496420 ^ 781507376));
						Thread.Sleep(1000);
						LaunchHiddenProcess(StringLookup.Get(unchecked(1892787074 + -815267202) ^ 1077521324) + Path.GetFileName(str3) + StringLookup.Get(1996421492 ^ 1996395184));
						Thread.Sleep(1000);
						text6 = StringLookup.Get(1820043763 ^ -2121545372 ^ -303033597) + text5;
						LaunchHiddenProcess(text6);
						Thread.Sleep(1000);
						// After each row, the two pieces and three looked-up files are deleted,
						// and failed deletes are ignored.
						try
						{
							File.Delete(str2);
						}
						catch
						{
						}
						try
						{
							File.Delete(str3);
						}
						catch
						{
						}
						try
						{
							File.Delete(StringLookup.Get(1898400519 ^ 1898389849));
						}
						catch
						{
						}
						try
						{
							File.Delete(StringLookup.Get(2013967417 ^ 2013976831));
						}
						catch
						{
						}
						try
						{
							File.Delete(StringLookup.Get(unchecked(972119786 + -524314662) ^ 447781406));
						}
						catch
						{
						}
						// The offset grows by this row's column 5, and the output becomes the next
						// row's input.
						num30 += Convert.ToInt32(row17[5]);
						input2 = text5;
					}
				}
				if (MediaTypeBox.SelectedIndex == 12)
				{
					LaunchHiddenProcess(StringLookup.Get(661944070 ^ 661945002) + currentPath + StringLookup.Get(-415644140 ^ -415649246) + text5);
				}
				if (MediaTypeBox.SelectedIndex == 13)
				{
					// Index 13 writes to a looked-up extension instead of the input's extension.
					albumBox.Text = DateTime.Now.ToString("yyyyMMddHHmmss") + StringLookup.Get(unchecked(1929778150 + -1428960778) ^ 500814286);
					text5 = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
					LaunchHiddenProcess(StringLookup.Get(1957266983 ^ 1957268363) + currentPath + StringLookup.Get(~1485116132 ^ -1485133185) + text5);
				}
				// Index 14 names the output after the input plus a suffix chosen by
				// accentComboBox. If none of indexes 0 to 3 is selected, albumBox keeps the
				// timestamp name. ConvertMedia writes the result.
				if (MediaTypeBox.SelectedIndex == 14)
				{
					if (accentComboBox.SelectedIndex == 0)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(1453936581 << 6 ^ -1437336644);
					}
					if (accentComboBox.SelectedIndex == 1)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(472286411 ^ 472289219);
					}
					if (accentComboBox.SelectedIndex == 2)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(-461661875 ^ -461663635);
					}
					if (accentComboBox.SelectedIndex == 3)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(2073619321 ^ 2073617867);
					}
					text5 = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
					ConvertMedia(currentPath, text5);
				}
				// Index 15 lists every image as an input, adds one fragment per image numbered
				// from 1, and ends with a fragment that uses count + 1.
				if (MediaTypeBox.SelectedIndex == 15)
				{
					text6 = StringLookup.Get(62866640 ^ -141428734 ^ -198266498) + currentPath;
					foreach (DataRow row18 in fileTable.Rows)
					{
						text6 = text6 + StringLookup.Get(-1854818326 << 5 ^ 775340564) + row18[2].ToString() + StringLookup.Get(unchecked(778015568 + -1595833200) ^ -817816412);
					}
					text6 += StringLookup.Get(unchecked(1372612501 + -946830584) ^ 425762733);
					int num31 = 0;
					foreach (DataRow row19 in fileTable.Rows)
					{
						num31 = row19.Table.Rows.IndexOf(row19);
						text6 = text6 + StringLookup.Get(-251943439 ^ -251939927) + (num31 + 1) + StringLookup.Get(1975706706 ^ 1975685424);
					}
					text6 = text6 + StringLookup.Get(-1376731581 ^ 574979287 ^ -1883916296) + (fileTable.Rows.Count + 1) + StringLookup.Get(1103119529 ^ -896799928 ^ -1957963165) + text5;
					LaunchHiddenProcess(text6);
				}
				if (MediaTypeBox.SelectedIndex == 16)
				{
					// Index 16 checks that the start does not exceed the end and the end does not
					// exceed the duration, then passes the start and the length (end minus start).
					if (echoUpDown.Value > ClipLengthInput.Value || ClipLengthInput.Value > (decimal)videoDuration)
					{
						MessageBox.Show("Invaild time data!", "Talranor");
						SetControlsEnabled(true);
						return;
					}
					text6 = StringLookup.Get(49855292 << 6 ^ -1104231764) + currentPath + StringLookup.Get(unchecked(-159671270 - 1025345620) ^ -1184995822) + echoUpDown.Value + StringLookup.Get(-371641701 ^ -371631683) + (ClipLengthInput.Value - echoUpDown.Value) + StringLookup.Get(948348110 ^ 948349386) + text5;
					LaunchHiddenProcess(text6);
				}
				// Index 17 names the output the same way as index 14, using layoutComboBox, and
				// writes it through ConvertAudio.
				if (MediaTypeBox.SelectedIndex == 17)
				{
					if (layoutComboBox.SelectedIndex == 0)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(-1941031427 << 2 ^ 825813690);
					}
					if (layoutComboBox.SelectedIndex == 1)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(-371641701 ^ -371638647);
					}
					if (layoutComboBox.SelectedIndex == 2)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(-538573206 ^ -538559696);
					}
					if (layoutComboBox.SelectedIndex == 3)
					{
						albumBox.Text = Path.GetFileNameWithoutExtension(currentPath) + StringLookup.Get(unchecked(-1357926158 + -778216377) ^ -2136144989);
					}
					text5 = titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim();
					ConvertAudio(currentPath, text5);
				}
				// Shared cleanup: if no file exists at the output path, albumBox is cleared so it
				// does not name a missing file.
				busyLabel.Visible = false;
				SetControlsEnabled(true);
				if (!File.Exists(titleBox.Text.Trim() + Path.DirectorySeparatorChar + albumBox.Text.Trim()))
				{
					albumBox.Text = "";
				}
				// ReleaseMemory runs last, after the output check.
				ReleaseMemory();
			}
		}
	}
}
