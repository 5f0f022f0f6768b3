/*
 * Contract that builds a Revit extensible-storage Schema from a .NET type.
 */
using System;

using Autodesk.Revit.DB.ExtensibleStorage;

namespace AlneNex.One.Commons.ExtensibleStorage
{
    public interface ISchemaCreator
    {
        Schema CreateSchema(Type type);
    }
}
