using System;
using Autodesk.Revit.DB;

namespace BrowserSupport;

internal static class RevitValueExtensions
{
  public static ElementId AsElementId(this long id)
  {
#if NET8_0_OR_GREATER
    return new ElementId(id);
#else
    return new ElementId((int)id);
#endif
  }

  public static long AsValue(this ElementId elementId)
  {
#if NET8_0_OR_GREATER
    return elementId.Value;
#else
    return elementId.IntegerValue;
#endif
  }

  public static object? GetValue(this Parameter? parameter)
  {
    if (parameter is null)
    {
      return null;
    }

    return parameter.StorageType switch
    {
      StorageType.None => null,
      StorageType.Integer => parameter.AsInteger(),
      StorageType.Double => parameter.AsDouble(),
      StorageType.String => parameter.AsString(),
      StorageType.ElementId => parameter.AsElementId(),
      _ => null
    };
  }
}
