// Stand-in for PaddleSegSharp (PaddleSeg background matting with a native Windows library and a
// model), which no registry serves here and no package replaces: no matting is done. Seg decodes
// the image and writes it as a PNG to outputImagePath, its second argument. As "background" it takes the pixels within a
// small tolerance of the colour of the image's top-left corner pixel: with bgtransparent they become
// transparent; if bgImagePath names an existing image, they show that image (stretched to size).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace PaddleSegSharp
{
    public class MattingParameter
    {
        public bool bgtransparent;
    }

    public class PaddleSegMattingEngine
    {
        private const int Tolerance = 24;
        private MattingParameter parameter = new MattingParameter();

        // modelRootPath is not used: there is no model.
        public void Init(string modelRootPath, MattingParameter parameter)
        {
            this.parameter = parameter ?? new MattingParameter();
        }

        public void Seg(byte[] image, string outputImagePath, string bgImagePath)
        {
            Bitmap result;
            using (var stream = new MemoryStream(image))
            using (var source = new Bitmap(stream))
            {
                result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.DrawImage(source, 0, 0, source.Width, source.Height);
                }
            }
            using (result)
            {
                bool hasBackground = !string.IsNullOrEmpty(bgImagePath) && File.Exists(bgImagePath);
                if (parameter.bgtransparent || hasBackground)
                    ClearBackground(result);
                if (hasBackground)
                {
                    Bitmap background;
                    using (var stream = new MemoryStream(File.ReadAllBytes(bgImagePath)))
                    using (var bg = Image.FromStream(stream))
                    {
                        background = new Bitmap(result.Width, result.Height, PixelFormat.Format32bppArgb);
                        int w = result.Width, h = result.Height;
                        // Stretching blends the image's edges with transparency: let one source
                        // pixel reach past each edge.
                        int mx = (w + bg.Width - 1) / bg.Width, my = (h + bg.Height - 1) / bg.Height;
                        using (Graphics g = Graphics.FromImage(background))
                        {
                            g.DrawImage(bg, -mx, -my, w + 2 * mx, h + 2 * my);
                            g.DrawImage(result, 0, 0, w, h);
                        }
                    }
                    using (background)
                        background.Save(outputImagePath, ImageFormat.Png);
                }
                else
                {
                    result.Save(outputImagePath, ImageFormat.Png);
                }
            }
        }

        // Makes the pixels near the corner pixel's colour transparent.
        private static void ClearBackground(Bitmap bitmap)
        {
            var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                int length = Math.Abs(data.Stride) * bitmap.Height;
                var pixels = new byte[length];
                Marshal.Copy(data.Scan0, pixels, 0, length);
                byte b0 = pixels[0], g0 = pixels[1], r0 = pixels[2];
                for (int y = 0; y < bitmap.Height; y++)
                {
                    int row = y * data.Stride;
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        int i = row + x * 4;
                        if (Math.Abs(pixels[i] - b0) <= Tolerance && Math.Abs(pixels[i + 1] - g0) <= Tolerance && Math.Abs(pixels[i + 2] - r0) <= Tolerance)
                            pixels[i + 3] = 0;
                    }
                }
                Marshal.Copy(pixels, 0, data.Scan0, length);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }
    }
}
