/*
 * Checks a remote INI file for a newer package and installs it into the application folder.
 * StartDownLoad queues work on the thread pool. That work downloads the remote config
 * synchronously and compares its PackageVision with the local one. If the remote version is newer,
 * it starts an asynchronous package download whose progress is forwarded through
 * UpdateFileProgress. When the download completes, the zip is extracted, the local config records
 * the new version and the package file is deleted. Failures and the no-update case raise
 * UpdateComplete with Successed false, so listeners learn the result either way.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using MediaCenter;
using MediaCenter.Common;
using CommonPath = MediaCenter.Common.CommonPath;
using WUL.Configuration;

namespace SplashUpdater
{
    public class MiniUpdateHelper
    {
        private const string ConfigPath = "https://update.example/resource/001/427/DreamStream_UpdateConfig.ini";

        /// <summary>
        /// Set by ParseAndDownloadFile and written to the local config only after a successful
        /// unzip, so the next run compares against it.
        /// </summary>
        private string _newVersion;

        public delegate void UpdateEventHandle(object sender, EventArgs e);

        /// <summary>
        /// These are public delegate fields rather than events. Handlers attach with += and can be
        /// invoked on thread-pool threads.
        /// </summary>
        public UpdateEventHandle UpdateComplete;
        public UpdateEventHandle UpdateFileProgress;

        private void OnUpdateComplete(DownloadEventArg e)
        {
            // Copying the field to a local first means a handler removed between the null check
            // and the call can't cause a null invocation.
            var handle = UpdateComplete;
            if (handle != null) handle(this, e);
        }

        private void OnUpdateFileProgress(EventArgs e)
        {
            var handle = UpdateFileProgress;
            if (handle != null) handle(this, e);
        }

        public void StartDownLoad()
        {
            ThreadPool.QueueUserWorkItem(DoDownLoadTask);
        }

        private void DoDownLoadTask(object state)
        {
            if (StarDownLoadUpdateConfig())
            {
                ParseAndDownloadFile();
            }
        }

        private bool StarDownLoadUpdateConfig()
        {
            try
            {
                Trace.WriteLine(string.Format("StarDownLoadUpdateConfig Start time={0}", Environment.TickCount));
                using var downloader = new WebClient();
                // A null proxy makes WebClient connect directly instead of going through a
                // configured proxy.
                downloader.Proxy = null;
                // Overwrites the new-config file that ParseAndDownloadFile reads next.
                downloader.DownloadFile(ConfigPath, CommonPath.NewUpdateConfig); //下载配置文件;
                Trace.WriteLine(string.Format("StarDownLoadUpdateConfig End time={0}", Environment.TickCount));
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("StarDownLoadUpdateConfig Exception:{0}", ex.StackTrace));
                OnUpdateComplete(new DownloadEventArg(false));
                return false;
            }
        }

        private void StarDownLoadUpadatePackage(string urlPath)
        {
            try
            {
                Trace.WriteLine(string.Format("StarDownLoadUpadatePackage Start time={0}", Environment.TickCount));
                var downloader = new WebClient();
                downloader.Proxy = null;
                downloader.DownloadProgressChanged += DownloadProgressChanged;
                downloader.DownloadFileCompleted += DownloadFileCompleted;
                // Returns at once. The result arrives in DownloadFileCompleted, which raises
                // UpdateComplete.
                downloader.DownloadFileAsync(new Uri(urlPath), CommonPath.UpdatePackage);
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("StarDownLoadUpadatePackage Exception:{0}", e.StackTrace));
                OnUpdateComplete(new DownloadEventArg(false));
            }
        }

        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Trace.WriteLine(string.Format("DownloadFileCompleted End time={0}", Environment.TickCount));
            var args = new DownloadEventArg(false);
            // Success needs no error, no cancellation, the file on disk and a successful unzip.
            // Otherwise Successed stays false, and a failed unzip leaves the package file in
            // place.
            if (e.Error == null && !e.Cancelled && File.Exists(CommonPath.UpdatePackage))
            {
                if (UnZipUpadatePackage())
                {
                    var config = new IniConfig(CommonPath.LiveUpdateConfig);
                    config.WriteValue("System", "PackageVision", _newVersion);
                    Trace.WriteLine("Update Successed!");
                    File.Delete(CommonPath.UpdatePackage);
                    args.Successed = true;
                }
                else
                {
                    Trace.WriteLine("UnZipUpadatePackage Failed!");
                }
            }
            Trace.WriteLine("DoDownLoadTask Complete.");
            OnUpdateComplete(args);
        }

        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            OnUpdateFileProgress(e);
        }

        private void ParseAndDownloadFile()
        {
            var oldCfg = new IniConfig(CommonPath.LiveUpdateConfig);
            string curVer = oldCfg.ReadValue("System", "PackageVision", string.Empty);
            var newCfg = new IniConfig(CommonPath.NewUpdateConfig);
            _newVersion = newCfg.ReadValue("System", "PackageVision", string.Empty);
            string filePath = newCfg.ReadValue("System", "PackagePath", string.Empty);
            Trace.WriteLine(string.Format("NewVersion={0}  CurrVersion={1}", _newVersion, curVer));
            // An empty PackageVision in either config makes CompareVersion return false, so no
            // download happens.
            if (CompareVersion(curVer, _newVersion))
            {
                StarDownLoadUpadatePackage(filePath);
            }
            else
            {
                OnUpdateComplete(new DownloadEventArg(false));
            }
        }
        
        private bool CompareVersion(string curVer, string newVer)
        {
            if (string.IsNullOrEmpty(curVer) || string.IsNullOrEmpty(newVer))
            {
                return false;
            }
            string[] a = curVer.Split('.');
            string[] b = newVer.Split('.');
            if (a.Length < 4 || b.Length < 4)
            {
                return false;
            }
            for (int i = 0; i < 4; i++)
            {
                if (i < 3)
                {
                    if (string.Compare(a[i], b[i], StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        break;
                    }
                }
                else
                {
                    int.TryParse(a[i], out var ta);
                    int.TryParse(b[i], out var tb);
                    return ta < tb;
                }
            }
            return false;
        }

        private bool UnZipUpadatePackage()
        {
            try
            {
                var appPath = Application.StartupPath + "\\";
                // Extracts into the application's startup folder. Exceptions are logged and
                // reported as failure.
                return ZipHelper.UnZipFiles(CommonPath.UpdatePackage, appPath);
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("UnZipUpadatePackage Failed: {0}", e.StackTrace));
                return false;
            }
        }
    }
}
