using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void SplashShowsItsImageAndCentresItsTitle()
        {
            var splash = new StartForm();
            splash.Show();
            Assert.NotNull(splash.BackgroundImage);
            Assert.StartsWith(" ", splash.Text);
            Assert.Equal(ResourceStrings.StringLookup.GetString(46230), splash.Text.Trim());
            splash.Close();
        }

        // A number box of the shown main window, read off the screen: its digits are drawn left of its arrows.
        [Fact]
        public void NumberBoxesShowTheirValues()
        {
            var media = new Media();
            media.Show();
            var box = (NumericUpDown)typeof(Media).GetField("OpacityInput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(media);
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Rectangle digits = box.RectangleToScreen(new Rectangle(0, 0, box.Width - 18, box.Height));
            using (var shot = new Bitmap(digits.Width, digits.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.CopyFromScreen(digits.Location, Point.Empty, digits.Size);
                }
                Assert.Contains(Enumerable.Range(0, shot.Width * shot.Height), p => shot.GetPixel(p % shot.Width, p / shot.Width).GetBrightness() < 0.3);
            }
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Dispose();
            }
        }
    }
}
