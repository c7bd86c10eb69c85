/*
 * Builds an animated GIF on a stream. Each frame is saved through System.Drawing's GIF encoder
 * into memory, and pieces at fixed byte offsets are copied out. The offsets assume the saved frame
 * carries a 256-colour global table. The first AddFrame writes the header, screen descriptor,
 * global palette and NETSCAPE loop block. Every AddFrame writes a graphic control extension and
 * the image descriptor with its data. Dispose writes the trailer, so it must come after the last
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Talranor.BLL
{
    /// <summary>
    /// GIF 输出（需要引用 System.Drawing）
    /// </summary>
    public class GifEncoder : System.IDisposable
    {
        /// <summary>
        /// Width and height, when set, replace the first frame's size in the screen descriptor. A
        /// null repeatCount is written as 0.
        /// </summary>
        private readonly int? _width;
        private readonly int? _height;
        private readonly int? _repeatCount;
        private readonly System.IO.Stream _stream;
        private bool _firstFrame = true;
        /// <summary>
        /// 帧间隔
        /// </summary>
        public TimeSpan FrameDelay { get; set; }

        /// <summary>
        /// 输出 GIF
        /// </summary>
        /// <param name="stream">输出流</param>
        /// <param name="width">GIF宽度，默认取第一帧宽度</param>
        /// <param name="height">GIF高度，默认取第一帧高度</param>
        /// <param name="repeatCount">重复次数。0 表示一直重复，默认 0</param>
        public GifEncoder(
            System.IO.Stream stream,
            int? width = null, 
            int? height = null, 
            int? repeatCount = null)
        {
            _stream = stream;
            _width = width;
            _height = height;
            _repeatCount = repeatCount;
        }

        /// <summary>
        /// 输出帧
        /// （最好所有帧的大小宽高一致且从左到右从上到下叠加。当然也允许部分帧可以四周透明，只要最后叠加结果正确即可）
        /// </summary>
        /// <param name="img">要输出的帧</param>
        /// <param name="x">帧左边距。默认 0</param>
        /// <param name="y">帧顶边距。默认 0</param>
        /// <param name="frameDelay">帧间隔</param>
        public void AddFrame(
            System.Drawing.Image img, 
            int x = 0, 
            int y = 0, 
            TimeSpan? frameDelay = null)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                img.Save(ms, ImageFormat.Gif);
                // GIF头
                if (_firstFrame)
                {
                    WriteHeader(ms, img.Width, img.Height);
                }
                // 控制块：使用该帧图像数据之前的参数设置
                WriteGraphControl(ms, frameDelay.GetValueOrDefault(this.FrameDelay));
                // 图像数据
                WriteImageData(ms, !_firstFrame, x, y, img.Width, img.Height);
            }
            // Clearing the flag after the first frame makes only that call write the header and
            // global palette.
            _firstFrame = false;
        }
        private void WriteHeader(System.IO.Stream ms, int width, int height)
        {
            // GIF标志"GIF"
            WriteString("GIF");
            // GIF版本号"87a"
            WriteString("87a");
            // 宽度
            WriteWord(_width ?? width);
            // 长度
            WriteWord(_height ?? height);
            // 打包字段
            ms.Position = 10;
            // b0-b2	全局颜色列表大小，颜色个数=2^（N+1）
            // b3	分类标志，对于GIF89a，0=图像按照优先顺序排序、1=图像按照降序排序
            // b4-b6	图像颜色深度，比特数=（该值+1）
            // b7	全局颜色列表标志，0=没有全局颜色列表、1=有全局颜色列表
            WriteByte(ms.ReadByte());
            WriteByte(0);// 背景颜色索引（Background Color Index）
            // A pixel aspect ratio byte of 0 means no aspect information.
            WriteByte(0);
            // 全局颜色列表
            WriteGlobaPalette(ms);
            // 添加Netscape循环标志为0确保循环
            WriteWord(0xFF21); // 标识扩展块Extension.
            WriteByte(0x0B); // Size of app block. 该块长11字节.
            WriteString("NETSCAPE2.0");
            // One 3-byte sub-block follows: id 1, then the 16-bit repeat count. The final 0 ends
            // the extension.
            WriteByte(3);
            WriteByte(1);
            WriteWord(_repeatCount ?? 0); // repeat count for images.
            WriteByte(0);
        }
        private void WriteGlobaPalette(System.IO.Stream ms)
        {
            // Offset 13 is 6 signature bytes plus 7 descriptor bytes. 768 bytes hold 256 RGB
            // entries of 3 bytes each.
            ms.Position = 13;
            var colors = new byte[768];
            ms.Read(colors, 0, colors.Length);
            _stream.Write(colors, 0, colors.Length);
        }
        /// <summary>
        /// 写图形控制
        /// </summary>
        private void WriteGraphControl(System.IO.Stream ms, TimeSpan delay)
        {
            // 781 is 13 + 768, where the encoder's own control extension starts. b[3] is its
            // packed byte and b[6] its transparent index.
            ms.Position = 781; // 再跳过8个字节
            byte[] b = new byte[8];
            ms.Read(b, 0, b.Length);
            WriteWord(0xF921);// Graphic Control Extension块起始
            WriteByte(0x04);// 块大小，固定为4
            // Clearing bit 3 and then setting it forces that bit on within the disposal-method
            // bits 2–4, and keeps the others.
            WriteByte((b[3] & 0xf7) | 0x08);// 打包字段，b2-b4用于处置方法
            // The delay is in hundredths of a second, so 100 ms becomes 10. Convert.ToInt32 rounds
            // to the nearest even value on ties.
            WriteWord(System.Convert.ToInt32(delay.TotalMilliseconds / 10));// 延时1/100秒 
            WriteByte(b[6]);// 透明颜色索引
            WriteByte(0);// 块终结器，固定为0
        }
        /// <summary>
        /// 写图像数据
        /// </summary>
        private void WriteImageData(System.IO.Stream ms, bool topleft, int x, int y, int width, int height)
        {
            // 789 is 781 + 8. b[0] is the image separator, b[1..8] are position and size (replaced
            // by x, y, width and height), b[9] is the packed byte, and b[10] is the LZW minimum
            // code size.
            ms.Position = 789;
            byte[] b = new byte[11];
            ms.Read(b, 0, b.Length);
            WriteByte(b[0]);
            WriteWord(x); // 左边距
            WriteWord(y); // 顶边距
            WriteWord(width);
            WriteWord(height);
            if (topleft)
            {
                // 局部颜色列表标志：0=没有局部颜色列表，用全局，1=有局部颜色列表
                ms.Position = 10;
                // For later frames, this keeps the low six bits of the screen-descriptor packed
                // byte and sets bit 7, the local table flag. The frame's own palette is then
                // written as its local colour table.
                WriteByte((ms.ReadByte() & 0x3F) | 0x80);
                // 局部颜色列表
                WriteGlobaPalette(ms);
            }
            else
            {
                // The first frame sets no local-table flag and relies on the global palette copied
                // from the same image.
                WriteByte((b[9] & 0x07) | 0x07);
            }
            WriteByte(b[10]);
            // 800 is 789 + 11. Each data sub-block is a length byte plus that many bytes, copied
            // until a zero length or the end of the stream (ReadByte returns -1).
            ms.Position = 800;
            for (int len = ms.ReadByte(); len > 0; len = ms.ReadByte())
            {
                byte[] buf = new byte[len];
                ms.Read(buf, 0, len);
                _stream.WriteByte(System.Convert.ToByte(len));
                _stream.Write(buf, 0, len);
            }
            // 终止符是字节0
            _stream.WriteByte(0);
        }
        private void WriteByte(int b)
        {
            // Convert.ToByte throws OverflowException for values outside 0–255.
            _stream.WriteByte(System.Convert.ToByte(b));
        }
        private void WriteWord(int w)
        {
            // Low byte first, so 300 is written as 0x2C, 0x01, and 0xF921 as 0x21, 0xF9.
            _stream.WriteByte(System.Convert.ToByte(w & 0xFF));
            _stream.WriteByte(System.Convert.ToByte((w >> 8) & 0xFF));
        }
        private void WriteString(string str)
        {
            // Each character is narrowed to its low byte.
            _stream.Write(str.ToCharArray().Select(c => (byte)c).ToArray(), 0, str.Length);
        }

        /// <summary>
        /// 释放资源。主要是写入 GIF结束标记和刷新缓冲区。
        /// 注：GIF 结束标志字节要正确输出，否则最后一帧将会被忽略。
        /// </summary>
        public void Dispose()
        {
            // 0x3B is the GIF trailer. The stream is flushed here but not closed.
            WriteByte(0x3B);
            _stream.Flush();
        }
    }
}
