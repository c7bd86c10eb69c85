// Stand-in for the Azure Speech SDK, Microsoft.CognitiveServices.Speech conversation transcription
// (no Azure server here).
// StartTranscribingAsync reads the WAV file on a background task (NAudio; any PCM format, mixed to
// mono), splits it at silences (SilenceSplitter; the minimum silence is the
// Speech_SegmentationSilenceTimeoutMs property when it is set, else 300 ms) and raises, per speech
// segment, Transcribing and then Transcribed with its real OffsetInTicks (100 ns ticks from the file
// start) and Duration and the text "第<n>句 <s.ss>-<e.ss>秒"; a file without speech gives one Transcribed
// with ResultReason.NoMatch. Then SessionStopped. A file that cannot be read raises Canceled with
// CancellationReason.Error, ErrorCode "RuntimeError" and the reason in ErrorDetails.
// StopTranscribingAsync ends the session and completes when the background task has ended.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.CognitiveServices.Speech.Audio;
using NAudio.Wave;
using StandIns;

namespace Microsoft.CognitiveServices.Speech
{
    public enum PropertyId
    {
        Speech_SegmentationSilenceTimeoutMs
    }

    public enum ResultReason
    {
        RecognizingSpeech,
        RecognizedSpeech,
        NoMatch
    }

    public enum CancellationReason
    {
        Error
    }

    public class SpeechConfig
    {
        private readonly Dictionary<PropertyId, string> properties = new Dictionary<PropertyId, string>();

        private SpeechConfig()
        {
        }

        public string SpeechRecognitionLanguage { get; set; }
        public string SpeechSynthesisLanguage { get; set; }

        // No service to sign in to: the key and region are not used.
        public static SpeechConfig FromSubscription(string subscriptionKey, string region)
        {
            return new SpeechConfig();
        }

        public void SetProperty(PropertyId id, string value)
        {
            properties[id] = value;
        }

        internal string GetProperty(PropertyId id)
        {
            string value;
            return properties.TryGetValue(id, out value) ? value : null;
        }

        // Results carry segment times only; there are no words to time.
        public void RequestWordLevelTimestamps()
        {
        }
    }

    public class SessionEventArgs : EventArgs
    {
    }
}

namespace Microsoft.CognitiveServices.Speech.Audio
{
    public class AudioConfig : IDisposable
    {
        private AudioConfig(string path)
        {
            FilePath = path;
        }

        internal string FilePath { get; private set; }

        public static AudioConfig FromWavFileInput(string path)
        {
            return new AudioConfig(path);
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.CognitiveServices.Speech.Transcription
{
    public class ConversationTranscriptionResult
    {
        public ResultReason Reason { get; internal set; }
        public string Text { get; internal set; }
        public long OffsetInTicks { get; internal set; }
        public TimeSpan Duration { get; internal set; }
    }

    public class ConversationTranscriptionEventArgs : EventArgs
    {
        public ConversationTranscriptionResult Result { get; internal set; }
    }

    public class ConversationTranscriptionCanceledEventArgs : EventArgs
    {
        public CancellationReason Reason { get; internal set; }
        public string ErrorCode { get; internal set; }
        public string ErrorDetails { get; internal set; }
    }

    public class ConversationTranscriber : IDisposable
    {
        private readonly SpeechConfig config;
        private readonly AudioConfig audio;
        private volatile bool stopRequested;
        private Task session;

        public ConversationTranscriber(SpeechConfig speechConfig, AudioConfig audioConfig)
        {
            config = speechConfig;
            audio = audioConfig;
        }

        public event EventHandler<ConversationTranscriptionEventArgs> Transcribing;
        public event EventHandler<ConversationTranscriptionEventArgs> Transcribed;
        public event EventHandler<ConversationTranscriptionCanceledEventArgs> Canceled;
        public event EventHandler<SessionEventArgs> SessionStopped;

        public Task StartTranscribingAsync()
        {
            if (session != null)
                throw new InvalidOperationException("transcription already started");
            stopRequested = false;
            session = Task.Run(new Action(Run));
            return Task.CompletedTask;
        }

        public Task StopTranscribingAsync()
        {
            stopRequested = true;
            return session ?? Task.CompletedTask;
        }

        public void Dispose()
        {
            stopRequested = true;
        }

        private void Run()
        {
            List<SpeechSegment> segments;
            TimeSpan length;
            try
            {
                int minSilenceMs;
                if (!int.TryParse(config.GetProperty(PropertyId.Speech_SegmentationSilenceTimeoutMs), NumberStyles.Integer, CultureInfo.InvariantCulture, out minSilenceMs) || minSilenceMs <= 0)
                    minSilenceMs = SilenceSplitter.DefaultMinSilenceMs;
                using (var reader = new WaveFileReader(audio.FilePath))
                    segments = SilenceSplitter.Split(reader, minSilenceMs, out length);
            }
            catch (Exception ex)
            {
                Canceled?.Invoke(this, new ConversationTranscriptionCanceledEventArgs
                {
                    Reason = CancellationReason.Error,
                    ErrorCode = "RuntimeError",
                    ErrorDetails = "无法读取音频文件 " + audio.FilePath + "：" + ex.Message
                });
                return;
            }

            if (segments.Count == 0 && !stopRequested)
            {
                Raise(Transcribed, ResultReason.NoMatch, "", TimeSpan.Zero, length);
            }
            for (int i = 0; i < segments.Count && !stopRequested; i++)
            {
                string text = SilenceSplitter.Name(i + 1, segments[i]);
                TimeSpan duration = segments[i].End - segments[i].Start;
                Raise(Transcribing, ResultReason.RecognizingSpeech, text, segments[i].Start, duration);
                Raise(Transcribed, ResultReason.RecognizedSpeech, text, segments[i].Start, duration);
            }
            SessionStopped?.Invoke(this, new SessionEventArgs());
        }

        private void Raise(EventHandler<ConversationTranscriptionEventArgs> handler, ResultReason reason, string text, TimeSpan offset, TimeSpan duration)
        {
            handler?.Invoke(this, new ConversationTranscriptionEventArgs
            {
                Result = new ConversationTranscriptionResult
                {
                    Reason = reason,
                    Text = text,
                    OffsetInTicks = offset.Ticks,
                    Duration = duration
                }
            });
        }
    }
}
