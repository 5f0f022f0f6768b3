/*
 * Contract for logging method entry and exit, messages and exceptions, with the caller's file and
 * member recorded.
 */
using System.Runtime.CompilerServices;

namespace AlneNex.Licensing.UI.Services;

public interface ILoggerService
{
    /// <summary>
    /// Callers should leave both optional arguments out, so that the caller attributes fill in the
    /// real file path and member name.
    /// </summary>
    void Enter([CallerFilePath] string sourceFilePath = "",
        [CallerMemberName] string memberName = "");

    void Exit([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "");
    public void Info(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "");

    void Error(Exception ex, [CallerFilePath] string sourceFilePath = "",
        [CallerMemberName] string memberName = "");
}
