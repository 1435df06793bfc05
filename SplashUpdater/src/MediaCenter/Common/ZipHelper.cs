/*
 * Wraps SharpZipLib to compress a single file or stream, compress a whole directory tree, and
 * extract either a whole archive or one named entry. Public overloads mostly forward to a
 * stream-based worker: ZipFile opens files and calls ZipStream, UnZipFile opens the archive and
 * calls UnZipStream, and ZipDirectory walks the tree through two private recursive helpers that
 * share one output stream and one CRC object. Progress, where supported, is reported through a
 * ProgressChangedEventHandler with a null sender. Extraction passes each entry's target path
 * through GetEntryPath, which throws when the resolved path falls outside the chosen target
 * folder.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace MediaCenter.Common
{
    public static class ZipHelper
    {
        public static void ZipFile(string FileToZip, string ZipedFile)
        {
            // Uses compression level 6 and reports no progress.
            ZipFile(FileToZip, ZipedFile, 6, null);
        }

        public static void ZipFile(string FileToZip, string ZipedFile, int compressionLevel, ProgressChangedEventHandler progressEvent)
        {
            // The check runs before the output file is created, so a missing source leaves no
            // empty archive behind.
            if (!File.Exists(FileToZip))
            {
                throw new FileNotFoundException("The specified file " + FileToZip + " could not be found. Zipping aborderd");
            }
            using FileStream StreamToZip = new FileStream(FileToZip, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            using FileStream ZipFile = File.Create(ZipedFile);
            // The entry is named by the file name alone, so the archive holds no folder part of
            // the source path.
            ZipStream(StreamToZip, ZipFile, Path.GetFileName(FileToZip), compressionLevel, progressEvent);
            StreamToZip.Close();
            ZipFile.Close();
        }
        public static void ZipStream(Stream inStream, Stream outStream, string fileName, int compressionLevel, ProgressChangedEventHandler progressEvent)
        {
            long innerLength = 0;
            try
            {
                // Length throws on streams that cannot seek; innerLength then stays 0 and progress
                // falls back to raw byte counts.
                innerLength = inStream.Length;
            }
            catch { }
            ZipOutputStream ZipStream = new ZipOutputStream(outStream);
            //construct an empty ZipEntry
            ZipEntry ZipEntry = new ZipEntry(fileName);
            ZipStream.PutNextEntry(ZipEntry);
            ZipStream.SetLevel(compressionLevel);
            byte[] buffer = new byte[1024];
            long sumLength = 0;
            //copy the file content into the ZipEntry
            while (true)
            {
                int cb = inStream.Read(buffer, 0, buffer.Length);
                if (cb <= 0)
                    break;
                ZipStream.Write(buffer, 0, cb);
                sumLength += cb;
                if (progressEvent != null)
                {
                    // With a known length, e.g. 512 of 2048 bytes written, progress is 25; with an
                    // unknown length it is the bytes written so far, so it can exceed 100.
                    int progress = innerLength > 0 ? (int)((double)sumLength / innerLength * 100) : (int)sumLength;
                    ProgressChangedEventArgs ex = new ProgressChangedEventArgs(progress, null);
                    progressEvent(null, ex);
                }
            }
            // Finish writes the archive's central directory; without it the output is not a
            // readable zip.
            ZipStream.Finish();
            ZipStream.Close();
        }


        public static void ZipDirectory(string SourceDirectory, string ZipedFileName)
        {
            if (!Directory.Exists(SourceDirectory))//如果压缩目录不存在则抛出异常
            {
                throw new DirectoryNotFoundException("The specified directory " + SourceDirectory + " could not be found. Zipping aborderd");
            }

            string ZipedDirectory = Path.GetDirectoryName(ZipedFileName);
            // GetDirectoryName yields an empty string when ZipedFileName has no folder part, and
            // only then is the creation step skipped.
            if (ZipedDirectory != string.Empty && !Directory.Exists(ZipedDirectory))//如果目标压缩文件父目录不存在则创建
            {
                Directory.CreateDirectory(ZipedDirectory);
            }


            // One Crc32 instance is shared across the whole walk; the private ZipFile resets it
            // before each file.
            Crc32 crc = new Crc32();
            using ZipOutputStream OutPutStream = new ZipOutputStream(File.Create(ZipedFileName));

            OutPutStream.SetLevel(6); // Compression level 0-9

            // The parent prefix is cut so entries start with the source folder's own name, e.g.
            // "C:/data/logs/" becomes "C:\data\logs", the last backslash is at index 7, trim is
            // "C:\data\", and a file becomes the entry "logs\a.txt".
            SourceDirectory = SourceDirectory.Replace('/', '\\').TrimEnd('\\');
            int lastFolder = SourceDirectory.LastIndexOf('\\');
            var trim = SourceDirectory.Substring(0, lastFolder + 1);
            ZipDirectory(trim, SourceDirectory, crc, OutPutStream);

            OutPutStream.Finish();
            OutPutStream.Close();
        }

        private static void ZipDirectory(string ParentPath, string SourceDirectory, Crc32 crc, ZipOutputStream OutPutStream)
        {
            DirectoryInfo directory = new DirectoryInfo(SourceDirectory);
            // Files and subfolders are listed together; only files produce entries, so empty
            // folders do not appear in the archive.
            FileSystemInfo[] entries = directory.GetFileSystemInfos(); // add files and sub-directories
            foreach (FileSystemInfo file in entries)
            {
                var path = Path.Combine(SourceDirectory, file.Name);
                // Recursion keeps passing the same ParentPath, so nested files keep their path
                // relative to the top folder's parent.
                if (Directory.Exists(path))
                {
                    ZipDirectory(ParentPath, path, crc, OutPutStream);
                }
                else
                {
                    ZipFile(ParentPath, path, crc, OutPutStream);
                }
            }
        }

        private static void ZipFile(string ParentPath, string FilePath, Crc32 crc, ZipOutputStream OutPutStream)
        {
            using FileStream fileStream = File.OpenRead(FilePath);    // allocate buffer space
            // The whole file is read into memory so its size and CRC can be set on the entry
            // before PutNextEntry writes the header.
            byte[] Buffer = new byte[fileStream.Length];
            fileStream.Read(Buffer, 0, Buffer.Length);
            // The entry name is the file path with the leading parent prefix removed; the prefix
            // is empty for a relative source folder with no separator.
            ZipEntry ZipEntry = new ZipEntry(FilePath.Substring(ParentPath.Length));

            // The entry time is the moment of zipping, not the file's own modification time.
            ZipEntry.DateTime = DateTime.Now;
            ZipEntry.Size = fileStream.Length;
            fileStream.Close();
            crc.Reset();
            crc.Update(Buffer);
            ZipEntry.Crc = crc.Value;

            OutPutStream.PutNextEntry(ZipEntry);
            OutPutStream.Write(Buffer, 0, Buffer.Length);
        }


        /// <summary>
        /// 解压zip文件
        /// </summary>
        /// <param name="SourceZipFile">zip文件</param>
        public static void UnZipFile(string SourceZipFile)
        {
            // Extracts into the folder that holds the archive, with no progress reporting.
            UnZipFile(SourceZipFile, Path.GetDirectoryName(SourceZipFile), null);
        }

        public static void UnZipFile(string SourceZipFile, ProgressChangedEventHandler progressEvent)
        {
            UnZipFile(SourceZipFile, Path.GetDirectoryName(SourceZipFile), progressEvent);
        }
        /// <summary>
        /// 解压指定的文件
        /// </summary>
        /// <param name="SourceZipFile"></param>
        /// <param name="innerFileName"></param>
        /// <param name="UnZipPath"></param>
        public static void UnZipInnerFile(string SourceZipFile, string innerFileName, string UnZipPath)
        {
            // Any empty argument makes the method return without opening the archive.
            if (string.IsNullOrEmpty(SourceZipFile) || string.IsNullOrEmpty(innerFileName) || string.IsNullOrEmpty(UnZipPath))
            {
                return;
            }
            using (Stream s = File.OpenRead(SourceZipFile))
            {
                ZipInputStream zipInputStream = new ZipInputStream(s);
                ZipEntry ze;
                byte[] temp = new byte[2048];
                while ((ze = zipInputStream.GetNextEntry()) != null)
                {
                    // Compares the full entry name including folders, ignoring case, and folder
                    // entries are skipped; only the first match is extracted.
                    if (innerFileName.Equals(ze.Name, StringComparison.InvariantCultureIgnoreCase) && ze.IsFile)
                    {
                        // GetEntryPath throws IOException when the entry's folder would resolve
                        // outside UnZipPath.
                        string directoryName = GetEntryPath(UnZipPath, Path.Combine(UnZipPath, Path.GetDirectoryName(ze.Name)));
                        string fileName = Path.GetFileName(ze.Name);
                        if (!Directory.Exists(directoryName))
                        {
                            Directory.CreateDirectory(directoryName);
                        }
                        // The entry's folder has already been created at this point, even when the
                        // name has no file part.
                        if (string.IsNullOrEmpty(fileName))
                        {
                            break;
                        }
                        using FileStream streamWriter = File.Create(GetEntryPath(UnZipPath, Path.Combine(UnZipPath, ze.Name)));
                        while (true)
                        {
                            int num = zipInputStream.Read(temp, 0, temp.Length);
                            if (num <= 0)
                            {
                                break;
                            }
                            streamWriter.Write(temp, 0, num);
                        }
                        streamWriter.Close();
                        // Leaves the entry loop after the first matching file, so later entries
                        // are never read.
                        break;
                    }
                }
                zipInputStream.Close();
            }
        }

        /// <summary>
        /// 从zip文件中解压指定的内部文件
        /// </summary>
        /// <param name="SourceZipFile"></param>
        /// <param name="innerFileName"></param>
        /// <returns></returns>
        public static byte[] UnZipInnerFile(string SourceZipFile, string innerFileName)
        {
            if (string.IsNullOrEmpty(SourceZipFile) || string.IsNullOrEmpty(innerFileName))
            {
                return null;
            }
            byte[] retArray = null;
            using (Stream s = File.OpenRead(SourceZipFile))
            {
                ZipInputStream zipInputStream = new ZipInputStream(s);
                ZipEntry ze;
                byte[] temp = new byte[2048];
                while ((ze = zipInputStream.GetNextEntry()) != null)
                {
                    // Only the file-name part of each entry is compared, so the first file with
                    // that name in any folder of the archive is returned.
                    if (innerFileName.Equals(Path.GetFileName(ze.Name), StringComparison.InvariantCultureIgnoreCase) && ze.IsFile)
                    {
                        using (MemoryStream ms = new MemoryStream(10000))
                        {
                            while (true)
                            {
                                int num = zipInputStream.Read(temp, 0, temp.Length);
                                if (num <= 0)
                                {
                                    break;
                                }
                                ms.Write(temp, 0, num);
                            }
                            retArray = ms.ToArray();
                            break;
                        }
                    }
                }
                zipInputStream.Close();
            }

            // Null when an argument is empty or no file entry matched.
            return retArray;
        }

        /// <summary>
        /// 解压zip文件
        /// </summary>
        /// <param name="SourceZipFile">zip文件</param>
        /// <param name="UnZipPath">解压文件目的地址</param>
        public static bool UnZipFile(string SourceZipFile, string UnZipPath, ProgressChangedEventHandler progressEvent)
        {
            using (Stream s = File.OpenRead(SourceZipFile))
            {
                return UnZipStream(s, UnZipPath, progressEvent);
            }
        }


        public static bool UnZipStream(Stream inStream, string UnZipPath, ProgressChangedEventHandler progressEvent)
        {
            // A null stream or empty target returns false before any entry is read.
            if (inStream == null || string.IsNullOrEmpty(UnZipPath))
            {
                return false;
            }
            bool result = false;
            ZipInputStream zipInputStream = new ZipInputStream(inStream);
            try
            {
                ZipEntry zipFile;
                byte[] bufferBytes = new byte[2048];
                while ((zipFile = zipInputStream.GetNextEntry()) != null)
                {
                    string directoryName = GetEntryPath(UnZipPath, Path.Combine(UnZipPath, Path.GetDirectoryName(zipFile.Name)));
                    string fileName = Path.GetFileName(zipFile.Name);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                    // Entries with no file-name part only ensure their folder exists.
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        using (FileStream streamWriter = File.Create(GetEntryPath(UnZipPath, Path.Combine(UnZipPath, zipFile.Name))))
                        {
                            int num;
                            long len = 0;
                            long unzipLength = 0;
                            try
                            {
                                // The length is read inside a try; when it fails or is not
                                // positive, no progress is reported for this entry.
                                len = zipInputStream.Length;
                            }
                            catch { }
                            while ((num = zipInputStream.Read(bufferBytes, 0, bufferBytes.Length)) > 0)
                            {
                                unzipLength += num;
                                streamWriter.Write(bufferBytes, 0, num);
                                if (progressEvent != null)
                                {
                                    if (len > 0)
                                    {
                                        // Progress restarts at 0 for each entry, so a multi-file
                                        // archive reports several 0-100 runs rather than one
                                        // overall figure.
                                        int progress = (int)((double)unzipLength / len * 100);
                                        ProgressChangedEventArgs args = new ProgressChangedEventArgs(progress, null);
                                        progressEvent(null, args);
                                    }
                                }
                            }
                            streamWriter.Close();
                            // Result is overwritten per file, so the return value reflects only
                            // the last file entry, e.g. an archive whose last file is empty
                            // returns false.
                            result = unzipLength > 0;
                        }
                    }
                }
            }
            finally
            {
                // The finally block closes the zip stream even when GetEntryPath or a write
                // throws; the exception still reaches the caller.
                zipInputStream.Close();
            }
            return result;
        }


        public static bool UnZipFiles(string file, string dir)
        {
            // Every exception, including the IOException from GetEntryPath, is turned into a false
            // return, and files already extracted stay on disk.
            try
            {
                //创建当前文件夹
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                } //end if

                //开始解压
                using Stream fs = File.OpenRead(file);
                using ZipInputStream s = new ZipInputStream(fs);

                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    if (directoryName != String.Empty)
                    {
                        // Folder parts of entry names are created before any file inside them is
                        // written.
                        Directory.CreateDirectory(GetEntryPath(dir, dir + directoryName));
                    }

                    if (fileName != String.Empty)
                    {
                        //生成解压目录
                        string filePath = GetEntryPath(dir, dir + theEntry.Name);

                        //解压文件到指定的目录
                        using FileStream streamWriter = File.Create(filePath);

                        int size = 2048;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            } //end if
                        } //end while
                        streamWriter.Close();
                        // Each extracted file is traced, giving a record of how far extraction got
                        // before any failure.
                        Trace.WriteLine(string.Format("UnZipFiles {0}", filePath));
                    } //end if
                } //end while
                s.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks that an entry path resolves inside the base folder and throws IOException
        /// otherwise, e.g. base "C:\out" with "C:\out\..\x.txt" resolves to "C:\x.txt" and throws;
        /// on success the unresolved entryPath is returned, not the full path.
        /// </summary>
        private static string GetEntryPath(string baseDirectory, string entryPath)
        {
            string root = Path.GetFullPath(baseDirectory);
            // The trailing separator makes the prefix test match whole folder names, so
            // "C:\output" does not pass as inside "C:\out".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(entryPath);
            // The second condition also accepts the base folder itself, whose full path lacks the
            // trailing separator added to root.
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(fullPath + Path.DirectorySeparatorChar, root, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("The zip entry " + entryPath + " lies outside the target directory " + baseDirectory + ".");
            }
            return entryPath;
        }
    }

}
