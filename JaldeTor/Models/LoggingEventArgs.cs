/*
 * Carries one log entry's data. The four-argument constructor fills the context, the method and
 * both IDs but leaves Exception, LogLevel and Message unset. The empty constructor leaves every
 * member at its default, with both IDs Guid.Empty.
 */
using JaldeTor.Helpers;
using System;

namespace JaldeTor.Models
{
    public class LoggingEventArgs
    {
        public Exception Exception { get; set; }
        public LogLevel LogLevel { get; set; }
        public string Message { get; set; }
        public string Context { get; set; }
        public string Method { get; set; }
        public Guid CorrelationId { get; set; }
        public Guid SessionId { get; set; }

		public LoggingEventArgs() {}

		public LoggingEventArgs(string context, Guid sessionId, Guid correlationId, string method)
		{
		    Context = context;
		    CorrelationId = correlationId;
		    Method = method;
		    SessionId = sessionId;
        }
    }
}
