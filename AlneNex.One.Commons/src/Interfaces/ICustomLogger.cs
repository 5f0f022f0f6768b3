using System;
using System.Runtime.CompilerServices;

namespace AlneNex.One.Commons.Interfaces
{
    /// <summary>
    /// The custom NLog logger.
    /// </summary>
    public interface ICustomLogger
    {
        /// <summary>
        /// Logs when a method is entered.
        /// </summary>
        /// <param name="memberName">The name of the executed method (do not add this parameter).</param>
        /// <param name="sourceFilePath">The file path of the executed method 
        /// (do not add this parameter).</param>
        void Enter(
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs when a method is exited.
        /// </summary>
        /// <param name="memberName">The name of the executed method (do not add this parameter).</param>
        /// <param name="sourceFilePath">The file path of the executed method 
        /// (do not add this parameter).</param>
        void Exit(
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs info messages.
        /// </summary>
        /// <param name="message">The info message.</param>
        /// <param name="memberName">The name of the executed method (do not add this parameter).</param>
        /// <param name="sourceFilePath">The file path of the executed method 
        /// (do not add this parameter).</param>
        void Info(string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs an <see cref="Exception"/>.
        /// </summary>
        void Error(Exception ex,            
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs a message at info level.
        /// </summary>
        void Log(string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs an <see cref="Exception"/> at error level.
        /// </summary>
        void Log(Exception ex,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs an <see cref="Exception"/> at error level.
        /// </summary>
        void LogError(Exception ex,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs an <see cref="Exception"/> thrown by a method the caller called.
        /// </summary>
        void LogMethodCallingException(Exception ex,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs an <see cref="Exception"/> at fatal level.
        /// </summary>
        void Fatal(Exception ex,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs a warning message.
        /// </summary>
        void Warning(string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs an <see cref="Exception"/> at debug level.
        /// </summary>
        void Debug(Exception ex,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// Logs info messages; a failure to log is swallowed.
        /// </summary>
        void TryLogInfo(string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string memberName = ""
        );

        /// <summary>
        /// The file the logger writes to.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Gets the NLog folder.
        /// </summary>
        /// <returns>The path to the NLog folder.</returns>
        string GetLogFolder();
    }
}
