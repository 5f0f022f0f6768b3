/*
 * Loads a stored entity of type T from the document it exposes.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ExtensibleStorage;

namespace Support
{
	internal interface IRevitEntityLoader<T> where T : IRevitEntity
	{
		Document Document { get; }

		T LoadSchema();
	}
}
