/*
 * Holds a private static list of dropdown parameter entries.
 */
using AlneNex.One.SheetLink.Mapping;
using System.Collections.Generic;

namespace Support
{
	internal static class DropDownParamStore
	{
		private static readonly List<DropDownparamInfo> KeeyParams = new List<DropDownparamInfo>();
	}
}
