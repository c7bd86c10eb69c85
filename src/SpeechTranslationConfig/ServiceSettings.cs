using System;

namespace SpeechTranslationConfig
{
	// The program's settings and licence state. Every form makes its own instance, so the state is
	// kept static: one licence state, balance and set of credentials for the whole program.
	public class ServiceSettings
	{
		private const string cryptKey = "TlrN2025";

		private static bool isEnabled;

		private static decimal maxCost;

		private static DateTime endTime;

		private static DateTime startTime;

		private static string sourceLanguage = string.Empty;

		private static string targetLanguage = string.Empty;

		private static string speechKey = string.Empty;

		private static string speechLocale = string.Empty;

		private static string speechTimeoutSeconds = string.Empty;

		private static string voiceName = string.Empty;

		public string SpeechAppId { get { return speechAppId; } set { speechAppId = value; } }
		private static string speechAppId = string.Empty;

		public string SpeechApiId { get { return speechApiId; } set { speechApiId = value; } }
		private static string speechApiId = string.Empty;

		public string SpeechApiKey { get { return speechApiKey; } set { speechApiKey = value; } }
		private static string speechApiKey = string.Empty;

		public string TransAppId { get { return transAppId; } set { transAppId = value; } }
		private static string transAppId = string.Empty;

		public string TransApiId { get { return transApiId; } set { transApiId = value; } }
		private static string transApiId = string.Empty;

		public string TransApiKey { get { return transApiKey; } set { transApiKey = value; } }
		private static string transApiKey = string.Empty;

		// licence valid, or trial running
		public bool GetIsEnabled() { return isEnabled; }
		public void SetIsEnabled(bool value) { isEnabled = value; }

		// prepaid balance
		public decimal GetMaxCost() { return maxCost; }
		public void SetMaxCost(decimal value) { maxCost = value; }

		// today
		public DateTime GetEndTime() { return endTime; }
		public void SetEndTime(DateTime value) { endTime = value; }

		// first-run date
		public DateTime GetStartTime() { return startTime; }
		public void SetStartTime(DateTime value) { startTime = value; }

		// machine id the licence was registered on
		public string GetSourceLanguage() { return sourceLanguage; }
		public void SetSourceLanguage(string value) { sourceLanguage = value; }

		// this machine's id
		public string GetTargetLanguage() { return targetLanguage; }
		public void SetTargetLanguage(string value) { targetLanguage = value; }

		// product code
		public string GetSpeechKey() { return speechKey; }
		public void SetSpeechKey(string value) { speechKey = value; }

		// vendor database connection string
		public string GetSpeechLocale() { return speechLocale; }
		public void SetSpeechLocale(string value) { speechLocale = value; }

		// the program's DES key
		public string GetTranslationTimeoutSeconds() { return cryptKey; }

		// window title
		public void SetSpeechTimeoutSeconds(string value) { speechTimeoutSeconds = value; }

		// licence code
		public void SetVoiceName(string value) { voiceName = value; }
	}
}
