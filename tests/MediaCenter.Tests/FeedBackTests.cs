/*
 * Sends feedback through the real dialog and through FeedBackToCBS, then finds the delivered mail
 * in the Maildir's new folder. The constructor writes a log file for the dialog to attach. Each
 * test instance puts its own token into the mail text, so ReceivedMail picks out this test's mail
 * among older ones. SubmitThroughTheDialog drives the modal dialog from a WinForms timer. The
 * other tests wait on SendEmailComplete, which reports true or false for each send.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MediaCenter.FeedBack;
using Xunit;

/// <summary>
/// Sends feedback through the stand-in support server and Debian's aiosmtpd, which keeps each mail
/// in the Maildir /tmp/MediaCenterMail (stubs/servers/start.sh).
/// </summary>
public class FeedBackTests
{
    /// <summary>
    /// The folder the constructor fills; the first test expects player.log from here to arrive as
    /// an attachment.
    /// </summary>
    private static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syromex DreamStream", "Log");

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh token and never
    /// matches a mail left by another test or run.
    /// </summary>
    private readonly string token = Guid.NewGuid().ToString("N");

    public FeedBackTests()
    {
        // CreateDirectory does nothing when the folder exists, and WriteAllText overwrites, so
        // repeated runs start from the same single log line.
        Directory.CreateDirectory(LogFolder);
        File.WriteAllText(Path.Combine(LogFolder, "player.log"), "player log line");
    }

    /// <summary>The mail whose text holds this test's token, waited for.</summary>
    private string ReceivedMail()
    {
        // Polls up to 100 times, 200 ms apart, about 20 seconds in all; a null then makes the
        // caller's assertions fail.
        for (int i = 0; i < 100; i++)
        {
            // Every file in new is read again on each pass; FirstOrDefault gives null until a mail
            // holding the token arrives.
            string mail = Directory.GetFiles("/tmp/MediaCenterMail/new").Select(File.ReadAllText).FirstOrDefault(m => m.Contains(token));
            if (mail != null)
            {
                return mail;
            }
            Thread.Sleep(200);
        }
        return null;
    }

    /// <summary>Does the main program's part: ShowModal, with the user typing and pressing Submit.</summary>
    private bool SubmitThroughTheDialog(bool attachLog)
    {
        // A WinForms timer ticks on the thread running the message loop, so the tick runs inside
        // ShowModal's modal loop while the dialog is open.
        var user = new System.Windows.Forms.Timer { Interval = 500 };
        user.Tick += (s, e) =>
        {
            // Stopped first so the handler runs once, even though the click ends the dialog.
            user.Stop();
            // Single throws unless exactly one dialog is open when the tick comes.
            Form form = Application.OpenForms.OfType<FeedBackExceptionForm>().Single();
            ((CheckBox)form.Controls["chkLogSend"]).Checked = attachLog;
            form.Controls["txtContent"].Text = "Playback stutters " + token;
            ((Button)form.Controls["btnSend"]).PerformClick();
        };
        // Started before ShowModal because ShowModal does not return until the dialog closes.
        user.Start();
        return FeedBackExceptionForm.ShowModal();
    }

    [Fact]
    public void TheDialogMailsTheFeedbackWithTheLogFiles()
    {
        // The subject is a '#'-separated list; the theory below shows the second field is the
        // sender address passed to SendMailToCBS and the third is the number passed in.
        Assert.True(SubmitThroughTheDialog(true));

        string mail = ReceivedMail();
        Assert.Contains("Subject: T#DreamStream@Syromex.example#1694#client:contact#Contact from product", mail);
        Assert.Contains("To: support@syromex.example", mail);
        Assert.Contains("Content:Playback stutters " + token, mail);
        // The filename header comes from the log file written by the constructor.
        Assert.Contains("filename=\"player.log\"", mail);
    }

    [Fact]
    public void AnUncheckedBoxSendsNoAttachment()
    {
        Assert.True(SubmitThroughTheDialog(false));

        // No part of the mail carries a filename header, so nothing at all is attached.
        Assert.DoesNotContain("filename=", ReceivedMail());
    }

    /// <summary>
    /// Each FeedbackState gives its own closing subject field, e.g. ProductError ends the subject
    /// with client:error#Error from product.
    /// </summary>
    [Theory]
    [InlineData(FeedBackToCBS.FeedbackState.Feedback, "client:contact#Contact from product")]
    [InlineData(FeedBackToCBS.FeedbackState.ProductError, "client:error#Error from product")]
    [InlineData(FeedBackToCBS.FeedbackState.Tips, "client:tips#Tips from product")]
    public void TheSubjectNamesTheKindOfFeedback(FeedBackToCBS.FeedbackState state, string kind)
    {
        // The completion comes through SendEmailComplete; WaitOne returns false if it has not
        // fired within 30 seconds.
        var sent = new ManualResetEvent(false);
        var feedBack = new FeedBackToCBS();
        feedBack.SendEmailComplete += success => sent.Set();
        feedBack.SendMailToCBS("user@example.example", "support@syromex.example", 1694, token, state);

        Assert.True(sent.WaitOne(30000));
        // Single fails unless exactly one Subject line exists; the split is on '\n' only, so
        // TrimEnd below strips the '\r' of CRLF mail lines.
        string subject = ReceivedMail().Split('\n').Single(line => line.StartsWith("Subject: "));
        Assert.StartsWith("Subject: T#user@example.example#1694#", subject);
        Assert.EndsWith(kind, subject.TrimEnd());
    }

    [Fact]
    public void OneInstanceSendsEachFeedbackOnceAndRefusesASecondWhileOneRuns()
    {
        var results = new System.Collections.Concurrent.BlockingCollection<bool>();
        var feedBack = new FeedBackToCBS();
        feedBack.SendEmailComplete += success => results.Add(success);

        // The second call comes while the first send runs: its false result is reported before the
        // first send's true, and nothing is mailed for it.
        feedBack.SendMailToCBS("user@example.example", "support@syromex.example", 1694, "first " + token, FeedBackToCBS.FeedbackState.Feedback);
        feedBack.SendMailToCBS("user@example.example", "support@syromex.example", 1694, "refused " + token, FeedBackToCBS.FeedbackState.Feedback);
        Assert.True(results.TryTake(out bool refused, 30000) && !refused);
        Assert.True(results.TryTake(out bool first, 30000) && first);
        // Once the first send has completed, the same instance accepts a new send.
        feedBack.SendMailToCBS("user@example.example", "support@syromex.example", 1694, "second " + token, FeedBackToCBS.FeedbackState.Feedback);
        Assert.True(results.TryTake(out bool second, 30000) && second);

        // No further result within 3 seconds shows the refused send is not carried out later.
        Assert.False(results.TryTake(out _, 3000));
        string[] mails = Directory.GetFiles("/tmp/MediaCenterMail/new").Select(File.ReadAllText).Where(m => m.Contains(token)).ToArray();
        // Exactly two mails hold the token: the first and the second, never the refused one.
        Assert.Equal(2, mails.Length);
        Assert.Contains(mails, m => m.Contains("first " + token));
        Assert.Contains(mails, m => m.Contains("second " + token));
    }

    [Fact]
    public void AnUnansweredSupportServerReportsTheSendFailed()
    {
        var results = new System.Collections.Concurrent.BlockingCollection<bool>();
        var feedBack = new FeedBackToCBS();
        feedBack.SendEmailComplete += success => results.Add(success);
        // When the given address does not answer, the failure is reported through
        // SendEmailComplete as false, within 30 seconds.
        feedBack.CheckUrl("https://support.syromex.example:9/interface.php?m=smtpinfo");

        Assert.True(results.TryTake(out bool sent, 30000));
        Assert.False(sent);
    }
}
