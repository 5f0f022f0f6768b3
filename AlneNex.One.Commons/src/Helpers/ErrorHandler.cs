/*
 * Handles an exception that a helper catches and carries on from: it goes to the add-in's log.
 */
using System;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace AlneNex.One.Commons.Helpers
{
    public class ErrorHandler
    {
        public void HandleException(Exception ex)
        {
            GeneralFunction.GetService<ICustomLogger>()?.Log(ex);
        }
    }
}
