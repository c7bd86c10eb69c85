// Stand-in for the machine-translation client Talranor.BLL.Translation (Tencent TMT and a free web
// translator; no translation server here).
// Both calls return the text marked with the target language: "[<targetLang>] <text>", e.g. "[en] 原文".
// The text comes back unchanged when it is empty or the source and target languages are the same.
// IsOk is 0 while a call runs and 1 once it has completed; MyTxt holds the last result.
using System;
using System.Threading.Tasks;

namespace Talranor.BLL
{
    public class Translation
    {
        public string AppId { get; set; }
        public string ApiId { get; set; }
        public string ApiKey { get; set; }
        public int IsOk { get; private set; }
        public string MyTxt { get; private set; } = "";

        public Task<string> TencentTranslation(string text, string sourceLang, string targetLang)
        {
            return Task.FromResult(Translate(text, sourceLang, targetLang));
        }

        public Task<string> FreeTranslation(string text, string sourceLang, string targetLang)
        {
            return Task.FromResult(Translate(text, sourceLang, targetLang));
        }

        private string Translate(string text, string sourceLang, string targetLang)
        {
            IsOk = 0;
            text = text ?? "";
            bool same = string.Equals((sourceLang ?? "").Trim(), (targetLang ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
            MyTxt = text.Length == 0 || same ? text : "[" + (targetLang ?? "").Trim() + "] " + text;
            IsOk = 1;
            return MyTxt;
        }
    }
}
