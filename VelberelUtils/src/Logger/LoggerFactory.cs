using System;
using System.Diagnostics;

namespace Velberel.Utils.Logger
{
    /// <summary>
    /// The application's error log, written through the trace listeners of the configuration.
    /// </summary>
    public sealed class LoggerFactory
    {
        private static readonly LoggerFactory _instance = new LoggerFactory();

        private LoggerFactory()
        {
        }

        public static LoggerFactory Instance
        {
            get { return _instance; }
        }

        public void WriteError(string message)
        {
            Trace.TraceError("{0:s} {1}", DateTime.Now, message);
        }

        public void WriteError(string message, Exception ex)
        {
            WriteError(ex == null ? message : message + Environment.NewLine + ex);
        }
    }
}
