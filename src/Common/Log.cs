using System;
using System.Configuration;

namespace CALBETEC.Mercury.Common
{
    /// <summary>
    /// Log levels, least to most severe.
    /// </summary>
    public enum LogLevel
    {
        TRACE = 0,
        VERBOSE = 1,
        DEBUG = 2,
        INFO = 3,
        WARN = 4,
        ERROR = 5
    }

    /// <summary>
    /// Writes log lines to standard error, from the level named by the "LogLevel" setting of the
    /// calling program's config file (INFO when it has none) upwards.
    /// </summary>
    public class Logger
    {
        private readonly string _source;
        /// <summary>
        /// Read once, on first use of Logger, so a changed setting takes effect only after a
        /// restart.
        /// </summary>
        private static readonly LogLevel _minLevel = ReadMinLevel();

        public Logger(string source)
        {
            _source = source;
        }

        private static LogLevel ReadMinLevel()
        {
            string setting = ConfigurationManager.AppSettings["LogLevel"];
            LogLevel level;
            // Case is ignored and numeric text is accepted, so "debug" and "2" both give DEBUG. A
            // missing or unknown value gives INFO.
            return Enum.TryParse(setting, true, out level) ? level : LogLevel.INFO;
        }

        public void Write(LogLevel level, string message)
        {
            // Relies on the enum values rising with severity.
            if (level < _minLevel)
            {
                return;
            }
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}", DateTime.Now, level, _source, message);
        }

        public void Write(LogLevel level, string format, params object[] args)
        {
            // Without args the text is written as is, so braces in a plain message do not trip
            // string.Format.
            Write(level, args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public void Write(LogLevel level, string message, Exception exception)
        {
            Write(level, message + Environment.NewLine + exception);
        }
    }
}
