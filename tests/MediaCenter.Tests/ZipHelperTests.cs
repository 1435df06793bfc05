/*
 * Tests ZipHelper, using SharpZipLib to build the input zips and to read back the zips ZipHelper
 * writes. Each test instance works in its own temporary folder, which Dispose deletes. MakeZip
 * writes entry names exactly as given, so a test can build entries with folders or a "../" prefix.
 * EntryNames lists entries with '/' separators in sorted order. The assembly attribute turns off
 * parallel runs for the whole test assembly; this matters because one test here changes the
 * process's current folder and the splash tests share files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using MediaCenter.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ZipHelperTests : IDisposable
{
    /// <summary>
    /// A GUID in the name keeps instances and leftover folders from colliding.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "ZipHelperTests" + Guid.NewGuid().ToString("N"));

    public ZipHelperTests()
    {
        Directory.CreateDirectory(root);
    }

    public void Dispose()
    {
        Directory.Delete(root, true);
    }

    private string Write(string relativePath, string text)
    {
        string path = Path.Combine(root, relativePath);
        // Creates the missing parent folders so callers can pass nested paths such as
        // "skins/Default/inner.txt".
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>A zip written entry by entry, names as given.</summary>
    private string MakeZip(params string[] names)
    {
        // A random name lets one test build several zips in the same root.
        string zip = Path.Combine(root, Guid.NewGuid().ToString("N") + ".zip");
        using (var output = new ZipOutputStream(File.Create(zip)))
        {
            foreach (string name in names)
            {
                // The name goes into the archive unchanged, including folder parts or "../".
                output.PutNextEntry(new ZipEntry(name));
                // Each entry holds "text of " plus its name, so a test can tell which entry was
                // written, e.g. "text of docs/readme.txt".
                byte[] data = Encoding.UTF8.GetBytes("text of " + name);
                output.Write(data, 0, data.Length);
            }
        }
        return zip;
    }

    private static string[] EntryNames(string zip)
    {
        using (var file = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
        {
            // Backslashes are turned into '/' and the names sorted, so the comparisons depend on
            // neither the separator nor the order of the entries.
            return file.Cast<ZipEntry>().Select(e => e.Name.Replace('\\', '/')).OrderBy(n => n).ToArray();
        }
    }

    [Fact]
    public void ZipFileThenUnZipFileGivesTheFileBack()
    {
        string source = Write("in/notes.txt", "the notes");
        string zip = Path.Combine(root, "notes.zip");
        int lastProgress = 0;
        // The last progress value reported must be 100, and the single entry is named by the file
        // name alone, without "in/".
        ZipHelper.ZipFile(source, zip, 9, (s, e) => lastProgress = e.ProgressPercentage);
        Assert.Equal(100, lastProgress);
        Assert.Equal(new[] { "notes.txt" }, EntryNames(zip));

        Assert.True(ZipHelper.UnZipFile(zip, Path.Combine(root, "out"), null));
        Assert.Equal("the notes", File.ReadAllText(Path.Combine(root, "out", "notes.txt")));
    }

    [Fact]
    public void ZipDirectoryNamesEntriesUnderTheFolderName()
    {
        Write("skins/top.txt", "top");
        Write("skins/Default/inner.txt", "inner");
        Directory.CreateDirectory(Path.Combine(root, "skins", "Empty"));
        string zip = Path.Combine(root, "made", "skins.zip");

        // The trailing '/' still gives entries under "skins/"; the empty folder adds no entry, and
        // the missing "made" folder is created for the zip.
        ZipHelper.ZipDirectory(Path.Combine(root, "skins") + "/", zip);

        Assert.Equal(new[] { "skins/Default/inner.txt", "skins/top.txt" }, EntryNames(zip));
        // The two-argument form returns the bytes of the entry whose file name matches, ignoring
        // its folder.
        Assert.Equal("inner", Encoding.UTF8.GetString(ZipHelper.UnZipInnerFile(zip, "inner.txt")));

        // A folder and a zip named relative to the current folder, with no folder part.
        string current = Environment.CurrentDirectory;
        // The current folder belongs to the whole process, so it is restored in finally for the
        // tests that follow.
        Environment.CurrentDirectory = root;
        try
        {
            // A bare folder name and a bare zip name resolve against the current folder and give
            // the same entries as the full path.
            ZipHelper.ZipDirectory("skins", "bare.zip");
        }
        finally
        {
            Environment.CurrentDirectory = current;
        }
        Assert.Equal(new[] { "skins/Default/inner.txt", "skins/top.txt" }, EntryNames(Path.Combine(root, "bare.zip")));
    }

    [Fact]
    public void UnZipFilesWritesEveryEntryUnderTheFolder()
    {
        string zip = MakeZip("UpdateNotes.txt", "Skin/Default/SkinNotes.txt");
        string target = Path.Combine(root, "app") + "\\";

        // Nested folders such as Skin/Default are created under the target.
        Assert.True(ZipHelper.UnZipFiles(zip, target));

        Assert.Equal("text of UpdateNotes.txt", File.ReadAllText(Path.Combine(root, "app", "UpdateNotes.txt")));
        Assert.Equal("text of Skin/Default/SkinNotes.txt", File.ReadAllText(Path.Combine(root, "app", "Skin", "Default", "SkinNotes.txt")));
    }

    [Fact]
    public void UnZipInnerFileMatchesFullNameToAFolderAndFileNameToBytes()
    {
        string zip = MakeZip("docs/readme.txt", "other.txt");
        string target = Path.Combine(root, "inner");

        // The three-argument form matches the full entry name, ignoring case: "readme.txt" alone
        // extracts nothing, "DOCS/README.TXT" writes docs/readme.txt with its folder, and other
        // entries are left alone.
        ZipHelper.UnZipInnerFile(zip, "readme.txt", target);
        Assert.False(File.Exists(Path.Combine(target, "readme.txt")));
        ZipHelper.UnZipInnerFile(zip, "DOCS/README.TXT", target);
        Assert.Equal("text of docs/readme.txt", File.ReadAllText(Path.Combine(target, "docs", "readme.txt")));
        Assert.False(File.Exists(Path.Combine(target, "other.txt")));

        // By file name, case is ignored as well, and an unmatched name gives null.
        Assert.Equal("text of docs/readme.txt", Encoding.UTF8.GetString(ZipHelper.UnZipInnerFile(zip, "README.TXT")));
        Assert.Null(ZipHelper.UnZipInnerFile(zip, "missing.txt"));
    }

    [Fact]
    public void AnEntryOutsideTheTargetFolderIsRefused()
    {
        // Extracting this entry into target would put it in root, beside target.
        string zip = MakeZip("../escaped.txt");
        string target = Path.Combine(root, "target");

        // UnZipFiles reports the refusal as false, while the other two methods throw IOException;
        // none of them writes the file outside the target.
        Assert.False(ZipHelper.UnZipFiles(zip, target + "/"));
        Assert.Throws<IOException>(() => ZipHelper.UnZipFile(zip, target, null));
        Assert.Throws<IOException>(() => ZipHelper.UnZipInnerFile(zip, "../escaped.txt", target));
        Assert.False(File.Exists(Path.Combine(root, "escaped.txt")));
    }

    [Fact]
    public void AMissingSourceThrows()
    {
        // A missing file or folder to zip throws, while UnZipFiles with a missing zip returns
        // false.
        Assert.Throws<FileNotFoundException>(() => ZipHelper.ZipFile(Path.Combine(root, "none.txt"), Path.Combine(root, "a.zip")));
        Assert.Throws<DirectoryNotFoundException>(() => ZipHelper.ZipDirectory(Path.Combine(root, "none"), Path.Combine(root, "b.zip")));
        Assert.False(ZipHelper.UnZipFiles(Path.Combine(root, "none.zip"), root + "/"));
    }
}
