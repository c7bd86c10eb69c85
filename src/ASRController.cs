/*
 * Turns a chosen media file into transcript rows in dataTable. The click handler checks the path,
 * prices the job from the media duration and shows a payment dialog. It converts some file types
 * to an output file with a hidden process, then awaits TencentWav2Time and applies optional
 * follow-up steps. RecognizeWavInChunks splits a WAV into 240-second pieces and transcribes each
 * piece in turn through cacheManager. For each piece it waits for a nonzero recognition state and
 * then merges the result rows.
 */
using Talranor.BLL;
using Persistence;
using ResourceStrings;
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Talranor.UI
{
	public partial class Media : Form
	{
		private async void RecognizeWavInChunks(string wavfile)
		{
			// Rows from every chunk are appended, so earlier results are cleared first.
			dataTable.Rows.Clear();
			int chunkLength = 240;
			string[] chunkFiles = new string[] { wavfile };
			if (videoDuration > chunkLength)
			{
				int totalSeconds = (int)videoDuration;
				int remainder = totalSeconds % chunkLength;
				// Ceiling division: a 500-second file has remainder 20, so (500 + 220) / 240 gives
				// 3 chunks, while exactly 480 seconds gives 2.
				chunkFiles = new string[(totalSeconds + (remainder == 0 ? 0 : chunkLength - remainder)) / chunkLength];
				for (int chunkIndex = 0; chunkIndex < chunkFiles.Length; chunkIndex++)
				{
					chunkFiles[chunkIndex] = StringLookup.GetString(~-1231043404 ^ 1231042367) + chunkIndex.ToString() + StringLookup.GetString(-(1631185164) ^ -1631184154);
				}
				for (int splitIndex = 0; splitIndex < chunkFiles.Length; splitIndex++)
				{
					try
					{
						// Removes any leftover chunk with the same name before splitting; delete
						// errors are ignored.
						File.Delete(chunkFiles[splitIndex]);
					}
					catch
					{
					}
					// Chunk i spans i*240 to (i+1)*240 seconds, except the last, which ends at the
					// full duration (480–500 in the 500-second example).
					new NAudioData().SplitWav(wavfile, chunkFiles[splitIndex], TimeSpan.FromSeconds(splitIndex * chunkLength), splitIndex == chunkFiles.Length - 1 ? TimeSpan.FromSeconds(videoDuration) : TimeSpan.FromSeconds((splitIndex + 1) * chunkLength));
				}
			}
			for (int fileIndex = 0; fileIndex < chunkFiles.Length; fileIndex++)
			{
				// A chunk that the split did not produce is skipped rather than sent for
				// recognition.
				if (!File.Exists(chunkFiles[fileIndex]))
				{
					continue;
				}
				cacheManager.StartConversationTranscription(chunkFiles[fileIndex], StringLookup.GetString(-1255225231 ^ -1255268141), formatCombo.SelectedValue.ToString(), 0);
				int waitCount = 0;
				// Polls once a second; after about 300 seconds with state still 0 the UI is
				// re-enabled and the whole run stops.
				while (cacheManager.GetRecognitionState() == 0)
				{
					Thread.Sleep(1000);
					if (waitCount > 300)
					{
						busyLabel.Visible = false;
						SetControlsEnabled(true);
						MessageBox.Show(StringLookup.GetString(1381588040 ^ 1381585118), StringLookup.GetString(~-1231043404 ^ 1231042979));
						return;
					}
					waitCount++;
				}
				// A copy is taken so later reads of the result table do not change the rows being
				// merged.
				DataTable resultTable = cacheManager.GetResultTable().Copy();
				waitCount = 0;
				// Gives the results a few more one-second re-reads, about five in all, before
				// merging whatever is present.
				while (resultTable.Rows.Count == 0)
				{
					Thread.Sleep(1000);
					resultTable = cacheManager.GetResultTable().Copy();
					if (waitCount > 3)
					{
						break;
					}
					waitCount++;
				}
				if (resultTable == null)
				{
					busyLabel.Visible = false;
					SetControlsEnabled(true);
					MessageBox.Show(StringLookup.GetString(-(1717301458) ^ -1717304392), StringLookup.GetString(-(-327853146) ^ 327853746));
					return;
				}
				dataStore.CopyMatchingRows(dataTable, resultTable);
			}
			// Chunk files are deleted only when a split happened, so the caller's original WAV is
			// never removed.
			if (chunkFiles.Length > 1)
			{
				for (int cleanupIndex = 0; cleanupIndex < chunkFiles.Length; cleanupIndex++)
				{
					try
					{
						File.Delete(chunkFiles[cleanupIndex]);
					}
					catch
					{
					}
				}
			}
		}

		private async void RecognizeButton_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(pathTextBox.Text))
			{
				MessageBox.Show(StringLookup.GetString(1439861937 ^ 1439860509), StringLookup.GetString(-1687297609 ^ -1687297185));
				return;
			}
			mediaPlayer.Ctlcontrols.stop();
			mediaPlayer.URL = null;
			// Clearing the limit here means the check after the dialog passes only if the limit
			// became nonzero while it was shown.
			apiClient.SetMaxCost(decimal.Zero);
			videoDuration = GetVideoSize(pathTextBox.Text)[2];
			if (videoDuration > 1d)
			{
				if (balanceAmount == decimal.Zero)
				{
					// Doubles single quotes so the key stays inside the quoted literal of the
					// query text.
					string accountKey = (Convert.ToString(apiClient.GetSpeechKey()) ?? string.Empty).Replace("'", "''");
					DataTable priceTable = new SqlDataAccess().QueryDataTable(StringLookup.GetString(-116705510 >> 3 ^ -14578097) + accountKey + StringLookup.GetString(~1485116132 ^ -1485121805));
					if (priceTable.Rows.Count > 0)
					{
						balanceAmount = Convert.ToDecimal(priceTable.Rows[0][StringLookup.GetString(1958951015 ^ 584654481 ^ 1444597732)]);
						feeAmount = Convert.ToDecimal(priceTable.Rows[0][StringLookup.GetString(-(-894236914) ^ 894177750)]);
					}
					else
					{
						// Without a matching price row, a rate of 10.00 and a minimum of 1 are
						// used.
						balanceAmount = 10.00m;
						feeAmount = decimal.One;
					}
					priceTable.Clear();
				}
				decimal cost = Math.Round(balanceAmount * ((decimal)videoDuration / 3600m), 2);
				paymentClient.Text = string.Concat(new string[]
				{
					StringLookup.GetString(1901393228 + 159111818 ^ 2060461792),
					balanceAmount.ToString(StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905275024)),
					StringLookup.GetString(-1941087447 ^ -1941065105),
					feeAmount.ToString(StringLookup.GetString(-(869891733) ^ -869874235)),
					StringLookup.GetString(1381588040 ^ 1381610768),
					videoDuration.ToString(),
					StringLookup.GetString(369356511 >> 5 ^ 11539610)
				});
				paymentClient.TotalAmount = cost < feeAmount ? feeAmount : cost;
				paymentClient.ShowDialog();
				if (apiClient.GetMaxCost() == decimal.Zero)
				{
					return;
				}
			}
			SetControlsEnabled(false);
			busyLabel.BringToFront();
			busyLabel.Visible = true;
			// Lets the busy label paint before the long blocking work starts.
			Application.DoEvents();
			string outputPath = Application.StartupPath + StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659803576) + DateTime.Now.ToString(StringLookup.GetString(-461661875 ^ -461663553)) + StringLookup.GetString(-143862685 ^ -143861647);
			string extension = Path.GetExtension(currentPath).ToLower();
			if (extension == StringLookup.GetString(-657633544 ^ -657636348)
				|| extension == StringLookup.GetString(~181498274 ^ -181500587)
				|| extension == StringLookup.GetString(49855292 << 6 ^ -1104231392)
				|| extension == StringLookup.GetString(-1642167773 ^ -1642165961))
			{
				LaunchHiddenProcess(string.Concat(new string[]
				{
					StringLookup.GetString(-(869891733) ^ -869888651),
					currentPath,
					StringLookup.GetString(1144559951 ^ 1144549417),
					outputPath,
					StringLookup.GetString(-2014577752 ^ -2014580500)
				}));
				// Waits for the converter's output; about 21 one-second polls without the file
				// ends the run with a message.
				int pollCount = 1;
				while (!File.Exists(outputPath))
				{
					Thread.Sleep(1000);
					if (pollCount > 20)
					{
						MessageBox.Show(StringLookup.GetString(~650945206 ^ -650922805), StringLookup.GetString(1957266983 ^ 1957266639));
						busyLabel.Visible = false;
						SetControlsEnabled(true);
						return;
					}
					pollCount++;
				}
			}
			else
			{
				// Other extensions are used directly without conversion.
				outputPath = currentPath;
			}
			clearButton.Tag = "";
			dataTable.Rows.Clear();
			await TencentWav2Time(outputPath);
			// A follow-up step runs only when an entry past the first is chosen in deviceComboBox
			// and its text differs from formatCombo's.
			if (deviceComboBox.SelectedIndex > 0 && formatCombo.Text != deviceComboBox.Text)
			{
				TranstoEng();
			}
			if (DeleteCheckBox.Checked)
			{
				DeleteMark();
			}
			if (sourceComboBox.SelectedIndex == 1)
			{
				// The second source option stamps the same two column values onto every result
				// row.
				foreach (DataRow row in dataTable.Rows)
				{
					row[StringLookup.GetString(unchecked(1892787074 + -815267202) ^ 1077511538)] = StringLookup.GetString(472286411 ^ 472280405);
					row[StringLookup.GetString(2073619321 ^ 2073608559)] = 1;
				}
			}
			dataGrid.Refresh();
			busyLabel.Visible = false;
			SetControlsEnabled(true);
			// Only a converted temporary file is deleted, never the user's own file.
			if (outputPath != currentPath && File.Exists(outputPath))
			{
				try
				{
					File.Delete(outputPath);
				}
				catch
				{
				}
			}
			// The limit is cleared again so a later run needs a fresh confirmation.
			apiClient.SetMaxCost(decimal.Zero);
		}
	}
}
