using System;
using System.Diagnostics;

namespace MediaCenter
{

    //This is a custom tracelistener that writes messages with the current date and time.
    public class TextTraceListener : TextWriterTraceListener
    {

        //This constructor accepts the name of the text file to log trace messages to.
        public TextTraceListener(string fileName) : base(fileName)
        {

        }

        //Override the default Writeline function.
        public override void WriteLine(string message)
        {
            // Any exception from writing is swallowed, so a failed log write never stops the
            // updater; the line is simply lost.
            try
            {


                //Check to see if we must write out the time.
                if ((TraceOutputOptions & TraceOptions.DateTime) == TraceOptions.DateTime)
                {
                    //Write out the time without a linefeed (carriage return).
                    base.Write(System.DateTime.Now.ToString());
                    //Write out a space to separate the date from the message.
                    base.Write(" ");
                }

                //Write the actual message. If the user wants time, this message will appear after it.
                base.WriteLine(message);

            }
            catch (Exception)
            {
            }
        }
    }
}
