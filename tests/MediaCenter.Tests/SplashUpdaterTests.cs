using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Runs SplashUpdater.exe from the test's output folder, where DreamStream.exe's stand-in lies
/// beside it, against the stand-in update server (stubs/servers/start.sh).
/// </summary>
public class SplashUpdaterTests : IDisposable
{
    private static readonly string AppFolder = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string LiveUpdate = Path.Combine(AppFolder, "LiveUpdate.ini");
    private static readonly string NewConfig = Path.Combine(AppFolder, "NewConfig.ini");
    private static readonly string UpdateNotes = Path.Combine(AppFolder, "UpdateNotes.txt");
    private static readonly string MainProgramArgs = Path.Combine(AppFolder, "DreamStream.args.txt");

    public SplashUpdaterTests()
    {
        // File.Delete does not throw for a missing file; clearing both files means the assertions
        // see only this run's output.
        File.Delete(UpdateNotes);
        File.Delete(MainProgramArgs);
        File.WriteAllText(LiveUpdate, "[System]\r\nPackageVision=4.0.0.0\r\n");
    }

    public void Dispose()
    {
        // Only the last test leaves a NewConfig.ini folder, and that folder is empty, so a
        // non-recursive delete removes it.
        if (Directory.Exists(NewConfig))
        {
            Directory.Delete(NewConfig);
        }
    }

    /// <summary>Runs the splash to its end; the main program's stand-in must have been started.</summary>
    private static void RunSplash()
    {
        // The working directory is the app folder, so relative paths in the splash resolve beside
        // it.
        var start = new ProcessStartInfo(Path.Combine(AppFolder, "SplashUpdater.exe")) { WorkingDirectory = AppFolder, UseShellExecute = false };
        using (Process splash = Process.Start(start))
        {
            Assert.True(splash.WaitForExit(60000));
        }
        // The arguments file holds the arguments joined with spaces, so a match means exactly one
        // argument: "|_Splash_Handle=" followed by digits.
        Assert.Matches(@"^\|_Splash_Handle=\d+$", File.ReadAllText(MainProgramArgs));
    }

    [Fact]
    public void TheSplashAppliesTheUpdateThenStartsTheMainProgram()
    {
        RunSplash();

        Assert.True(File.Exists(UpdateNotes));
        Assert.True(File.Exists(Path.Combine(AppFolder, "Skin", "Default", "SkinNotes.txt")));
        Assert.Contains("PackageVision=4.0.0.1", File.ReadAllText(LiveUpdate));
        Assert.False(File.Exists(Path.Combine(AppFolder, "DSUpdatePackage.zip")));
    }

    [Theory]
    [InlineData("4.0.0.1")]
    [InlineData("3.9.0.0")]
    [InlineData("4.0.0")]
    [InlineData(null)]
    public void NoUpdateUnlessTheServerVersionIsANewerBuild(string installed)
    {
        File.Delete(LiveUpdate);
        if (installed != null)
        {
            File.WriteAllText(LiveUpdate, "[System]\r\nPackageVision=" + installed + "\r\n");
        }

        RunSplash();

        Assert.False(File.Exists(UpdateNotes));
        // A missing LiveUpdate.ini is not created, and an existing one is kept.
        Assert.Equal(installed != null, File.Exists(LiveUpdate));
    }

    [Fact]
    public void UnicodeToAnsiKeepsTextThatTheCodePageHolds()
    {
        // The text must come back unchanged; this needs é and the en dash to exist in the ANSI
        // code page in use.
        Assert.Equal("Vidéo – Été.mkv", MediaCenter.CommonFunc.UnicodeToAnsi("Vidéo – Été.mkv"));
    }

    [Fact]
    public void NoUpdateWhenTheConfigCannotBeDownloaded()
    {
        // The file is deleted first because CreateDirectory throws when a file has that name; a
        // folder at this path means the downloaded config cannot be written there.
        File.Delete(NewConfig);
        Directory.CreateDirectory(NewConfig);

        RunSplash();

        Assert.False(File.Exists(UpdateNotes));
        Assert.Contains("PackageVision=4.0.0.0", File.ReadAllText(LiveUpdate));
    }
}
