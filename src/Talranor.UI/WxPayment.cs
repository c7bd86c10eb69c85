/*
 * Runs a payment window. On load it requests a new order from the payment API, draws the returned
 * code URL as a QR image, and then polls the order's status every three seconds. GetPaymentUrl
 * writes the generated order number into outTradeNo, which RefreshQrCode displays and timer_Tick
 * queries. Because of that, a refresh replaces the order being polled. When a query result matches
 * the order number, the amount and a status string, the timer stops, the paid amount is passed to
 * serviceSettings, a message is shown and the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text; 
using System.Windows.Forms;

namespace Talranor.UI
{
    public class WxPayment : Form
    {
        /// <summary>
        /// Amount in currency units. It is converted to hundredths for the API and for the status
        /// match, so 199.00 becomes 19900.
        /// </summary>
        private decimal totalAmount = 199.00m;
        private PictureBox qrCodePictureBox;
        private Button refreshButton;
        private Label amountLabel;
        private TextBox amountTextBox;
        private Label orderNoLabel;
        private TextBox orderNoTextBox;
        private Label hintLabel1;
        private Label hintLabel2;
        private Label amountNoteLabel;

        private SpeechTranslationConfig.ServiceSettings serviceSettings = new SpeechTranslationConfig.ServiceSettings();
        private Persistence.SqlDataAccess dataAccess = new Persistence.SqlDataAccess();
        /// <summary>
        /// Stays empty until the first GetPaymentUrl call, and each later call overwrites it.
        /// </summary>
        private string outTradeNo = "";
        //定义时钟
        Timer timer = new Timer();
        private IContainer components = null;

        public WxPayment()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;//有些线程安全的错误不报错
        }

        /// <summary>
        /// The setter only stores the value. The text box and QR code pick it up on the next
        /// RefreshQrCode, so set it before the form loads.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {

                totalAmount = value;
            }
        }

        /// <summary>
        /// Passed to GetPaymentUrl as its third argument, the deviceInfo slot.
        /// </summary>
        private string product = ResourceStrings.StringLookup.GetString(1560120181 ^ 1560098785);
        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
            }
        }

        void WxPayment_Load(object a, EventArgs b)
        {
            new AppStartup.StartupChecker().LoadParameterFile();
            amountTextBox.Text = totalAmount.ToString();
            RefreshQrCode();  //首次生成二维码
            //设置Tick是时间间隔将会触发Tick事件
            timer.Interval = 3000;
            //每经过设定的时间查询一次订单状态
            timer.Tick += new EventHandler(timer_Tick);
            // Setting Enabled to true already starts a WinForms timer, so Start() has the same
            // effect a second time.
            timer.Enabled = true;
            timer.Start();  //启动
        }
        /// <summary>
        /// 按钮调用
        /// 重新获取二维码
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void refreshButton_Click(object a, EventArgs b)
        {
            RefreshQrCode();
        }
        void RefreshQrCode()
        {
            amountTextBox.Text = totalAmount.ToString();
            // The cast truncates toward zero after scaling, so 199.00m becomes 19900.
            int trdAmt = (int)(totalAmount * 100);

            //生成二维码
            string urlCont = GetPaymentUrl(trdAmt, ResourceStrings.StringLookup.GetString(~-202139236 ^ 202166381), product, ResourceStrings.StringLookup.GetString(1698760291 ^ 1698803783), ResourceStrings.StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866655369));
            //生成二维码
            ThoughtWorks.QRCode.Codec.QRCodeEncoder enc = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            //指定格式
            enc.QRCodeEncodeMode =
            ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            //指定错误修正能力
            enc.QRCodeErrorCorrect =
            ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
            //指定二维码版本
            enc.QRCodeVersion = 0;
            //指定二维码比例
            enc.QRCodeScale = 4;

            // When GetPaymentUrl returns an empty string, the image is encoded from that empty
            // string.
            qrCodePictureBox.Image = enc.Encode(urlCont, Encoding.Default);
            // Shown only after GetPaymentUrl has stored the new order number.
            orderNoTextBox.Text = outTradeNo;
        }
        /// <summary>
        /// Fills a request with the caller's values, a fresh order number, the amount, a start time
        /// and an expiry time, then sends it through UnifiedOrder. It returns the code URL field,
        /// or an empty string when the response lacks that field.
        /// </summary>
        private string GetPaymentUrl(int trdAmt, string ipAddress, string deviceInfo, string tradeType, string describe)
        {
            Talranor.BLL.WxPayData unifiedOrderResult = new Talranor.BLL.WxPayData();
            //附加数据，原样返回
            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500788192), deviceInfo);
            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817782360), describe);
            //商户订单号
            outTradeNo = Talranor.BLL.WxPayApi.GenerateOutTradeNo();
            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(-538573206 ^ -538529742), outTradeNo);
            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(-461661875 ^ -461689031), trdAmt);

            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(1596620413 ^ 1596639479), DateTime.Now.ToString(ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905277834)));
            // The expiry is ten minutes after the start time set on the line above.
            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(1557602951 ^ 1557632037), DateTime.Now.AddMinutes(10).ToString(ResourceStrings.StringLookup.GetString(unchecked(-(1631185164)) ^ -1631183610)));
            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(-26233970 ^ -26278606), tradeType);

            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028483920), ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817782518));
            unifiedOrderResult.SetValue(ResourceStrings.StringLookup.GetString(-1589125145 << 4 ^ 343754890), ipAddress);
            unifiedOrderResult = Talranor.BLL.WxPayApi.UnifiedOrder(unifiedOrderResult);
            // If this field is present, a different field of the response is shown in a message
            // box. The method still goes on to read the URL.
            if (unifiedOrderResult.GetValue(ResourceStrings.StringLookup.GetString(~1485116132 ^ -1485153783)) != null)
            {
                MessageBox.Show(unifiedOrderResult.GetValue(ResourceStrings.StringLookup.GetString(1698760291 ^ 1698804081)).ToString());
            }

            string urlCont = "";
            if (unifiedOrderResult.GetValue(ResourceStrings.StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705387833)) != null)
            {
                urlCont = unifiedOrderResult.GetValue(ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060482808)).ToString();
            }
            return urlCont;
        }

        /// <summary>
        /// Runs the same status check right away. timer_Tick ignores its sender and event
        /// arguments, so passing nulls is fine.
        /// </summary>
        private void queryButton_Click(object a, EventArgs b)
        {
            timer_Tick(null, null);
        }
        void timer_Tick(object a, EventArgs b)
        {
            //查询订单状态
            Talranor.BLL.WxPayData inputObj = new Talranor.BLL.WxPayData();
            inputObj.SetValue(ResourceStrings.StringLookup.GetString(1560120181 ^ 1560100141), outTradeNo);  //输入订单号
            Talranor.BLL.WxPayData result = Talranor.BLL.WxPayApi.OrderQuery(inputObj);
            // The check is a set of substring searches on the serialized XML. The XML must contain
            // the order number, the amount in hundredths wrapped between two lookup strings
            // (199.00 gives 19900), and a third lookup string.
            if (result.ToXml().IndexOf(outTradeNo.Trim()) >= 0
                && result.ToXml().IndexOf(ResourceStrings.StringLookup.GetString(1557602951 ^ 1557632453) + Convert.ToInt32(totalAmount * 100).ToString() + ResourceStrings.StringLookup.GetString(-1897745286 ^ -1897790700)) >= 0
                && result.ToXml().IndexOf(ResourceStrings.StringLookup.GetString(-415644140 ^ -415665788)) >= 0
                )
            {
                // Stopping first matters because a modal MessageBox keeps pumping messages.
                // Without it, WinForms timer ticks could repeat the success path while the dialog
                // is open.
                timer.Stop();
                // Uses the read-only text box, which RefreshQrCode last set from totalAmount.
                // Convert.ToDecimal parses it with the current culture.
                serviceSettings.SetMaxCost(Convert.ToDecimal(amountTextBox.Text));

                MessageBox.Show(ResourceStrings.StringLookup.GetString(1957266983 ^ 1957247619) + amountTextBox.Text + ResourceStrings.StringLookup.GetString(1232114486 ^ 1232088986), ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104228888));
                this.Close();
            }
        }

        /// <summary>
        /// Each call opens another modeless RegCode window.
        /// </summary>
        void regCodeButton_Click(object a, EventArgs b)
        {
            RegCode reg = new RegCode();
            reg.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both text boxes are read-only, so the order number and amount change only through code.
        /// Refresh clicks and the Load event are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WxPayment));
            this.qrCodePictureBox = new PictureBox();
            this.refreshButton = new Button();
            this.amountLabel = new Label();
            this.amountTextBox = new TextBox();
            this.orderNoLabel = new Label();
            this.orderNoTextBox = new TextBox();
            this.hintLabel1 = new Label();
            this.hintLabel2 = new Label();
            this.amountNoteLabel = new Label();
            ((ISupportInitialize)(this.qrCodePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // qrCodePictureBox
            // 
            this.qrCodePictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.qrCodePictureBox.Location = new Point(86, 64);
            this.qrCodePictureBox.Name = ResourceStrings.StringLookup.GetString(1484654652 ^ 1484655898);
            this.qrCodePictureBox.Size = new Size(195, 176);
            this.qrCodePictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.qrCodePictureBox.TabIndex = 10;
            this.qrCodePictureBox.TabStop = false;
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new Point(285, 14);
            this.refreshButton.Name = ResourceStrings.StringLookup.GetString(1439861937 ^ 1439839843);
            this.refreshButton.Size = new Size(44, 22);
            this.refreshButton.TabIndex = 13;
            this.refreshButton.Text = ResourceStrings.StringLookup.GetString(1485480013 << 1 ^ -1323959696);
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new EventHandler(this.refreshButton_Click);
            // 
            // amountLabel
            // 
            this.amountLabel.AutoSize = true;
            this.amountLabel.Location = new Point(84, 44);
            this.amountLabel.Name = ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028482928);
            this.amountLabel.Size = new Size(41, 12);
            this.amountLabel.TabIndex = 12;
            this.amountLabel.Text = ResourceStrings.StringLookup.GetString(~-1725528795 ^ 1725546532);
            // 
            // amountTextBox
            // 
            this.amountTextBox.Location = new Point(127, 40);
            this.amountTextBox.Name = ResourceStrings.StringLookup.GetString(-897071285 << 2 ^ 706717220);
            this.amountTextBox.ReadOnly = true;
            this.amountTextBox.Size = new Size(77, 21);
            this.amountTextBox.TabIndex = 3;
            this.amountTextBox.TextAlign = HorizontalAlignment.Right;
            // 
            // orderNoLabel
            // 
            this.orderNoLabel.AutoSize = true;
            this.orderNoLabel.Location = new Point(21, 18);
            this.orderNoLabel.Name = ResourceStrings.StringLookup.GetString(-398642867 ^ -640457948 ^ 837701893);
            this.orderNoLabel.Size = new Size(65, 12);
            this.orderNoLabel.TabIndex = 17;
            this.orderNoLabel.Text = ResourceStrings.StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588759444);
            // 
            // orderNoTextBox
            // 
            this.orderNoTextBox.Location = new Point(86, 14);
            this.orderNoTextBox.Name = ResourceStrings.StringLookup.GetString(unchecked(139422547 + 1951919930) ^ 2091377103);
            this.orderNoTextBox.ReadOnly = true;
            this.orderNoTextBox.Size = new Size(199, 21);
            this.orderNoTextBox.TabIndex = 16;
            // 
            // hintLabel1
            // 
            this.hintLabel1.AutoSize = true;
            this.hintLabel1.Location = new Point(58, 250);
            this.hintLabel1.Name = ResourceStrings.StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007417286);
            this.hintLabel1.Size = new Size(221, 12);
            this.hintLabel1.TabIndex = 19;
            this.hintLabel1.Text = ResourceStrings.StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418561606);
            // 
            // hintLabel2
            // 
            this.hintLabel2.AutoSize = true;
            this.hintLabel2.Location = new Point(58, 266);
            this.hintLabel2.Name = ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397374495);
            this.hintLabel2.Size = new Size(275, 12);
            this.hintLabel2.TabIndex = 20;
            this.hintLabel2.Text = ResourceStrings.StringLookup.GetString(1659815195 ^ 1659797093);
            // 
            // amountNoteLabel
            // 
            this.amountNoteLabel.AutoSize = true;
            this.amountNoteLabel.Location = new Point(206, 44);
            this.amountNoteLabel.Name = ResourceStrings.StringLookup.GetString(-660824440 ^ -660828230);
            this.amountNoteLabel.Size = new Size(125, 12);
            this.amountNoteLabel.TabIndex = 21;
            this.amountNoteLabel.Text = ResourceStrings.StringLookup.GetString(-1091400286 << 6 ^ -1130113992);
            this.amountNoteLabel.UseWaitCursor = true;
            // 
            // WxPayment
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(375, 290);
            this.Controls.Add(this.amountNoteLabel);
            this.Controls.Add(this.hintLabel2);
            this.Controls.Add(this.hintLabel1);
            this.Controls.Add(this.orderNoTextBox);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.amountLabel);
            this.Controls.Add(this.qrCodePictureBox);
            this.Controls.Add(this.amountTextBox);
            this.Controls.Add(this.orderNoLabel);
            this.Icon = ((Icon)(resources.GetObject(ResourceStrings.StringLookup.GetString(369356511 >> 5 ^ 11541046))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.StringLookup.GetString(1439861937 ^ 1439838307);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.StringLookup.GetString(1485480013 << 1 ^ -1323959266);
            this.Load += new EventHandler(this.WxPayment_Load);
            ((ISupportInitialize)(this.qrCodePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
