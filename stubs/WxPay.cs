// Stand-in for the WeChat Pay v2 SDK classes Talranor.BLL.WxPayData and Talranor.BLL.WxPayApi (no WeChat
// Pay server here). A billing stand-in: orders are kept in this process only, and every order query
// answers not paid (trade_state NOTPAY) unless a test has called WxPayApi.MarkPaid for that order;
// nothing in the program calls MarkPaid.
// WxPayData.ToXml: <xml><key><![CDATA[value]]></key>...</xml>, keys in ordinal order, every value in
// CDATA (numbers in invariant form).
// UnifiedOrder needs body, out_trade_no, total_fee (a positive number of fen), trade_type and, for
// NATIVE, product_id. It answers return_code SUCCESS, return_msg OK, result_code SUCCESS, trade_type,
// prepay_id ("wx" + 28 hex digits) and code_url "weixin://wxpay/bizpayurl?pr=" + 7 characters from a
// hash of the order; a missing or bad field gives result_code FAIL, err_code PARAM_ERROR and
// err_code_des naming it.
// OrderQuery (by out_trade_no) answers return_code SUCCESS, return_msg OK, result_code SUCCESS,
// out_trade_no, total_fee, trade_type, trade_state NOTPAY / SUCCESS, trade_state_desc, and when paid
// transaction_id and time_end; an unknown order gives result_code FAIL, err_code ORDERNOTEXIST,
// err_code_des.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Talranor.BLL
{
    public class WxPayData
    {
        private readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public void SetValue(string key, object value)
        {
            values[key] = value;
        }

        public object GetValue(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public string ToXml()
        {
            var xml = new StringBuilder("<xml>");
            foreach (KeyValuePair<string, object> pair in values)
            {
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture) ?? "";
                xml.Append('<').Append(pair.Key).Append("><![CDATA[")
                   .Append(text.Replace("]]>", "]]]]><![CDATA[>"))
                   .Append("]]></").Append(pair.Key).Append('>');
            }
            return xml.Append("</xml>").ToString();
        }
    }

    public static class WxPayApi
    {
        private sealed class Order
        {
            public string TotalFee;
            public string TradeType;
            public bool Paid;
            public string TransactionId;
            public string TimeEnd;
        }

        private static readonly object sync = new object();
        private static readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
        private static readonly Random random = new Random();
        private static string lastTradeNo = "";

        // yyyyMMddHHmmssfff + 6 random digits, never the same twice in this process.
        public static string GenerateOutTradeNo()
        {
            lock (sync)
            {
                string no;
                do
                {
                    no = DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture)
                        + random.Next(1000000).ToString("D6", CultureInfo.InvariantCulture);
                } while (no == lastTradeNo || orders.ContainsKey(no));
                lastTradeNo = no;
                return no;
            }
        }

        public static WxPayData UnifiedOrder(WxPayData request)
        {
            string tradeNo = Text(request, "out_trade_no");
            string tradeType = Text(request, "trade_type");
            long fee;
            string missing = null;
            if (Text(request, "body") == "") missing = "body";
            else if (tradeNo == "") missing = "out_trade_no";
            else if (!long.TryParse(Text(request, "total_fee"), NumberStyles.None, CultureInfo.InvariantCulture, out fee) || fee <= 0) missing = "total_fee";
            else if (tradeType == "") missing = "trade_type";
            else if (tradeType == "NATIVE" && Text(request, "product_id") == "") missing = "product_id";

            var result = new WxPayData();
            result.SetValue("return_code", "SUCCESS");
            result.SetValue("return_msg", "OK");
            if (missing != null)
            {
                result.SetValue("result_code", "FAIL");
                result.SetValue("err_code", "PARAM_ERROR");
                result.SetValue("err_code_des", "缺少参数或参数错误：" + missing);
                return result;
            }

            string totalFee = Text(request, "total_fee");
            lock (sync)
            {
                if (orders.ContainsKey(tradeNo))
                {
                    result.SetValue("result_code", "FAIL");
                    result.SetValue("err_code", "OUT_TRADE_NO_USED");
                    result.SetValue("err_code_des", "商户订单号重复：" + tradeNo);
                    return result;
                }
                orders[tradeNo] = new Order { TotalFee = totalFee, TradeType = tradeType };
            }
            string hash = Hex(tradeNo + "|" + totalFee + "|" + Text(request, "product_id"));
            result.SetValue("result_code", "SUCCESS");
            result.SetValue("trade_type", tradeType);
            result.SetValue("prepay_id", "wx" + hash.Substring(0, 28));
            result.SetValue("code_url", "weixin://wxpay/bizpayurl?pr=" + hash.Substring(28, 7));
            return result;
        }

        public static WxPayData OrderQuery(WxPayData request)
        {
            string tradeNo = Text(request, "out_trade_no");
            var result = new WxPayData();
            result.SetValue("return_code", "SUCCESS");
            result.SetValue("return_msg", "OK");
            lock (sync)
            {
                Order order;
                if (!orders.TryGetValue(tradeNo, out order))
                {
                    result.SetValue("result_code", "FAIL");
                    result.SetValue("err_code", "ORDERNOTEXIST");
                    result.SetValue("err_code_des", "此交易订单号不存在：" + tradeNo);
                    return result;
                }
                result.SetValue("result_code", "SUCCESS");
                result.SetValue("out_trade_no", tradeNo);
                result.SetValue("total_fee", order.TotalFee);
                result.SetValue("trade_type", order.TradeType);
                result.SetValue("trade_state", order.Paid ? "SUCCESS" : "NOTPAY");
                result.SetValue("trade_state_desc", order.Paid ? "支付成功" : "订单未支付");
                if (order.Paid)
                {
                    result.SetValue("transaction_id", order.TransactionId);
                    result.SetValue("time_end", order.TimeEnd);
                }
            }
            return result;
        }

        // For tests only: marks an order made by UnifiedOrder as paid. False if there is no such order.
        public static bool MarkPaid(string outTradeNo)
        {
            lock (sync)
            {
                Order order;
                if (outTradeNo == null || !orders.TryGetValue(outTradeNo, out order))
                    return false;
                if (!order.Paid)
                {
                    order.Paid = true;
                    order.TimeEnd = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    var id = new StringBuilder("42");
                    foreach (char c in Hex(outTradeNo + "|paid").Substring(0, 26))
                        id.Append((char)('0' + Convert.ToInt32(c.ToString(), 16) % 10));
                    order.TransactionId = id.ToString();
                }
                return true;
            }
        }

        private static string Text(WxPayData data, string key)
        {
            return (Convert.ToString(data.GetValue(key), CultureInfo.InvariantCulture) ?? "").Trim();
        }

        private static string Hex(string text)
        {
            using (var sha = SHA256.Create())
            {
                var hex = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    hex.Append(b.ToString("x2", CultureInfo.InvariantCulture));
                return hex.ToString();
            }
        }
    }
}
