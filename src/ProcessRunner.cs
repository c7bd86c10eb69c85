/*
 * Starts an external program without the shell and can capture its standard output and error as
 * non-blank lines. It returns a tuple of success flag, collected lines and exception message
 * instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Threading.Tasks;

namespace App.Processes
{
	internal class ProcessRunner
	{
		public static Tuple<bool, List<string>, string> RunProcess(string fileName, string workingDirectory, string arguments, Encoding encoding, bool redirectOutput, bool redirectError, bool readOutput, bool readError, bool createNoWindow = true)
		{
			List<string> list = new List<string>();
			try
			{
				Process process = new Process
				{
					StartInfo = 
					{
						UseShellExecute = false,
						FileName = fileName,
						WorkingDirectory = workingDirectory,
						Arguments = arguments,
						CreateNoWindow = createNoWindow
					}
				};
				if (redirectOutput)
				{
					process.StartInfo.RedirectStandardOutput = true;
					process.StartInfo.StandardOutputEncoding = encoding;
				}
				if (redirectError)
				{
					process.StartInfo.RedirectStandardError = true;
					process.StartInfo.StandardErrorEncoding = encoding;
				}
				process.Start();
				// Standard error is drained on a background task before output is read, so a child
				// that fills the error pipe cannot stall while output is read. Result then blocks
				// until that stream closes.
				Task<string> errorTask = redirectError ? process.StandardError.ReadToEndAsync() : null;
				if (readOutput && redirectOutput)
				{
					while (!process.StandardOutput.EndOfStream)
					{
						string text = process.StandardOutput.ReadLine();
						if (!string.IsNullOrWhiteSpace(text))
						{
							list.Add(text);
						}
					}
				}
				else if (redirectOutput)
				{
					// Unwanted output is still read to the end so the child cannot block on a full
					// pipe.
					process.StandardOutput.ReadToEnd();
				}
				string errorText = errorTask != null ? errorTask.Result : null;
				// Both flags are checked because errorText is null when error was not redirected.
				// Error lines follow all output lines.
				if (readError && redirectError)
				{
					StringReader errorReader = new StringReader(errorText);
					string text2;
					while ((text2 = errorReader.ReadLine()) != null)
					{
						if (!string.IsNullOrWhiteSpace(text2))
						{
							list.Add(text2);
						}
					}
				}
				process.WaitForExit();
				process.Close();
				return new Tuple<bool, List<string>, string>(true, list, string.Empty);
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing executable, yields false, an empty list and the
				// message.
				return new Tuple<bool, List<string>, string>(false, new List<string>(), ex.Message);
			}
		}
	}
}
