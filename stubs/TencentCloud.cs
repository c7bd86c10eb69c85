// Stand-in for the Tencent Cloud SDK (TencentCloud.Common, Sms.V20210111, Aai.V20180522; no Tencent
// server here). The clients answer from the request itself:
// - SmsClient.SendSmsSync: one SendStatus per number in PhoneNumberSet (PhoneNumber with "+86" added when
//   it has no country code, a SerialNo, Fee 1, Code "Ok", Message "send success"; a number that is not
//   6-15 digits gets Code "InvalidParameterValue.IncorrectPhoneNumber", Fee 0), and a RequestId.
// - AaiClient.SentenceRecognitionSync: decodes Data (base64) and answers Result
//   "收到 <VoiceFormat> 音频 <bytes> 字节，时长 <s.ss> 秒" (the duration from the WAV header, or for raw
//   pcm from the byte count at the EngSerViceType rate, 8k or 16k 16-bit mono; without it the
//   Result leaves out the duration), AudioDuration in ms (omitted when unknown) and RequestId.
// AbstractModel.ToJsonString serialises compactly (Newtonsoft, nulls left out), in declaration order:
//   {"Result":"...","AudioDuration":1234,"RequestId":"<guid>"}
//   {"SendStatusSet":[{"SerialNo":"...","PhoneNumber":"+86...","Fee":1,"Code":"Ok","Message":"send success"}],"RequestId":"<guid>"}
using System;
using System.Globalization;
using System.IO;
using NAudio.Wave;
using Newtonsoft.Json;
using TencentCloud.Common.Profile;
using TencentCloud.Common.Sdk;

namespace TencentCloud.Common
{
    public class Credential
    {
        public string SecretId { get; set; }
        public string SecretKey { get; set; }
    }

    public abstract class AbstractModel
    {
        public static string ToJsonString<T>(T model)
        {
            return JsonConvert.SerializeObject(model, Formatting.None,
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }
    }
}

namespace TencentCloud.Common.Profile
{
    public class ClientProfile
    {
        public const string SIGN_TC3SHA256 = "TC3-HMAC-SHA256";

        public string SignMethod { get; set; } = SIGN_TC3SHA256;
        public HttpProfile HttpProfile { get; set; } = new HttpProfile();
    }

    public class HttpProfile
    {
        public string ReqMethod { get; set; } = "POST";
        public int Timeout { get; set; } = 60;
        public string Endpoint { get; set; }
        public string WebProxy { get; set; }
    }
}

namespace TencentCloud.Common.Sdk
{
    // Request ids in Tencent's form (a lower-case GUID), one per answered call.
    internal static class RequestIds
    {
        public static string New()
        {
            return Guid.NewGuid().ToString("D");
        }
    }
}

namespace TencentCloud.Sms.V20210111.Models
{
    public class SendSmsRequest : TencentCloud.Common.AbstractModel
    {
        public string[] PhoneNumberSet { get; set; }
        public string SmsSdkAppId { get; set; }
    }

    public class SendStatus : TencentCloud.Common.AbstractModel
    {
        public string SerialNo { get; set; }
        public string PhoneNumber { get; set; }
        public ulong? Fee { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }

    public class SendSmsResponse : TencentCloud.Common.AbstractModel
    {
        public SendStatus[] SendStatusSet { get; set; }
        public string RequestId { get; set; }
    }
}

namespace TencentCloud.Sms.V20210111
{
    using TencentCloud.Common;
    using TencentCloud.Sms.V20210111.Models;

    public class SmsClient
    {
        public SmsClient(Credential credential, string region, ClientProfile profile)
        {
        }

        public SendSmsResponse SendSmsSync(SendSmsRequest request)
        {
            string[] numbers = request.PhoneNumberSet ?? new string[0];
            var statuses = new SendStatus[numbers.Length];
            for (int i = 0; i < numbers.Length; i++)
            {
                string number = (numbers[i] ?? "").Trim();
                string digits = number.StartsWith("+") ? number.Substring(1) : number;
                bool valid = digits.Length >= 6 && digits.Length <= 15;
                foreach (char c in digits)
                    valid &= c >= '0' && c <= '9';
                statuses[i] = new SendStatus
                {
                    SerialNo = valid ? Guid.NewGuid().ToString("N") : "",
                    PhoneNumber = valid && !number.StartsWith("+") ? "+86" + number : number,
                    Fee = valid ? 1ul : 0ul,
                    Code = valid ? "Ok" : "InvalidParameterValue.IncorrectPhoneNumber",
                    Message = valid ? "send success" : "手机号码格式错误：" + number
                };
            }
            return new SendSmsResponse { SendStatusSet = statuses, RequestId = RequestIds.New() };
        }
    }
}

namespace TencentCloud.Aai.V20180522.Models
{
    public class SentenceRecognitionRequest : TencentCloud.Common.AbstractModel
    {
        public ulong? ProjectId { get; set; }
        public ulong? SubServiceType { get; set; }
        public string EngSerViceType { get; set; }
        public ulong? SourceType { get; set; }
        public string VoiceFormat { get; set; }
        public string UsrAudioKey { get; set; }
        public string Data { get; set; }
        public long? DataLen { get; set; }
    }

    public class SentenceRecognitionResponse : TencentCloud.Common.AbstractModel
    {
        public string Result { get; set; }
        public long? AudioDuration { get; set; }
        public string RequestId { get; set; }
    }
}

namespace TencentCloud.Aai.V20180522
{
    using TencentCloud.Common;
    using TencentCloud.Aai.V20180522.Models;

    public class AaiClient
    {
        public AaiClient(Credential credential, string region, ClientProfile profile)
        {
        }

        public SentenceRecognitionResponse SentenceRecognitionSync(SentenceRecognitionRequest request)
        {
            byte[] audio;
            try
            {
                audio = Convert.FromBase64String(request.Data ?? "");
            }
            catch (FormatException)
            {
                throw new ArgumentException("InvalidParameter: Data 不是 base64 编码的音频");
            }
            string format = (request.VoiceFormat ?? "").ToLowerInvariant();
            long? ms = DurationMs(audio, format, request.EngSerViceType ?? "");
            string text = "收到 " + format + " 音频 " + audio.Length + " 字节";
            if (ms.HasValue)
                text += "，时长 " + (ms.Value / 1000.0).ToString("0.00", CultureInfo.InvariantCulture) + " 秒";
            return new SentenceRecognitionResponse { Result = text, AudioDuration = ms, RequestId = RequestIds.New() };
        }

        private static long? DurationMs(byte[] audio, string format, string engine)
        {
            if (audio.Length >= 12 && audio[0] == 'R' && audio[1] == 'I' && audio[2] == 'F' && audio[3] == 'F')
            {
                try
                {
                    using (var wav = new WaveFileReader(new MemoryStream(audio)))
                        return (long)Math.Round(wav.TotalTime.TotalMilliseconds);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            if (format == "pcm")
            {
                int rate = engine.StartsWith("8k", StringComparison.OrdinalIgnoreCase) ? 8000 : 16000;
                return audio.Length * 1000L / (rate * 2);
            }
            return null;
        }
    }
}
