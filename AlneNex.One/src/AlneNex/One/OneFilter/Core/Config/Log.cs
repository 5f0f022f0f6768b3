/*
 * The filter tool's log (written from its callers): errors caught in the tool go to the logger the
 * add-in registered at its start.
 */
using System;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace Support
{
    internal static class Log
    {
        internal static ICustomLogger Instance => GeneralFunction.GetService<ICustomLogger>();

        internal static void Exception(Exception ex)
        {
            Instance?.LogError(ex);
        }
    }
}
