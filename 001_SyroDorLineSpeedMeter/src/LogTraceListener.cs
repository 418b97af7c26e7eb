using System;
using System.Diagnostics;

namespace SyroDor.LineSpeedMeter
{
    /// <summary>
    /// Passes each line written to Trace on to the Log event, so the Options log tab can show
    /// what the engine traces.
    /// </summary>
    public class LogTraceListener : TraceListener
    {
        public event EventHandler<LogEventArgs> Log;

        /// <summary>
        /// Trace calls the listener without a lock (with Trace.UseGlobalLock off), so a line written
        /// on the window thread does not wait for a worker whose line waits for the window thread.
        /// </summary>
        public override bool IsThreadSafe
        {
            get { return true; }
        }

        public override void Write(string message)
        {
            OnLog(new LogEventArgs(message));
        }

        public override void WriteLine(string message)
        {
            OnLog(new LogEventArgs(message));
        }

        protected void OnLog(LogEventArgs e)
        {
            EventHandler<LogEventArgs> handler = Log;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// One line of the trace log.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        private string message;

        public LogEventArgs(string message)
        {
            this.message = message;
        }

        public string Message
        {
            get { return message; }
        }
    }
}
