/*
 * Declares the logging contract, where every call takes LoggingEventArgs at a given severity. It
 * also declares LogLevel, a severity scale that runs from Verbose at 0 up to None at 6.
 */
using System;
using JaldeTor.Models;

namespace JaldeTor.Helpers
{
    public interface ILogging
    {
        void Log(LoggingEventArgs eventArgs);
        void LogInfo(LoggingEventArgs eventArgs);
        void LogWarning(LoggingEventArgs eventArgs);
        void LogError(LoggingEventArgs eventArgs);
        void LogFatal(LoggingEventArgs eventArgs);
        void LogException(LoggingEventArgs eventArgs);
        /// <summary>
        /// Takes the DTO by reference, so an implementation can update the caller's instance while
        /// logging.
        /// </summary>
        void LogExceptionWithDto<T, TU>(Exception ex, ref T dto, LoggingEventArgs loggingArgs, string hashTags) where T : BaseDto<TU> where TU : new();

    }

    public enum LogLevel
    {
        Verbose = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5,
        None = 6
    }
}
