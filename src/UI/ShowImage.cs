using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Talranor.UI
{
    // Shows the image file of an image-list row.
    public class ShowImage : Form
    {
        private PictureBox pictureBox = new PictureBox();

        public string imgFile { get; set; }

        public ShowImage()
        {
            Text = "查看图片";
            ClientSize = new Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(pictureBox);
            Load += new EventHandler(ShowImage_Load);
        }

        private void ShowImage_Load(object sender, EventArgs e)
        {
            if (File.Exists(imgFile))
            {
                Text = imgFile;
                pictureBox.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(imgFile)));
            }
        }
    }
}
