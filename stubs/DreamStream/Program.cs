// Stand-in for DreamStream.exe, the main program that SplashUpdater starts: it reports the
// arguments it got, on its output and in DreamStream.args.txt beside it, and ends.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        string text = string.Join(" ", args);
        Console.WriteLine("DreamStream started with: " + text);
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DreamStream.args.txt"), text);
    }
}
