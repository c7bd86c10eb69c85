// Stand-in for ThoughtWorks.QRCode (QRCodeEncoder), which no registry serves here.
// It hands on to QRCoder: a real QR code of the text, drawn black on white with QRCodeScale
// pixels per module (quiet zone included).
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            BYTE,
        }

        public enum ERROR_CORRECTION
        {
            M,
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        // 0 chooses the smallest version that holds the text.
        public int QRCodeVersion { get; set; }

        public int QRCodeScale { get; set; } = 4;

        public Bitmap Encode(string content, Encoding encoding)
        {
            bool utf8 = encoding is UTF8Encoding && !IsLatin1(content);
            int version = QRCodeVersion > 0 ? QRCodeVersion : -1;
            using (var generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M, utf8, false, QRCodeGenerator.EciMode.Default, version))
            {
                int scale = QRCodeScale > 0 ? QRCodeScale : 1;
                int modules = data.ModuleMatrix.Count;
                var bitmap = new Bitmap(modules * scale, modules * scale);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    for (int y = 0; y < modules; y++)
                    {
                        for (int x = 0; x < modules; x++)
                        {
                            if (data.ModuleMatrix[y][x])
                                g.FillRectangle(Brushes.Black, x * scale, y * scale, scale, scale);
                        }
                    }
                }
                return bitmap;
            }
        }

        private static bool IsLatin1(string text)
        {
            foreach (char c in text)
            {
                if (c > 0xFF)
                    return false;
            }
            return true;
        }
    }
}
