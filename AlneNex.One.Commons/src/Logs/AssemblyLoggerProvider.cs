/*
 * Exposes a single AssemblyLogger, created once at type initialization and shared by every caller.
 */
namespace AlneNex.One.Commons.Logs
{
    public static class AssemblyLoggerProvider
    {
        private static readonly AssemblyLogger _instance = new AssemblyLogger();

        public static AssemblyLogger Instance => _instance;
    }
}
