using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using App.Devices;
using App.Display;
using App.Processes;
using Core.Model;
using Core.Parsing;
using ResourceStrings;

namespace VideoCapture
{
    internal class ScreenRecorder2
    {
        public static string VideoPath { get; private set; }


        public static Tuple<bool, List<ModeLabel>, string> LoadClips(string toolPath)
        {
            var workingDirectory = Path.GetDirectoryName(toolPath) ?? string.Empty;
            var arguments = "-list_devices true -f dshow -i dummy";
            var encoding = Encoding.UTF8;
            var result = ProcessRunner.RunProcess(toolPath, workingDirectory, arguments, encoding, false, true, false, true, true);

            if (!result.Item1) return new Tuple<bool, List<ModeLabel>, string>(false, new List<ModeLabel>(), result.Item3);

            try
            {
                var labels = result.Item2
                    .Where(t => t.StartsWith(StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659761810)) && (t.Contains(StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1184958202)) || t.Contains(StringLookup.GetString(1511974463 >> 1 ^ 755997133))))
                    .Select(t =>
                    {
                        try
                        {
                            var startMarker = StringLookup.GetString(-389299027 ^ -389337527);
                            var endMarker = StringLookup.GetString(-1941031427 << 2 ^ 825769242);
                            var start = t.IndexOf(startMarker, StringComparison.CurrentCulture) + startMarker.Length;
                            var end = t.IndexOf(endMarker, StringComparison.CurrentCulture);
                            var text = t.Substring(start, end - start);
                            if (t.Contains(StringLookup.GetString(2073619321 ^ 2073559481)))
                                return new ModeLabel(DeviceType.Video, text);
                            if (t.Contains(StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282149771)))
                                return new ModeLabel(DeviceType.Audio, text);
                        }
                        catch
                        {
                        }

                        return new ModeLabel(DeviceType.Unknown, t);
                    })
                    .ToList();

