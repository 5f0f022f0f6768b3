/*
 * Carries a value together with a status, an optional error and an optional correlation id.
 * Results are built only through the internal factory methods, so code outside the assembly can
 * read results but not create them. Succeed leaves Error null, while CompleteWithErrors keeps the
 * value but marks the status and builds an error. Every Fail overload funnels into the one taking
 * a dictionary context, which builds the error from code, message, exception and context, and the
 * FailWithException overloads derive the message from the exception and then call Fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.Revit.SheetsAndViews.Errors;

namespace AlneNex.Revit.SheetsAndViews.Results;

public class OperationResult<T>
{
    internal OperationResult() { }

    public T Value { get; internal set; }

    public OperationStatus Status { get; internal set; }

    /// <summary>
    /// True only for Success; CompletedWithErrors counts as not successful even though it carries a
    /// value.
    /// </summary>
    public bool IsSuccess => Status == OperationStatus.Success;

    public ErrorInfo Error { get; internal set; }

    public string CorrelationId { get; internal set; }

    internal static OperationResult<T> Succeed(T value)
    {
        return new OperationResult<T>
        {
            Value = value,
            Status = OperationStatus.Success
        };
    }

    internal static OperationResult<T> Succeed(T value, string correlationId)
    {
        return new OperationResult<T>
        {
            Value = value,
            Status = OperationStatus.Success,
            CorrelationId = correlationId
        };
    }

    internal static OperationResult<T> CompleteWithErrors(
        T value,
        string correlationId,
        ErrorCode errorCode,
        string message = null)
    {
        return new OperationResult<T>
        {
            Value = value,
            Status = OperationStatus.CompletedWithErrors,
            CorrelationId = correlationId,
            Error = new ErrorInfo(errorCode, message)
        };
    }

    internal static OperationResult<T> Fail(
       T value,
       string correlationId,
       ErrorCode errorCode,
       string message = null,
       Exception exception = null,
       IReadOnlyDictionary<string, object> context = null)
    {
        return new OperationResult<T>
        {
            Value = value,
            Status = OperationStatus.Failed,
            CorrelationId = correlationId,
            Error = new ErrorInfo(errorCode, message, exception, context)
        };
    }

    internal static OperationResult<T> Fail(
        T value,
        string correlationId,
        ErrorCode errorCode,
        string message = null,
        Exception exception = null,
        params (string, object)[] context)
    {
        // The tuple pairs become a dictionary keyed by their first item; a repeated key makes
        // ToDictionary throw instead of building the error.
        return Fail(value, correlationId, errorCode, message, exception, context.ToDictionary());
    }

    internal static OperationResult<T> Fail(
        T value,
        ErrorCode errorCode,
        string message = null,
        Exception exception = null,
        IReadOnlyDictionary<string, object> context = null)
    {
        // Overloads without a correlation id pass null, so the result's CorrelationId stays null.
        return Fail(value, null, errorCode, message, exception, context);
    }

    internal static OperationResult<T> Fail(
        T value,
        ErrorCode errorCode,
        string message = null,
        Exception exception = null,
        params (string, object)[] context)
    {
        return Fail(value, null, errorCode, message, exception, context);
    }

    internal static OperationResult<T> FailWithException(
        T value,
        string correlationId,
        ErrorCode errorCode,
        Exception exception,
        IReadOnlyDictionary<string, object> context = null)
    {
        // The inner exception's message is preferred, and the outer one's is used only when there
        // is no inner exception; the full outer exception is still passed on to the error.
        var message = exception.InnerException?.Message ?? exception.Message;

        return Fail(value, correlationId, errorCode, message, exception, context);
    }

    internal static OperationResult<T> FailWithException(
        T value,
        ErrorCode errorCode,
        Exception exception,
        IReadOnlyDictionary<string, object> context = null)
    {
        return FailWithException(value, null, errorCode, exception, context);
    }

    internal static OperationResult<T> FailWithException(
        T value,
        ErrorCode errorCode,
        Exception exception,
        params (string, object)[] context)
    {
        return FailWithException(value, null, errorCode, exception, context.ToDictionary());
    }
}
