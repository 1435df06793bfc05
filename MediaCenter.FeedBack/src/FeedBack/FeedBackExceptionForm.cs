/*
 * Collects a feedback message in a dialog and sends it once the dialog closes. Closing runs
 * DoSubmit, which packs the sender address and the trimmed text into an EmailInfo and hands it to
 * a BackgroundWorker. The worker adds the log folder when the checkbox is ticked and passes
 * everything to FeedBackToCBS. That object reports back through SendEmailComplete, whose handler
 * sets sendEmailSucceeded and then SendEmailCompleted, and ShowModal polls that flag after
 * ShowDialog returns. The other handlers show or hide the red hint labels as the address and text
 * change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using WUL.Ctrls;
using WUL.Reg;
using System.ComponentModel;
using System.Threading;

namespace MediaCenter.FeedBack
{
    public partial class FeedBackExceptionForm :GHostForm
    {
        #region 属性

        /// <summary>技术支持邮箱</summary>
        private string supportEmail = "support@syromex.example";

        /// <summary>网络连接对象</summary>
        private WebClient webClient = new WebClient();

        #endregion

        public FeedBackExceptionForm()
        {
            InitializeComponent();
            this.Icon = base.GetAppIcon();
        }

        /// <summary>Shows the dialog and answers whether the feedback was sent; the send runs after the
        /// form has closed, so this waits for it, at most 30 seconds.</summary>
        public static bool ShowModal()
        {
            using (FeedBackExceptionForm form = new FeedBackExceptionForm())
            {
                form.ShowDialog();
                // SpinUntil returns false on timeout, so a send that reports late counts as unsent
                // even if it later succeeds; the result is read only after the flag is seen.
                return SpinWait.SpinUntil(() => form.SendEmailCompleted, 30000) && form.sendEmailSucceeded;
            }
        }

        #region 事件

        private void FeedBackForm_Load(object sender, EventArgs e)
        {
            // An empty supportEmail falls back to the same default address the field starts with.
            this.supportEmail = string.IsNullOrEmpty(supportEmail) ? "support@syromex.example" : supportEmail;

            // The address box is hidden in the designer, but filling it from the registration
            // still feeds the Email property and EmailIsValid.
            this.txtEmail.Text =  WSProductReg.Email;

            if (this.Parent == null)
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }

            // When an address is already known, focus starts in the message box.
            if (txtEmail.Text != "")
            {
                txtContent.Focus();
            }

            //菜单下方红色提示定位
            lbContentEmptyTip.Left = lbContent.Left + lbContent.Width + 6;
            
        }

        /// <summary>获取Log文件夹位置</summary>
        public static string LogFilePath
        {
            get
            {
                // Resolves to a Log folder beside the executable, whereas the send attaches the
                // Documents path from GetLogFolder.
                return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Log");
            }
        }

        #region 提交反馈信息，设置反馈类型值
        private FeedBackToCBS.FeedbackState feedbackState;
        /// <summary>反馈的类型</summary>
        /// <remarks>当为出错时，勾选发送log文件</remarks>
        public FeedBackToCBS.FeedbackState FeedbackState
        {
            get
            {
                return feedbackState;
            }

            set
            {
                // Only a change of value acts. Setting ProductError ticks the log checkbox, while
                // other values leave the box as it was. The field starts at Feedback (0), so
                // assigning Feedback first does nothing.
                if (value != feedbackState)
                {
                    this.feedbackState = value;
                    if (feedbackState == FeedBackToCBS.FeedbackState.ProductError)
                    {
                        this.chkLogSend.Checked = true;
                    }
                }
            }
        }

        #endregion

        /// <summary>邮箱地址</summary>
        public string Email
        {
            get
            {
                return this.txtEmail.Text;
            }
        }


        private void FeedBackForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether from Submit, Escape or the window's close box, so each
            // close starts a send; the form does not wait for it.
            DoSubmit();
        }

        #endregion
               
        /// <summary>发送按钮的点击事件</summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // Submit only closes the form; the FormClosing handler starts the send.
            this.Close();
        }

        #region 提交验证无误后的用户反馈信息
        /// <summary>提交用户反馈信息</summary>
        private void DoSubmit()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(backThread_DoWork);

            EmailInfo info = new EmailInfo();
            // The registered address, or a fixed fallback when none is registered, is passed as
            // the user address that ends up in the mail subject.
            if (string.IsNullOrEmpty(WSProductReg.Email))
            {
                info.subject = "DreamStream@Syromex.example";
            }
            else
            {
                info.subject = WSProductReg.Email;
            }
            // Example: text "  slow start " is sent as "Content:slow start".
            info.content = string.Format("Content:{0}", this.txtContent.Text.Trim());

            worker.RunWorkerAsync(info);
        }

        private void backThread_DoWork(object sender, DoWorkEventArgs e)
        {
            FeedBackToCBS feedBack = new FeedBackToCBS();
            // 绑定事件
            feedBack.SendEmailComplete +=
                new FeedBackToCBS.SendEmailHandler(feedBack_SendEmailComplete);
            // Any argument other than an EmailInfo sends nothing, and SendEmailCompleted is then
            // never set, so ShowModal waits out its full timeout.
            if (e.Argument is EmailInfo)
            {
                EmailInfo info = (EmailInfo)e.Argument;
                // An unticked box sends an empty path, which SendMail treats as no attachment.
                info.affixPath = this.chkLogSend.Checked ? this.GetLogFolder() : string.Empty;
                feedBack.SendMailToCBS(
                    info.subject, this.supportEmail,
                    1694, info.content,
                    info.affixPath,
                    this.feedbackState);
            }
        }

        //获取log文件夹路径
        private string GetLogFolder()
        {
            //部件Log文件固定为用户Documents文件夹下的Log文件夹
            string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(myDocumentPath, @"Syromex DreamStream\Log");
        }

        #endregion

        /// <summary>发送邮件事件完成</summary>
        private void feedBack_SendEmailComplete(bool success)
        {
            // The result is stored before the completion flag because ShowModal reads the result
            // as soon as it sees the flag.
            this.sendEmailSucceeded = success;
            this.SendEmailCompleted = true;
        }

        private bool sendEmailSucceeded;

        /// <summary>发送邮件已经完成</summary>
        public bool SendEmailCompleted { get; private set; }

        #region 功能方法
        /// <summary>转到成功页面</summary>
        private void ToSucceedPage(object sender, EventArgs args)
        {
            // 保证是处于UI线程中
            if (this.InvokeRequired)
            {
                EventHandler successHandler = new EventHandler(ToSucceedPage);
                this.Invoke(successHandler);
            }
        }

        /// <summary>验证邮箱的合法性</summary>
        /// <returns>邮箱合法则返回true，否则返回false</returns>
        private bool EmailIsValid()
        {
            string regexPattern = @"^([a-zA-Z0-9_.-])+@([a-zA-Z0-9_-])+(\.[a-zA-Z0-9_-]+)+$";
            return Regex.IsMatch(this.txtEmail.Text, regexPattern);
        }

        /// <summary>转到错误页面</summary>
        private void ToErrorPage(object sender, EventArgs args)
        {
            // 保证是处于UI线程中
            if (this.InvokeRequired)
            {
                EventHandler errorHandler = new EventHandler(ToErrorPage);
                this.Invoke(errorHandler);
            }
        }

        #endregion

        private void FeedBackForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        #region 邮箱，发送邮箱变化时，删除显示提示信息,邮箱地址
        private void txtEmail_TextChanged(object sender, EventArgs e)
        {
            lbEmailTip.Visible = false;
            lbContentEmptyTip.Visible = false;
        }

        private void txtEmail_Leave(object sender, EventArgs e)
        {
            // The warning appears only for a non-empty address that fails the pattern; an empty
            // box shows nothing.
            lbEmailTip.Visible = !string.IsNullOrEmpty(txtEmail.Text) && !EmailIsValid();
        }
        #endregion

        #region 提交内容变化和获取焦点时，提示是否有输入内容
        private void txtContent_TextChanged(object sender, EventArgs e)
        {
            // The hint shows only when the text changes while the box is unfocused, as from code,
            // and the trimmed text is empty; typing in the focused box hides it.
            lbContentEmptyTip.Visible = !txtContent.Focused &&  txtContent.Text.Trim().Length == 0;
        }
        #endregion

        /// <summary>邮件信息</summary>
        private struct EmailInfo
        {
            /// <summary>
            /// Value type: DoWork gets its own boxed copy through the argument, so setting
            /// affixPath there leaves the caller's instance unchanged.
            /// </summary>
            public string subject;
            public string content;
            public string affixPath;
        }
    }
}