                return new Tuple<bool, List<ModeLabel>, string>(true, labels, string.Empty);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, List<ModeLabel>, string>(false, new List<ModeLabel>(), ex.Message);
            }
        }


        /// <summary>
        ///     获取视频轨道，返回视频流列表
        /// </summary>
        public static Tuple<bool, List<Resolution>, string> LoadSortedVideoItems(string toolPath, string streamIndex)
        {
            var workingDirectory = Path.GetDirectoryName(toolPath) ?? string.Empty;
            var arguments = "-list_options true -f dshow -i video=\""
                          + streamIndex
                          + "\"";
            var encoding = Encoding.UTF8;
            var result = ProcessRunner.RunProcess(toolPath, workingDirectory, arguments, encoding, false, true, false, true, true);

            if (!result.Item1) return new Tuple<bool, List<Resolution>, string>(false, new List<Resolution>(), result.Item3);

            try
            {
                var resolutions = result.Item2.Where(t =>
                                              t.StartsWith(StringLookup.GetString(135369021 ^ 135363469))
                                              && t.Contains(StringLookup.GetString(2013967417 ^ 2013945537))
                                    )
                                   .Select(t =>
                                           {
                                               try
                                               {
                                                   var key = StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399567037);
                                                   var index = t.IndexOf(key, StringComparison.CurrentCulture);
                                                   var rest = t.Substring(index + key.Length);
                                                   index = rest.IndexOf(StringLookup.GetString(1376627474 >> 4 ^ 86038453), StringComparison.CurrentCulture);
                                                   var label = rest.Substring(0, index).TrimEnd();
                                                   key = StringLookup.GetString(1485480013 << 1 ^ -1323979892);
                                                   index = rest.IndexOf(key, StringComparison.CurrentCulture);
                                                   rest = rest.Substring(index + key.Length);
                                                   index = rest.IndexOf(StringLookup.GetString(-286603341 ^ -286603591), StringComparison.CurrentCulture);
                                                   rest = rest.Substring(index + 1);
                                                   index = rest.IndexOf(StringLookup.GetString(-657633544 ^ -657611300), StringComparison.CurrentCulture);
                                                   var dimensionText = rest.Substring(0, index).TrimStart().TrimEnd();
                                                   index = rest.IndexOf(StringLookup.GetString(-1292912344 >> 3 ^ -161614289), StringComparison.CurrentCulture);
                                                   var numberText = rest.Substring(index + 1);
                                                   var number = int.Parse(numberText);
                                                   var resolution = new Resolution();
                                                   resolution.Padding = number;
                                                   resolution.Label = label;
                                                   resolution.DimensionText = dimensionText;
                                                   return resolution;
                                               }
                                               catch
                                               {
                                                   return new Resolution();
                                               }
                                           }
                                    )
                                    .Where(t => t.Width > 0 && t.Height > 0)
                                    .OrderByDescending(t => t.Width)
                                    .ToList();

                return new Tuple<bool, List<Resolution>, string>(true, resolutions, string.Empty);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, List<Resolution>, string>(false, new List<Resolution>(), ex.Message);
            }
        }

        /// <summary>
        ///     获取视频中的音轨
        /// </summary>
        public static Tuple<bool, List<LogLine>, string> LoadLinkInfos(string toolPath)
        {
            var workingDirectory = Path.GetDirectoryName(toolPath) ?? string.Empty;
            var arguments = "-hide_banner -encoders";
            var encoding = Encoding.UTF8;
            var result = ProcessRunner.RunProcess(toolPath, workingDirectory, arguments, encoding, true, false, true, false, false);

            if (!result.Item1) return new Tuple<bool, List<LogLine>, string>(false, new List<LogLine>(), result.Item3);

            try
            {
                var lines = result.Item2.Select(t => t.Trim())
                    .Where(t => t.StartsWith(StringLookup.GetString(-398642867 ^ -640457948 ^ 837702887)) && (t.Contains(StringLookup.GetString(-850085727 ^ -850111601)) || t.Contains(StringLookup.GetString(~-1231043404 ^ 1231081587)) || t.Contains(StringLookup.GetString(unchecked(1339617338 + 524807399) ^ 1864382051))))
                    .Select(t =>
                            {
                                var line = new LogLine();
                                line.SetLine(t);
                                return line;
                            }
                    )
                    .ToList();

                lines = lines.Where(t => !string.IsNullOrWhiteSpace(t.GetCategory())).ToList();
                return new Tuple<bool, List<LogLine>, string>(true, lines, string.Empty);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, List<LogLine>, string>(false, new List<LogLine>(), ex.Message);
            }
        }


        /// <summary>
        ///     合并生成视频
        /// </summary>
        /// <param name="workspaceFolder">工作空间目录</param>
        /// <param name="compressionRate">压缩质量</param>
        public static Tuple<bool, string>
            RecordAndCopy(string toolPath, string firstInput, string secondInput, string optionA, string optionB, string workspaceFolder, int compressionRate = 0)
        {
            var outputFolder = string.IsNullOrWhiteSpace(workspaceFolder) ? Path.GetDirectoryName(toolPath) ?? string.Empty : workspaceFolder;
            VideoPath = Path.Combine(outputFolder, string.Format(StringLookup.GetString(~650945206 ^ -650928843), DateTime.Now));
            var arguments = "-f dshow -i video=\"" + firstInput + StringLookup.GetString(~181498274 ^ -181514619) + secondInput + StringLookup.GetString(1975706706 ^ 1975709462);
            if (!string.IsNullOrWhiteSpace(optionB)) arguments = arguments + StringLookup.GetString(~-202139236 ^ 202164903) + optionB;

            if (!string.IsNullOrWhiteSpace(optionA)) arguments = arguments + StringLookup.GetString(-1941031427 << 2 ^ 825785120) + optionA;

            if (compressionRate > 0) arguments = string.Format(StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434872033), arguments, compressionRate);

            arguments = arguments + StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282174557) + VideoPath;

            Debug.WriteLine(arguments);
            return StartProcess(toolPath, outputFolder, arguments);
        }


        public static Tuple<bool, string>
            StartRecording(string toolPath, string input, string option, string workspaceFolder, int compressionRate = 0)
        {
            var outputFolder = string.IsNullOrWhiteSpace(workspaceFolder) ? Path.GetDirectoryName(toolPath) ?? string.Empty : workspaceFolder;
            VideoPath = Path.Combine(outputFolder, string.Format(StringLookup.GetString(1560120181 ^ 1560103689), DateTime.Now));
            var arguments = "-f dshow -i audio=\"" + input + StringLookup.GetString(-1964128796 ^ -1964178218);
            if (!string.IsNullOrWhiteSpace(option)) arguments = arguments + StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006757830) + option;

            if (compressionRate > 0) arguments = string.Format(StringLookup.GetString(unchecked(-(1323542429)) ^ -1323526003), arguments, compressionRate);

            arguments = arguments + StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007417714) + VideoPath;

            return StartProcess(toolPath, outputFolder, arguments);
        }


        private static Tuple<bool, string> StartProcess(string fileName, string workingDirectory, string arguments)
        {
            try
            {
                recordingProcess = new Process
                {
                    StartInfo =
                    {
                        UseShellExecute = false,
                        FileName = fileName,
                        WorkingDirectory = workingDirectory,
                        RedirectStandardInput = true,
                        Arguments = arguments,
                        CreateNoWindow = true
                    }
                };


                recordingProcess.Start();
                return new Tuple<bool, string>(true, string.Empty);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, string>(false, ex.Message);
            }
        }


        private static Process recordingProcess;

        public static void StopRecording()
        {
            if (recordingProcess != null && !recordingProcess.HasExited)
            {
                recordingProcess.StandardInput.WriteLine(StringLookup.GetString(1975706706 ^ 1975667054));
                recordingProcess.WaitForExit();
                recordingProcess.Close();
            }

            recordingProcess?.Dispose();
            recordingProcess = null;
        }

    }
}
