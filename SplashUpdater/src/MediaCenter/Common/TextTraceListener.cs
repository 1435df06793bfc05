/*
 * Writes trace output to a file and, when the DateTime output option is set, puts the local date
 * and time before each line.
 */
using System;
using System.Diagnostics;

namespace MediaCenter.Common
{
    public class TextTraceListener: TextWriterTraceListener
    {
        public TextTraceListener(string fileName): base(fileName)
        {
            
        }

        public override void WriteLine(string message)
        {
            // Any exception raised while writing is swallowed, so a logging failure can't break
            // the code doing the tracing.
            try
            {
                if ((TraceOutputOptions & TraceOptions.DateTime) == TraceOptions.DateTime)
                {
                    base.Write(DateTime.Now.ToString());
                    base.Write(" ");
                }
                base.WriteLine(message);
            }
            catch (Exception)
            {
            }
        }
    }
}
