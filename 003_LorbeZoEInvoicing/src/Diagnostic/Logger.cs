/*
 * The library's log, written to the .NET trace listeners that the host application configures.
 */
using System;
using System.Diagnostics;

namespace LorbeZo.Diagnostic
{
    public class Logger
    {
        public static readonly Logger Instance = new Logger();

        private Logger()
        {
        }

        public void WriteError(Exception exception)
        {
            Trace.TraceError("LorbeZo.EInvoicing: {0}", exception);
        }

        internal void WriteTrace(string message)
        {
            Trace.WriteLine(message, "LorbeZo.EInvoicing");
        }
    }
}
