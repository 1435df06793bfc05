/*
 * Sends one feedback mail through a native mail library, using mail settings fetched from a web
 * endpoint. SendMailToCBS stores the request and starts an asynchronous download. When the
 * download finishes, OnDone parses the XML into host, account, password and port. SendMail then
 * decodes these with AutoCode, logs in, sets addresses, attachment, subject and body, and sends.
 * Each path that runs to its end raises SendEmailComplete with the result, which is false when a
 * download is already running or fails. The request waits in instance fields until the download
 * returns, so each instance handles one send at a time.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

using System.Net;
using System.Xml;
using System.IO;

using System.Text.RegularExpressions;

namespace MediaCenter.FeedBack
{
    public class FeedBackToCBS
    {
        /// <summary>
        /// The numeric values 0, 1 and 2 index databaseSourcefield and cbsShowEffect, so both
        /// arrays must keep this order.
        /// </summary>
        public enum FeedbackState
        {
            Feedback,
            ProductError,
            Tips,
        }

        #region 配置类
        #region 队列表的信息
        /// <summary>反馈源</summary>
        private static string[] databaseSourcefield = new string[] 
        {
            "client:contact",
            "client:error",
            "client:tips",
        };

        /// <summary>客服的显示效果</summary>
        private static string[] cbsShowEffect = new string[] 
        {
            "Contact from product",
            "Error from product",
            "Tips from product",
        };
        #endregion
        #endregion

        #region 字段
        private const string dllPath = @"VanMail.dll";

        /// <summary>
        /// Repeated over the value in AutoCode, so character n of the value is XORed with key
        /// character n mod the key length.
        /// </summary>
        private static string key = "XOR_KEY_PLACEHOLDER";

        /// <summary>主机名</summary>
        private string hostName = string.Empty;

        /// <summary>用户账号</summary>
        private string userName = string.Empty;

        /// <summary>用户密码</summary>
        private string password = string.Empty;

        /// <summary>用户邮箱</summary>
        private string userMail = string.Empty;

        /// <summary>内容</summary>
        private string content = string.Empty;

        /// <summary>附件</summary>
        private string affixPath = string.Empty;

        /// <summary>CBS的邮箱</summary>
        private string cbsMail = string.Empty;

        /// <summary>端口</summary>
        private string port = string.Empty;

        /// <summary>产品ID</summary>
        private int pId;

        private FeedbackState feedbackState;

        /// <summary>
        /// The reply is XML whose root children hostname, username, password and port are read by
        /// ParseXml.
        /// </summary>
        private string urlPath = "https://support.syromex.example/interface.php?m=smtpinfo";

        /// <summary>发送邮件完成</summary>
        private SendEmailHandler sendEmailComplete;

        /// <summary>网络连接对象</summary>
        private WebClient webClient;

        /// <summary>格式化的主题标题</summary>
        private const string formatSubject = "T#{0}#{1}#{2}#{3}";
        #endregion

        #region 声明事件委托
        /// <summary>发送邮件委托</summary>
        /// <param name="success">是否成功</param>
        public delegate void SendEmailHandler(bool success);

        /// <summary>发送邮件完成事件</summary>
        public event SendEmailHandler SendEmailComplete
        {
            // Handlers go into the private delegate that SendMailToCBS, the download handler and
            // SendMail invoke.
            add { sendEmailComplete += value; }
            remove { sendEmailComplete -= value; }
        }
        #endregion

        #region DLL方法
        /// <summary>
        /// The native functions take BSTR strings, and the callers here treat a negative return
        /// from Login or Send as failure.
        /// </summary>
        [DllImport(dllPath)]
        static extern int Login([MarshalAs(UnmanagedType.BStr)] string mailServer,
                                [MarshalAs(UnmanagedType.BStr)] string userName,
                                [MarshalAs(UnmanagedType.BStr)] string password, int nPort);

        [DllImport(dllPath)]
        static extern void SetAddress([MarshalAs(UnmanagedType.BStr)] string userMail,
                                      [MarshalAs(UnmanagedType.BStr)] string cbsMail);

        [DllImport(dllPath)]
        static extern void RemoveAllAffix();

        [DllImport(dllPath)]
        static extern bool AddAffixPath([MarshalAs(UnmanagedType.BStr)] string affixPath);

        [DllImport(dllPath)]
        static extern void SetMail([MarshalAs(UnmanagedType.BStr)] string subject,
                                   [MarshalAs(UnmanagedType.BStr)] string content);

        [DllImport(dllPath)]
        static extern int Send();
        #endregion

        #region 构造函数
        public FeedBackToCBS()
        {
            webClient = new WebClient();
            // One handler serves the lifetime of the instance and continues the send once the
            // settings arrive.
            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(webClient_DownloadStringCompleted);
        }
        #endregion

        #region 私有方法

        #region 邮件用户验证
        private bool Login()
        {
            // No hostname means the reply carried no settings, so login fails without calling the
            // library.
            if (string.IsNullOrEmpty(this.hostName))
                return false;

            // Decodes in place, so the fields then hold plain values; a second call without fresh
            // settings would decode them again.
            this.hostName = AutoCode(this.hostName, true);
            this.userName = AutoCode(this.userName, true);
            this.password = AutoCode(this.password, true);
            this.port = AutoCode(this.port, true);

            // A port that does not decode to a decimal integer makes ToInt32 throw rather than
            // return false.
            int nPort = System.Convert.ToInt32(this.port);

            bool bSucced = true;
            if (Login(this.hostName, this.userName, this.password, nPort) < 0)
                bSucced = false;

            return bSucced;
        }
        #endregion

        #region 发送邮件
        /// <summary>发送邮件到CBS客服</summary>
        /// <param name="PID">产品Id</param>
        /// <param name="content">反馈内容</param>
        /// <param name="feedbackState">反馈类型</param>
        public void SendMailToCBS(string userMail, string cbsMail, int PID, string content, FeedbackState feedbackState)
        {
            // Same send with an empty attachment path.
            this.SendMailToCBS(userMail, cbsMail, PID, content, string.Empty, feedbackState);
        }

        public void SendMailToCBS(string userMail, string cbsMail, int PID,
                                  string content, string affixPath, FeedbackState feedbackState)
        {
            // One send at a time: a send asked for while one runs is refused, and the running one keeps its data.
            if (webClient.IsBusy)
            {
                if (sendEmailComplete != null)
                    sendEmailComplete.Invoke(false);
                return;
            }

            // Kept in fields because the send continues in the download callback, which reads them
            // there.
            this.userMail = userMail;
            this.cbsMail = cbsMail;
            this.pId = PID;
            this.content = content;
            this.affixPath = affixPath;
            this.feedbackState = feedbackState;

            CheckUrl(this.urlPath);
        }

        private void SendMail()
        {
            bool succed = true;
            if (!this.Login()) 
            {
                succed = false;
            }

            if (succed)
            {
                // 设置发件人地址和客户地址
                SetAddress(this.userName, this.cbsMail);

                // Attachments are cleared before each send, and an empty affixPath leaves the mail
                // with none.
                RemoveAllAffix();
                if (!string.IsNullOrEmpty(this.affixPath))
                {
                    AddAffixPath(this.affixPath);
                }

                // The subject carries routing fields built by GeneratedMailHeaders, not free text.
                string headers = GeneratedMailHeaders(this.userMail, this.pId, this.feedbackState);
                SetMail(headers, this.content);

                if (Send() < 0)
                    succed = false;
            }

            // Raised on the download callback's thread, with false for a failed login or a
            // negative Send result.
            if (sendEmailComplete != null)
                sendEmailComplete.Invoke(succed);
        }


        /// <summary>生成发送邮件头</summary>
        /// <param name="userMail">用户邮箱</param>
        /// <param name="PID">产品ID</param>
        /// <param name="feedbackState">反馈类型</param>
        /// <returns>主题名</returns>
        private static string GeneratedMailHeaders(string userMail, int PID, FeedbackState feedbackState)
        {
            string sourceField = string.Empty;
            string showEffect = string.Empty;

            // Example: ProductError with PID 1694 and user mail m gives
            // T#m#1694#client:error#Error from product. A value outside the three cases leaves
            // both parts empty, giving T#m#1694##.
            switch (feedbackState)
            {
                case FeedbackState.Feedback:
                    sourceField = databaseSourcefield[(int)FeedbackState.Feedback];
                    showEffect = cbsShowEffect[(int)FeedbackState.Feedback];
                    break;

                case FeedbackState.ProductError:
                    sourceField = databaseSourcefield[(int)FeedbackState.ProductError];
                    showEffect = cbsShowEffect[(int)FeedbackState.ProductError];
                    break;

                case FeedbackState.Tips:
                    sourceField = databaseSourcefield[(int)FeedbackState.Tips];
                    showEffect = cbsShowEffect[(int)FeedbackState.Tips];
                    break;
            }

            return string.Format(formatSubject, userMail, PID.ToString(), sourceField, showEffect);
        }

        /// <summary>
        /// 加密或解密
        /// </summary>
        /// <param name="value">加密或解密的内容</param>
        /// <param name="decode">true表示解密,false表示加密</param>
        /// <returns>加密或解密的值</returns>
        private string AutoCode(string value, bool decode)
        {
            string result = string.Empty;
            if (decode)
            {
                // '*' is turned back into '+' first. A 10-character input has 10 % 4 = 2, so two
                // '=' are added to reach 12 before base64 decoding. With decode false, only the
                // XOR below is applied.
                value = value.Replace("*", "+");

                int mod = value.Length % 4;
                if (mod != 0)
                {
                    mod = 4 - mod;
                    for (int i = 0; i < mod; i++)
                        value += "=";
                }

                byte[] outputb = Convert.FromBase64String(value);

                // Encoding.Default is the system code page, so the decoded bytes become characters
                // under that code page before the XOR.
                value = Encoding.Default.GetString(outputb);
            }

            int strValueLen = value.Length;
            int strKeyLen = key.Length;
            int strValueOper = 0;

            #region 加密或解密
            ASCIIEncoding ascii = new ASCIIEncoding();
            // The outer loop advances one key length at a time, and the inner loop stops at the
            // value's end: with a 5-character value and a 3-character key, positions 0 to 4 use
            // key positions 0, 1, 2, 0, 1.
            while (strValueOper < strValueLen)
            {
                for (int i = 0; i < strKeyLen; i++)
                {
                    if (strValueOper + i >= strValueLen)
                        break;

                    // ASCIIEncoding turns a non-ASCII character into '?' (63), so such characters
                    // are XORed as 63.
                    int tempi = ascii.GetBytes(value.Substring(strValueOper + i, 1))[0];
                    int tempk = ascii.GetBytes(key.Substring(i, 1))[0];
                    result += (char)(tempi ^ tempk);
                }

                strValueOper += strKeyLen;
            }
            #endregion

            return result;
        }

        /// <summary>验证连接有效性</summary>
        /// <param name="url">网址</param>
        public void CheckUrl(string url)
        {
            // new Uri throws on a malformed address before any download starts.
            Uri uri = new Uri(url);

            webClient.Encoding = Encoding.GetEncoding("UTF-8");
            // Returns at once; the text arrives in webClient_DownloadStringCompleted.
            webClient.DownloadStringAsync(uri);
        }

        private void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed download ends the send with false, and no mail library call is made.
            if (e.Error != null || webClient.IsBusy)
            {
                if (sendEmailComplete != null)
                    sendEmailComplete.Invoke(false);
                return;
            }

            OnDone(e.Result);
        }

        private void OnDone(string result)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the parser from fetching external DTDs or entities named in
            // the reply.
            doc.XmlResolver = null;
            // Drops a single leading character when it is not '<'; only the first character is
            // affected.
            result = Regex.Replace(result, @"^[^<]", "");

            using (StringReader reader = new StringReader(result))
            {
                // Malformed XML makes Load throw here, and SendEmailComplete is then not raised.
                doc.Load(reader);

                // 取根节点的数据
                XmlNode node = doc.DocumentElement;
                ParseXml(node);
            }

            // Runs even when the reply lacked settings; Login then finds no hostname and the
            // failure is reported.
            SendMail();
        }

        #endregion

        #region 解析xml
        /// <summary>解析出XML文件节点内容</summary>
        /// <param name="xmlNode">XML节点</param>
        public void ParseXml(XmlNode xmlNode)
        {
            // Only the root's direct children are read. Unknown names are skipped, a repeated name
            // keeps its last value, and a missing one keeps the field's previous value, which is
            // empty on a fresh instance.
            foreach (XmlNode setNode in xmlNode.ChildNodes)
            {
                switch (setNode.Name)
                {
                    case "hostname":
                        this.hostName = setNode.InnerText;
                        break;

                    case "username":
                        this.userName = setNode.InnerText;
                        break;

                    case "password":
                        this.password = setNode.InnerText;
                        break;

                    case "port":
                        this.port = setNode.InnerText;
                        break;
                }
            }
        }
        #endregion
        #endregion
    }
}
