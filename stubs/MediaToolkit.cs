// Stand-in for MediaToolkit (Engine, Model.MediaFile), which no registry serves here.
// Engine.Convert runs the given ffmpeg ("-y -i input output") and waits for it to finish.
using System;
using System.Diagnostics;
using MediaToolkit.Model;

namespace MediaToolkit.Model
{
    public class MediaFile
    {
        public MediaFile(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; set; }
    }
}

namespace MediaToolkit
{
    public class Engine
    {
        private readonly string ffmpegPath;

        public Engine(string ffmpegPath)
        {
            this.ffmpegPath = ffmpegPath;
        }

        public void Convert(MediaFile input, MediaFile output)
        {
            var start = new ProcessStartInfo(ffmpegPath)
            {
                Arguments = "-y -i " + Quote(input.Filename) + " " + Quote(output.Filename),
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(start))
            {
                string log = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("ffmpeg failed (exit code " + process.ExitCode + "): " + LastLine(log));
            }
        }

        private static string Quote(string path) => "\"" + path.Replace("\"", "\\\"") + "\"";

        private static string LastLine(string log)
        {
            string[] lines = log.Trim().Split('\n');
            return lines[lines.Length - 1].Trim();
        }
    }
}
