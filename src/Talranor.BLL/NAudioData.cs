/*
 * Turns an audio file into a table of timed text lines. GetSpeechDt first converts MP3, M4A or PCM
 * input to a 16 kHz mono WAV through an external hidden process. It cuts the WAV into 40-second
 * pieces with SplitWav and sends each piece to SpeechTranscriber. It then calls GetTimeSpan, which
 * parses the WAV header and samples with ReadWAVFile into the shared wavdata list and finds spoken
 * segments by a loudness threshold. The transcribed text is split on full-width commas, and each
 * piece is paired by position with a segment's start and end times. SplitMp3 is a separate helper
 * that copies MP3 frames in a time range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using NAudio.Wave;

using VoiceTranscription;
using Gradients;

namespace Talranor.BLL
{
    /// <summary>
    /// Header fields and wavdata hold the state left by the last ReadWAVFile call, so the
    /// properties and GetTimeSpan depend on that call having run first.
    /// </summary>
    public class NAudioData
    {

        private String m_ChunkID;
        /// <summary>
        /// Widened from the 32-bit little-endian value read from the RIFF header.
        /// </summary>
        private Double m_ChunkSize;
        private string m_Format;
        private string m_SubchunkID;
        private Double m_SubchunkSize;
        private int m_AudioFormat;
        private int m_NumChannels;
        private int m_SampleRate;
        /// <summary>
        /// Byte rate from the header. GetTimeSpan divides by it to turn a sample index into
        /// seconds.
        /// </summary>
        public int AvgBytesPerSec;
        private int m_BlockAlign;
        private int m_BitsPerSample;
        private string m_SubchunkID2;
        private string m_ExtraParam;
        private int m_SubchunkSize2;

        /// <summary>
        /// Channel count, sample rate and bit depth as parsed by the last ReadWAVFile; they stay
        /// zero before any read.
        /// </summary>
        public int channel
        {
            get { return m_NumChannels; }
        }
        public int rate
        {
            get { return m_SampleRate; }
        }
        public int bit
        {
            get { return m_BitsPerSample; }
        }
       

        /// <summary>
        /// Parses the header fields in fixed order and then reads sample data into wavdata. An
        /// empty path returns at once and leaves all state unchanged.
        /// </summary>
        public void ReadWAVFile(string filePath)
        {
            if (filePath == "") return;
            
            //声明读取wav文件用到的变量
            byte[] m_ChunkID = new byte[4];
            byte[] m_ChunkSize = new byte[4];
            byte[] m_Format = new byte[4];
            byte[] m_SubchunkID = new byte[4];
            byte[] m_SubchunkSize = new byte[4];
            byte[] m_AudioFormat = new byte[2];
            byte[] m_NumChannels = new byte[2];
            byte[] m_SampleRate = new byte[4];
            byte[] m_ByteRate = new byte[4];
            byte[] m_BlockAlign = new byte[2];
            byte[] m_BitsPerSample = new byte[2];
            byte[] m_SubchunkID2 = new byte[4];
            byte[] m_SubchunkSize2 = new byte[4];

            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader reader = new BinaryReader(fs, Encoding.UTF8))
                {
                    //在二进制文件中（.wav格式）读取wav文件的每一部分
                    reader.Read(m_ChunkID, 0, 4);
                    reader.Read(m_ChunkSize, 0, 4);
                    reader.Read(m_Format, 0, 4);

                    //转化格式到char
                    this.m_ChunkID = byteToChar(m_ChunkID, 4);
                    // BytesToInteger needs four bytes, so 4-byte fields go in directly and 2-byte
                    // fields are first padded through bytearrycat.
                    Int64 val = BytesToInteger(m_ChunkSize);
                    
                    this.m_ChunkSize = val * 1d;
                    this.m_Format = byteToChar(m_Format, 4);

                    reader.Read(m_SubchunkID, 0, 4);
                    reader.Read(m_SubchunkSize, 0, 4);
                    reader.Read(m_AudioFormat, 0, 2);
                    reader.Read(m_NumChannels, 0, 2);
                    reader.Read(m_SampleRate, 0, 4);
                    reader.Read(m_ByteRate, 0, 4);
                    reader.Read(m_BlockAlign, 0, 2);
                    reader.Read(m_BitsPerSample, 0, 2);

                    //判断是否包含附加参数
                    UInt16 ext = 16;
                    if (byteToChar(m_SubchunkSize, 2) == ext.ToString())
                    {
                        // Stores the two size bytes as raw characters, not as a number.
                        byte[] m_ExtraParamSize = new byte[2];
                        reader.Read(m_ExtraParamSize, 0, 2);
                        this.m_ExtraParam = byteToChar(m_ExtraParamSize, 2);
                    }

                    //转化格式到char
                    this.m_SubchunkID = byteToChar(m_SubchunkID, 4);
                    this.m_SubchunkSize = BytesToInteger(m_SubchunkSize);
                    // bytearrycat copies the two bytes into a zeroed 4-byte array, so the value is
                    // read with zero high bytes. For example, {1,0} becomes {1,0,0,0}, which gives
                    // 1.
                    byte[] m_AudioFormatBytc = bytearrycat(m_AudioFormat);
                    this.m_AudioFormat = BytesToInteger(m_AudioFormatBytc);
                    byte[] m_NumChannelsBytc = bytearrycat(m_NumChannels);
                    this.m_NumChannels = BytesToInteger(m_NumChannelsBytc);
                    this.m_SampleRate = BytesToInteger(m_SampleRate);
                    this.AvgBytesPerSec = BytesToInteger(m_ByteRate);
                    byte[] m_BlockAlignBytc = bytearrycat(m_BlockAlign);
                    this.m_BlockAlign = BytesToInteger(m_BlockAlignBytc);
                    byte[] m_BitsPerSampleBytc = bytearrycat(m_BitsPerSample);
                    this.m_BitsPerSample = BytesToInteger(m_BitsPerSampleBytc);

                    byte[] bdata = new byte[1];

                    // Skips byte by byte until a byte equal to 'd' or the end of the stream. That
                    // byte plus the next three are then taken as the data chunk ID, and the
                    // following four bytes as its size.
                    while (true)
                    {
                        if (reader.Read(bdata, 0, 1) == 0) break;
                        if (byteToChar(bdata, 1) == "d") break;
                    }
                    byte[] m_SubchunkIDBytc = new byte[4];
                    m_SubchunkIDBytc[0] = bdata[0];
                    reader.Read(m_SubchunkIDBytc, 1, 3);
                    this.m_SubchunkID2 = byteToChar(m_SubchunkIDBytc, 4);

                    //找到数据区开始处
                    reader.Read(m_SubchunkSize2, 0, 4);
                    this.m_SubchunkSize2 = BytesToInteger(m_SubchunkSize2);

                    List<string> mylist = new List<string>();

                    //解析数据区中的数据方法
                    if (this.m_BitsPerSample == 8) //8位采样
                    {
                        // 8-bit data is stored as one unsigned 0–255 value per byte.
                        for (int i = 0; i < this.m_SubchunkSize2; i++)//读取数据段的大小
                        {
                            byte BitResult = reader.ReadByte();
                            wavdata.Add(BitResult);
                        }
                    }
                    else if (this.m_BitsPerSample == 16)// 单双声道数据是以交叉方式存储的，对于16位采样是0L 0R，1L 1R……双声道，通道1 先出现（L：左声道 R ：右声道）
                    {
                        // 16-bit data is read as signed shorts, size/2 of them. With two channels
                        // the left and right values stay interleaved in the one list.
                        for (int i = 0; i < this.m_SubchunkSize2 / 2; i++)
                        {
                            short result = reader.ReadInt16();
                            wavdata.Add(result);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///此方法把接收过来的字节数据倒序，因为.wav采用little endian字节顺序，而通常多字节是用
        ///big endinan方式排列的
        /// </summary>
        /// <param name="a"></param>
        /// <returns>返回倒序数据，用于字节转换</returns>
        private int BytesToInteger(byte[] a)
        {
            // Assembles a little-endian value from the first four bytes. For example,
            // {0x80,0x3E,0,0} gives 0x3E80 = 16000. Arrays shorter than four bytes would throw,
            // which is why 2-byte fields are padded first.
            return (a[0] | (a[1] << 8) | (a[2] << 16) | (a[3]) << 24);
        }

        /// <summary>
        /// 字节转换
        /// </summary>
        /// <param name="a"></param>
        /// <param name="length">截取的长度</param>
        /// <returns></returns>
        private string byteToChar(byte[] a, int length)
        {
            // Casts each byte straight to a char with no encoding, so only the first length bytes
            // are used.
            char[] c = new char[length];
            for (int i = 0; i < length; i++) { c[i] = (char)a[i]; }
            return new string(c);
        }

        /// <summary>
        /// 截取 byte 数组不为空的部分
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private byte[] bytearrycat(byte[] a)
        {
            // Pads a 2-byte field into a 4-byte array whose upper two bytes are zero, so
            // BytesToInteger can read it.
            byte[] temp = new byte[4];
            temp[0] = a[0];
            temp[1] = a[1];
            return temp;
        }

 
        //根据阀值法计算起止时间
        public void GetTimeSpan(string file_path, out List<TimeSpan> startTime, out List<TimeSpan> endTime, double split)
        {
            // Both lists are created before the try, so the caller always gets lists. If reading
            // or scanning throws, the empty catch returns whatever segments were found until then.
            startTime = new List<TimeSpan>();
            endTime = new List<TimeSpan>();
            try
            {
                ReadWAVFile(file_path);
                double split_wz = AvgBytesPerSec * split;//估算停顿
                int i = 0;
                int k = 0;
                bool start = true;
                bool flag = true;
                double time1 = 0;
                double time2 = 0;

                foreach (double num in wavdata)
                {
                    i++;
                    k++;
                    double val = num / 1000.0;
                    double abs_val = Math.Abs(val);
                    // Treats each wavdata entry as two bytes. For example, with AvgBytesPerSec
                    // 32000 (16 kHz, 16-bit mono), k = 16000 gives 0.5 * 2 = 1.0 second.
                    double now_time = Math.Round((k * 1.0 / AvgBytesPerSec), 5) * 2;

                    // A sample whose value divided by 1000 is below 1 counts as quiet, and above 1
                    // counts as loud. Exactly 1 matches neither branch. The first quiet sample
                    // only leaves the initial state, with flag false.
                    if (flag && Math.Abs(val) < 1 && start)
                    {
                        start = false;
                        flag = false;
                    }
                    else if (!start && flag && abs_val < 1 && now_time - time1 > split)
                    {
                        flag = false;
                        time1 = Math.Round((k * 1.0 / AvgBytesPerSec), 5) * 2;
                        startTime.Add(TimeSpan.FromSeconds(  (now_time - (time1 - time2 ))));
                        endTime.Add(TimeSpan.FromSeconds((now_time)));
                    }
                    else if (!flag && abs_val > 1)
                    {
                        time1 = Math.Round((k * 1.0 / AvgBytesPerSec), 5) * 2;
                        flag = true;
                        time2 = time1;
                    }
                    else if (flag && abs_val > 1)
                    {
                        time1 = Math.Round((k * 1.0 / AvgBytesPerSec), 5) * 2;

                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Returns a table with columns for start time, end time and text, one row per
        /// comma-separated piece of recognized text. On a conversion timeout it shows a message box
        /// and returns the empty table.
        /// </summary>
        public DataTable GetSpeechDt(string wavfile,int langindex)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("起始时间", System.Type.GetType("System.String"));
            dt.Columns.Add("结束时间", System.Type.GetType("System.String"));
            dt.Columns.Add("文本", System.Type.GetType("System.String"));

            string savefile = "";
            if (Path.GetExtension(wavfile).ToLower() == ".mp3" || Path.GetExtension(wavfile).ToLower() == ".m4a")//转wav格式
            {
                 // The timestamp in the name keeps each converted temp file apart. The arguments
                 // ask for 16000 Hz, single-channel output.
                 savefile = Application.StartupPath + @"\temp\" + System.DateTime.Now.ToString("yyyyMMddHHmmssff") + "piancha44.wav";
                new DataHelper().RunProcessHidden("-i \"" + wavfile.Trim() + "\" -ar 16000 -ac 1 \"" + savefile + "\"");
                int i = 1;
                // Waits for the output file to appear, with up to 21 one-second sleeps before
                // giving up. Only its existence is checked.
                while (!File.Exists(savefile))
                {
                    Thread.Sleep(1000);
                    if (i > 20)
                    {
                        MessageBox.Show("转换文件出错！", "出错提示");
                        return dt;
                    }
                    i++;
                }
                wavfile = savefile;
            }
            //如果Pcm的话，需要转换位WAV 格式
            if (Path.GetExtension(wavfile).ToLower() == ".pcm")//转wav格式
            {
                savefile = Application.StartupPath + @"\temp\" + System.DateTime.Now.ToString("yyyyMMddHHmmssff") + "piancha44.wav";
                // Raw PCM has no header, so its layout is stated up front as signed 16-bit
                // little-endian, 16000 Hz, mono.
                new DataHelper().RunProcessHidden("-f s16le -ar 16000 -ac 1 -i \"" + wavfile.Trim() + "\" \"" + savefile + "\"");
                int i = 1;
                while (!File.Exists(savefile))
                {
                    Thread.Sleep(1000);
                    if (i > 20)
                    {
                        MessageBox.Show("请选择正确的！", "出错提示");
                        return dt;
                    }
                    i++;
                }
                wavfile = savefile;
            }
            
            WaveFileReader wf = new WaveFileReader(wavfile);//读取音频
            TimeSpan time = wf.TotalTime;//获取音频的总时间
            // The cast drops fractional seconds, and that whole-second count drives the chunking
            // below.
            int totsec = (int)time.TotalSeconds;//转换为秒
            wf.Dispose();
            int cutSeconds = 40;//截取的秒数

            string[] waveFiles = { wavfile };
            if (totsec > cutSeconds)
            {
                // Rounds totsec up to a multiple of 40 to get the chunk count. For example, 95 s
                // gives (95 + 25) / 40 = 3 chunks, and 80 s gives 2.
                waveFiles = new string[(totsec + (totsec % cutSeconds == 0 ? 0 : cutSeconds - totsec % cutSeconds)) / cutSeconds];
                for (int i = 0; i < waveFiles.Length; i++)
                {
                    // Chunk files use fixed names 0.wav, 1.wav and so on under temp, so a later
                    // call overwrites them.
                    waveFiles[i] = Application.StartupPath + @"\temp\" + i.ToString() + ".wav";
                }

                for (int i = 0; i < waveFiles.Length; i++)
                {
                    string cutsec = TimeSpan.FromSeconds(cutSeconds).ToString(@"hh\:mm\:ss\:fff");
                    if (i == waveFiles.Length - 1) cutsec = TimeSpan.FromSeconds(totsec % cutSeconds).ToString(@"hh\:mm\:ss\:fff");
                    // Each chunk but the last ends one second past its 40-second boundary, so
                    // neighbouring chunks overlap by a second. For 95 s the ranges are 0–41, 40–81
                    // and 80–95.
                    SplitWav(wavfile, waveFiles[i], TimeSpan.FromSeconds(i * cutSeconds),
                             i == waveFiles.Length - 1 ? TimeSpan.FromSeconds(totsec) : TimeSpan.FromSeconds((i + 1) * cutSeconds + 1));
                }
            }

            string text = "";
            string text1 = "";

            // Chunk transcripts are joined in order with no separator.
            for (int i = 0; i < waveFiles.Length; i++)
            {
               text = new SpeechTranscriber().RecognizeViaRestService(waveFiles[i],langindex);
                if (i == 0)
                {
                    text1 = text;
                }
                else
                {
                    text1 = text1 + text;
                }

            }

            List<TimeSpan> startTime;
            List<TimeSpan> endTime;
            // Segment times come from the whole file, not the chunks, and use a 0.3-second pause
            // threshold.
            GetTimeSpan(wavfile, out startTime, out endTime,0.3);

            // Deletes only the converted temp WAV after a one-second wait. Failures to delete are
            // ignored.
            if (File.Exists(savefile))
            {
                Thread.Sleep(1000);
                try {
                    File.Delete(savefile);
                }
                catch { }
            }
            
            // With a single chunk, waveFiles holds the input file itself, so the delete runs only
            // when real chunk files were made.
            if (waveFiles.Length > 1)
            {
                for (int i = 0; i < waveFiles.Length; i++)
                {
                    try
                    {
                        File.Delete(waveFiles[i]);
                    }
                    catch { }

                }
            }

            text1 = text1.Replace("，", "，");
            // Pairs text pieces with segments purely by index. When there are more pieces than
            // segments, the extra rows leave the time cells unset.
            string[] content_list = text1.Split('，');
            text1 = "";
            for (int i=0;i< content_list.Length;i++)
            {               
                DataRow dr = dt.NewRow();
                if (i < startTime.Count)
                {
                    dr[0] = startTime[i].ToString();
                }
                if(i < endTime.Count)
                {
                    dr[1] = endTime[i].ToString();
                }
                dr[2] = content_list[i];
                dt.Rows.Add(dr);
            }
            
            return dt;
            
          
        }

        //拆分wave文件

        public void SplitWav(string inPath, string outPath, TimeSpan cutFromStart, TimeSpan cutFromEnd)

        {

            // Copies the byte range between two times from one WAV into a new file with the same
            // format.
            using (WaveFileReader reader = new WaveFileReader(inPath))
            {
                int allTime = (int)reader.Length;
                using (WaveFileWriter writer = new WaveFileWriter(outPath, reader.WaveFormat))
                {
                    // Bytes per millisecond. For example, 32000 bytes per second gives 32, so a 40
                    // s start is 1,280,000 bytes.
                    float tofloat = reader.WaveFormat.AverageBytesPerSecond / 1000f;
                    int startPos = (int)Math.Round(cutFromStart.TotalMilliseconds * tofloat);
                    // Rounds down to a whole block so that reading never starts in the middle of a
                    // sample frame.
                    startPos = startPos - startPos % reader.WaveFormat.BlockAlign;

                    int endPos = (int)Math.Round(cutFromEnd.TotalMilliseconds * tofloat);
                    endPos = endPos - endPos % reader.WaveFormat.BlockAlign;
                    // Clamps the end to the data length, so an end time past the file just copies
                    // to the end.
                    endPos = endPos > allTime ? allTime : endPos;

                    reader.Position = startPos;
                    // Copies in chunks of at most 1024 bytes, with each read limited to the bytes
                    // left before endPos.
                    byte[] buffer = new byte[1024];
                    while (reader.Position < endPos)
                    {
                        int bytesRequired = (int)(endPos - reader.Position);
                        if (bytesRequired > 0)
                        {
                            int bytesToRead = Math.Min(bytesRequired, buffer.Length);
                            int bytesRead = reader.Read(buffer, 0, bytesToRead);
                            if (bytesRead > 0)
                            {
                                writer.Write(buffer, 0, bytesRead);
                            }
                        }
                    }

                }
            }

        }


        //MP3按时间分割
        //<param name="inputPath">源文件物理全路径</param>
        //<param name="outputPath">新文件输出路径</param>
        //  <param name="begin">开始时间</param>
        //<param name="end">结束时间</param>
        public void SplitMp3(string inputPath, string outputPath, TimeSpan? begin, TimeSpan? end)
        {
            // Null bounds are open-ended. Only an inverted pair of set bounds throws.
            if (begin.HasValue && end.HasValue && begin > end)
                throw new ArgumentOutOfRangeException("end", "end should be greater than begin");

            using (var reader = new Mp3FileReader(inputPath))
            using (var writer = File.Create(outputPath))
            {
                Mp3Frame frame;
                // CurrentTime is checked after each frame is read. Frames before begin are
                // skipped, those within range are written as raw frame bytes, and the first frame
                // past end stops the loop.
                while ((frame = reader.ReadNextFrame()) != null)
                {
                    if (!begin.HasValue || reader.CurrentTime >= begin.Value)
                        if (!end.HasValue || reader.CurrentTime <= end.Value)
                            writer.Write(frame.RawData, 0, frame.RawData.Length);
                        else break;
                }
            }

        }

        /// <summary>
        /// Filled by ReadWAVFile and scanned by GetTimeSpan. It holds 0–255 values for 8-bit files
        /// and signed values for 16-bit files, and other bit depths add nothing.
        /// </summary>
        public List<double> wavdata = new List<double>();


    }
}
