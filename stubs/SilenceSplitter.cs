// Stand-in helper (no Tencent or Azure speech server here): finds the speech segments of a recording by
// loudness. Shared by the Tencent realtime ASR stand-in (ASRController.cs) and the Azure transcription
// stand-in (CognitiveServices.Speech.cs).
// The audio (any PCM or IEEE-float format NAudio reads) is mixed to mono and measured in 10 ms frames.
// A frame is silent when its RMS is below max(0.01, 10 % of the loudest frame's RMS). A silence of at
// least minSilenceMs (300 ms unless the caller says otherwise) ends a segment; speech shorter than
// 100 ms is dropped as a click.
using System;
using System.Collections.Generic;
using System.Globalization;
using NAudio.Wave;

namespace StandIns
{
    internal struct SpeechSegment
    {
        public TimeSpan Start;
        public TimeSpan End;
    }

    internal static class SilenceSplitter
    {
        public const int DefaultMinSilenceMs = 300;
        private const int FrameMs = 10;
        private const int MinSpeechMs = 100;
        private const double FloorRms = 0.01;
        private const double RelativeRms = 0.1;

        public static List<SpeechSegment> Split(WaveStream audio, int minSilenceMs, out TimeSpan length)
        {
            ISampleProvider samples = audio.ToSampleProvider();
            int channels = samples.WaveFormat.Channels;
            int rate = samples.WaveFormat.SampleRate;
            int frameSamples = Math.Max(1, rate * FrameMs / 1000);

            var rms = new List<double>();
            var buf = new float[frameSamples * channels * 100];
            double sum = 0;
            int inFrame = 0;
            long total = 0;
            int read;
            while ((read = samples.Read(buf, 0, buf.Length)) > 0)
            {
                for (int i = 0; i + channels <= read; i += channels)
                {
                    double mono = 0;
                    for (int c = 0; c < channels; c++)
                        mono += buf[i + c];
                    mono /= channels;
                    sum += mono * mono;
                    total++;
                    if (++inFrame == frameSamples)
                    {
                        rms.Add(Math.Sqrt(sum / inFrame));
                        sum = 0;
                        inFrame = 0;
                    }
                }
            }
            if (inFrame > 0)
                rms.Add(Math.Sqrt(sum / inFrame));
            length = TimeSpan.FromSeconds((double)total / rate);

            double peak = 0;
            foreach (double r in rms)
                peak = Math.Max(peak, r);
            double threshold = Math.Max(FloorRms, RelativeRms * peak);
            int minSilenceFrames = Math.Max(1, (minSilenceMs + FrameMs - 1) / FrameMs);
            int minSpeechFrames = MinSpeechMs / FrameMs;

            var segments = new List<SpeechSegment>();
            int start = -1, lastLoud = -1;
            for (int f = 0; f < rms.Count; f++)
            {
                if (rms[f] >= threshold)
                {
                    if (start < 0)
                        start = f;
                    lastLoud = f;
                }
                else if (start >= 0 && f - lastLoud >= minSilenceFrames)
                {
                    Add(segments, start, lastLoud, minSpeechFrames, frameSamples, rate, length);
                    start = -1;
                }
            }
            if (start >= 0)
                Add(segments, start, lastLoud, minSpeechFrames, frameSamples, rate, length);
            return segments;
        }

        private static void Add(List<SpeechSegment> segments, int first, int last, int minSpeechFrames, int frameSamples, int rate, TimeSpan length)
        {
            if (last - first + 1 < minSpeechFrames)
                return;
            TimeSpan end = TimeSpan.FromSeconds((double)(last + 1) * frameSamples / rate);
            segments.Add(new SpeechSegment
            {
                Start = TimeSpan.FromSeconds((double)first * frameSamples / rate),
                End = end < length ? end : length
            });
        }

        // The text a stand-in recogniser gives a segment: "第1句 0.52-2.10秒" (seconds from the audio start).
        public static string Name(int number, SpeechSegment segment)
        {
            return string.Format(CultureInfo.InvariantCulture, "第{0}句 {1:0.00}-{2:0.00}秒",
                number, segment.Start.TotalSeconds, segment.End.TotalSeconds);
        }
    }
}
