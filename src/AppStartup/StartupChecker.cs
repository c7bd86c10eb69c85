using System;
using System.IO;
using System.Windows.Forms;

namespace AppStartup
{
	// Loads the program's parameter file (Param.ini beside the exe, "name=value" lines) into the settings.
	internal class StartupChecker
	{
		private SpeechTranslationConfig.ServiceSettings settings = new SpeechTranslationConfig.ServiceSettings();

		public void LoadParameterFile()
		{
			string path = Path.Combine(Application.StartupPath, "Param.ini");
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if (line.StartsWith("#") || split < 0)
				{
					continue;
				}
				string name = line.Substring(0, split).Trim();
				string value = line.Substring(split + 1).Trim();
				if (name == "ConnectionString")
				{
					settings.SetSpeechLocale(value);
				}
				else if (name == "UseAlternateBackend")
				{
					new Persistence.SqlDataAccess().UseAlternateBackend = Convert.ToInt32(value);
				}
			}
		}
	}
}
