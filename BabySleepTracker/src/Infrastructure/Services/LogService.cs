/*
 * Writes the app's log to daily rolling files through Serilog and forwards errors to App Center. A
 * single lazily created instance configures the global Log.Logger in its constructor, so logging
 * is set up on the first access to Current. The public methods prefix each message with the
 * caller, which is built from the compiler-supplied file path and member name or, in the Manual
 * variants, taken as given. They then pass the text to InternalWrite, which picks the Serilog
 * level.
 */
using Serilog;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class LogService
    {
        /// <summary>
        /// Folder for the log files inside the app data directory.
        /// </summary>
        public static string LogPath => Path.Combine(FileSystem.AppDataDirectory, "logs");

        private static LogService _current;

        /// <summary>
        /// Creates the instance on first use and returns that instance afterwards.
        /// </summary>
        public static LogService Current =>
            LazyInitializer.EnsureInitialized(ref _current, () => new LogService());

        private LogService()
        {
            // A new file is started each day, each file is capped at 3 × 1024 × 1024 = 3,145,728
            // bytes, and at most 15 files are kept.
            Log.Logger = new LoggerConfiguration()
               .WriteTo.File(path: Path.Combine(LogPath, @"log.txt"),
                    restrictedToMinimumLevel: LogEventLevel.Verbose,
                    rollingInterval: RollingInterval.Day,
                    fileSizeLimitBytes: 3 * 1024 * 1024,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                    retainedFileCountLimit: 15)
                .CreateLogger();
        }

        private enum LogType
        {
            Info,
            Warning,
            Error
        }

        /// <summary>
        /// With the default empty message, only the caller name is logged.
        /// </summary>
        public void Info(
            string message = "",
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            InfoManual(message, caller);
        }

        public void InfoManual(string message, string caller)
        {
            InternalWrite(LogType.Info, GetFormattedMessage(caller, message));
        }

        public void Warning(
            string message,
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            WarningManual(message, caller);
        }

        public void WarningManual(string message, string caller)
        {
            InternalWrite(LogType.Warning, GetFormattedMessage(caller, message));
        }

        /// <summary>
        /// With a null exception nothing is written, because InternalWrite handles only errors that
        /// carry one.
        /// </summary>
        public void Error(
            Exception exception,
            string message,
            Dictionary<string, string> prop = null,
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            ErrorManual(exception, message, caller, prop);
        }

        public void ErrorManual(
            Exception exception,
            string message,
            string caller,
            Dictionary<string, string> prop = null)
        {
            InternalWrite(LogType.Error, GetFormattedMessage(caller, message), exception, prop);
        }

        /// <summary>
        /// When called with only an exception, the exception's message becomes the text, or an
        /// empty string when the exception is null.
        /// </summary>
        public void Error(
            Exception exception,
            Dictionary<string, string> prop = null,
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            ErrorManual(exception, caller, prop);
        }

        public void ErrorManual(Exception exception, string caller, Dictionary<string, string> prop = null)
        {
            var message = exception?.Message ?? string.Empty;

            InternalWrite(LogType.Error, GetFormattedMessage(caller, message), exception, prop);
        }

        private static void InternalWrite(
            LogType logType,
            string message,
            Exception exception = null,
            Dictionary<string, string> props = null)
        {
            // Errors are written to the file and also reported through Crashes.TrackError.
            if (logType == LogType.Warning)
            {
                Log.Logger.Warning(message);
            }
            else if (logType == LogType.Info)
            {
                Log.Logger.Information(message);
            }
            else if (logType == LogType.Error && exception != null)
            {
                Log.Logger.Error(exception, message);
                Crashes.TrackError(exception);
            }
        }

        /// <summary>
        /// Builds "File.Method()": a path ending in SleepFacade.cs with member AddSleepAsync gives
        /// "SleepFacade.AddSleepAsync()", while a constructor (".ctor") gives "SleepFacade.ctor()"
        /// because no extra dot is added. Without a file name, only "AddSleepAsync()" is returned.
        /// </summary>
        private static string GetCallerClassAndMethod(string filePath, string callerName)
        {
            var result = string.Empty;

            try
            {
                var splitted = Path.GetFileNameWithoutExtension(filePath);

                if (!string.IsNullOrEmpty(splitted))
                {
                    result = splitted;

                    if (callerName != ".ctor")
                    {
                        result += ".";
                    }
                }

                result += callerName + "()";
            }
            catch (Exception)
            {
                // NOTE: don't interested in this exception; just prevent this method from throwing exceptions
            }

            return result;
        }

        /// <summary>
        /// A blank message yields the caller alone, for example "SleepFacade.AddSleepAsync()";
        /// otherwise the result is "SleepFacade.AddSleepAsync(): text".
        /// </summary>
        private static string GetFormattedMessage(string caller, string message)
        {
            return !string.IsNullOrWhiteSpace(message) ? $"{caller}: {message}" : caller;
        }
    }
}
