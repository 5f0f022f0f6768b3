/*
 * The parameter tool's name, the id its command is tracked under, and the categories whose
 * parameters it offers (written from the command that stamps its plugin info with them and from
 * the category collector that asks AllowedCategories).
 */
using System;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneParameter.Core.Config
{
    internal static class Application
    {
        internal const string Name = "OneParameter";

        internal static readonly Guid CommandGuid = new Guid("0d6c2a7e-4b1f-4e38-a5c9-7f2e91b3d604");

        /// <summary>
        /// The categories that can carry bound parameters, so values can be edited on their
        /// elements.
        /// </summary>
        internal static class AllowedCategories
        {
            internal static bool Contains(Category category) => category.AllowsBoundParameters;
        }
    }
}
