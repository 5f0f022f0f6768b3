/*
 * Thrown by the section box service when the selection gives nothing to fit a box around; the
 * reason is kept in ErrorType.
 */
using System;
using AlneNex.One.Revit.SectionBox.Enums;

namespace AlneNex.One.Revit.SectionBox;

public class SelectionException : Exception
{
    public SelectionException(SelectionErrorTypes errorType) : base(errorType.ToString())
    {
        ErrorType = errorType;
    }

    public SelectionErrorTypes ErrorType { get; }
}
