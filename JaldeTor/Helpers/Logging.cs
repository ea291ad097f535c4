/*
 * Every level method stamps the level on the shared event args and writes one debug line.
 * LogException also sends the exception to App Center Crashes with the method, context and
 * correlation ID. LogExceptionWithDto fills in the DTO's code and message before logging.
 */
using System;
using System.Diagnostics;
using System.Security.Authentication;
using JaldeTor.Models;
using Microsoft.AppCenter.Crashes;

namespace JaldeTor.Helpers
{
    /// <summary>
    /// Writes log entries to the debug output; exceptions also go to App Center Crashes.
    /// </summary>
    public class Logging : ILogging
    {
        public void Log(LoggingEventArgs eventArgs)
        {
            // Null fields print as empty text in the interpolated line.
            Debug.WriteLine($"[{eventArgs.LogLevel}] {eventArgs.Method} {eventArgs.Context} {eventArgs.Message} session={eventArgs.SessionId} correlation={eventArgs.CorrelationId}");
        }

        public void LogInfo(LoggingEventArgs eventArgs) => LogAt(LogLevel.Info, eventArgs);

        public void LogWarning(LoggingEventArgs eventArgs) => LogAt(LogLevel.Warn, eventArgs);

        public void LogError(LoggingEventArgs eventArgs) => LogAt(LogLevel.Error, eventArgs);

        public void LogFatal(LoggingEventArgs eventArgs) => LogAt(LogLevel.Fatal, eventArgs);

        public void LogException(LoggingEventArgs eventArgs)
        {
            LogAt(LogLevel.Error, eventArgs);
            if (eventArgs.Exception != null)
            {
                // Null method and context become empty strings in the property dictionary.
                Crashes.TrackError(eventArgs.Exception, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "Method", eventArgs.Method ?? string.Empty },
                    { "Context", eventArgs.Context ?? string.Empty },
                    { "CorrelationId", eventArgs.CorrelationId.ToString() }
                });
            }
        }

        /// <summary>
        /// Folds the exception into the dto: a TLS rejection (the certificate check refused the
        /// server) becomes CertPinning, anything else Exception.
        /// </summary>
        public void LogExceptionWithDto<T, TU>(Exception ex, ref T dto, LoggingEventArgs loggingArgs, string hashTags) where T : BaseDto<TU> where TU : new()
        {
            // Example: an HttpRequestException whose inner exception is an AuthenticationException
            // gives CertPinning; a timeout with no such inner exception gives Exception.
            dto.ResponseCode = IsCertificateRejection(ex) ? DataStoreResponseCode.CertPinning : DataStoreResponseCode.Exception;
            dto.ResponseMessage = ex.Message;

            loggingArgs.Exception = ex;
            // The hash tags are added after the exception message for the logged entry only; the
            // DTO keeps the bare message.
            loggingArgs.Message = $"{ex.Message} {hashTags}";
            LogException(loggingArgs);
        }

        private void LogAt(LogLevel level, LoggingEventArgs eventArgs)
        {
            // The level is written onto the caller's args object, so it stays set after the call.
            eventArgs.LogLevel = level;
            Log(eventArgs);
        }

        private static bool IsCertificateRejection(Exception ex)
        {
            // Walks the whole inner-exception chain, so the rejection is found however deeply it
            // is wrapped.
            for (var e = ex; e != null; e = e.InnerException)
            {
                if (e is AuthenticationException)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
