/*
 * Shared helpers: a shortened product version, semicolon-separated wildcard lists of audio, video,
 * photo and subtitle extensions, and a string round-trip through the default encoding.
 */
using System;
using System.Text;
using WUL.Localization;

namespace MediaCenter
{
    public class CommonFunc
    {
        public enum SortField
        {
            DisplayName,
            LastWriteTime,
            Extension,
            FileSize,
            Duration,
        }

        public static string GetShortVersion()
        {
            string ver = System.Windows.Forms.Application.ProductVersion;
            if (!string.IsNullOrEmpty(ver))
            {
                string[] parts = ver.Split('.');
                // Keeps only the first three dot-separated parts, so 4.0.0.1234 becomes 4.0.0. A
                // version with three or fewer parts, or an empty one, is returned unchanged.
                if (parts.Length > 3)
                {
                    ver = string.Join(".", parts, 0, 3);
                }
            }
            return ver;
        }

        public static string SupportedAudio => "*.mp3;*.wma;*.ape;*.aac;*.flac;*.ogg;*.m4a;*.wav;*.ac3;*.mp2;";

        public static string SupportedVideo => "*.avi;*.mkv;*.rm;*.rmvb;*.mov;*.mpg;*.vob;*.flv;*.wmv;*.asf;*.ts;*.m2ts;*.mp4;*.m4v;*.3g2;*.3gp;*.divx;*.dv;*.f4v;*.mts;*.ogv;*.tod;*.tp;*.trp;*.webm;";
        
        public static string SupportedPhoto => "*.bmp;*.gif;*.jpeg;*.png;*.webp;*.jpg;*.tif;*.tiff;";

        public static string SupportSubtitle => "*.srt;*.ass;*.ssa;";

        static public string FeedBackMail => "support@mediasoft.example";

        /// <summary>
        /// Encodes and then decodes with Encoding.Default, so characters that encoding can't
        /// represent come back as replacement characters. Null input throws.
        /// </summary>
        public static string UnicodeToAnsi(string str)
        {
            byte[] ansiBytes = Encoding.Default.GetBytes(str);
            return Encoding.Default.GetString(ansiBytes);
        }
    }
}
