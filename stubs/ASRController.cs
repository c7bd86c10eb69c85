// Stand-in for Tencent Cloud realtime speech recognition, the websocket client Talranor.BLL.ASRController
// (no Tencent server here).
// startAsync pulls the audio through the DataSource (a fresh zeroed buffer each call) until the source
// calls stopAsync, which marks the end of its data (and cancels the token it was given); the buffer of
// that last call is not used. The bytes are read as a WAV file (any PCM format NAudio reads) or, without
// a RIFF header, as 16-bit mono PCM at the rate engine_model_type names ("8k_..." 8 kHz, else 16 kHz).
// The audio is split at silences (SilenceSplitter) and the MessageHandler gets, per speech segment, one
// compact JSON message in the shape of Tencent's realtime ASR (times in ms from the start of the audio,
// n counting from 0):
//   {"code":0,"message":"success","voice_id":"<id>","message_id":"<id>_<n>","result":{"slice_type":2,
//    "index":<n>,"start_time":<ms>,"end_time":<ms>,"voice_text_str":"第<n+1>句 <s.ss>-<e.ss>秒",
//    "word_size":0,"word_list":[]},"final":0}
// and at the end {"code":0,"message":"success","voice_id":"<id>","message_id":"<id>_<count>","final":1}.
// The handler runs on the context that called startAsync. waitAsync completes when all audio has been
// processed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NAudio.Wave;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIns;

namespace Talranor.BLL
{
    public class ASRController
    {
        public delegate Task DataSource(byte[] buf, CancellationToken token);

        public delegate Task MessageHandler(string msg);

        public class Builder
        {
            public string appid;
            public string secretid;
            public string secretkey;
            public int needvad;
            public string engine_model_type;

            public ASRController build()
            {
                return new ASRController(this);
            }
        }

        private const int ChunkBytes = 16000;
        private readonly Builder settings;
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool inputEnded;
        private Task run;

        private ASRController(Builder builder)
        {
            settings = builder;
        }

        public Task startAsync(DataSource source, MessageHandler handler)
        {
            if (run != null)
                throw new InvalidOperationException("recognition already started");
            run = RunAsync(source, handler);
            return Task.CompletedTask;
        }

        public Task waitAsync()
        {
            return run ?? Task.CompletedTask;
        }

        public Task stopAsync()
        {
            inputEnded = true;
            cancel.Cancel();
            return Task.CompletedTask;
        }

        private async Task RunAsync(DataSource source, MessageHandler handler)
        {
            var audio = new MemoryStream();
            var buf = new byte[ChunkBytes];
            while (!inputEnded)
            {
                Array.Clear(buf, 0, buf.Length);
                try
                {
                    await source(buf, cancel.Token);
                }
                catch (OperationCanceledException) when (inputEnded)
                {
                    break;
                }
                if (!inputEnded)
                    audio.Write(buf, 0, buf.Length);
            }

            string voiceId = Guid.NewGuid().ToString("N");
            int n = 0;
            foreach (SpeechSegment segment in Segments(audio.ToArray()))
            {
                var result = new JObject
                {
                    ["slice_type"] = 2,
                    ["index"] = n,
                    ["start_time"] = (long)Math.Round(segment.Start.TotalMilliseconds),
                    ["end_time"] = (long)Math.Round(segment.End.TotalMilliseconds),
                    ["voice_text_str"] = SilenceSplitter.Name(n + 1, segment),
                    ["word_size"] = 0,
                    ["word_list"] = new JArray()
                };
                JObject message = Message(voiceId, n);
                message["result"] = result;
                message["final"] = 0;
                await handler(message.ToString(Formatting.None));
                n++;
            }
            JObject last = Message(voiceId, n);
            last["final"] = 1;
            await handler(last.ToString(Formatting.None));
        }

        private static JObject Message(string voiceId, int n)
        {
            return new JObject
            {
                ["code"] = 0,
                ["message"] = "success",
                ["voice_id"] = voiceId,
                ["message_id"] = voiceId + "_" + n
            };
        }

        private List<SpeechSegment> Segments(byte[] data)
        {
            TimeSpan length;
            bool riff = data.Length >= 12 && data[0] == 'R' && data[1] == 'I' && data[2] == 'F' && data[3] == 'F';
            if (riff)
            {
                using (var wav = new WaveFileReader(new MemoryStream(data)))
                    return SilenceSplitter.Split(wav, SilenceSplitter.DefaultMinSilenceMs, out length);
            }
            string model = settings.engine_model_type ?? "";
            int rate = model.StartsWith("8k", StringComparison.OrdinalIgnoreCase) ? 8000 : 16000;
            using (var pcm = new RawSourceWaveStream(new MemoryStream(data), new WaveFormat(rate, 16, 1)))
                return SilenceSplitter.Split(pcm, SilenceSplitter.DefaultMinSilenceMs, out length);
        }
    }
}
