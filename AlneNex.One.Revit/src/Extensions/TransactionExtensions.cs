/*
 * Runs a piece of work as one named step of the document's undo history: the work may open its
 * own transactions, which are joined into one group. When the work throws, everything it changed
 * is rolled back, the exception goes to onError and false is returned.
 */
using System;
using Autodesk.Revit.DB;

namespace AlneNex.One.Revit;

public static class TransactionExtensions
{
    public static bool ProcessTransaction(this Document document, string name, Action action, Action<Exception> onError)
    {
        using var group = new TransactionGroup(document, name);
        group.Start();
        try
        {
            action();
            group.Assimilate();
            return true;
        }
        catch (Exception exception)
        {
            if (group.HasStarted()) group.RollBack();
            onError?.Invoke(exception);
            return false;
        }
    }
}
