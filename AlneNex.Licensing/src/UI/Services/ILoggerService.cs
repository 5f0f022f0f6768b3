/*
 * Logging contract for method entry, exit, messages and exceptions; caller-info attributes fill in
 * each call's source file and member name automatically.
 */
using System;
using System.Runtime.CompilerServices;

namespace AlneNex.Licensing.UI.Services;

public interface ILoggerService
{
    /// <summary>
    /// Passing these arguments explicitly replaces the automatic caller values.
    /// </summary>
    void Enter([CallerFilePath] string sourceFilePath = "",
        [CallerMemberName] string memberName = "");

    void Exit([CallerFilePath] string sourceFilePath = "",
        [CallerMemberName] string memberName = "");

    void Info(string message,
        [CallerFilePath] string sourceFilePath = "",
        [CallerMemberName] string memberName = "");

    void Error(Exception ex,
        [CallerFilePath] string sourceFilePath = "",
        [CallerMemberName] string memberName = "");
}
