/*
 * Splash window that runs the updater when it loads, shows download progress, then starts the main
 * program and closes. The constructor hides the progress bar and status label and subscribes to
 * the helper's callbacks. OnLoad starts the background download. The callbacks do their UI work
 * through SafeInvoke.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using SplashUpdater;
using WUL.Localization;

namespace MediaCenter
{
    public partial class FlashForm : WUL.Ctrls.GHostForm
    {
        readonly MiniUpdateHelper updateHelper;

        public FlashForm()
        {
            InitializeComponent();
            // Both stay hidden unless a package download actually reports progress.
            pbDownload.Visible = false;
            lbUpdate.Visible = false;
            updateHelper = new MiniUpdateHelper();
            updateHelper.UpdateComplete += DoUpdateEventHandle;
            updateHelper.UpdateFileProgress += DoUpdateProgress;
        }

        private void DoUpdateEventHandle(object sender, EventArgs e)
        {
            this.SafeInvoke(
                new MethodInvoker(delegate {
                    var arg = (DownloadEventArg)e;
                    if (arg.Successed)
                    {
                        lbUpdate.Text = ML.GetText("INF_UpdateSuccessed", "Update successed.");
                    }
                    else
                    {
                        lbUpdate.Text = ML.GetText("INF_UpdateFailed", "Update failed.");
                    }
                    // Runs whether or not the update succeeded, so a failed or skipped update
                    // still launches the main program. RunMainProcess waits for that program to
                    // exit, so Close runs only afterwards.
                    RunMainProcess();
                    this.Close();
                }));
        }

        private void DoUpdateProgress(object sender, EventArgs e)
        {
            this.SafeInvoke(
                 new MethodInvoker(delegate {
                     var arg = e as System.Net.DownloadProgressChangedEventArgs;
                     if (arg != null)
                     {
                         pbDownload.Visible = true;
                         lbUpdate.Visible = true;
                         pbDownload.Value = arg.ProgressPercentage;
                     }
                 }));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lbVersion.Text = ML.GetText("INF_Version", "Version: ") + CommonFunc.GetShortVersion();
            lbUpdate.Text = ML.GetText("INF_Updating", "Updating...... ");
            updateHelper.StartDownLoad();
        }

        public void RunMainProcess()
        {
            var process = new Process();
            process.StartInfo.FileName = "DreamStream.exe";
            Trace.WriteLine($"Splash Form Handle={Handle}");
            // Passes this window's handle to the main program on its command line.
            process.StartInfo.Arguments = $"|_Splash_Handle={Handle}";
            process.Start();
            // Blocks the calling thread until the started program exits.
            process.WaitForExit();
        }
    }
}
