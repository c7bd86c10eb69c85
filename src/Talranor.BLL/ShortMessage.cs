/*
 * Sends an SMS to one phone number in two different ways, both using credentials read from a
 * shared settings object. SendMessage builds a Tencent Cloud SMS client, sends the request
 * synchronously, shows the JSON reply or the error in a message box and returns the same text.
 * SendNote posts a form to an HTTP endpoint and writes the reply body to the console.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;

using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using TencentCloud.Common;
using TencentCloud.Common.Profile;
using TencentCloud.Common.Sdk;
using TencentCloud.Sms.V20210111;
using TencentCloud.Sms.V20210111.Models;
using System.Security.Policy;

namespace Talranor.BLL
{
    public class ShortMessage
    {
        /// <summary>
        /// Created once per ShortMessage; its SpeechApiId and SpeechApiKey serve as the credential
        /// pair in SendMessage and as the sdkappid query value and Authorization header in
        /// SendNote.
        /// </summary>
        SpeechTranslationConfig.ServiceSettings serviceSettings = new SpeechTranslationConfig.ServiceSettings();

        /// <summary>
        /// 通过云短信接口发送短信
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="mess"></param>
        public string SendMessage(string phone, string mess)
        {
            // Errors are caught, shown and returned as text, so callers get a string either way
            // and must read its content to tell success from failure.
            try
            {
                // 创建 Credential 实例
                var cred = new TencentCloud.Common.Credential
                {
                    SecretId = serviceSettings.SpeechApiId,
                    SecretKey = serviceSettings.SpeechApiKey
                };

                // 实例化一个client选项
                var clientProfile = new ClientProfile();
                // 实例化一个http选项
                var httpProfile = new HttpProfile();
                // The host is fixed here and the region "ap-guangzhou" is passed separately when
                // the client is built.
                httpProfile.Endpoint = ("sms.tencentcloudapi.com");
                clientProfile.HttpProfile = httpProfile;

                // 实例化要请求产品的client对象
                var client = new SmsClient(cred, "ap-guangzhou", clientProfile);

                // 实例化一个请求对象
                var req = new SendSmsRequest();
                // A one-element array sends to exactly one recipient, with the number used as
                // given and no country prefix added.
                req.PhoneNumberSet = new string[] { phone };
                req.SmsSdkAppId = mess;
                // 返回的resp是一个SendSmsResponse的实例，与请求对象对应
                var resp = client.SendSmsSync(req);
                // 输出json格式的字符串回包
                MessageBox.Show(AbstractModel.ToJsonString(resp));
                return AbstractModel.ToJsonString(resp);
            }
            catch (Exception ex)
            {
                // 处理异常
                MessageBox.Show(ex.ToString());
                return ex.ToString();
            }
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="mess"></param>
        public async Task SendNote(string phone, string mess)
        {
            string source = "market";
            string phoneNumber = "13800000000";
            //短信签名需要接口认证通过，符合内容要求后可替换签名，此文档示例仅供参考，请勿直接使用
            string signName = "示例科技有限公司";
            //短信模板需要接口认证通过，符合内容要求后可替换模板，此文档示例仅供参考，请勿直接使用
            string templateId = "YOUR_TEMPLATE_ID";
            // Next(1000000) yields 0 to 999999, so randstr takes a new random value on each call.
            string url = $"https://yun.tim.qq.com/v5/tlssmssvr/sendsms?sdkappid={serviceSettings.SpeechApiId}&randstr={new Random().Next(1000000)}";
            using (var httpClient = new HttpClient())
            {
                // The tel field gets a "+86" prefix, so a phone of "123" is sent as "+86123".
                var vars = new Dictionary<string, string>
                {
                    { "tel", "+86"+phone },
                    { "tpl_id", templateId },
                    { "params", "[\"报警信息\",\"示例酒店\"]" },
                    { "time", "1559638468" },
                };
                var formContent = new FormUrlEncodedContent(vars);
                // The header goes on a new HttpClient that the using block disposes, so it does
                // not pile up across calls.
                httpClient.DefaultRequestHeaders.Add("Authorization", serviceSettings.SpeechApiKey);
                HttpResponseMessage response = await httpClient.PostAsync(url, formContent);
                // The body is read whatever the status code, and nothing is returned, so awaiting
                // callers only see failures that throw.
                string result = await response.Content.ReadAsStringAsync();
                Console.WriteLine(result);
            }
        }


    }
}
