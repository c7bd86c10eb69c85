using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talranor.UI
{
    // The program's own player window: plays MediaFile in the player control.
    public class TalranorMediaPlayer : Form
    {
        private AxWMPLib.AxWindowsMediaPlayer mediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();

        public string MediaFile { get; set; }

        public TalranorMediaPlayer()
        {
            Text = "播放器";
            ClientSize = new Size(800, 480);
            StartPosition = FormStartPosition.CenterScreen;
            mediaPlayer.Dock = DockStyle.Fill;
            Controls.Add(mediaPlayer);
            Load += new EventHandler(TalranorMediaPlayer_Load);
            FormClosing += new FormClosingEventHandler(TalranorMediaPlayer_FormClosing);
        }

        private void TalranorMediaPlayer_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(MediaFile))
            {
                Text = "播放器 - " + System.IO.Path.GetFileName(MediaFile);
                mediaPlayer.URL = MediaFile;
                mediaPlayer.Ctlcontrols.play();
            }
        }

        private void TalranorMediaPlayer_FormClosing(object sender, FormClosingEventArgs e)
        {
            mediaPlayer.Ctlcontrols.stop();
        }
    }
}
