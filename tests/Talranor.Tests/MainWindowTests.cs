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
    }
}
