/*
 * Writes the app's log messages through Serilog to daily rolling files under the app data folder,
 * and forwards errors to App Center Crashes. The constructor is private, so every call goes
 * through Current, which builds the single instance on first use and configures the global Serilog
 * logger before the first write. Each public method builds a caller label, either from the file
 * path and member name filled in by the compiler or from a string passed in, joins it to the
 * message, and hands the result to one private writer that picks the Serilog level. A failure
 * while writing is reported to Crashes rather than thrown to the caller.
 */
using Microsoft.AppCenter.Crashes;
using Serilog;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Xamarin.Essentials;

namespace BabySleepTracker.Data.Infrastructure.Services
{
    /// <summary>
    /// Сервис для логирования
    /// </summary>
    public sealed class LogService
    {
        /// <summary>
        /// Backing field for Current; it stays null until the first access builds the instance.
        /// </summary>
        private static LogService _current;

        #region public

        /// <summary>
        /// Обертка метода Error, с указанием caller, автоматического определения файла кода
        /// и автоматической подстановки названия метода
        /// </summary>
        /// <param name="exception">Исключение</param>
        /// <param name="message">Сообщение</param>
        /// <param name="prop">Словарь с параметрами</param>
        /// <param name="callerMemberName">Подстановка вызывающего метода</param>
        /// <param name="callerFilePath">Подстановка файла</param>
        public void Error(
            Exception exception,
            string message,
            Dictionary<string, string> prop = null,
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            // The compiler fills callerFilePath and callerMemberName at the call site, so a call
            // from method Save in a file Foo.cs gives the label Foo.Save().
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            ErrorManual(exception, message, caller, prop);
        }

        /// <summary>
        /// Записать в лог, что произошла ошибка
        /// Без указания caller и автоматического определения файла кода.
        /// </summary>
        /// <param name="exception">Исключение</param>
        /// <param name="message">Сообщение</param>
        /// <param name="caller">Откуда вызывался метод логирования</param>
        /// <param name="prop">Словарь с параметрами</param>
        public void ErrorManual(
            Exception exception,
            string message,
            string caller,
            Dictionary<string, string> prop = null)
        {
            // Error level both writes to the file and reports the exception to App Center.
            InternalWrite(LogType.Error, GetFormattedMessage(caller, message), exception, prop);
        }

        /// <summary>
        /// Обертка метода Error, с указанием caller, автоматического определения файла кода
        /// и автоматической подстановки названия метода
        /// </summary>
        /// <param name="exception">Исключение</param>
        /// <param name="prop">Словарь с параметрами</param>
        /// <param name="callerMemberName">Подстановка вызывающего метода</param>
        /// <param name="callerFilePath">Подстановка файла</param>
        public void Error(
            Exception exception,
            Dictionary<string, string> prop = null,
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            // With no message argument, the prop dictionary makes this resolve to the ErrorManual
            // overload that uses the exception's own message.
            ErrorManual(exception, caller, prop);
        }

        /// <summary>
        /// Записать в лог, что произошла ошибка
        /// Без указания caller и автоматического определения файла кода.
        /// </summary>
        /// <param name="exception">Исключение</param>
        /// <param name="caller">Откуда вызывался метод логирования</param>
        /// <param name="prop">Словарь с параметрами</param>
        public void ErrorManual(
            Exception exception,
            string caller,
            Dictionary<string, string> prop = null)
        {
            // A null exception gives an empty message, so the entry is then just the caller label.
            var message = exception?.Message ?? string.Empty;

            InternalWrite(LogType.Error, GetFormattedMessage(caller, message), exception, prop);
        }

        /// <summary>
        /// Обертка метода Info, с указанием caller, автоматического определения файла кода
        /// и автоматической подстановки названия метода
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="callerMemberName">Подстановка вызывающего метода</param>
        /// <param name="callerFilePath">Подстановка файла</param>
        public void Info(string message = "",
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            // message defaults to empty, so a bare Info() call logs only the label, such as
            // Foo.Load().
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            InfoManual(message, caller);
        }

        /// <summary>
        /// Записать в лог сообщение как информационное
        /// Без указания caller и автоматического определения файла кода
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="caller">Откуда вызывался метод логирования</param>
        public void InfoManual(string message, string caller)
        {
            // Info entries carry no exception and are never sent to App Center.
            InternalWrite(LogType.Info, GetFormattedMessage(caller, message));
        }

        /// <summary>
        /// Обертка метода Warning, с указанием caller, автоматического определения файла кода
        /// и автоматической подстановки названия метода
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="callerMemberName">Подстановка вызывающего метода</param>
        /// <param name="callerFilePath">Подстановка файла</param>
        public void Warning(string message,
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "")
        {
            var caller = GetCallerClassAndMethod(callerFilePath, callerMemberName);
            WarningManual(message, caller);
        }

