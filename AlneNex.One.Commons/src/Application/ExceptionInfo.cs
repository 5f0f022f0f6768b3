/*
 * Holds the name, type names, messages and stack details of one exception as strings, for a
 * structured error log property.
 */
namespace Application
{
    internal class ExceptionInfo
    {
        public string FunctionName { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string Message { get; set; }

        public string InnerException { get; set; }

        public string StackTrace { get; set; }
    }
}
