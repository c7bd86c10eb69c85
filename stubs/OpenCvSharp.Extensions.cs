// Stand-in for OpenCvSharp.Extensions (BitmapConverter), which is not in the OpenCvSharp4 package
// and which no registry serves here. Real conversions between System.Drawing.Bitmap and Mat,
// copying the pixel rows: 24bppRgb <-> CV_8UC3 (BGR); 32bppArgb, 32bppPArgb and 32bppRgb (made
// opaque) -> CV_8UC4 (BGRA) -> 32bppArgb; 8bpp indexed with a grey palette <-> CV_8UC1. Other
// bitmap formats are first redrawn as 32bppArgb (CV_8UC4).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        public static Mat ToMat(Bitmap src)
        {
            if (src == null)
                throw new ArgumentNullException(nameof(src));
            switch (src.PixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                    return Copy(src, MatType.CV_8UC3, 3);
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppRgb:
                    return Copy(src, MatType.CV_8UC4, 4);
                case PixelFormat.Format8bppIndexed when IsGreyPalette(src.Palette):
                    return Copy(src, MatType.CV_8UC1, 1);
                default:
                    using (var argb = new Bitmap(src.Width, src.Height, PixelFormat.Format32bppArgb))
                    {
                        using (Graphics g = Graphics.FromImage(argb))
                            g.DrawImage(src, 0, 0, src.Width, src.Height);
                        return Copy(argb, MatType.CV_8UC4, 4);
                    }
            }
        }

        public static Bitmap ToBitmap(Mat src)
        {
            if (src == null)
                throw new ArgumentNullException(nameof(src));
            PixelFormat format;
            int channels;
            if (src.Type() == MatType.CV_8UC1)
            {
                format = PixelFormat.Format8bppIndexed;
                channels = 1;
            }
            else if (src.Type() == MatType.CV_8UC3)
            {
                format = PixelFormat.Format24bppRgb;
                channels = 3;
            }
            else if (src.Type() == MatType.CV_8UC4)
            {
                format = PixelFormat.Format32bppArgb;
                channels = 4;
            }
            else
            {
                throw new NotSupportedException("BitmapConverter.ToBitmap: Mat type " + src.Type() + " is not supported (CV_8UC1, CV_8UC3 or CV_8UC4).");
            }

            int rows = src.Rows, cols = src.Cols;
            var bitmap = new Bitmap(cols, rows, format);
            if (format == PixelFormat.Format8bppIndexed)
            {
                ColorPalette palette = bitmap.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                bitmap.Palette = palette;
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, format);
            try
            {
                int rowBytes = cols * channels;
                var row = new byte[rowBytes];
                long step = src.Step();
                long start = src.Data.ToInt64();
                for (int y = 0; y < rows; y++)
                {
                    Marshal.Copy(new IntPtr(start + y * step), row, 0, rowBytes);
                    Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), rowBytes);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        // Copies the bitmap's rows into a new Mat of the given type.
        private static Mat Copy(Bitmap src, MatType type, int channels)
        {
            int width = src.Width, height = src.Height;
            PixelFormat format = src.PixelFormat;
            Color[] palette = type == MatType.CV_8UC1 ? src.Palette.Entries : null;
            var mat = new Mat(height, width, type);
            BitmapData data = src.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, format);
            try
            {
                int rowBytes = width * channels;
                var row = new byte[rowBytes];
                long step = mat.Step();
                long start = mat.Data.ToInt64();
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, rowBytes);
                    if (palette != null)
                        MapPalette(row, palette);
                    else if (format == PixelFormat.Format32bppRgb)
                        SetOpaque(row);
                    Marshal.Copy(row, 0, new IntPtr(start + y * step), rowBytes);
                }
            }
            finally
            {
                src.UnlockBits(data);
            }
            return mat;
        }

        private static bool IsGreyPalette(ColorPalette palette)
        {
            foreach (Color c in palette.Entries)
            {
                if (c.R != c.G || c.G != c.B)
                    return false;
            }
            return palette.Entries.Length > 0;
        }

        // 32bppRgb leaves the fourth byte unused: make it an opaque alpha.
        private static void SetOpaque(byte[] row)
        {
            for (int i = 3; i < row.Length; i += 4)
                row[i] = 255;
        }

        // Indexed grey pixels become their grey levels.
        private static void MapPalette(byte[] row, Color[] entries)
        {
            for (int i = 0; i < row.Length; i++)
                row[i] = row[i] < entries.Length ? entries[row[i]].R : (byte)0;
        }
    }
}