        /// <summary>
        /// Записать в лог сообщение как сообщение с предупреждением
        /// Без указания caller и автоматического определения файла кода
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="caller">Откуда вызывался метод логирования</param>
        public void WarningManual(string message, string caller)
        {
            // Warnings go only to the log file, never to App Center.
            InternalWrite(LogType.Warning, GetFormattedMessage(caller, message));
        }

        #endregion public

        #region private

        /// <summary>
        /// Внутренняя запись в лог
        /// </summary>
        /// <param name="logType">Тип события</param>
        /// <param name="message">Сообщение</param>
        /// <param name="exception">Исключение</param>
        /// <param name="prop">Словарь с параметрами</param>
        private static void InternalWrite(
            LogType logType,
            string message,
            Exception exception = null,
            Dictionary<string, string> prop = null)
        {
            // Anything thrown inside the try block, by Serilog or by Crashes, is reported to
            // Crashes instead of reaching the code that asked for the log entry.
            try
            {
                if (logType == LogType.Warning)
                {
                    // No warning path supplies an exception, so it is null here and Serilog writes
                    // no exception text.
                    Log.Logger.Warning(exception, message);
                }
                else if (logType == LogType.Info)
                {
                    Log.Logger.Information(message);
                }
                else if (logType == LogType.Error)
                {
                    // The entry is written to the file first, then the same exception is reported
                    // to App Center.
                    Log.Logger.Error(exception, message);

                    Crashes.TrackError(exception);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Определение типа, вызывающего метода (метод логирования) и его структурирование
        /// </summary>
        /// <param name="filePath">Имя файла</param>
        /// <param name="callerName">Вызывающий метод</param>
        /// <returns>Имя класса и метода</returns>
        private static string GetCallerClassAndMethod(string filePath, string callerName)
        {
            // Starts empty so that a failure inside the try still returns a string, possibly a
            // partial label.
            var result = string.Empty;

            try
            {
                // Only the file name without its last extension is kept, so
                // /src/Views/MainPage.xaml.cs becomes MainPage.xaml.
                var classFile = Path.GetFileNameWithoutExtension(filePath);
                // An empty path skips the class part, leaving only the member name, as in Save().
                if (!string.IsNullOrEmpty(classFile))
                {
                    result = classFile;

                    // The compiler reports constructors as .ctor, and the dot is left out so the
                    // label reads Foo.ctor() rather than Foo..ctor().
                    if (callerName != ".ctor")
                    {
                        result += ".";
                    }
                }

                // Every label ends in (), including one made only from the member name.
                result += callerName + "()";
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            return result;
        }

        /// <summary>
        /// Получить форматированное сообщение
        /// </summary>
        /// <param name="caller">Инициатор</param>
        /// <param name="message">Сообщение</param>
        /// <returns>Форматированное сообщение</returns>
        private static string GetFormattedMessage(string caller, string message)
        {
            // A null, empty or whitespace message gives just the caller, such as Foo.Save();
            // otherwise the result reads Foo.Save(): could not open.
            return string.IsNullOrWhiteSpace(message) ? caller : caller + ": " + message;
        }

        private LogService()
        {
            // With daily rolling, Serilog puts the date between log and .txt, so each day gets its
            // own file in the logs folder.
            var logFile = Path.Combine(LogPath, "log.txt");
            // Each line shows the local timestamp with milliseconds and offset, the level as three
            // upper-case letters, the message with string values unquoted, and the exception on
            // the lines after.
            var output = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}";
            // Verbose lets every level through, so all Info, Warning and Error entries reach the
            // file.
            var logLevel = LogEventLevel.Verbose;
            // 3145728 is 3 × 1024 × 1024 bytes; since rollOnFileSizeLimit is passed as false,
            // Serilog stops writing to a day's file once it reaches this size.
            var fileSizeLimitBytes = 3145728;      // 3 mb
            // With one file per day, at most 15 files are kept and older ones are deleted.
            var retainedFileCountLimit = 15;

            // Assigning Log.Logger replaces the process-wide Serilog logger, so any other code
            // that logs through Log also writes to this file; writes are unbuffered and the file
            // is not shared between processes.
            Log.Logger = new LoggerConfiguration()
              .WriteTo.File(logFile, logLevel, output, null, fileSizeLimitBytes, null, false, false, null,
                RollingInterval.Day, false, retainedFileCountLimit)
              .CreateLogger();
        }

        #endregion private

        #region props

        /// <summary>
        /// Объект сервиса
        /// </summary>
        public static LogService Current => LazyInitializer.EnsureInitialized(ref _current, () => new LogService());

        /// <summary>
        /// Путь для лога
        /// </summary>
        public static string LogPath => Path.Combine(FileSystem.AppDataDirectory, "logs");

        #endregion props

        #region enum

        /// <summary>
        /// Chooses the Serilog method in InternalWrite; only Error also reports to App Center.
        /// </summary>
        private enum LogType
        {
            /// <summary>
            /// Информация
            /// </summary>
            Info,

            /// <summary>
            /// Предупреждение
            /// </summary>
            Warning,

            /// <summary>
            /// Ошибка
            /// </summary>
            Error
        }

        #endregion enum
    }
}
