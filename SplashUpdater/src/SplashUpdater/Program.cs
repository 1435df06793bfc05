/*
 * Entry point. Sets up file logging first, then visual styles, the *.dat language files with the
 * ENG resources, and the Default skin, and finally runs the splash form, tracing after each step.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using MediaCenter;
using MediaCenter.Common;
using CommonPath = MediaCenter.Common.CommonPath;
using TextTraceListener = MediaCenter.Common.TextTraceListener;
using WUL.Engine;
using WUL.Localization;

namespace SplashUpdater
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            InitialLog();
            Trace.WriteLine("InitialLog");
            Application.EnableVisualStyles();
            Trace.WriteLine("EnableVisualStyles");
            Application.SetCompatibleTextRenderingDefault(false);
            Trace.WriteLine("SetCompatibleTextRenderingDefault");
            ML.LoadDefaultLanguages("*.dat");
            Trace.WriteLine("LoadDefaultLanguages");
            ML.LoadLangResById("ENG");
            Trace.WriteLine("LoadLangResById");
            SkinEngine.ChangeSkin("Default"); 
            Trace.WriteLine("ChangeSkin");
            var form = new FlashForm();
            Trace.WriteLine("Application.Run");
            Application.Run(form);
        }

        static private void InitialLog()
        {
            var path = CommonPath.AppLogFolder;
            var logPath = $@"{path}\Splash.log";
            // AutoFlush writes each trace line to the file immediately, so the log is complete up
            // to the last step even if the process ends abruptly.
            Trace.AutoFlush = true;
            TraceListener listener = new TextTraceListener(logPath);
            // Makes TextTraceListener put a timestamp before each line.
            listener.TraceOutputOptions |= TraceOptions.DateTime;
            Trace.Listeners.Add(listener);
        }
    }
}
