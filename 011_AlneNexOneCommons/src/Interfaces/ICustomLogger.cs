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
        /// Gets the NLog folder.
        /// </summary>
        /// <returns>The path to the NLog folder.</returns>
        string GetLogFolder();
    }
}
