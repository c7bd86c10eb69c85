using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        // Handlers the designer hooks up whose bodies were lost.

        private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void OnPlaceholderEvent(object sender, EventArgs e)
        {
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileTextBox.Text = openFileDialog.FileName;
            }
        }

        private void OnActiveGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            activeGrid = (DataGridView)sender;
        }

        private void OnConvertClick(object sender, EventArgs e)
        {
            if (dataGrid.CurrentRow != null)
            {
                DataGrid_CellContentClick(dataGrid, new DataGridViewCellEventArgs(dataGrid.Columns["开始时间"].Index, dataGrid.CurrentRow.Index));
            }
        }

        private void OnSecondaryRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }

        private void OnFrontCheckedChanged(object sender, EventArgs e)
        {
            TopMost = autoScrollCheckBox.Checked;
        }

        private void OnReloadClick(object sender, EventArgs e)
        {
            mediaPlayer.Size = new Size(savedPlayerWidth, savedPlayerHeight);
        }

        private void ToggleVideoSize(object sender, EventArgs e)
        {
            if (mediaPlayer.Width == savedPlayerWidth)
            {
                mediaPlayer.Size = new Size(ClientSize.Width - mediaPlayer.Left * 2, ClientSize.Height - mediaPlayer.Top);
                mediaPlayer.BringToFront();
                videoSizeLabel.BringToFront();
                sizeLabel.BringToFront();
            }
            else
            {
                OnReloadClick(sender, e);
            }
        }

        private void LoadSelectedVideo(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            currentPath = fileGrid.Rows[e.RowIndex].Cells[0].Value.ToString();
            pathTextBox.Text = currentPath;
            mediaPlayer.URL = currentPath;
            double[] mySize = GetVideoSize(currentPath);
            videoWidth = (int)mySize[0];
            videoHeight = (int)mySize[1];
            videoDuration = mySize[2];
            SizeLabel.Text = mySize[0].ToString() + "*" + mySize[1].ToString() + " 时长:" + videoDuration.ToString("0.00");
            DurationInput.Value = (decimal)videoDuration;
            ClipLengthInput.Value = (decimal)videoDuration <= 10 ? (decimal)videoDuration : 10;
        }

        // mixes the row's audio into the video from its start time, fading out until its end time
        private void MixFade(DataRow row, string outputPath)
        {
            double start = Convert.ToDateTime(row["开始时间"]).TimeOfDay.TotalSeconds;
            double length = Convert.ToDateTime(row["结束时间"]).TimeOfDay.TotalSeconds - start;
            string delay = ((int)(start * 1000)).ToString();
            LaunchHiddenProcess("-y -i \"" + currentPath + "\" -i \"" + row[2].ToString() + "\" -filter_complex \"[1:a]atrim=0:" + length
                + ",afade=t=out:st=0:d=" + length + ",adelay=" + delay + "|" + delay + "[a1];[0:a][a1]amix=inputs=2:duration=first[a]\" -map 0:v -map \"[a]\" -c:v copy \"" + outputPath + "\"");
        }
    }
}
