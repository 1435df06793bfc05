// Example: does the main program's part in showing the feedback dialog, and no more.
using System;
using System.Windows.Forms;
using MediaCenter.FeedBack;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        bool sent = FeedBackExceptionForm.ShowModal();
        Console.WriteLine(sent ? "Feedback sent." : "Feedback not sent.");
    }
}
