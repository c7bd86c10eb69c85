// Stand-in for System.Speech.Synthesis (SpeechSynthesizer, PromptBuilder), which Mono lacks.
// SpeechSynthesizer hands on to espeak-ng: Speak runs `espeak-ng --stdin -a AMPLITUDE -s WPM -v VOICE`
// (with -w FILE after SetOutputToWaveFile, else to the default audio output), gives it the text on
// standard input and waits for it. Volume 0..100 becomes amplitude 0..200, Rate -10..10 becomes
// 175 + 15 * Rate words a minute (at least 80); the voice is "cmn" (Mandarin) for text with
// Chinese characters, else "en". espeak-ng's voices are male, as the code's hints ask.
using System.Diagnostics;
using System.Text;

namespace System.Speech.Synthesis
{
    public enum VoiceGender
    {
        Male = 1,
    }

    public enum VoiceAge
    {
        Child = 10,
    }

    public class PromptBuilder
    {
        private readonly StringBuilder text = new StringBuilder();
        private int openVoices;

        internal string Text => text.ToString();

        // The hints choose among installed voices; espeak-ng's are male ones, so they change nothing.
        public void StartVoice(VoiceGender gender, VoiceAge age, int voiceAlternate)
        {
            openVoices++;
        }

        public void EndVoice()
        {
            if (openVoices == 0)
                throw new InvalidOperationException("EndVoice without StartVoice.");
            openVoices--;
        }

        public void AppendText(string textToSpeak)
        {
            if (textToSpeak == null)
                throw new ArgumentNullException(nameof(textToSpeak));
            if (text.Length > 0)
                text.Append(' ');
            text.Append(textToSpeak);
        }
    }

    public sealed class SpeechSynthesizer : IDisposable
    {
        private int volume = 100;
        private int rate;
        private string waveFile;

        public int Volume
        {
            get => volume;
            set
            {
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException(nameof(value), "Volume is 0 to 100.");
                volume = value;
            }
        }

        public int Rate
        {
            get => rate;
            set
            {
                if (value < -10 || value > 10)
                    throw new ArgumentOutOfRangeException(nameof(value), "Rate is -10 to 10.");
                rate = value;
            }
        }

        // espeak-ng's voices are male; the voice is chosen by the text's language when speaking.
        public void SelectVoiceByHints(VoiceGender gender, VoiceAge age)
        {
        }

        public void SetOutputToWaveFile(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));
            waveFile = path;
        }

        public void Speak(PromptBuilder promptBuilder)
        {
            if (promptBuilder == null)
                throw new ArgumentNullException(nameof(promptBuilder));
            string text = promptBuilder.Text;
            string voice = HasChinese(text) ? "cmn" : "en";
            int wordsPerMinute = Math.Max(80, 175 + rate * 15);
            string arguments = "--stdin -a " + volume * 2 + " -s " + wordsPerMinute + " -v " + voice;
            if (waveFile != null)
                arguments = "-w \"" + waveFile.Replace("\"", "\\\"") + "\" " + arguments;

            var start = new ProcessStartInfo("espeak-ng", arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(start))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                process.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
                process.StandardInput.Close();
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("espeak-ng failed (exit code " + process.ExitCode + "): " + errors.Trim());
            }
        }

        // Speak returns when the speech is done, so there is nothing running to pause or resume.
        public void Pause()
        {
        }

        public void Resume()
        {
        }

        public void Dispose()
        {
        }

        private static bool HasChinese(string text)
        {
            foreach (char c in text)
            {
                if ((c >= '\u4E00' && c <= '\u9FFF') || (c >= '\u3400' && c <= '\u4DBF'))
                    return true;
            }
            return false;
        }
    }
}
