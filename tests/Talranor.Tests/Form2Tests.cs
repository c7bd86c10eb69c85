using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Talranor.UI;
using Xunit;

public class Form2Tests
{
    // 太极: the star field is drawn and saved as a PNG with a transparent centre;
    // the stars lie inside the canvas, none on its left edge (FillStarPolygon's centre and points count)
    [Fact]
    public void TaijiSavesStarFieldPng()
    {
        var before = Directory.GetFiles(".", "*.png");
        using (var form = new Form2())
            typeof(Form2).GetMethod("TaijiButton_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        var png = Directory.GetFiles(".", "*.png").Except(before).Single();
        try
        {
            using (var bmp = new Bitmap(png))
            {
                Assert.Equal(new Size(720, 1280), bmp.Size);
                Assert.Equal(0, bmp.GetPixel(360, 640).A);
                for (int y = 40; y < 500; y++)
                    Assert.True(bmp.GetPixel(5, y).G < 100, "star on the left edge at y=" + y);
            }
        }
        finally { File.Delete(png); }
    }
}
