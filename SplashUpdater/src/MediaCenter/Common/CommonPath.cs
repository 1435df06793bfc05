/*
 * Builds the folder and file paths the program reads and writes, all as static read-only
 * properties computed on each access. Per-user data (logs, caches, temp files, media lists,
 * config, hot-site lists) sits under one fixed product folder inside the user's personal documents
 * folder. Update, favourites, package, browser and skin paths sit beside the running executable.
 * The four folder properties create their directory when it is missing, while the file properties
 * only combine paths and create nothing.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace MediaCenter.Common
{
    public class CommonPath
    {
        /// <summary>
        /// 程序运行log存放路径
        /// </summary>
        public static string AppLogFolder
        {
            get
            {
                // Reading this property creates the folder when it is absent, and CreateDirectory
                // also creates the product folder above it, so every read touches the disk;
                // FontCachePath, TempPath and HotSitesPath follow the same pattern.
                var ret = Path.Combine(ProductPath, "log");

                if (!Directory.Exists(ret))
                {
                    Directory.CreateDirectory(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// 缓存文件路径
        /// </summary>
        public static string FontCachePath
        {
            get
            {
                var ret = Path.Combine(ProductPath, "CachePath");

                if (!Directory.Exists(ret))
                {
                    Directory.CreateDirectory(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// 缓存文件路径
        /// </summary>
        public static string TempPath
        {
            get
            {
                var ret = Path.Combine(ProductPath, "TempPath");

                if (!Directory.Exists(ret))
                {
                    Directory.CreateDirectory(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// 热卖网址地址文件路径
        /// </summary>
        public static string HotSitesPath
        {
            get
            {
                var ret = Path.Combine(ProductPath, "HotSitesPath");

                if (!Directory.Exists(ret))
                {
                    Directory.CreateDirectory(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// 个人文档现在路径
        /// </summary>
        public static string MyDocumentPath
        {
            get
            {
                // SpecialFolder.Personal resolves to the current user's documents folder, so every
                // product-relative path below differs per user.
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        /// <summary>
        /// 系统磁盘符
        /// </summary>
        public static string MySystemDrive
        {
            get
            {
                // Keeps the first three characters of the system folder, e.g.
                // "C:\Windows\system32" gives "C:\"; a result shorter than three characters would
                // make Substring throw.
                return Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 3);
            }
        }

        /// <summary>
        /// 程序路径
        /// </summary>
        public static string ProductPath
        {
            get
            {
                // Every per-user path is derived from this value, so changing the folder name
                // moves logs, caches, media lists and config together.
                return Path.Combine(MyDocumentPath, "Fabrikam DreamStream");
            }
        }

        #region application files

        /// <summary>
        /// 音频
        /// </summary>
        public static string AudioFile
        {
            get
            {
                // Unlike the folder properties, the media list and config paths are only combined,
                // so callers must create or check the files themselves.
                return Path.Combine(ProductPath, "Audio.xml");
            }
        }

        /// <summary>
        /// 视频
        /// </summary>
        public static string VideoFile
        {
            get
            {
                return Path.Combine(ProductPath, "Video.xml");
            }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public static string PhotoFile
        {
            get
            {
                return Path.Combine(ProductPath, "Photo.xml");
            }
        }

        /// <summary>
        /// 配置
        /// </summary>
        public static string Config
        {
            get
            {
                return Path.Combine(ProductPath, "Config.ini");
            }
        }

        /// <summary>
        /// 从服务器下载下来的热卖网址文件
        /// </summary>
        public static string HotSitesDownFile
        {
            get
            {
                return Path.Combine(ProductPath, "HotSitesDown.xml");
            }
        }

        /// <summary>
        /// 最终的热卖网址保存位置
        /// </summary>
        public static string HotSitesSaveFile
        {
            get
            {
                // Built on HotSitesPath, so reading this path also creates the hot-sites folder,
                // while HotSitesDownFile sits directly in the product folder.
                return Path.Combine(HotSitesPath, "HotSitesSave.xml");
            }
        }

        #endregion

        #region Common used files

        /// <summary>
        /// 程序更新配置文件
        /// </summary>
        public static string LiveUpdateConfig
        {
            get
            {
                // Application.StartupPath is the folder of the running executable, so the update
                // configs, favourites file, package and browser live beside the program rather
                // than in the user's documents.
                return Path.Combine(Application.StartupPath, "LiveUpdate.ini");
            }
        }

        /// <summary>
        /// 新获取的程序更新配置文件
        /// </summary>
        public static string NewUpdateConfig
        {
            get
            {
                return Path.Combine(Application.StartupPath, "NewConfig.ini");
            }
        }

        /// <summary>
        /// 推荐网址配置文件
        /// </summary>
        public static string FavSitesConfig
        {
            get
            {
                return Path.Combine(Application.StartupPath, "fav.ini");
            }
        }

        /// <summary>
        /// 升级程序包
        /// </summary>
        public static string UpdatePackage
        {
            get
            {
                return Path.Combine(Application.StartupPath, "DSUpdatePackage.zip");
            }
        }

        /// <summary>
        /// 网页浏览器程序名
        /// </summary>
        public static string BrowserAppPath
        {
            get
            {
                return Path.Combine(Application.StartupPath, "WSBrowser.exe");
            }
        }
        #endregion

        /// <summary>
        /// 字体主题图片文件夹
        /// </summary>
        public static string FontSytleSkinPath
        {
            get
            {
                // The skin folder paths keep their trailing backslash through Path.Combine, so a
                // file name can be appended by plain string concatenation.
                return Path.Combine(Application.StartupPath, "Skin\\Default\\FontStyle\\");
            }
        }

        /// <summary>
        /// 字体大小图片文件夹
        /// </summary>
        public static string FontSizeSkinPath
        {
            get
            {
                return Path.Combine(Application.StartupPath, "Skin\\Default\\FontSize\\");
            }
        }

        public static string ServerIconPath
        {
            get
            {
                return Path.Combine(Application.StartupPath, "Skin\\Default\\Icon\\");
            }
        }
    }
}
