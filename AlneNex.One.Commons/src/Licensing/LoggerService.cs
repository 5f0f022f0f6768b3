/*
 * Forwards licensing UI log calls to whatever ICustomLogger the service locator returns at the
 * moment of each call, so the logger can be registered after this object is created.
 */
using AlneNex.One.Commons.Core;
using AlneNex.Licensing.UI.Services;
using AlneNex.One.Commons.Interfaces;
using System.Runtime.CompilerServices;

namespace AlneNex.One.Commons.Licensing
{ 
    public class LoggerService : ILoggerService
    {
        public LoggerService()
        { 
        }

        public void Enter([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            // The caller file and member are passed on explicitly, so the logged location is the
            // original caller, not this class.
            GeneralFunction.Container.GetService<ICustomLogger>(false).Enter(sourceFilePath, memberName);
        }

        public void Exit([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            GeneralFunction.Container.GetService<ICustomLogger>(false).Exit(sourceFilePath, memberName);
        }

        public void Info(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            GeneralFunction.Container.GetService<ICustomLogger>(false).Info(message, sourceFilePath, memberName);
        }

        public void Error(System.Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            GeneralFunction.Container.GetService<ICustomLogger>(false).Error(ex, sourceFilePath, memberName);
        }
    }
}
