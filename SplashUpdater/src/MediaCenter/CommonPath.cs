/*
 * Resolves the fixed locations the program uses. Per-user data files sit in a product folder
 * inside the user's Personal (documents) folder, and update files sit beside the running
 * executable. Each property rebuilds its path on every read, and only AppLogFolder touches the
 * disk.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace MediaCenter
{
    public class CommonPath
    {

        public static string AppLogFolder
        {
            get
            {
                string ret = Path.Combine(ProductPath, "log");
                // Reading this property creates the log folder if it is missing, so callers can
                // open files in it without checking first.
                if (!Directory.Exists(ret))
                {
                    Directory.CreateDirectory(ret);
                }
                return ret;
            }
        }

        public static string
            MyDocumentPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        public static string MySystemDrive
        {
            get
            {
                // Keeps only the first three characters of the system folder path, so
                // "C:\Windows\system32" yields "C:\".
                return Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 3);
            }
        }

        public static string ProductPath
        {
            get
            {
                return Path.Combine(MyDocumentPath, "Syromex DreamStream");
            }
        }

        public static string AudioFile
        {
            get
            {
                return Path.Combine(ProductPath, "Audio.xml");
            }
        }

        public static string VideoFile
        {
            get
            {
                return Path.Combine(ProductPath, "Video.xml");
            }
        }

        public static string Config
        {
            get
            {
                return Path.Combine(ProductPath, "Config.ini");
            }
        }

        public static string LiveUpdateConfig
        {
            get
            {
                // Uses Application.StartupPath, the executable's own folder, rather than the
                // per-user product folder.
                return System.IO.Path.Combine(Application.StartupPath, "LiveUpdate.ini");
            }
        }

        public static string NewUpdateConfig
        {
            get
            {
                return System.IO.Path.Combine(Application.StartupPath, "NewConfig.ini");
            }
        }

        public static string UpdatePackage
        {
            get
            {
                return System.IO.Path.Combine(Application.StartupPath, "DSUpdatePackage.zip");
            }
        }
    }
}
