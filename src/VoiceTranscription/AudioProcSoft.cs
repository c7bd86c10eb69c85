/*
 * Sends audio files to several speech-recognition services and returns or stores the recognized
 * text. StartConversationTranscription streams a WAV file through the Cognitive Services Speech
 * SDK's conversation transcriber. Its event handlers write into static state (a result DataTable,
 * a transcript string and a state flag), which callers read through the getter methods. The other
 * recognition methods post a file to an HTTP endpoint or to the Baidu Aip or TencentCloud Aai
 * client and return the response text, cut down when it contains expected markers. Credentials
 * come from the ServiceSettings instance and from the appId, apiKey and secretKey fields, which
 * must be set through their setters before any method that reads them runs.
 */
using Baidu.Aip.Speech;

using Microsoft.CognitiveServices.Speech;
using Microsoft.CognitiveServices.Speech.Audio;
using Microsoft.CognitiveServices.Speech.Transcription;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ResourceStrings;

using RestSharp;

using SpeechTranslationConfig;

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using TencentCloud.Aai.V20180522;
using TencentCloud.Aai.V20180522.Models;
using TencentCloud.Common;
using TencentCloud.Common.Profile;

using AbstractModel = TencentCloud.Common.AbstractModel;
using DynamicBinder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace VoiceTranscription
{
    /// <summary>
    /// Credentials are per instance, but the result table, transcript text and state flag are
    /// static, so all instances share one transcription result.
    /// </summary>
    internal class SpeechTranscriber
    {
        static SpeechTranscriber()
        {
            // The table starts with no columns; StartConversationTranscription adds them the first
            // time it runs.
            resultTable = new DataTable();
        }


        /// <summary>
        /// Callers cannot await this async void method; they learn it has finished when
        /// GetRecognitionState returns to 1 after the reset to 0 below. With istxt equal to 1 the
        /// transcript is plain concatenated text and no table rows are added; any other value gives
        /// numbered, timed segments and one table row per segment. The timeout string is the
        /// segmentation silence timeout in milliseconds.
        /// </summary>
        public async void StartConversationTranscription(string wavfile, string timeout, string language, int istxt)
        {
            // Columns are added only once because the table is static and outlives each call;
            // adding the same column names a second time would throw DuplicateNameException. The
            // column order (start, end, text) matches the values passed to Rows.Add below.
            if (resultTable.Columns.Count == 0)
            {
                resultTable.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn(StringLookup.GetString(1708), typeof(string))
                });
                resultTable.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn(StringLookup.GetString(1722), typeof(string))
                });
                resultTable.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn(StringLookup.GetString(1736), typeof(string))
                });
            }
            // Resets the state flag so pollers see a new run, and clears the rows so the table
            // holds only this file's segments.
            recognitionState = 0;
            resultTable.Rows.Clear();
            // The large initial capacity avoids repeated regrowth while long transcripts are
            // appended.
            StringBuilder transcriptBuilder = new StringBuilder(4194304);
            SpeechConfig speechConfig = SpeechConfig.FromSubscription(settings.SpeechApiKey, settings.SpeechApiId);
            speechConfig.SpeechRecognitionLanguage = language;
            speechConfig.SpeechSynthesisLanguage = language;
            speechConfig.SetProperty(PropertyId.Speech_SegmentationSilenceTimeoutMs, timeout);
            speechConfig.RequestWordLevelTimestamps();
            // SDK events arrive on SDK threads; RunContinuationsAsynchronously keeps TrySetResult
            // from running waiting continuations inline on those threads.
            TaskCompletionSource<int> completionSource = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Both times hold the same lookup value until the first recognized segment overwrites
            // them.
            string startTime = StringLookup.GetString(61758);
            string endTime = StringLookup.GetString(61758);
            // Segment numbering starts at 1 and advances only in timed mode.
            int segmentIndex = 1;
            string segmentText = "";
            // The using blocks dispose the transcriber and the audio input only after
            // StopTranscribingAsync has finished.
            using (AudioConfig audioConfig = AudioConfig.FromWavFileInput(wavfile))
            {
                using (ConversationTranscriber transcriber = new ConversationTranscriber(speechConfig, audioConfig))
                {
                    transcriber.Transcribing += (s, e) =>
                    {
                    };
                    transcriber.Transcribed += (s, e) =>
                    {
                        if (e.Result.Reason == ResultReason.RecognizedSpeech)
                        {
                            if (istxt == 1)
                            {
                                transcriptBuilder.Append(e.Result.Text);
                            }
                            else
                            {
                                // OffsetInTicks counts 100-nanosecond ticks, and integer division
                                // by 10000 gives whole milliseconds with the remainder dropped.
                                // For example, an offset of 12,345,678 ticks becomes 1234 ms.
                                startTime = TimeSpan.FromMilliseconds((double)(e.Result.OffsetInTicks / 10000L)).ToString(StringLookup.GetString(3242));
                                // The end is offset plus duration, each truncated to milliseconds
                                // first. A 1234 ms offset with a duration of 25,000,000 ticks
                                // (2500 ms) gives an end of 3734 ms.
                                endTime = TimeSpan.FromMilliseconds((double)(e.Result.OffsetInTicks / 10000L + e.Result.Duration.Ticks / 10000L)).ToString(StringLookup.GetString(3242));
                                // Each timed segment adds its number, a separator, the start, a
                                // second separator, the end, a separator, the text and a closing
                                // separator to the transcript.
                                transcriptBuilder.Append(segmentIndex.ToString() + StringLookup.GetString(258) + startTime + StringLookup.GetString(3468) + endTime + StringLookup.GetString(258) + e.Result.Text + StringLookup.GetString(258));
                                segmentText = e.Result.Text;
                                // When the text's last character matches any of four lookup
                                // strings, that character is removed from the table copy only; the
                                // transcript keeps the full text. The Length check stops empty
                                // text from indexing position -1.
                                if (segmentText.Length > 0 && (segmentText[segmentText.Length - 1].ToString() == StringLookup.GetString(12442) || segmentText[segmentText.Length - 1].ToString() == StringLookup.GetString(12448) || segmentText[segmentText.Length - 1].ToString() == StringLookup.GetString(11190) || segmentText[segmentText.Length - 1].ToString() == StringLookup.GetString(7622)))
                                {
                                    segmentText = segmentText.Substring(0, segmentText.Length - 1);
                                }
                                resultTable.Rows.Add(new object[]
                                {
                                    startTime,
                                    endTime,
                                    segmentText
                                });
                                segmentIndex++;
                            }
                        }
                        else if (e.Result.Reason == ResultReason.NoMatch)
                        {
                            // NoMatch sets the flag and shows a message but does not complete the
                            // task source, so the wait continues until Canceled or SessionStopped
                            // fires.
                            recognitionState = 1;
                            MessageBox.Show(StringLookup.GetString(61094), StringLookup.GetString(744));
                        }
                    };
                    // Several handlers can complete the same source. TrySetResult returns false on
                    // a repeat call instead of throwing, so calling it twice here is harmless.
                    transcriber.Canceled += (s, e) =>
                    {
                        if (e.Reason == CancellationReason.Error)
                        {
                            // Error details go straight into the static transcriptText, not into
                            // the builder.
                            transcriptText += e.ErrorDetails;
                            MessageBox.Show(string.Format(StringLookup.GetString(61114), e.ErrorCode), StringLookup.GetString(61124));
                            completionSource.TrySetResult(0);
                        }
                        recognitionState = 1;
                        completionSource.TrySetResult(0);
                    };
                    transcriber.SessionStopped += (s, e) =>
                    {
                        // This assignment overwrites whatever transcriptText held, including any
                        // error details that Canceled added before this handler ran.
                        transcriptText = transcriptBuilder.ToString();
                        recognitionState = 1;
                        completionSource.TrySetResult(0);
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    };
                    // Recognition results arrive from here on through the handlers attached above.
                    await transcriber.StartTranscribingAsync();
                    Task[] pending = new Task<int>[]
                    {
                        completionSource.Task
                    };
                    // Blocks the current thread until Canceled or SessionStopped completes the
                    // source. Only after that is the transcriber stopped.
                    Task.WaitAny(pending);
                    await transcriber.StopTranscribingAsync();
                }
            }
        }


        /// <summary>
        /// Uploads a whole file synchronously as one chunked request and returns the response body,
        /// cut down when it contains both success markers. Application.DoEvents handles pending UI
        /// messages before the blocking request starts. Non-success status codes make GetResponse
        /// throw WebException, which is not caught here.
        /// </summary>
        public string UploadAudioForRecognition(string audioPath, string language)
        {
            Application.DoEvents();
            string url = StringLookup.GetString(42848) + settings.SpeechApiId + StringLookup.GetString(53988) + language;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.SendChunked = true;
            request.Accept = StringLookup.GetString(54168);
            request.Method = StringLookup.GetString(41220);
            request.ProtocolVersion = HttpVersion.Version11;
            // The Host header is built from SpeechApiId plus a fixed suffix, in the same way as
            // the URL.
            request.Host = settings.SpeechApiId + StringLookup.GetString(54222);
            request.ContentType = StringLookup.GetString(54276);
            // The alternate content type is used only when the trimmed, lowercased path contains
            // lookup 15694 at an index above 0, so a match at the very start does not count.
            if (audioPath.Trim().ToLower().IndexOf(StringLookup.GetString(15694)) > 0)
            {
                request.ContentType = StringLookup.GetString(54370);
            }
            request.Headers[StringLookup.GetString(54464)] = settings.SpeechApiKey;
            // Together with SendChunked, turning off write buffering streams the body instead of
            // holding the whole file in memory.
            request.AllowWriteStreamBuffering = false;
            using (FileStream fileStream = new FileStream(audioPath, FileMode.Open, FileAccess.Read))
            {
                byte[] buffer = null;
                int bytesRead = 0;
                using (Stream requestStream = request.GetRequestStream())
                {
                    // The buffer holds at most 4096 bytes and shrinks for small files; a 1000-byte
                    // file gets a 1000-byte buffer. An empty file gives a zero-length buffer, the
                    // loop reads 0 at once and writes nothing. The conversion is checked, so a
                    // file longer than int.MaxValue bytes throws OverflowException.
                    buffer = new byte[checked((uint)Math.Min(4096, (int)fileStream.Length))];
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        requestStream.Write(buffer, 0, bytesRead);
                    }
                    requestStream.Flush();
                }
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                string responseText = null;
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    responseText = reader.ReadToEnd();
                    if (responseText.IndexOf(StringLookup.GetString(54518)) >= 0 && !(responseText.IndexOf(StringLookup.GetString(54550)) < 0))
                    {
                        // The result starts 13 characters after the start of the third marker, and
                        // two lookup strings are then removed. If that marker is missing, IndexOf
                        // returns -1 and the cut starts at index 12.
                        responseText = responseText.Substring(responseText.IndexOf(StringLookup.GetString(54572)) + 13);
                        responseText = responseText.Replace(StringLookup.GetString(10896), "").Replace(StringLookup.GetString(2884), "");
                        return responseText;
                    }
                    return responseText;
                }
            }
        }


        /// <summary>
        /// Uses the Asr client with appId, apiKey and secretKey. langindex 1, 2 and 3 map to 1737,
        /// 1637 and 1837; every other value, including 0 and negatives, keeps 1537.
        /// </summary>
        public string RecognizeWithBaidu(string wavfile, int langindex)
        {
            Asr asr = new Asr(GetAppId(), GetApiKey(), GetSecretKey());
            asr.Timeout = 60000;
            byte[] bytes = File.ReadAllBytes(wavfile);
            int dev_pid = 1537;
            if (langindex == 1)
            {
                dev_pid = 1737;
            }
            if (langindex == 2)
            {
                dev_pid = 1637;
            }
            if (langindex == 3)
            {
                dev_pid = 1837;
            }
            Dictionary<string, object> options = new Dictionary<string, object>
            {
                {
                    StringLookup.GetString(54598),
                    dev_pid
                }
            };
            // This overwrites the 60000 set above, so 120000 is the timeout that applies to
            // Recognize.
            asr.Timeout = 120000;
            string extension = Path.GetExtension(wavfile);
            // The format passed on is the file extension, lowercased, with every occurrence of
            // lookup 7622 removed. The sample rate passed with it is fixed at 16000 whatever the
            // file contains.
            extension = extension.ToLower().Replace(StringLookup.GetString(7622), "");
            JObject result = asr.Recognize(bytes, extension, 16000, options);
            string text = result.ToString();
            // A marker found at index 0 does not count as success. The kept text starts just after
            // the first opener (lookup 5720) and stops two characters before the first closer
            // (lookup 5732) in what remains. For example, with the opener at index 10 the text
            // starts at 11; a closer then at index 20 keeps characters 0 to 18.
            if (text.IndexOf(StringLookup.GetString(54616)) > 0)
            {
                text = text.Substring(text.IndexOf(StringLookup.GetString(5720)) + 1);
                text = text.Substring(0, text.IndexOf(StringLookup.GetString(5732)) - 1);
                text = text.Replace(StringLookup.GetString(2884), "");
            }
            return text;
        }


        /// <summary>
        /// Builds a request body by filling placeholders in a template and posts it with a
        /// 30-second timeout. An unreadable file shows a message and returns an empty string.
        /// Otherwise the response is cut down in the same way as in RecognizeWithBaidu.
        /// </summary>
        public string RecognizeViaRestService(string wavfile, int langindex)
        {
            RestClient restClient = new RestClient(StringLookup.GetString(54636));
            restClient.Timeout = 30000;
            RestRequest restRequest = new RestRequest(Method.POST);
            restRequest.AddHeader(StringLookup.GetString(54704), StringLookup.GetString(54732));
            restRequest.AddHeader(StringLookup.GetString(54768), StringLookup.GetString(54732));
            string audioBase64 = ReadFileAsBase64(wavfile);
            // ReadFileAsBase64 returns an empty string when reading fails, but a zero-length file
            // also encodes to an empty string and takes this path.
            if (audioBase64 == "")
            {
                MessageBox.Show(StringLookup.GetString(54784));
                return "";
            }
            // Index 0 is whichever interface the OS lists first; an empty list throws
            // ArgumentOutOfRangeException.
            string macAddress = GetMacAddresses()[0];
            string token = GetAccessToken();
            string extension = Path.GetExtension(wavfile);
            // Substring(1) drops the first character of the extension; a path with no extension
            // gives an empty string, and Substring(1) then throws ArgumentOutOfRangeException.
            extension = extension.ToLower().Substring(1);
            long length = new FileInfo(wavfile).Length;
            string fileLength = length.ToString();
            string devPid = StringLookup.GetString(54810);
            if (langindex == 1)
            {
                devPid = StringLookup.GetString(54822);
            }
            if (langindex == 2)
            {
                devPid = StringLookup.GetString(54834);
            }
            if (langindex == 3)
            {
                devPid = StringLookup.GetString(54846);
            }
            // The body is a template prefix, the token from a new GetAccessToken request, and a
            // suffix; the Replace calls below then fill in its placeholders.
            string body = StringLookup.GetString(54858) + GetAccessToken() + StringLookup.GetString(55230);
            body = body.Replace(StringLookup.GetString(55238), extension);
            body = body.Replace(StringLookup.GetString(55254), macAddress);
            body = body.Replace(StringLookup.GetString(55270), fileLength);
            body = body.Replace(StringLookup.GetString(55290), StringLookup.GetString(5726) + devPid);
            // Each Replace changes every occurrence of its placeholder. Because the base64 audio
            // goes in last, the earlier replacements never scan its characters.
            body = body.Replace(StringLookup.GetString(55304), audioBase64);
            restRequest.AddParameter(StringLookup.GetString(54732), body, ParameterType.RequestBody);
            IRestResponse response = restClient.Execute(restRequest);
            string result = response.Content;
            if (result.IndexOf(StringLookup.GetString(54616)) > 0)
            {
                result = result.Substring(result.IndexOf(StringLookup.GetString(5720)) + 1);
                result = result.Substring(0, result.IndexOf(StringLookup.GetString(5732)) - 1);
                result = result.Replace(StringLookup.GetString(2884), "");
            }
            return result;
        }


        /// <summary>
        /// Returns an empty string instead of throwing on any failure. FileMode.Open without an
        /// access argument asks for read and write access, so a file that cannot be opened for
        /// writing also gives an empty string.
        /// </summary>
        private string ReadFileAsBase64(string path)
        {
            try
            {
                using (FileStream fileStream = new FileStream(path, FileMode.Open))
                {
                    byte[] buffer = new byte[fileStream.Length];
                    fileStream.Read(buffer, 0, (int)fileStream.Length);
                    return Convert.ToBase64String(buffer);
                }
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// Posts three form parameters, including SpeechApiId and SpeechApiKey. A timeout of -1
        /// makes RestSharp wait without limit.
        /// </summary>
        private string GetAccessToken()
        {
            RestClient restClient = new RestClient(StringLookup.GetString(55328));
            restClient.Timeout = -1;
            RestRequest restRequest = new RestRequest(Method.POST);
            restRequest.AddParameter(StringLookup.GetString(55412), StringLookup.GetString(55436));
            restRequest.AddParameter(StringLookup.GetString(55476), settings.SpeechApiId);
            restRequest.AddParameter(StringLookup.GetString(55498), settings.SpeechApiKey);
            IRestResponse response = restClient.Execute(restRequest);
            // For a JSON object, DeserializeObject<object> returns a JObject, whose dynamic
            // support resolves the member lookup and method call on the next line.
            object token = JsonConvert.DeserializeObject<object>(response.Content);
            string tokenValue = (dynamic)InvokeDynamicMember(GetDynamicMember(token, StringLookup.GetString(55548)), StringLookup.GetString(55528));
            return tokenValue;
        }


        /// <summary>
        /// Builds a runtime-binder call site that works like reading target.name through dynamic,
        /// with this class as the access context. A new site is made on each call, so nothing is
        /// cached between calls.
        /// </summary>
        private static object GetDynamicMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(DynamicBinder.GetMember(CSharpBinderFlags.None, name, typeof(SpeechTranscriber), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return site.Target(site, target);
        }


        /// <summary>
        /// Works like calling target.name() through dynamic, with no arguments.
        /// </summary>
        private static object InvokeDynamicMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(DynamicBinder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SpeechTranscriber), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return site.Target(site, target);
        }


        /// <summary>
        /// Works like calling target.name(first, second) through dynamic;
        /// RecognizeWithLanguageAsync uses it for the upload call.
        /// </summary>
        private static object InvokeDynamicMember(object target, string name, object first, object second)
        {
            CallSite<Func<CallSite, object, object, object, object>> site = CallSite<Func<CallSite, object, object, object, object>>.Create(DynamicBinder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SpeechTranscriber), new CSharpArgumentInfo[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            }));
            return site.Target(site, target, first, second);
        }


        /// <summary>
        /// Returns one string per network interface, in the order GetAllNetworkInterfaces reports
        /// them.
        /// </summary>
        public List<string> GetMacAddresses()
        {
            List<string> list = new List<string>();
            NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface networkInterface in allNetworkInterfaces)
            {
                list.Add(networkInterface.GetPhysicalAddress().ToString());
            }
            return list;
        }


        public async Task<string> RecognizeWithLanguageAsync(string wavfile, int langindex)
        {
            string tokenUrl = string.Concat(StringLookup.GetString(61136), GetApiKey(), StringLookup.GetString(61302), GetSecretKey());
            HttpClient tokenClient = new HttpClient();
            // string.Format fills any {0} and {1} placeholders in the concatenated URL with the
            // same two keys.
            string tokenJson = await tokenClient.GetStringAsync(string.Format(tokenUrl, GetApiKey(), GetSecretKey()));
            object tokenObject = JsonConvert.DeserializeObject<object>(tokenJson);
            // The token is read the same way as in GetAccessToken: a member lookup, then a method
            // call on that member.
            dynamic token = InvokeDynamicMember(GetDynamicMember(tokenObject, StringLookup.GetString(55548)), StringLookup.GetString(55528));
            dynamic requestUrl = StringLookup.GetString(61336) + token;
            string path = wavfile;
            HttpClient uploadClient = new HttpClient();
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                MultipartFormDataContent content = new MultipartFormDataContent();
                // The whole file is read with one Read call into a buffer of its length, and the
                // stream is closed before the upload.
                FileStream audioStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                byte[] buffer = new byte[(int)audioStream.Length];
                audioStream.Read(buffer, 0, buffer.Length);
                audioStream.Close();
                // The form part is named by lookup 61468, and its file name is the full path that
                // was passed in.
                content.Add(new ByteArrayContent(buffer), StringLookup.GetString(61468), wavfile);
                // The header set here replaces the default content type of the whole multipart
                // body.
                content.Headers.ContentType = new MediaTypeHeaderValue(StringLookup.GetString(61482));
                // requestUrl is dynamic, so the call is bound at run time: the HttpClient method
                // named by lookup 61548 is called with the URL and the content, and its result is
                // awaited dynamically.
                object postAwaitable = InvokeDynamicMember(uploadClient, StringLookup.GetString(61548), (object)requestUrl, content);
                object response = await (dynamic)postAwaitable;
                // The response's member 61656 is read, its method 61618 is called, and the awaited
                // result is returned as a string.
                object readAwaitable = InvokeDynamicMember(GetDynamicMember(response, StringLookup.GetString(61656)), StringLookup.GetString(61618));
                string result = await (dynamic)readAwaitable;
                return result;
            }
        }


        /// <summary>
        /// Posts a string body built from apiKey and secretKey to the same address as
        /// GetAccessToken. A missing token field makes the indexer return null, so ToString throws
        /// NullReferenceException.
        /// </summary>
        public async Task<string> RequestTokenAsync()
        {
            using (HttpClient client = new HttpClient())
            {
                string body = string.Concat(StringLookup.GetString(61674), GetApiKey(), StringLookup.GetString(61302), GetSecretKey());
                HttpResponseMessage response = await client.PostAsync(StringLookup.GetString(55328), new StringContent(body));
                string json = await response.Content.ReadAsStringAsync();
                JObject result = JObject.Parse(json);
                return result[StringLookup.GetString(55548)].ToString();
            }
        }


        /// <summary>
        /// Null or empty dev_pid falls back to the same default as RecognizeViaRestService. The raw
        /// audio bytes are posted, and the token is kept in the accessToken field.
        /// </summary>
        public async Task<string> RecognizeWithDevPidAsync(string wavfile, string dev_pid)
        {
            if (string.IsNullOrEmpty(dev_pid))
            {
                dev_pid = StringLookup.GetString(54810);
            }
            accessToken = GetAccessToken();
            using (HttpClient client = new HttpClient())
            {
                byte[] audio = File.ReadAllBytes(wavfile);
                ByteArrayContent content = new ByteArrayContent(audio);
                content.Headers.Add(StringLookup.GetString(54704), StringLookup.GetString(61786));
                string url = string.Concat(StringLookup.GetString(61808), dev_pid, StringLookup.GetString(61894), accessToken);
                HttpResponseMessage response = await client.PostAsync(url, content);
                string json = await response.Content.ReadAsStringAsync();
                JObject result = JObject.Parse(json);
                // When the result field is present, the return value is the other field, a
                // separator and the text; otherwise the whole JSON is returned so the caller can
                // see the error.
                if (result[StringLookup.GetString(7118)] != null)
                {
                    string text = result[StringLookup.GetString(7118)].ToString();
                    string prefix = result[StringLookup.GetString(61912)].ToString();
                    return prefix + StringLookup.GetString(61940) + text;
                }
                return result.ToString();
            }
        }


        /// <summary>
        /// The body has no await, so it runs synchronously and returns a finished task. apiKey is
        /// used as SecretId and secretKey as SecretKey.
        /// </summary>
        public async Task<string> RecognizeTencentAsync(string wavfile, int langindex)
        {
            try
            {
                Credential credential = new Credential
                {
                    SecretId = GetApiKey(),
                    SecretKey = GetSecretKey()
                };
                ClientProfile clientProfile = new ClientProfile();
                clientProfile.SignMethod = ClientProfile.SIGN_TC3SHA256;
                HttpProfile httpProfile = new HttpProfile();
                httpProfile.ReqMethod = StringLookup.GetString(41220);
                httpProfile.Timeout = 10;
                httpProfile.Endpoint = StringLookup.GetString(61948);
                // The proxy comes from an environment variable and is null when that variable is
                // not set.
                httpProfile.WebProxy = Environment.GetEnvironmentVariable(StringLookup.GetString(61998));
                clientProfile.HttpProfile = httpProfile;
                AaiClient aaiClient = new AaiClient(credential, StringLookup.GetString(52308), clientProfile);
                SentenceRecognitionRequest request = new SentenceRecognitionRequest();
                FileStream fileStream = new FileStream(wavfile, FileMode.Open);
                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);
                string data = Convert.ToBase64String(buffer);
                fileStream.Close();
                // The numeric request fields are fixed values, and the audio goes inline as base64
                // in Data.
                request.ProjectId = new ulong?(0ul);
                request.SubServiceType = new ulong?(2ul);
                request.EngSerViceType = StringLookup.GetString(62024);
                request.SourceType = new ulong?(1ul);
                request.VoiceFormat = Path.GetExtension(wavfile).ToLower().Replace(StringLookup.GetString(7622), "");
                request.UsrAudioKey = StringLookup.GetString(62034);
                request.Data = data;
                // DataLen is the length of the base64 string, not the byte count; a 3000-byte file
                // gives 4000.
                request.DataLen = new long?((long)data.Length);
                SentenceRecognitionResponse response = aaiClient.SentenceRecognitionSync(request);
                string json = AbstractModel.ToJsonString<SentenceRecognitionResponse>(response);
                // When both markers are present, the first 11 characters are dropped and the rest
                // is cut at the first closing marker. If that marker is missing, Substring gets -1
                // and throws, and the catch below handles it. When either marker is missing, the
                // result is an empty string.
                if (json.IndexOf(StringLookup.GetString(62080)) >= 0 && !(json.IndexOf(StringLookup.GetString(62106)) < 0))
                {
                    json = json.Substring(11);
                    json = json.Substring(0, json.IndexOf(StringLookup.GetString(62138)));
                    return json;
                }
                return "";
            }
            catch (Exception exception)
            {
                // Callers get the exception text through the same return value as a transcript, so
                // they cannot tell it apart by type.
                MessageBox.Show(exception.ToString(), StringLookup.GetString(62172));
                return exception.ToString();
            }
        }


        private static DataTable resultTable;

        /// <summary>
        /// Set by the SessionStopped handler; the Canceled handler also appends error details to
        /// it.
        /// </summary>
        private static string transcriptText;

        /// <summary>
        /// 0 while a transcription runs; NoMatch, Canceled and SessionStopped set it to 1.
        /// </summary>
        private static int recognitionState;


        /// <summary>
        /// Supplies SpeechApiId and SpeechApiKey to the transcriber, the chunked upload and
        /// GetAccessToken.
        /// </summary>
        private ServiceSettings settings = new ServiceSettings();


        /// <summary>
        /// appId, apiKey and secretKey stay null until their setters run. The Baidu, token and
        /// Tencent calls read them.
        /// </summary>
        private string appId;


        private string apiKey;


        private string secretKey;

        /// <summary>
        /// Written only by RecognizeWithDevPidAsync.
        /// </summary>
        private string accessToken;


        public DataTable GetResultTable() => resultTable;

        /// <summary>
        /// A replacement table that already has columns skips the column setup, so it must accept
        /// rows of three values in start, end, text order.
        /// </summary>
        public void SetResultTable(DataTable table) => resultTable = table;

        public string GetTranscriptText() => transcriptText;

        public void SetTranscriptText(string text) => transcriptText = text;

        public int GetRecognitionState() => recognitionState;

        public void SetRecognitionState(int state) => recognitionState = state;

        public string GetAppId() => appId;

        public void SetAppId(string value) => appId = value;

        public string GetApiKey() => apiKey;

        public void SetApiKey(string value) => apiKey = value;

        public string GetSecretKey() => secretKey;

        public void SetSecretKey(string value) => secretKey = value;
    }
}
